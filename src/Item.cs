using UnityEngine;

/// <summary>
/// Something the cat can be given, with its icon and, for some items, a material for that icon.
/// </summary>
public class Item : ScriptableObject
{
    public Sprite sprite;
    public Material material2D;

    public Sprite GetSprite()
    {
        return sprite;
    }

    /// <summary>
    /// null when the item has no 2D material.
    /// </summary>
    public Material Get2DMaterial()
    {
        return material2D;
    }
}
