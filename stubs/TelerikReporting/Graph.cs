// Stand-in for Telerik Reporting (Telerik.Reporting): the graph model (coordinate systems, axes, scales, groups,
// line and bar series) that the report layouts and the report task build and the renderer plots.
using System;
using System.Collections.Generic;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public enum DateTimeScaleUnits { Auto, Milliseconds, Seconds, Minutes, Hours, Days, Weeks, Months, Years }
    public enum GraphAxisTickMarkDisplayType { None, Inside, Outside, Cross }
    public enum GraphSeriesArrangeMode { Clustered, Stacked, Stacked100, Overlap }
    public enum GraphAxisLabelPlacement { NextToAxis, BetweenTicks, None, Auto }
    public enum GraphAxisTitlePlacement { Center, MinOuter, MaxOuter }
    public enum GraphItemPosition { Top, TopLeft, TopCenter, TopRight, Bottom, BottomLeft, BottomRight, Left, Right, None }
    public enum GraphScaleCrossAxisPosition { Auto, AtMinimum, AtMaximum, Minimum, Maximum, Specific }
    public enum AxisPositionMode { OnTicks, BetweenTicks, Between }
    public enum DataPointMarkerType { None, Circle, Square, Diamond, Triangle, Cross, Star }
    public enum LineDataPointLabelAlignment { Center, Top, Bottom, Left, Right, TopLeft, TopRight, BottomLeft, BottomRight }

    public abstract class GraphScale
    {
        public double SpacingSlotCount { get; set; }
    }

    public abstract class NumericalScaleBase : GraphScale
    {
        /// <summary>NaN while the scale is left to the data.</summary>
        public double Minimum { get; set; } = double.NaN;
        /// <summary>NaN while the scale is left to the data.</summary>
        public double Maximum { get; set; } = double.NaN;
        public double MajorStep { get; set; }
        public double MinorStep { get; set; }
        public double LabelStep { get; set; }
        public List<NumericalScaleCrossAxisPosition> CrossAxisPositions { get; } = new List<NumericalScaleCrossAxisPosition>();
    }

    public class NumericalScale : NumericalScaleBase { }
    public class LogarithmicScale : NumericalScaleBase { public double Base { get; set; } = 10; }

    public class NumericalScaleCrossAxisPosition
    {
        public GraphScaleCrossAxisPosition Position { get; set; }
        public double Value { get; set; }
    }

    public class DateTimeScaleCrossAxisPosition
    {
        public GraphScaleCrossAxisPosition Position { get; set; }
        public DateTime Value { get; set; }
    }

    public class DateTimeScale : GraphScale
    {
        public DateTime? Minimum { get; set; }
        public DateTime? Maximum { get; set; }
        public DateTimeScaleUnits BaseUnit { get; set; }
        public DateTimeScaleUnits MajorUnit { get; set; }
        public DateTimeScaleUnits MinorUnit { get; set; }
        public DateTimeScaleUnits LabelUnit { get; set; }
        public double MajorStep { get; set; }
        public double MinorStep { get; set; }
        public double LabelStep { get; set; }
        public AxisPositionMode PositionMode { get; set; }
        public List<DateTimeScaleCrossAxisPosition> CrossAxisPositions { get; } = new List<DateTimeScaleCrossAxisPosition>();
    }

    public class CategoryScale : GraphScale
    {
        public AxisPositionMode PositionMode { get; set; }
        public List<NumericalScaleCrossAxisPosition> CrossAxisPositions { get; } = new List<NumericalScaleCrossAxisPosition>();
    }

    public class GraphAxis
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public GraphScale Scale { get; set; }
        public string LabelFormat { get; set; }
        public double LabelAngle { get; set; }
        public GraphAxisLabelPlacement LabelPlacement { get; set; }
        public GraphAxisTitlePlacement TitlePlacement { get; set; }
        public bool MultiLevelCategoryLabels { get; set; }
        public GraphAxisTickMarkDisplayType MajorTickMarkDisplayType { get; set; }
        public GraphAxisTickMarkDisplayType MinorTickMarkDisplayType { get; set; }
        public Style Style { get; } = new Style();
        public Style TitleStyle { get; } = new Style();
        public Style LabelStyle { get; } = new Style();
        public Style MajorGridLineStyle { get; } = new Style();
        public Style MinorGridLineStyle { get; } = new Style();
    }

    public abstract class GraphCoordinateSystem
    {
        public string Name { get; set; }
        public Style Style { get; } = new Style();
    }

    public class CartesianCoordinateSystem : GraphCoordinateSystem
    {
        public GraphAxis XAxis { get; set; }
        public GraphAxis YAxis { get; set; }
    }

    public class PolarCoordinateSystem : GraphCoordinateSystem
    {
        public GraphAxis AngularAxis { get; set; }
        public GraphAxis RadialAxis { get; set; }
    }

    public class GraphGroup
    {
        public string Name { get; set; }
        public GroupingCollection Groupings { get; } = new GroupingCollection();
        public FilterCollection Filters { get; } = new FilterCollection();
        public List<Sorting> Sortings { get; } = new List<Sorting>();
        public List<GraphGroup> ChildGroups { get; } = new List<GraphGroup>();
    }

    public class GraphTitle
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public GraphItemPosition Position { get; set; }
        public Style Style { get; } = new Style();
    }

    public class GraphLegend
    {
        public GraphItemPosition Position { get; set; } = GraphItemPosition.Right;
        public Unit Width { get; set; }
        public Unit Height { get; set; }
        public Style Style { get; } = new Style();
    }

    public class GraphLegendItem
    {
        public string Value { get; set; }
        public Style Style { get; } = new Style();
        public Style MarkStyle { get; } = new Style();
    }

    public abstract class GraphSeriesBase
    {
        public string Name { get; set; }
        public GraphCoordinateSystem CoordinateSystem { get; set; }
        public GraphGroup CategoryGroup { get; set; }
        public GraphGroup SeriesGroup { get; set; }
        public GraphSeriesArrangeMode ArrangeMode { get; set; }
        public Style DataPointStyle { get; } = new Style();
        public Style DataPointLabelStyle { get; } = new Style();
        public string DataPointLabel { get; set; }
        public string DataPointLabelFormat { get; set; }
        public GraphLegendItem LegendItem { get; } = new GraphLegendItem();
        public string ToolTip { get; set; }
    }

    public abstract class CartesianSeries : GraphSeriesBase
    {
        /// <summary>The X value expression (e.g. "=Fields.Timestamp").</summary>
        public string X { get; set; }
        /// <summary>The Y value expression; a plain number is a constant.</summary>
        public string Y { get; set; }
    }

    public class LineSeries : CartesianSeries
    {
        public enum LineTypes { Straight, Spline, Steps }
        public LineTypes LineType { get; set; }
        public Style LineStyle { get; } = new Style();
        public DataPointMarkerType MarkerType { get; set; }
        public Unit MarkerSize { get; set; }
        public Unit MarkerMinSize { get; set; }
        public Unit MarkerMaxSize { get; set; }
        public LineDataPointLabelAlignment DataPointLabelAlignment { get; set; }
        public string Size { get; set; }
    }

    public class BarSeries : CartesianSeries
    {
        public string X0 { get; set; }
        public string Y0 { get; set; }
    }

    public abstract class GraphBase : DataItem { }

    /// <summary>A chart over its DataSource: each series plots the rows that pass its category and series groups' filters.</summary>
    public class Graph : GraphBase
    {
        /// <summary>
        /// Only data here; this stub neither filters nor plots, which Telerik's Graph does when the
        /// report renders.
        /// </summary>
        public List<GraphTitle> Titles { get; } = new List<GraphTitle>();
        public List<GraphCoordinateSystem> CoordinateSystems { get; } = new List<GraphCoordinateSystem>();
        public List<GraphSeriesBase> Series { get; } = new List<GraphSeriesBase>();
        public List<GraphGroup> CategoryGroups { get; } = new List<GraphGroup>();
        public List<GraphGroup> SeriesGroups { get; } = new List<GraphGroup>();
        public List<GraphAxis> Axes { get; } = new List<GraphAxis>();
        public GraphLegend Legend { get; } = new GraphLegend();
        public Style PlotAreaStyle { get; } = new Style();
    }
}

namespace Telerik.Reporting.Charting
{
    public enum HAlign { Left, Center, Right }
    public enum VAlign { Top, Middle, Bottom }
}
