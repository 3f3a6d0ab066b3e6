/*
 * Checks ZOColor's conversions between RGB, HSV, HSL, CIE XYZ, CIE Lab and hex by setting a colour
 * in one space and reading it in the others. Rejected hex shapes, the IsClose test of likeness and
 * the CIE76 distance are covered too. No scene is needed, so these tests do not derive from
 * SceneTest.
 */
using UnityEngine;
using Xunit;

public class ColorTests
{
    [Fact]
    public void ColourSetInRgbReadsRightInEverySpace()
    {
        ZOColor orange = new ZOColor(1, 0.5f, 0);

        // Hue 30 degrees is kept as a fraction of a full turn, 30 / 360, alike in HSV (h) and HSL
        // (H).
        Assert.Equal(30 / 360f, orange.h, 3);
        Assert.Equal(1, orange.s, 3);
        Assert.Equal(1, orange.v, 3);
        Assert.Equal(30 / 360f, orange.H, 3);
        Assert.Equal(1, orange.S, 3);
        // HSL lightness is (max + min) / 2 = (1 + 0) / 2 = 0.5.
        Assert.Equal(0.5f, orange.L, 3);
        // The sRGB channel 0.5 linearizes to about 0.214, so Y = 0.2126 × 1 + 0.7152 × 0.214 ≈
        // 0.3657; X and Z follow the same way.
        Assert.Equal(0.4890f, orange.X, 3);
        Assert.Equal(0.3657f, orange.Y, 3);
        Assert.Equal(0.0448f, orange.Z, 3);
        Assert.Equal(66.96f, orange.CieL, 1);
        Assert.Equal(43.07f, orange.Ciea, 1);
        Assert.Equal(73.96f, orange.Cieb, 1);
        Assert.Equal(new Color(1, 0.5f, 0), orange.GetColor());
    }

    [Fact]
    public void WhiteAndBlackHaveNoHslSaturation()
    {
        // With max equal to min, HSL saturation comes out 0 at both ends; white has L of 1.
        Assert.Equal(0, new ZOColor(1, 1, 1).S);
        Assert.Equal(1, new ZOColor(1, 1, 1).L);
        Assert.Equal(0, new ZOColor(0, 0, 0).S);
    }

    [Fact]
    public void HslEditReachesRgbThroughHsv()
    {
        ZOColor red = new ZOColor(1, 0, 0);
        // Pure red has L 0.5, so setting it to 0.25 halves the top channel, giving (0.5, 0, 0).
        red.L = 0.25f;

        Assert.Equal(0.5f, red.r, 3);
        Assert.Equal(0, red.g, 3);
        Assert.Equal(0, red.b, 3);
    }

    [Fact]
    public void XyzEditReachesRgb()
    {
        ZOColor color = new ZOColor();
        // These are the XYZ values of pure sRGB red, so they convert back to #FF0000.
        color.X = 0.4124564f;
        color.Y = 0.2126729f;
        color.Z = 0.0193339f;

        Assert.Equal("#FF0000", color.ToHex());
    }

    [Fact]
    public void HexIsReadAndWrittenBack()
    {
        // Lower-case input is accepted, and output is written in upper case.
        ZOColor color = new ZOColor("#ff8000");

        Assert.Equal("#FF8000", color.ToHex());
        Assert.Equal("#FF8000", ZOColor.ColorToHex(ZOColor.HexToColor("#ff8000")));
        Assert.Equal("#FF8000", ZOColor.ColorToHex(new Color32(255, 128, 0, 255)));
    }

    [Theory]
    [InlineData("ff8000")]
    [InlineData("#f80")]
    [InlineData("#ff8000ff")]
    [InlineData(null)]
    public void BadlyShapedHexGivesBlack(string hex)
    {
        // Each bad shape (no '#', three digits, eight digits with alpha, or null) turns a colour
        // that was white into black, and HexToColor gives black too.
        ZOColor color = new ZOColor("#ffffff");
        color.Set(hex);

        Assert.Equal("#000000", color.ToHex());
        Assert.Equal(Color.black, ZOColor.HexToColor(hex));
    }

    [Fact]
    public void NearColoursAreCloseAndFarOnesAreNot()
    {
        Assert.True(new ZOColor("#ff8000").IsClose(new ZOColor("#ff9933")));
        // Blue lies across the wheel; #402000 has orange's hue at a quarter of its value, so
        // darkness alone also makes colours far apart.
        Assert.False(new ZOColor("#ff8000").IsClose(new ZOColor("#0080ff")));
        Assert.False(new ZOColor("#ff8000").IsClose(new ZOColor("#402000")));
        // Hues 0.98 and 0.02 are both red, across the wrap of the wheel.
        ZOColor pinkRed = new ZOColor { h = 0.98f, s = 1, v = 1 };
        ZOColor orangeRed = new ZOColor { h = 0.02f, s = 1, v = 1 };
        Assert.True(pinkRed.IsClose(orangeRed));
    }

    [Fact]
    public void DistanceIsCie76()
    {
        // CIE76 is the straight-line distance in Lab; white (L 100) against the default colour,
        // black by this assertion, differs by 100 in L alone.
        Assert.Equal(0, new ZOColor("#ff8000").DistanceWith(new ZOColor("#ff8000")));
        Assert.Equal(100, ZOColor.white.DistanceWith(new ZOColor()), 1);
        Assert.Equal(15.39f, new ZOColor("#ff8000").DistanceWith(new ZOColor("#ff9933")), 1);
    }
}
