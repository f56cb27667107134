using System;
using System.Drawing;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Osprey.Light.Reports.Layouts
{
    /// <summary>
    /// Building blocks of the report layouts whose designer files are not in the tree: text boxes, sub-report
    /// slots, tables bound to a row type, date-time graphs, and the footer with the creator and creation date.
    /// Items are stacked top to bottom in the order given.
    /// </summary>
    internal static class LayoutParts
    {
        private const double PageWidthCm = 19;

        public static TextBox Text(string name, string value = null, double points = 10, bool bold = false)
        {
            var box = new TextBox { Name = name, Value = value, Size = new SizeU(Unit.Cm(PageWidthCm), Unit.Cm(0.6)) };
            box.Style.Font.Size = Unit.Point(points);
            box.Style.Font.Bold = bold;
            return box;
        }

        public static SubReport Sub(string name)
        {
            return new SubReport { Name = name, Size = new SizeU(Unit.Cm(PageWidthCm), Unit.Cm(1)) };
        }

        public static Panel Panel(string name, params ReportItemBase[] items)
        {
            var panel = new Panel { Name = name, Size = new SizeU(Unit.Cm(PageWidthCm), Unit.Cm(items.Length)) };
            Stack(panel, items);
            return panel;
        }

        /// <summary>A table with one column per public property of the row type, headed by the property name.</summary>
        public static Table Table(string name, Type rowType)
        {
            var table = new Table { Name = name, Size = new SizeU(Unit.Cm(PageWidthCm), Unit.Cm(1.2)) };
            var properties = rowType.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            table.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6)));
            for (int i = 0; i < properties.Count; i++)
            {
                table.Body.Columns.Add(new TableBodyColumn(Unit.Cm(PageWidthCm / properties.Count)));
                var header = Text(name + "Header" + i, properties[i].Name, 8, true);
                table.ColumnGroups.Add(new TableGroup { Name = properties[i].Name, ReportItem = header });
                var cell = Text(name + "Cell" + i, "=Fields." + properties[i].Name, 8);
                if (properties[i].PropertyType == typeof(decimal) || properties[i].PropertyType == typeof(decimal?)
                    || properties[i].PropertyType == typeof(double) || properties[i].PropertyType == typeof(double?))
                    cell.Format = "{0:N2}";
                table.Body.SetCellContent(0, i, cell);
            }
            table.RowGroups.Add(new TableGroup { Name = "Detail" });
            return table;
        }

        /// <summary>A graph on one cartesian coordinate system with one series group and one category group.</summary>
        public static Graph Graph(string name, string title, GraphScale xScale, out GraphAxis xAxis, out GraphAxis yAxis)
        {
            var graph = new Graph { Name = name, Size = new SizeU(Unit.Cm(PageWidthCm), Unit.Cm(6)) };
            graph.Titles.Add(new GraphTitle { Name = name + "Title", Text = title, Position = GraphItemPosition.TopCenter });
            xAxis = new GraphAxis { Name = name + "XAxis", Scale = xScale, LabelFormat = "{0:dd MMM}" };
            yAxis = new GraphAxis { Name = name + "YAxis", Scale = new NumericalScale() };
            graph.CoordinateSystems.Add(new CartesianCoordinateSystem { Name = name + "Coordinates", XAxis = xAxis, YAxis = yAxis });
            graph.SeriesGroups.Add(new GraphGroup { Name = name + "SeriesGroup" });
            graph.CategoryGroups.Add(new GraphGroup { Name = name + "CategoryGroup" });
            return graph;
        }

        public static Graph DateGraph(string name, string title, out GraphAxis xAxis, out GraphAxis yAxis)
        {
            return Graph(name, title, new DateTimeScale { BaseUnit = DateTimeScaleUnits.Minutes }, out xAxis, out yAxis);
        }

        /// <summary>A line over two fields of the graph's rows, in the graph's first coordinate system and groups.</summary>
        public static LineSeries Line(Graph graph, string xField, string yField, Color color, string legend = null)
        {
            var series = new LineSeries
            {
                Name = yField + "Series",
                X = "=Fields." + xField,
                Y = "=Fields." + yField,
                CoordinateSystem = graph.CoordinateSystems[0],
                CategoryGroup = graph.CategoryGroups[0],
                SeriesGroup = graph.SeriesGroups[0]
            };
            series.LineStyle.LineColor = color;
            series.LegendItem.Value = legend ?? yField;
            graph.Series.Add(series);
            return series;
        }

        /// <summary>Bars of one count field per category of the graph's rows.</summary>
        public static BarSeries Bars(Graph graph, string categoryField, string valueField, Color color)
        {
            var series = new BarSeries
            {
                Name = valueField + "Series",
                X = "=Fields." + categoryField,
                Y = "=Fields." + valueField,
                ArrangeMode = GraphSeriesArrangeMode.Stacked,
                CoordinateSystem = graph.CoordinateSystems[0],
                CategoryGroup = graph.CategoryGroups[0],
                SeriesGroup = graph.SeriesGroups[0]
            };
            series.DataPointStyle.BackgroundColor = color;
            series.LegendItem.Value = valueField;
            graph.Series.Add(series);
            return series;
        }

        public static void Parameters(Report report, params string[] names)
        {
            foreach (var name in names)
                report.ReportParameters.Add(new ReportParameter { Name = name, Type = ReportParameterType.String, AllowNull = true });
        }

        /// <summary>Puts the items in a detail section of the report, one under the other.</summary>
        public static DetailSection Detail(Report report, params ReportItemBase[] items)
        {
            var detail = new DetailSection { Name = "detail" };
            Stack(detail, items);
            report.Items.Add(detail);
            report.Width = Unit.Cm(PageWidthCm);
            return detail;
        }

        /// <summary>The page footer with the "created by" and "created on" boxes the report task fills.</summary>
        public static PageFooterSection Footer(Report report, out TextBox createdBy, out TextBox createdDate)
        {
            createdBy = Text("CreatedByTextBox", null, 8);
            createdDate = Text("CreatedDateTextBox", null, 8);
            var footer = new PageFooterSection { Name = "pageFooter", Height = Unit.Cm(1.2) };
            Stack(footer, createdBy, createdDate);
            report.Items.Add(footer);
            return footer;
        }

        private static void Stack(ReportItemBase parent, params ReportItemBase[] items)
        {
            double y = 0;
            foreach (var item in items.Where(i => i != null))
            {
                if (item is ReportItem ri)
                {
                    ri.Location = new PointU(Unit.Cm(0), Unit.Cm(y));
                    y += ri.Size.Height.Value;
                }
                parent.Items.Add(item);
            }
        }
    }
}
