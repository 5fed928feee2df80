// Stand-in for Xamarin.Forms: value types and enums (Color, Thickness, LayoutOptions, GridLength, Keyboard, ImageSource...).
using System;
using System.Globalization;

namespace Xamarin.Forms
{
    public struct Color
    {
        public Color(double r, double g, double b, double a = 1) { R = r; G = g; B = b; A = a; }

        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }

        /// <summary>
        /// Unlike Xamarin.Forms, which returns Color.Default for hex strings of unsupported length,
        /// this stub still parses them (for example "FF" gives pure blue), and it throws
        /// FormatException for text that uint.Parse rejects.
        /// </summary>
        public static Color FromHex(string hex)
        {
            hex = hex.Trim().TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4) { var l = ""; foreach (var c in hex) l += new string(c, 2); hex = l; }
            uint v = uint.Parse(hex, NumberStyles.HexNumber);
            double a = hex.Length == 8 ? (v >> 24 & 0xFF) / 255.0 : 1;
            return new Color((v >> 16 & 0xFF) / 255.0, (v >> 8 & 0xFF) / 255.0, (v & 0xFF) / 255.0, a);
        }

        public static readonly Color Default = new Color(-1, -1, -1, -1);
        public static readonly Color White = new Color(1, 1, 1);
        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color Red = new Color(1, 0, 0);
        public static readonly Color Gray = FromHex("808080");
        public static readonly Color LightBlue = FromHex("ADD8E6");
        public static readonly Color Gainsboro = FromHex("DCDCDC");
    }

    public struct Thickness
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public enum LayoutAlignment { Start, Center, End, Fill }

    public struct LayoutOptions
    {
        public LayoutOptions(LayoutAlignment alignment, bool expands) { Alignment = alignment; Expands = expands; }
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
    }

    public enum GridUnitType { Absolute, Star, Auto }

    public struct GridLength
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute) { }
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
        public static readonly GridLength Star = new GridLength(1, GridUnitType.Star);
        public static implicit operator GridLength(double absoluteValue) => new GridLength(absoluteValue);
    }

    public enum TextAlignment { Start, Center, End }
    [Flags] public enum FontAttributes { Bold = 1 }
    public enum StackOrientation { Vertical, Horizontal }
    public enum ScrollOrientation { Vertical, Horizontal }
    /// <summary>
    /// Xamarin.Forms puts a Default member first, so here default(ScrollBarVisibility) is Always
    /// rather than Default.
    /// </summary>
    public enum ScrollBarVisibility { Always, Never }
    public enum Aspect { AspectFit }

    public class Keyboard
    {
        Keyboard() { }
        public static readonly Keyboard Numeric = new Keyboard();
        public static readonly Keyboard Email = new Keyboard();
    }

    public abstract class ImageSource
    {
        public static ImageSource FromFile(string file) => new FileImageSource { File = file };
        /// <summary>
        /// Xamarin.Forms turns an absolute non-file URI string into a URI image source; this stub
        /// treats every string as a file name.
        /// </summary>
        public static implicit operator ImageSource(string source) => FromFile(source);
    }

    public sealed class FileImageSource : ImageSource
    {
        public string File { get; set; }
        public override string ToString() => File;
    }
}
