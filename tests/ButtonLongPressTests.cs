/*
 * Presses, releases and leaves a long-press button through its pointer handlers, with simulated
 * time advanced between events, and counts what its click and long-press events report. The Image
 * fill shows how far the hold has gone. Each test starts on a cleared scene from the shared base,
 * with a new button and its two listeners.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ButtonLongPressTests : SceneTest
{
    private readonly ButtonLongPress _button;
    private int _clicks, _longPresses;

    private float Fill => _button.GetComponent<Image>().fillAmount;

    public ButtonLongPressTests()
    {
        _button = Program.MakeButton();
        _button.onClick.AddListener(() => _clicks++);
        _button.onLongPress.AddListener(() => _longPresses++);
    }

    [Fact]
    public void HoldPastHoldTimeFiresOneLongPress()
    {
        _button.OnPointerDown(new PointerEventData());
        Program.Frames(0.5f);
        // At 0.5 s the fill reads 0.5, which with fill as held time over hold time means a default
        // hold of 1 s (compare the 2 s case below).
        Assert.Equal(0.5f, Fill, 2);

        Program.Frames(1);
        // Released 1.5 s in, after the long press has fired.
        _button.OnPointerUp(new PointerEventData());
        Program.Frames(1);

        Assert.Equal(1, _longPresses);
        // A release after a long press gives no click, and the fill is back at 1 once the press
        // ends.
        Assert.Equal(0, _clicks);
        Assert.Equal(1, Fill);
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]
    public void ReleaseBeforeHoldTimeClicksAndLeavingCancels(bool leave, int clicks)
    {
        _button.OnPointerDown(new PointerEventData());
        Program.Frames(0.4f);
        // Leaving the button 0.4 s in cancels the press: no click, and no long press later either.
        if (leave)
            _button.OnPointerExit(new PointerEventData());
        else
            _button.OnPointerUp(new PointerEventData());
        Program.Frames(1);

        Assert.Equal(clicks, _clicks);
        Assert.Equal(0, _longPresses);
        Assert.Equal(1, Fill);
    }

    [Fact]
    public void FillIsHeldTimeOverHoldTime()
    {
        // Sets the private holdTime field by name; 1 s held of 2 s gives a fill of 1 / 2 = 0.5.
        Host.SetField(_button, "holdTime", 2f);
        _button.OnPointerDown(new PointerEventData());
        Program.Frames(1);

        Assert.Equal(0.5f, Fill, 2);
        Assert.Equal(0, _longPresses);
    }
}
