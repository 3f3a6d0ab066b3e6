/*
 * Builds a scene with three enemies, a rock and a cursor, then presses and releases the pointer
 * through Host and checks, from the log and the enemies left, whether a tap hit. A tap on an enemy
 * logs and removes it; a drag, empty space, a rock in the way or a circle in the slice hits
 * nothing.
 */
using System.Linq;
using Game;
using UnityEngine;
using Xunit;

public class TapTests : SceneTest
{
    private static string[] Enemies => Host.Objects.Where(o => o.tag == "Enemy").Select(o => o.name).ToArray();

    public TapTests()
    {
        Program.BuildTapScene();
    }

    [Fact]
    public void TapOnEnemyHitsAndRemovesIt()
    {
        // Released about 11 px from the press, short of a drag, over Enemy1.
        Program.Tap(new Vector3(220, 300, 0), new Vector3(230, 305, 0));

        Assert.Contains("Enemy hit: Enemy1", Log);
        Assert.Contains("Tap hit on Enemy1", Log);
        Assert.Equal(new[] { "Enemy2", "Enemy3" }, Enemies);
    }

    [Fact]
    public void TapInACameraOnTheRightHalfOfTheScreenHitsTheEnemyUnderIt()
    {
        Camera camera = Camera.main;
        // Limits the camera to the right half of the 800 × 600 screen; WorldToScreenPoint then
        // gives where this camera shows Enemy1's world point.
        camera.pixelRect = new Rect(400, 0, 400, 600);

        Vector3 enemy1 = camera.WorldToScreenPoint(new Vector3(-3, 0, 0));
        Program.Tap(enemy1, enemy1);

        Assert.Equal(new[] { "Enemy2", "Enemy3" }, Enemies);
    }

    [Theory]
    [InlineData(220, 300, 270, 300, false)] // dragged 50 px, past 5% of the screen
    [InlineData(400, 500, 400, 500, false)] // empty space
    [InlineData(400, 180, 400, 180, false)] // the rock in front of Enemy3
    [InlineData(220, 300, 220, 300, true)] // a circle formed in the slice
    public void NothingIsHit(float x, float y, float x2, float y2, bool circle)
    {
        Host.SetPointer(new Vector3(x, y, 0), true);
        Host.Step(Program.Step);
        // The circle flag is forced between press and release, so the release sees it.
        Host.Objects.First(o => o.name == "Cursor").GetComponent<CursorController>().CircleFormedThisSlice = circle;
        Host.SetPointer(new Vector3(x2, y2, 0), false);
        Host.Step(Program.Step);

        // Both hit messages contain "hit", so neither was logged.
        Assert.DoesNotContain("hit", Log);
        Assert.Equal(new[] { "Enemy1", "Enemy2", "Enemy3" }, Enemies);
    }
}
