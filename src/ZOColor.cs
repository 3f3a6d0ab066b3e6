/*
 * Holds one colour in five spaces (RGB, HSV, HSL, XYZ and CIE Lab) and converts between them only
 * when needed. Each space has a flag that says whether its fields are current. A getter computes
 * its space on first read; a setter first computes its own space, then overwrites one component
 * and clears the flags of all other spaces so they are rebuilt from the edited one. Each Compute
 * method returns at once when its flag is set and otherwise calls the space it is derived from, so
 * a read walks back to whichever space is current. Lab is read-only and feeds DistanceWith; static
 * helpers convert Unity colours to and from #RRGGBB strings.
 */
using System;
using UnityEngine;

[Serializable]
public class ZOColor
{
    /// <summary>
    /// Starting values for the two static precision fields below.
    /// </summary>
    public static readonly float DEFAUTL_SAT = 0.33f;
    public static readonly float DEFAUTL_BLACK = 0.2f;

    /// <summary>
    /// Static, so one setting is shared by every instance.
    /// </summary>
    public static float precisionBlack = ZOColor.DEFAUTL_BLACK;
    public static float precisionSaturation = ZOColor.DEFAUTL_SAT;    
    public static bool detectColors = true;

    // the color is stored in RGB and HSV values
    // but we don't want to convert the RGB into HSV all the time
    //    or the HSV into RGB
    // therefore we keep track of what we have
    private float _r, _g, _b;
    private float _h, _s, _v;
    private float _H, _S, _L;
    private float _X, _Y, _Z;
    private float _CieL, _Ciea, _Cieb;

    /// <summary>
    /// Every constructor, Set call and setter leaves at least one of these flags true. The Compute
    /// methods need that, because they build each space from one that is already current.
    /// </summary>
    private bool hsv;
    private bool rgb;
    private bool hsl;
    private bool xyz;
    private bool cieLab;

    /// <summary>
    /// Both get and set run ComputeRGB first, so writing r alone keeps g and b current; the write
    /// then marks every other space stale.
    /// </summary>
    public float r
    {
        get
        {
            if (!rgb)
                ComputeRGB();

            return _r;
        }
        set
        {
            if (!rgb)
                ComputeRGB();

            _r = value;

            hsv = false;
            hsl = false;
            xyz = false;
            cieLab = false;
        }
    }
    public float g
    {
        get
        {
            if (!rgb)
                ComputeRGB();
            return _g;
        }
        set
        {
            if (!rgb)
                ComputeRGB();

            _g = value;

            hsv = false;
            hsl = false;
            xyz = false;
            cieLab = false;
        }
    }
    public float b
    {
        get
        {
            if (!rgb)
                ComputeRGB();
            return _b;
        }
        set
        {
            if (!rgb)
                ComputeRGB();

            _b = value;

            hsv = false;
            hsl = false;
            xyz = false;
            cieLab = false;
        }
    }

    /// <summary>
    /// The setter computes HSV before overwriting h, so s and v keep values derived from the old
    /// colour.
    /// </summary>
    public float h
    {
        get
        {
            if (!hsv)
                ComputeHSV();

            return _h;
        }
        set
        {
            if (!hsv)
                ComputeHSV();

            rgb = false;
            hsl = false;
            xyz = false;
            cieLab = false;
            _h = value;
        }
    }
    public float s
    {
        get
        {
            if (!hsv)
                ComputeHSV();
            return _s;
        }
        set
        {
            if (!hsv)
                ComputeHSV();

            _s = value;

            rgb = false;
            hsl = false;
            xyz = false;
            cieLab = false;
        }
    }
    public float v
    {
        get
        {
            if (!hsv)
                ComputeHSV();
            return _v;
        }
        set
        {
            if (!hsv)
                ComputeHSV();

            _v = value;

            rgb = false;
            hsl = false;
            xyz = false;
            cieLab = false;
        }
    }

    public float H
    {
        get
        {
            if (!hsl)
                ComputeHSL();

            return _H;
        }
        set
        {
            if (!hsl)
                ComputeHSL();

            _H = value;

            rgb = false;
            hsv = false;
            xyz = false;
            cieLab = false;
        }
    }
    public float S
    {
        get
        {
            if (!hsl)
                ComputeHSL();
            return _S;
        }
        set
        {
            if (!hsl)
                ComputeHSL();

            _S = value;

            rgb = false;
            hsv = false;
            xyz = false;
            cieLab = false;
        }
    }
    public float L
    {
        get
        {
            if (!hsl)
                ComputeHSL();
            return _L;
        }
        set
        {
            if (!hsl)
                ComputeHSL();

            _L = value;

            rgb = false;
            hsv = false;
            xyz = false;
            cieLab = false;
        }
    }

