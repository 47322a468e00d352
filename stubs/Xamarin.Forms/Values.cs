// Stand-in for the Xamarin.Forms value types (Thickness, LayoutOptions, GridLength, CornerRadius, Rectangle, Size, Point,
// Keyboard, Font) and the plain enums: data only, parsed the way XAML writes them.
using System;
using System.Globalization;
using System.Linq;

namespace Xamarin.Forms
{
    public enum LayoutAlignment { Start, Center, End, Fill }
    public enum TextAlignment { Start, Center, End }
    [Flags] public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }
    /// <summary>
    /// There is no Strikethrough member here, unlike in Xamarin.Forms, so XAML that names it fails
    /// to parse.
    /// </summary>
    [Flags] public enum TextDecorations { None = 0, Underline = 1 }
    /// <summary>
    /// Only three of the library's modes exist here; CharacterWrap, HeadTruncation and
    /// MiddleTruncation, which Xamarin.Forms has, fail to parse.
    /// </summary>
    public enum LineBreakMode { NoWrap, WordWrap, TailTruncation }
    /// <summary>
    /// Micro, Body, Header, Subtitle and Caption, which Xamarin.Forms defines, are missing here, so
    /// XAML that names them fails to parse.
    /// </summary>
    public enum NamedSize { Default, Small, Medium, Large, Title }
    public enum TargetIdiom { Unsupported, Phone, Tablet }
    public enum GridUnitType { Absolute, Star, Auto }
    public enum StackOrientation { Vertical, Horizontal }
    /// <summary>
    /// There is no LeftToRight member here, so RightToLeft has the value 1, whereas in
    /// Xamarin.Forms LeftToRight is 1 and RightToLeft is 2.
    /// </summary>
    public enum FlowDirection { MatchParent, RightToLeft }
    public enum Aspect { AspectFit, AspectFill, Fill }

    static class Numbers
    {
        public static double[] Parse(string text) =>
            text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(p => double.Parse(p, CultureInfo.InvariantCulture)).ToArray();
    }

    public struct Thickness : IEquatable<Thickness>
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public static implicit operator Thickness(double uniformSize) => new Thickness(uniformSize);

        public static Thickness Parse(string text)
        {
            var n = Numbers.Parse(text);
            switch (n.Length)
            {
                case 1: return new Thickness(n[0]);
                case 2: return new Thickness(n[0], n[1]);
                case 4: return new Thickness(n[0], n[1], n[2], n[3]);
                default: throw new FormatException("Not a thickness: " + text);
            }
        }

        public bool Equals(Thickness other) => Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
        public override bool Equals(object obj) => obj is Thickness t && Equals(t);
        public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);
        public static bool operator ==(Thickness a, Thickness b) => a.Equals(b);
        public static bool operator !=(Thickness a, Thickness b) => !a.Equals(b);
        public override string ToString() => $"{Left},{Top},{Right},{Bottom}";
    }

    public struct LayoutOptions : IEquatable<LayoutOptions>
    {
        public LayoutOptions(LayoutAlignment alignment, bool expands)
        {
            Alignment = alignment;
            Expands = expands;
        }

        public LayoutAlignment Alignment { get; set; }
        public bool Expands { get; set; }

        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);

        public static LayoutOptions Parse(string text)
        {
            var name = text.Trim();
            if (name.StartsWith("LayoutOptions."))
                name = name.Substring("LayoutOptions.".Length);
            var expands = name.EndsWith("AndExpand");
            if (expands)
                name = name.Substring(0, name.Length - "AndExpand".Length);
            return new LayoutOptions((LayoutAlignment)Enum.Parse(typeof(LayoutAlignment), name, true), expands);
        }

        public bool Equals(LayoutOptions other) => Alignment == other.Alignment && Expands == other.Expands;
        public override bool Equals(object obj) => obj is LayoutOptions o && Equals(o);
        public override int GetHashCode() => HashCode.Combine(Alignment, Expands);
        public override string ToString() => Alignment + (Expands ? "AndExpand" : "");
    }

    public struct GridLength : IEquatable<GridLength>
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute) { }
        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public bool IsAuto => GridUnitType == GridUnitType.Auto;
        public bool IsStar => GridUnitType == GridUnitType.Star;

        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
        public static GridLength Star => new GridLength(1, GridUnitType.Star);

        public static implicit operator GridLength(double absoluteValue) => new GridLength(absoluteValue);

        public static GridLength Parse(string text)
        {
            var t = text.Trim();
            if (t.Equals("Auto", StringComparison.OrdinalIgnoreCase))
                return Auto;
            if (t.EndsWith("*"))
                return new GridLength(t.Length == 1 ? 1 : double.Parse(t.TrimEnd('*'), CultureInfo.InvariantCulture), GridUnitType.Star);
            return new GridLength(double.Parse(t, CultureInfo.InvariantCulture));
        }

        public bool Equals(GridLength other) => Value == other.Value && GridUnitType == other.GridUnitType;
        public override bool Equals(object obj) => obj is GridLength g && Equals(g);
        public override int GetHashCode() => HashCode.Combine(Value, GridUnitType);
        public override string ToString() => IsAuto ? "Auto" : IsStar ? Value + "*" : Value.ToString(CultureInfo.InvariantCulture);
    }

    // nothing lays out or draws: corners, points, sizes and bounds keep no numbers, XAML's text is only checked
    public struct CornerRadius
    {
        public static implicit operator CornerRadius(double uniformRadius) => new CornerRadius();

        public static CornerRadius Parse(string text) =>
            Numbers.Parse(text).Length > 0 ? new CornerRadius() : throw new FormatException("Not a corner radius: " + text);
    }

    public struct Point
    {
        public static Point Parse(string text) => Numbers.Parse(text).Length >= 2 ? new Point() : throw new FormatException("Not a point: " + text);
    }

    public struct Size { }

    public struct Rectangle
    {
        public static Rectangle Parse(string text) => Numbers.Parse(text).Length >= 4 ? new Rectangle() : throw new FormatException("Not a rectangle: " + text);
    }

    public class Keyboard
    {
        readonly string name;
        Keyboard(string name) { this.name = name; }

        public static Keyboard Default { get; } = new Keyboard(nameof(Default));
        public static Keyboard Chat { get; } = new Keyboard(nameof(Chat));
        public static Keyboard Numeric { get; } = new Keyboard(nameof(Numeric));

        /// <summary>
        /// Only Default, Chat and Numeric exist here, so names such as Email, Telephone, Text or
        /// Url, which Xamarin.Forms accepts, throw FormatException.
        /// </summary>
        public static Keyboard Parse(string text)
        {
            var property = typeof(Keyboard).GetProperty(text.Trim().Replace("Keyboard.", ""));
            if (property == null)
                throw new FormatException("Not a keyboard: " + text);
            return (Keyboard)property.GetValue(null);
        }

        public override string ToString() => name;
    }

    public struct Font
    {
        public string FontFamily { get; private set; }
        public double FontSize { get; private set; }
        public NamedSize NamedSize { get; private set; }
        public FontAttributes FontAttributes { get; private set; }

        /// <summary>XAML's "Bold,14", "Large", "Italic" or "FamilyName, 14".</summary>
        public static Font Parse(string text)
        {
            var font = new Font();
            foreach (var part in text.Split(',').Select(p => p.Trim()).Where(p => p.Length > 0))
            {
                if (double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out var size))
                    font.FontSize = size;
                else if (Enum.TryParse<NamedSize>(part, out var named))
                    font.NamedSize = named;
                else if (Enum.TryParse<FontAttributes>(part, out var attributes))
                    font.FontAttributes |= attributes;
                else
                    font.FontFamily = part;
            }
            return font;
        }
    }
}
