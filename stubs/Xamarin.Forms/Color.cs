// Stand-in for Xamarin.Forms.Color: an RGBA value with the named colours and parsers the code and XAML use.
using System;
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    public struct Color : IEquatable<Color>
    {
        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }
        bool isDefault;

        public Color(double r, double g, double b, double a)
        {
            R = r; G = g; B = b; A = a; isDefault = false;
        }

        public Color(double r, double g, double b) : this(r, g, b, 1) { }

        /// <summary>
        /// All four components stay 0 here, while the Xamarin.Forms Default has -1 for R, G, B and
        /// A; only the flag tells this value from transparent black.
        /// </summary>
        public static Color Default => new Color { isDefault = true };

        public static Color FromRgb(int r, int g, int b) => new Color(r / 255.0, g / 255.0, b / 255.0);
        public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);

        public static Color FromHex(string hex)
        {
            hex = hex.Trim().TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
            {
                var wide = "";
                foreach (var c in hex) wide += new string(c, 2);
                hex = wide;
            }
            uint v = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length == 6)
                return FromRgb((int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255);
            if (hex.Length == 8)
                return FromRgba((int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255, (int)(v >> 24) & 255);
            throw new FormatException("Not a colour: #" + hex);
        }

        /// <summary>A colour as XAML writes it: "#hex", a named colour, or "Default".</summary>
        public static Color Parse(string value)
        {
            value = value.Trim();
            if (value.StartsWith("#"))
                return FromHex(value);
            if (value.Equals("Default", StringComparison.OrdinalIgnoreCase))
                return Default;
            var field = typeof(Color).GetField(value, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (field != null && field.FieldType == typeof(Color))
                return (Color)field.GetValue(null);
            // the other named colours of Xamarin.Forms are the web colours
            var named = System.Drawing.Color.FromName(value);
            if (named.IsKnownColor)
                return FromRgba(named.R, named.G, named.B, named.A);
            throw new FormatException("Not a colour: " + value);
        }

        public string ToHex() => string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", (int)Math.Round(A * 255), (int)Math.Round(R * 255), (int)Math.Round(G * 255), (int)Math.Round(B * 255));

        public bool Equals(Color other) => isDefault == other.isDefault && R == other.R && G == other.G && B == other.B && A == other.A;
        public override bool Equals(object obj) => obj is Color c && Equals(c);
        public override int GetHashCode() => HashCode.Combine(R, G, B, A, isDefault);
        public static bool operator ==(Color a, Color b) => a.Equals(b);
        public static bool operator !=(Color a, Color b) => !a.Equals(b);
        /// <summary>
        /// Gives "Default" or the hex form here; the Xamarin.Forms ToString writes a bracketed list
        /// of A, R, G, B, hue, saturation and luminosity.
        /// </summary>
        public override string ToString() => isDefault ? "Default" : ToHex();

        public static readonly Color Transparent = FromRgba(255, 255, 255, 0);
        public static readonly Color Black = FromRgb(0, 0, 0);
        public static readonly Color White = FromRgb(255, 255, 255);
        public static readonly Color Red = FromRgb(255, 0, 0);
        public static readonly Color Green = FromRgb(0, 128, 0);
        public static readonly Color Blue = FromRgb(0, 0, 255);
        public static readonly Color Gray = FromRgb(128, 128, 128);
        public static readonly Color LightGray = FromRgb(211, 211, 211);
        public static readonly Color Maroon = FromRgb(128, 0, 0);
        public static readonly Color Orange = FromRgb(255, 165, 0);
        public static readonly Color Teal = FromRgb(0, 128, 128);
        public static readonly Color WhiteSmoke = FromRgb(245, 245, 245);
        public static readonly Color Yellow = FromRgb(255, 255, 0);
    }
}
