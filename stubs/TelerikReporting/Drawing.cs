// Stand-in for Telerik Reporting (Telerik.Reporting.Drawing): units, sizes and styles the report layouts set.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Telerik.Reporting.Drawing
{
    public enum UnitType { Pixel, Point, Pica, Inch, Mm, Cm }

    public struct Unit
    {
        public Unit(double value, UnitType type) { Value = value; Type = type; }
        public double Value { get; }
        public UnitType Type { get; }
        public static Unit Cm(double v) => new Unit(v, UnitType.Cm);
        public static Unit Mm(double v) => new Unit(v, UnitType.Mm);
        public static Unit Inch(double v) => new Unit(v, UnitType.Inch);
        public static Unit Point(double v) => new Unit(v, UnitType.Point);
        public static Unit Pixel(double v) => new Unit(v, UnitType.Pixel);
        /// <summary>The length in typographic points (1/72 inch).</summary>
        public double ToPoints()
        {
            switch (Type)
            {
                case UnitType.Cm: return Value * 72 / 2.54;
                case UnitType.Mm: return Value * 72 / 25.4;
                case UnitType.Inch: return Value * 72;
                case UnitType.Pica: return Value * 12;
                case UnitType.Pixel: return Value * 0.75;
                default: return Value;
            }
        }
        public override string ToString() => Value + Type.ToString().ToLowerInvariant();
    }

    public struct SizeU
    {
        public SizeU(Unit width, Unit height) { Width = width; Height = height; }
        public Unit Width { get; set; }
        public Unit Height { get; set; }
    }

    public struct PointU
    {
        public PointU(Unit x, Unit y) { X = x; Y = y; }
        public Unit X { get; set; }
        public Unit Y { get; set; }
    }

    public struct MarginsU
    {
        public MarginsU(Unit left, Unit right, Unit top, Unit bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public Unit Left { get; set; }
        public Unit Right { get; set; }
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
    }

    public enum VerticalAlign { Top, Middle, Bottom }
    public enum HorizontalAlign { Left, Center, Right, Justify }
    public enum BorderType { None, Solid, Dashed, Dotted, Double, Outset, Inset }
    public enum LineStyle { Solid, Dashed, Dotted }
    public enum BackgroundRepeat { Repeat, RepeatX, RepeatY, NoRepeat }

    public class Font
    {
        public string Name { get; set; } = "Arial";
        public Unit Size { get; set; } = Unit.Point(10);
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
    }

    /// <summary>One value per side with a default for the sides that are not set.</summary>
    public class Sides<T>
    {
        public T Default { get; set; }
        /// <summary>
        /// Sides here do not fall back to Default: an unset side holds default(T), whereas Telerik
        /// returns Default for it.
        /// </summary>
        public T Top { get; set; }
        public T Bottom { get; set; }
        public T Left { get; set; }
        public T Right { get; set; }
    }

    public class BorderStyle : Sides<BorderType> { }
    public class BorderWidth : Sides<Unit> { }
    public class BorderColor : Sides<Color> { }
    public class Padding : Sides<Unit> { }

    public class BackgroundImage
    {
        public BackgroundRepeat Repeat { get; set; }
        public string MimeType { get; set; }
        public object ImageData { get; set; }
    }

    public class Style
    {
        public bool Visible { get; set; } = true;
        public Color Color { get; set; } = Color.Black;
        public Color BackgroundColor { get; set; }
        public Color LineColor { get; set; }
        public Unit LineWidth { get; set; }
        public LineStyle LineStyle { get; set; }
        public Font Font { get; } = new Font();
        public Padding Padding { get; } = new Padding();
        public BorderStyle BorderStyle { get; } = new BorderStyle();
        public BorderWidth BorderWidth { get; } = new BorderWidth();
        public BorderColor BorderColor { get; } = new BorderColor();
        public BackgroundImage BackgroundImage { get; } = new BackgroundImage();
        public VerticalAlign VerticalAlign { get; set; }
        public HorizontalAlign TextAlign { get; set; }
    }

    public interface ISelector { }

    public class TypeSelector : ISelector
    {
        public TypeSelector(Type type) { Type = type; }
        public Type Type { get; }
    }

    public class StyleRule
    {
        public List<ISelector> Selectors { get; } = new List<ISelector>();
        public Style Style { get; } = new Style();
    }

    public class FormattingRule
    {
        public FilterCollection Filters { get; } = new FilterCollection();
        public Style Style { get; } = new Style();
    }
}
