/*
 * Groups small enums by namespace: gesture patterns, sides and play states in Game, menu screens
 * in Menu, and sound identifiers in Global.
 */
using UnityEngine;

namespace Game
{
    public enum PatternType
    {
        Tap = 0,
        Circle,
        Cut,
    }

    public enum Side
    {
        Left = 0,
        Right,
    }

    public enum State
    {
        Playing = 0,
        Tutorial,
        Pause,
        GameOver,
    }
}

namespace Menu
{
    public enum MenuState
    {
        /// <summary>
        /// Each value is written out, so reordering these lines would not change the number stored
        /// for a state.
        /// </summary>
        Settings = 0,
        Shop = 1,
        Customize = 2,
        LevelSelect = 3,
    }
}

namespace Global
{
    public enum Sound
    {
        BUTTON_CLICK = 0,
        ENEMY_DESTROYED,
        ENEMY_HIT,
        END_LEVEL_VICTORY,
        END_LEVEL_DEFEAT,
    }
}