    public float X
    {
        get
        {
            if (!xyz)
                ComputeXYZ();

            return _X;
        }
        set
        {
            if (!xyz)
                ComputeXYZ();

            _X = value;

            rgb = false;
            hsv = false;
            hsl = false;
            cieLab = false;
        }
    }

    public float Y
    {
        get
        {
            if (!xyz)
                ComputeXYZ();

            return _Y;
        }
        set
        {
            if (!xyz)
                ComputeXYZ();

            _Y = value;

            rgb = false;
            hsv = false;
            hsl = false;
            cieLab = false;
        }
    }

    public float Z
    {
        get
        {
            if (!xyz)
                ComputeXYZ();

            return _Z;
        }
        set
        {
            if (!xyz)
                ComputeXYZ();

            _Z = value;

            rgb = false;
            hsv = false;
            hsl = false;
            cieLab = false;
        }
    }

    /// <summary>
    /// Lab has no setters; it can only be read, after being derived through XYZ.
    /// </summary>
    public float CieL
    {
        get
        {
            if (!cieLab)
                ComputeCieLab();

            return _CieL;
        }
    }

    public float Ciea
    {
        get
        {
            if (!cieLab)
                ComputeCieLab();

            return _Ciea;
        }
    }

    public float Cieb
    {
        get
        {
            if (!cieLab)
                ComputeCieLab();

            return _Cieb;
        }
    }
    // colors that are useful for detection
    public static ZOColor red
    {
        // Each call returns a new instance, so a caller can edit it without changing later
        // results.
        get
        {
            return new ZOColor(1, 0, 0);
        }
    }
    public static ZOColor green
    {
        get
        {
            return new ZOColor(0, 1, 0);
        }
    }
    public static ZOColor white
    {
        get
        {
            return new ZOColor(1, 1, 1);
        }
    }

    public ZOColor()
    {
        _r = 0;
        _g = 0;
        _b = 0;
        _h = 0;
        _s = 0;
        _v = 0;
        _H = 0;
        _S = 0;
        _L = 0;
        // All zero is black in RGB, HSV and HSL alike, so those three spaces start as current.
        rgb = true; hsv = true; hsl = true;
        xyz = false; cieLab = false;
    }

    public ZOColor(Color32 color32)
    {
        // Channels are scaled from 0–255 to 0–1; 255 gives 1.0 and 128 gives about 0.502.
        this._r = color32.r / 255.0f;
        this._g = color32.g / 255.0f;
        this._b = color32.b / 255.0f;

        rgb = true; hsv = false; hsl = false;
        xyz = false; cieLab = false;
    }
    public ZOColor(float r_, float g_, float b_)
    {
        // Values are stored as given, with no range check; Verify warns about channels above 1.
        _r = r_;
        _g = g_;
        _b = b_;

        rgb = true; hsv = false; hsl = false;
        xyz = false; cieLab = false;
    }

    /// <summary>
    /// hex values should be between 0 and 0xFF and in the format of #RRGGBB
    /// ff0000 is red
    /// </summary>
    /// <param name="hex"></param>
    public ZOColor(string hex)
    {
        this.Set(hex);
    }

    public void Set(UnityEngine.Color color)
    {
        this._r = color.r;
        this._g = color.g;
        this._b = color.b;

        rgb = true; hsv = false; hsl = false;
        xyz = false; cieLab = false;
    }

