// Stand-in for Telerik Reporting's ReportProcessor: lays out the report it is given (sections, text boxes, tables,
// graphs, sub-reports, with their bindings and filters evaluated against the data) and renders it to PDF or DOCX.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telerik.Reporting.Processing
{
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; internal set; }
        public string DocumentName { get; internal set; }
        public string MimeType { get; internal set; }
        public string Extension { get; internal set; }
        public Exception[] Errors { get; internal set; } = new Exception[0];
        public bool HasErrors => Errors.Length > 0;
    }

    public class ReportProcessor
    {
        /// <summary>Renders the report of an InstanceReportSource as "PDF" or "DOCX". Layout errors come back in Errors.</summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            var report = (reportSource as InstanceReportSource)?.ReportDocument;
            if (report == null) throw new ArgumentException("The report source holds no report document.", nameof(reportSource));
            var result = new RenderingResult { DocumentName = report.DocumentName ?? report.Name ?? report.GetType().Name };
            var errors = new List<Exception>();
            var blocks = new LayoutBuilder(errors).Build(report);
            switch ((format ?? "").ToUpperInvariant())
            {
                case "PDF":
                    result.DocumentBytes = PdfWriter.Write(blocks);
                    result.MimeType = "application/pdf";
                    result.Extension = "pdf";
                    break;
                case "DOCX":
                    result.DocumentBytes = DocxWriter.Write(blocks);
                    result.MimeType = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
                    result.Extension = "docx";
                    break;
                default:
                    throw new NotSupportedException("Rendering format not supported: " + format);
            }
            result.Errors = errors.ToArray();
            return result;
        }
    }

    // ---- laid-out document ----
    internal abstract class Block { }
    internal sealed class TextBlock : Block { public string Text; public double Size; public bool Bold; }
    internal sealed class TableBlock : Block { public string[] Header; public List<string[]> Rows = new List<string[]>(); }
    internal sealed class PageBreakBlock : Block { }
    internal sealed class ChartSeries { public string Name; public System.Drawing.Color Color; public bool Bars; public List<KeyValuePair<double, double>> Points = new List<KeyValuePair<double, double>>(); }
    internal sealed class ChartBlock : Block { public string Title, XTitle, YTitle; public bool XIsDate; public string[] Categories; public List<ChartSeries> Series = new List<ChartSeries>(); }

    internal sealed class LayoutBuilder
    {
        private readonly List<Exception> _errors;
        private readonly List<Block> _blocks = new List<Block>();
        public LayoutBuilder(List<Exception> errors) { _errors = errors; }

        public List<Block> Build(Report report)
        {
            AddReport(report, null);
            return _blocks;
        }

        private static int SectionOrder(ReportItemBase s)
        {
            if (s is ReportHeaderSection) return 0;
            // Page headers and footers are laid out once, at these positions in the flow. Telerik
            // repeats them on every page.
            if (s is PageHeaderSection) return 1;
            if (s is GroupHeaderSection) return 2;
            if (s is DetailSection) return 3;
            if (s is GroupFooterSection) return 4;
            if (s is ReportFooterSection) return 5;
            if (s is PageFooterSection) return 6;
            return 3;
        }

        private void AddReport(Report report, object parentRow)
        {
            var context = new ExpressionContext(report.ReportParameters, parentRow);
            var sections = report.Items.Select((s, i) => new { s, i }).OrderBy(x => SectionOrder(x.s)).ThenBy(x => x.i).Select(x => x.s);
            foreach (var section in sections)
            {
                if (!IsVisible(section, context)) continue;
                if (section is ReportSectionBase rs && (rs.PageBreak == PageBreak.Before || rs.PageBreak == PageBreak.BeforeAndAfter) && _blocks.Count > 0)
                    _blocks.Add(new PageBreakBlock());
                AddChildren(section, context);
            }
        }

        private void AddChildren(ReportItemBase parent, ExpressionContext context)
        {
            // Items flow top to bottom and left to right in order of their location. Telerik
            // instead places each item at its coordinates.
            var items = parent.Items.Select((item, i) => new { item, i })
                .OrderBy(x => (x.item as ReportItem)?.Location.Y.ToPoints() ?? 0)
                .ThenBy(x => (x.item as ReportItem)?.Location.X.ToPoints() ?? 0)
                .ThenBy(x => x.i);
            foreach (var x in items) AddItem(x.item, context);
        }

        private bool IsVisible(ReportItemBase item, ExpressionContext context)
        {
            if (!item.Visible) return false;
            foreach (var b in item.Bindings.Where(b => b.PropertyPath == "Visible"))
                if (!ExpressionEvaluator.IsTrue(Guard(() => ExpressionEvaluator.Evaluate(b.Expression, context), true))) return false;
            return true;
        }

        private object Bound(ReportItemBase item, string property, object value, ExpressionContext context)
        {
            foreach (var b in item.Bindings.Where(b => b.PropertyPath == property))
                value = Guard(() => ExpressionEvaluator.Evaluate(b.Expression, context), value);
            return value;
        }

        private T Guard<T>(Func<T> f, T fallback)
        {
            try { return f(); }
            catch (Exception ex) { _errors.Add(ex); return fallback; }
        }

        private void AddItem(ReportItemBase item, ExpressionContext context)
        {
            if (!IsVisible(item, context)) return;
            if (item is ReportItem ri && (ri.PageBreak == PageBreak.Before || ri.PageBreak == PageBreak.BeforeAndAfter) && _blocks.Count > 0)
                _blocks.Add(new PageBreakBlock());
            switch (item)
            {
                case TextItemBase text:
                    var value = Text(text, context);
                    if (!string.IsNullOrWhiteSpace(value))
                        _blocks.Add(new TextBlock { Text = StripHtml(value), Size = FontSize(text), Bold = text.Style.Font.Bold });
                    break;
                case SubReport sub:
                    var source = Bound(sub, "ReportSource", sub.ReportSource, context) as InstanceReportSource;
                    if (source?.ReportDocument != null) AddReport(source.ReportDocument, context.Row);
                    break;
                case Table table:
                    AddTable(table, context);
                    break;
                case Graph graph:
                    AddGraph(graph, context);
                    break;
                default:
                    AddChildren(item, context);
                    break;
            }
        }

        private static double FontSize(ReportItemBase item)
        {
            var size = item.Style.Font.Size.ToPoints();
            // Sizes above 20 points are capped here. Telerik renders a font at the size that is
            // set.
            return size <= 0 ? 10 : Math.Min(size, 20);
        }

        private string Text(TextItemBase text, ExpressionContext context)
        {
            var value = Bound(text, "Value", Guard(() => ExpressionEvaluator.Evaluate(text.Value, context), null), context);
            return Format(value, text.Format);
        }

        internal static string Format(object value, string format)
        {
            if (value == null) return "";
            if (!string.IsNullOrEmpty(format)) return string.Format(CultureInfo.CurrentCulture, format, value);
            if (value is double d) return d.ToString("0.###", CultureInfo.CurrentCulture);
            if (value is decimal m) return m.ToString("0.###", CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// HTML text boxes lose all their markup here. Telerik renders their formatting.
        /// </summary>
        private static string StripHtml(string s) => System.Text.RegularExpressions.Regex.Replace(s, "<[^>]+>", "");

        private List<object> DataRows(DataItem item, ExpressionContext context)
        {
            var source = Bound(item, "DataSource", item.DataSource, context);
            var rows = ExpressionEvaluator.Rows(source).Where(r => Guard(() => ExpressionEvaluator.Passes(item.Filters, context.WithRow(r)), false)).ToList();
            foreach (var s in item.Sortings.AsEnumerable().Reverse())
            {
                var sorting = s;
                rows = (sorting.Direction == SortDirection.Asc
                    ? rows.OrderBy(r => Key(sorting.Expression, context.WithRow(r)))
                    : rows.OrderByDescending(r => Key(sorting.Expression, context.WithRow(r)))).ToList();
            }
            return rows;
        }

        private IComparable Key(string expression, ExpressionContext context)
        {
            var v = Guard(() => ExpressionEvaluator.Evaluate(expression, context), null);
            return v as IComparable ?? Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        private static IEnumerable<TableGroup> Leaves(IEnumerable<TableGroup> groups)
        {
            foreach (var g in groups)
            {
                if (g.ChildGroups.Count == 0) yield return g;
                else foreach (var c in Leaves(g.ChildGroups)) yield return c;
            }
        }

        private void AddTable(Table table, ExpressionContext context)
        {
            int columns = table.Body.Columns.Count;
            var leaves = Leaves(table.ColumnGroups).ToList();
            var block = new TableBlock();
            if (leaves.Any(l => l.ReportItem != null))
                block.Header = Enumerable.Range(0, columns).Select(c => c < leaves.Count && leaves[c].ReportItem is TextItemBase t ? Text(t, context) : "").ToArray();
            var source = Bound(table, "DataSource", table.DataSource, context);
            var rows = source == null ? new List<object> { context.Row } : DataRows(table, context);
            var cells = Enumerable.Range(0, Math.Max(1, table.Body.Rows.Count)).SelectMany(r => Enumerable.Range(0, columns).Select(c => table.Body.GetCellContent(r, c))).Where(c => c != null).ToList();
            if (cells.Any(c => !(c is TextItemBase)))
            {
                // A list: its cells are panels or other items laid out again for every data row.
                foreach (var row in rows)
                    foreach (var cell in cells) AddItem(cell, context.WithRow(row));
                return;
            }
            foreach (var row in rows)
            {
                var rowContext = context.WithRow(row);
                for (int r = 0; r < Math.Max(1, table.Body.Rows.Count); r++)
                    block.Rows.Add(Enumerable.Range(0, columns).Select(c => table.Body.GetCellContent(r, c) is TextItemBase t && IsVisible(t, rowContext) ? Text(t, rowContext) : "").ToArray());
            }
            if (block.Rows.Count == 0 && !string.IsNullOrEmpty(table.NoDataMessage))
            {
                if (block.Header != null) _blocks.Add(block);
                _blocks.Add(new TextBlock { Text = table.NoDataMessage, Size = 9 });
                return;
            }
            _blocks.Add(block);
        }

        private void AddGraph(Graph graph, ExpressionContext context)
        {
            var rows = DataRows(graph, context);
            var chart = new ChartBlock
            {
                Title = graph.Titles.Count > 0 ? Convert.ToString(Guard(() => ExpressionEvaluator.Evaluate(graph.Titles[0].Text, context), null)) : graph.Name
            };
            var cartesian = graph.CoordinateSystems.OfType<CartesianCoordinateSystem>().FirstOrDefault();
            chart.XTitle = cartesian?.XAxis?.Title;
            chart.YTitle = cartesian?.YAxis?.Title;
            var categories = new List<string>();
            foreach (var series in graph.Series.OfType<CartesianSeries>())
            {
                var data = new ChartSeries
                {
                    Name = series.LegendItem.Value ?? series.Name,
                    Bars = series is BarSeries,
                    Color = series is LineSeries line && line.LineStyle.LineColor != System.Drawing.Color.Empty ? line.LineStyle.LineColor
                        : series.DataPointStyle.BackgroundColor != System.Drawing.Color.Empty ? series.DataPointStyle.BackgroundColor : System.Drawing.Color.Black
                };
                foreach (var row in rows)
                {
                    var rc = context.WithRow(row);
                    if (series.CategoryGroup != null && !Guard(() => ExpressionEvaluator.Passes(series.CategoryGroup.Filters, rc), false)) continue;
                    if (series.SeriesGroup != null && !Guard(() => ExpressionEvaluator.Passes(series.SeriesGroup.Filters, rc), false)) continue;
                    var xv = series.X == null ? (object)categories.Count : Guard(() => ExpressionEvaluator.Evaluate(series.X, rc), null);
                    var yv = Guard(() => ExpressionEvaluator.Evaluate(series.Y, rc), null);
                    if (!ExpressionEvaluator.TryNumber(yv, out var y) || double.IsNaN(y) || double.IsInfinity(y)) continue;
                    double x;
                    if (xv is DateTime) chart.XIsDate = true;
                    if (!ExpressionEvaluator.TryNumber(xv, out x))
                    {
                        var label = Convert.ToString(xv, CultureInfo.CurrentCulture);
                        int index = categories.IndexOf(label);
                        if (index < 0) { categories.Add(label); index = categories.Count - 1; }
                        x = index;
                    }
                    data.Points.Add(new KeyValuePair<double, double>(x, y));
                }
                if (data.Points.Count > 0) chart.Series.Add(data);
            }
            chart.Categories = categories.Count > 0 ? categories.ToArray() : null;
            _blocks.Add(chart);
        }
    }
}
