/*
 * Builds the cat's menu bar for a sleeping or awake, legendary or ordinary cat and checks which
 * panel and buttons each state shows, how sleep timings end, how item panels fill and which screen
 * points count as a click on the bar. Open runs one frame and then Back, which enters the ACTIONS
 * state that most checks start from.
 */
using UnityEngine;
using Xunit;

public class MenuBarTests : SceneTest
{
    private MenuBar _bar;

    /// <summary>
    /// Until Back is called, State stays INVALID, as ClickedOnIsFalseBeforeBack shows.
    /// </summary>
    private void Open(bool sleeping, bool legendary)
    {
        _bar = Program.BuildMenu(sleeping, legendary);
        Host.Step(Program.Step);
        _bar.Back();
    }

    private void AssertShown(bool sleeping, bool legendary)
    {
        // Actions panel shown and items hidden; food, candy and consumables only while awake, the
        // alarm only while asleep; sell for an ordinary cat, hutch for a legendary one.
        Assert.True(_bar.actionsSub.gameObject.activeSelf);
        Assert.False(_bar.itemsSub.gameObject.activeSelf);
        Assert.Equal(!sleeping, _bar.foodButton.activeSelf);
        Assert.Equal(!sleeping, _bar.candyButton.activeSelf);
        Assert.Equal(!sleeping, _bar.consumablesButton.activeSelf);
        Assert.Equal(sleeping, _bar.alarmButton.activeSelf);
        Assert.Equal(!legendary, _bar.sellButton.activeSelf);
        Assert.Equal(legendary, _bar.hutchButton.activeSelf);
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void ActionBarFollowsTheCat(bool sleeping, bool legendary)
    {
        Open(sleeping, legendary);

        Assert.Equal(STATE.ACTIONS, _bar.State);
        AssertShown(sleeping, legendary);
    }

    [Fact]
    public void SleepLastsAndAFiniteStateEndsInIdle()
    {
        Open(false, false);
        _bar.OnClickSleep();
        // 100 s later the cat still sleeps: a sleep started by the click does not end within this
        // span.
        Program.Frames(100);
        // Refresh redraws the buttons for the state now held.
        _bar.Refresh();
        Assert.Equal(CAT_STATE.SLEEP, _bar.rabbitModel.State);
        AssertShown(true, false);

        // A 1 s sleep: still asleep at 0.9 s, idle after 1.1 s.
        _bar.rabbitModel.SetState(CAT_STATE.SLEEP, 1);
        Program.Frames(0.9f);
        Assert.Equal(CAT_STATE.SLEEP, _bar.rabbitModel.State);
        Program.Frames(0.2f);
        _bar.Refresh();
        Assert.Equal(CAT_STATE.IDLE, _bar.rabbitModel.State);
        AssertShown(false, false);
    }

    [Fact]
    public void ItemPanelsEmptyTheListAndBackReturns()
    {
        Open(false, false);
        // Placed before the candy panel opens; opening it and one frame later leaves itemsContent
        // with no children.
        Program.PlaceItem(_bar, "carrot");

        _bar.SelectCandy();
        Host.Step(Program.Step);
        Assert.Equal(STATE.CANDY, _bar.State);
        Assert.True(_bar.itemsSub.gameObject.activeSelf);
        Assert.False(_bar.actionsSub.gameObject.activeSelf);
        Assert.Equal(0, _bar.itemsContent.childCount);

        _bar.Back();
        AssertShown(false, false);
        // After Back, Food opens the items panel again, in the FOOD state.
        _bar.OnClickFood();
        Assert.Equal(STATE.FOOD, _bar.State);
        Assert.True(_bar.itemsSub.gameObject.activeSelf);
    }

    [Fact]
    public void ClickedOnIsTheVisiblePanel()
    {
        Open(false, false);
        // Screen points: (400, 60) lies on the panel, (400, 400) above it and (20, 60) to its
        // left.
        Vector3 inside = new Vector3(400, 60, 0);
        Assert.True(_bar.ClickedOn(inside));
        Assert.False(_bar.ClickedOn(new Vector3(400, 400, 0)));
        Assert.False(_bar.ClickedOn(new Vector3(20, 60, 0)));

        _bar.OnClickFood();
        // The items panel, shown after Food, also covers this point.
        Assert.True(_bar.ClickedOn(inside));

        // An inactive bar takes no click.
        _bar.gameObject.SetActive(false);
        Assert.False(_bar.ClickedOn(inside));
    }

    [Fact]
    public void ClickedOnIsFalseBeforeBack()
    {
        _bar = Program.BuildMenu(false, false);

        // Without Back no panel counts, even at the point that hits it once opened.
        Assert.Equal(STATE.INVALID, _bar.State);
        Assert.False(_bar.ClickedOn(new Vector3(400, 60, 0)));
    }

    [Theory]
    [InlineData("carrot", null)]
    [InlineData("goldencarrot", "Gold")]
    public void ItemSlotShowsTheItem(string name, string material)
    {
        Open(false, false);
        _bar.OnClickFood();
        ItemUI slot = Program.PlaceItem(_bar, name);

        // The icon shows the item's own sprite; only the golden carrot sets a material, named
        // Gold.
        Assert.Same(slot.GetItem().GetSprite(), slot.imageIcon.sprite);
        Assert.Equal(material, slot.imageIcon.material?.name);
        // One placed item shows the count 1.
        Assert.Equal("1", slot.nbText.text);
    }
}