    /// <summary>
    /// The string passed to this should be a hex string
    /// in the format of #RRGGBB
    /// ff0000 is red
    /// </summary>
    /// <param name="hex"></param>
    public void Set(string hex)
    {
        // Only the exact seven-character form with a leading '#' is parsed; "ff0000" without the
        // '#' has six characters and becomes black.
        if (hex == null || hex.Length != 7 || hex[0] != '#')
        {
            this.SetBlack();
            return;
        }

        // Two hex digits per channel: "#FF8000" gives r 1, g about 0.502 and b 0. Characters that
        // are not hex digits make byte.Parse throw out of this method, unlike HexToColor, which
        // catches the error.
        this._r = byte.Parse(hex.Substring(1, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
        this._g = byte.Parse(hex.Substring(3, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
        this._b = byte.Parse(hex.Substring(5, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;

        rgb = true; hsv = false; hsl = false;
        xyz = false; cieLab = false;
    }

    /// <summary>
    /// copy constructor
    /// good for copying values from one color to another
    /// but keeping all the conversion getting processed lazily
    /// </summary>
    /// <param name="_t"></param>
    public ZOColor(ZOColor _t)
    {
        // The flags are copied along with the values, so a stale space in the source is still
        // recomputed on demand in the copy.
        rgb = _t.rgb;
        this._r = _t._r;
        this._g = _t._g;
        this._b = _t._b;

        hsv = _t.hsv;
        this._h = _t._h;
        this._s = _t._s;
        this._v = _t._v;

        hsl = _t.hsl;
        this._H = _t._H;
        this._S = _t._S;
        this._L = _t._L;

        xyz = _t.xyz;
        this._X = _t._X;
        this._Y = _t._Y;
        this._Z = _t._Z;

        cieLab = _t.cieLab;
        this._CieL = _t._CieL;
        this._Ciea = _t._Ciea;
        this._Cieb = _t._Cieb;
    }

    /// <summary>
    /// This is the method that will compute the HSV color space
    /// if necessary.
    /// </summary>
    private void ComputeHSV()
    {
        if (hsv)
            return;

        if (hsl)
        {
            // HSL to HSV: with L 0.5 and S 1, l is 1 and s stays 1, so v = (1+1)/2 = 1 and s =
            // 2·1/2 = 1.
            _h = _H;
            float l = _L * 2;
            float s = _S;

            s *= l <= 1 ? l : 2 - l;

            _v = (l + s) / 2;

            if (l + s > 0)
                _s = 2 * s / (l + s);
            else
                _s = 0;
        }
        else
        {
            if (!rgb)
                ComputeRGB();

            // Example (1, 0.5, 0): max 1, min 0, diff 1, so v = 1 and s = 1. Red is the maximum,
            // so h = (0.5−0)/1 = 0.5, and after dividing by 6, h ≈ 0.083.
            float max = Mathf.Max(_r, Mathf.Max(_g, _b));
            float min = Mathf.Min(_r, Mathf.Min(_g, _b));
            float diff = max - min;

            _v = max;

            // if max is zero then it is in the purest black possible
            // and we don't want a division by zero
            if (max != 0)
                _s = diff / max;
            else
                _s = 0;

            // if the saturation is zero, we don't need to compute
            // the hue
            if (_s == 0)
            {
                _h = 0;
            }
            else
            {
                // here is where we want to figure out what part of the color
                // wheel that we are in and compute the hue from it
                if (_r == max)
                    _h = (_g - _b) / diff;
                else if (_g == max)
                    _h = 2 + (_b - _r) / diff;
                else if (_b == max)
                    _h = 4 + (_r - _g) / diff;

                // this is to normalize the value to just be between 0 and 1
                _h /= 6;

                // Magenta (1, 0, 1): red is the maximum, so h = (0−1)/1 = −1, then −1/6 ≈ −0.167,
                // which wraps to about 0.833.
                if (_h < 0) // make sure it is not negative
                    _h++;
            }
        }

        // make sure that we don't compute this again
        hsv = true;
    }

    /// <summary>
    /// This is the method that will compute the RGB color values
    /// if they are necessary.
    /// </summary>
    void ComputeRGB()
    {
        if (rgb)
            return;
        // The HSV route is used when HSV is current, or when XYZ is stale, in which case
        // ComputeHSV builds HSV from HSL first. The XYZ route runs only when HSV is stale and XYZ
        // is current.
        if (hsv || !xyz)
        {
            if (!hsv)
                ComputeHSV();

            // h ≈ 0.083 gives i 0, f 0.5, p 0 and q = t = 0.5, so case 0 returns (1, 0.5, 0). h =
            // 1 gives i 6, which i % 6 wraps back to case 0.
            int i = (int)(Mathf.Floor(_h * 6));
            float f = _h * 6 - i;
            float p = _v * (1 - _s);
            float q = _v * (1 - f * _s);
            float t = _v * (1 - (1 - f) * _s);

            switch (i % 6)
            {
                case 0:
                    _r = _v; _g = t; _b = p;
                    break;
                case 1:
                    _r = q; _g = _v; _b = p;
                    break;
                case 2:
                    _r = p; _g = _v; _b = t;
                    break;
                case 3:
                    _r = p; _g = q; _b = _v;
                    break;
                case 4:
                    _r = t; _g = p; _b = _v;
                    break;
                case 5:
                    _r = _v; _g = p; _b = q;
                    break;
            }
        }
        else //we're inxyz
        {
            // A linear matrix step from XYZ, then sRGB gamma encoding. The results are clamped to
            // 0–1 because edited XYZ values can fall outside the RGB range.
            _r = _X * 3.2406f + _Y * -1.5372f + _Z * -0.4986f;
            _g = _X * -0.9689f + _Y * 1.8758f + _Z * 0.0415f;
            _b = _X * 0.0557f + _Y * -0.2040f + _Z * 1.0570f;

            if (_r > 0.0031308f)
                _r = 1.055f * Mathf.Pow(_r, 1 / 2.4f) - 0.055f;
            else
                _r = 12.92f * _r;

            if (_g > 0.0031308f)
                _g = 1.055f * Mathf.Pow(_g, 1 / 2.4f) - 0.055f;
            else
                _g = 12.92f * _g;

            if (_b > 0.0031308f)
                _b = 1.055f * Mathf.Pow(_b, 1 / 2.4f) - 0.055f;
            else
                _b = 12.92f * _b;

            _r = Mathf.Clamp01(_r);
            _g = Mathf.Clamp01(_g);
            _b = Mathf.Clamp01(_b);
        }

        rgb = true;
    }

    /// <summary>
    /// This is the method that will compute the HSL color space
    /// from the HSV space if that is necessary.
    /// </summary>
    void ComputeHSL()
    {
        if (hsl)
            return;

        if (!hsv)
        {
            ComputeHSV();
        }

        _H = _h;
        // From HSV s 1, v 1: L = (2−1)·1 = 1 and S = 1, then S/1 = 1, and halving L gives 0.5.
        _L = (2 - _s) * _v;
        _S = _s * _v;

        // Lightness 0 is black and 1 is white, so saturation is set to 0 instead of dividing by
        // zero.
        if (_L > 0 && _L < 2)
            _S /= (_L <= 1) ? _L : 2 - _L;
        else
            _S = 0;

        // The steps above work with L on a 0–2 scale; halving brings it to 0–1.
        _L /= 2;

        hsl = true;
    }

    /// <summary>
    /// Returns a color version of this ZOColor
    /// </summary>
    /// <returns></returns>
    public Color GetColor()
    {
        if (!rgb)
            ComputeRGB();

        // This Color constructor sets alpha to 1.
        return new Color(_r, _g, _b);
    }

    public bool IsClose(ZOColor color)
    {
        // Fixed tolerances on HSV differences. Hue wraps around the wheel, so h 0.95 and h 0.05
        // (both reddish) differ by 0.1.
        float hueDifference = Mathf.Abs(h - color.h);
        if (Mathf.Min(hueDifference, 1 - hueDifference) < 0.3f
        && Mathf.Abs(s - color.s) < 0.2f
        && Mathf.Abs(v - color.v) < 0.2f)
            return true;

        return false;
    }

    public void SetBlack()
    {
        // Black is written straight into RGB, HSV and HSL, with no conversion; XYZ and Lab are
        // derived later.
        this.rgb = true;
        this._r = 0;
        this._g = 0;
        this._b = 0;

        this.hsv = true;
        this._h = 0;
        this._s = 0;
        this._v = 0;

        this.hsl = true;
        this._H = 0;
        this._S = 0;
        this._L = 0;

        this.xyz = false;
        this.cieLab = false;
    }

    public void SetWhite()
    {
        // White is HSV (0, 0, 1) and HSL (0, 0, 1); hue is left at 0 because saturation is 0.
        this.rgb = true;
        this._r = 1;
        this._g = 1;
        this._b = 1;

        this.hsv = true;
        this._h = 0;
        this._s = 0;
        this._v = 1;

        this.hsl = true;
        this._H = 0;
        this._S = 0;
        this._L = 1;

        this.xyz = false;
        this.cieLab = false;
    }

    public override string ToString()
    {
        // Only the spaces flagged current are printed, so a colour built from RGB prints just its
        // "RGB(...)" part.
        return
            (rgb ? "RGB(" + _r.ToString() + " - " + _g.ToString() + " - " + _b.ToString() + ")" : "") +
            (hsv ? "HSV(" + _h.ToString() + " - " + _s.ToString() + " - " + _v.ToString() + ")" : "") +
            (hsl ? "HSL(" + _H.ToString() + " - " + _S.ToString() + " - " + _L.ToString() + ")" : "") +
            (xyz ? "XYZ(" + _X.ToString() + " - " + _Y.ToString() + " - " + _Z.ToString() + ")" : "") +
            (cieLab ? "CieLab(" + _CieL.ToString() + " - " + _Ciea.ToString() + " - " + _Cieb.ToString() + ")" : "");
    }

    private void ComputeXYZ()
    {
        if (xyz)
            return;

        if (!rgb)
            ComputeRGB();

        // Undoes the sRGB gamma to get linear channels, then applies the matrix. White (1, 1, 1)
        // gives Y = 0.2126729 + 0.7151522 + 0.0721750 ≈ 1.
        float var_R = (_r <= 0.04045f) ? _r / 12.92f : Mathf.Pow((_r + 0.055f) / 1.055f, 2.4f);
        float var_G = (_g <= 0.04045f) ? _g / 12.92f : Mathf.Pow((_g + 0.055f) / 1.055f, 2.4f);
        float var_B = (_b <= 0.04045f) ? _b / 12.92f : Mathf.Pow((_b + 0.055f) / 1.055f, 2.4f);

        _X = var_R * 0.4124564f + var_G * 0.3575761f + var_B * 0.1804375f;
        _Y = var_R * 0.2126729f + var_G * 0.7151522f + var_B * 0.0721750f;
        _Z = var_R * 0.0193339f + var_G * 0.1191920f + var_B * 0.9503041f;

        xyz = true;
    }

    private void ComputeCieLab()
    {
        if (cieLab)
            return;

        if (!xyz)
            ComputeXYZ();

        float WhiteX = 0.950470f;
        float WhiteY = 1.000000f;
        float WhiteZ = 1.088830f;

        // Divides by the reference white, then takes a cube root above the threshold and uses a
        // linear form below it. For white, var_Y is about 1, so L ≈ 100 and a, b ≈ 0.
        float var_X = _X / WhiteX;
        float var_Y = _Y / WhiteY;
        float var_Z = _Z / WhiteZ;

        float var_X1 = (var_X <= 0.008856452f) ? (903.2963f * var_X + 16) / 116 : Mathf.Pow(var_X, 1 / 3.0f);
        float var_Y1 = (var_Y <= 0.008856452f) ? (903.2963f * var_Y + 16) / 116 : Mathf.Pow(var_Y, 1 / 3.0f);
        float var_Z1 = (var_Z <= 0.008856452f) ? (903.2963f * var_Z + 16) / 116 : Mathf.Pow(var_Z, 1 / 3.0f);

        _CieL = 116 * var_Y1 - 16;
        _Ciea = 500 * (var_X1 - var_Y1);
        _Cieb = 200 * (var_Y1 - var_Z1);

        cieLab = true;
    }

    public float DistanceWith(ZOColor color)
    {
        // Both calls return at once when Lab is already cached, so repeated distance checks
        // against the same colours cost no further conversions.
        ComputeCieLab();
        color.ComputeCieLab();

        // Plain Euclidean distance in Lab; black against white is about 100, almost all of it from
        // L.
        return Mathf.Sqrt(
        (_CieL - color._CieL) * (_CieL - color._CieL) +
        (_Ciea - color._Ciea) * (_Ciea - color._Ciea) +
        (_Cieb - color._Cieb) * (_Cieb - color._Cieb)
        );
    }

    public string ToHex()
    {
        if (!rgb)
            ComputeRGB();

        // The cast truncates, so 0.5·255 = 127.5 becomes 127, written as "7F".
        return "#" + ((byte)(r * 255)).ToString("X2") +
        ((byte)(g * 255)).ToString("X2") +
        ((byte)(b * 255)).ToString("X2");
    }

    public static string ColorToHex(Color32 color)
    {
        return "#" + color.r.ToString("X2") +
        color.g.ToString("X2") +
        color.b.ToString("X2");
    }

    public static string ColorToHex(Color color)
    {
        // Uses the same truncation as ToHex, so it can differ by one from the Color32 overload for
        // the same shade.
        return "#" + ((byte)(255 * color.r)).ToString("X2") +
        ((byte)(255 * color.g)).ToString("X2") +
        ((byte)(255 * color.b)).ToString("X2");
    }

    public static Color HexToColor(string hex)
    {
        // Strings in the wrong form return black without logging; only parse errors inside the try
        // are logged.
        if (hex == null || hex.Length != 7 || hex[0] != '#')
            return Color.black;

        try
        {
            byte r_ = byte.Parse(hex.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
            byte g_ = byte.Parse(hex.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
            byte b_ = byte.Parse(hex.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
            // The Color32 is converted implicitly to a Color, with channels scaled back to 0–1.
            return new Color32(r_, g_, b_, 255);
        }
        catch
        {
            Debug.LogError("Cannot parse hex value " + hex);
            return Color.black;
        }
    }

    public void Verify()
    {
        // Checks only the upper bound, and only when RGB is current; negative channels and stale
        // RGB pass silently.
        if (rgb)
        {
            if (_r > 1.0f)
                Debug.LogWarning("_r > 1.0f");
            if (_g > 1.0f)
                Debug.LogWarning("_g > 1.0f");
            if (_b > 1.0f)
                Debug.LogWarning("_b > 1.0f");
        }
    }
}
