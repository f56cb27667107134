// Stand-in for Telerik Reporting's PDF rendering extension: writes the laid-out blocks as a plain A4 PDF
// (Helvetica text, tables as ruled text columns, graphs as line/bar plots).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Telerik.Reporting.Processing
{
    internal static class PdfWriter
    {
        /// <summary>
        /// Every page is A4 in points with 40-point margins, whatever the report's PageSettings
        /// say; Telerik uses the report's paper size and margins.
        /// </summary>
        private const double PageWidth = 595, PageHeight = 842, Margin = 40;

        private sealed class Page
        {
            public readonly StringBuilder Content = new StringBuilder();
            public double Y = PageHeight - Margin;
        }

        public static byte[] Write(List<Block> blocks)
        {
            var pages = new List<Page> { new Page() };
            Page page = pages[0];
            Func<double, Page> ensure = height =>
            {
                if (page.Y - height < Margin) { page = new Page(); pages.Add(page); }
                return page;
            };
            foreach (var block in blocks)
            {
                switch (block)
                {
                    case PageBreakBlock _:
                        if (page.Content.Length > 0) { page = new Page(); pages.Add(page); }
                        break;
                    case TextBlock t:
                        foreach (var line in Wrap(t.Text, t.Size, PageWidth - 2 * Margin))
                        {
                            ensure(t.Size * 1.4);
                            page.Y -= t.Size * 1.4;
                            Text(page.Content, Margin, page.Y, t.Size, t.Bold, line);
                        }
                        page.Y -= 2;
                        break;
                    case TableBlock tb:
                        int columns = Math.Max(tb.Header?.Length ?? 0, tb.Rows.Count > 0 ? tb.Rows.Max(r => r.Length) : 0);
                        if (columns == 0) break;
                        double width = (PageWidth - 2 * Margin) / columns;
                        var all = new List<Tuple<string[], bool>>();
                        if (tb.Header != null) all.Add(Tuple.Create(tb.Header, true));
                        all.AddRange(tb.Rows.Select(r => Tuple.Create(r, false)));
                        foreach (var row in all)
                        {
                            ensure(13);
                            page.Y -= 13;
                            for (int c = 0; c < row.Item1.Length; c++)
                                Text(page.Content, Margin + c * width + 2, page.Y + 3, 8, row.Item2, Fit(row.Item1[c], 8, width - 4));
                            page.Content.AppendFormat(CultureInfo.InvariantCulture, "0.5 w {0:0.##} {1:0.##} {2:0.##} 13 re S\n", Margin, page.Y, width * columns);
                        }
                        page.Y -= 6;
                        break;
                    case ChartBlock chart:
                        ensure(210);
                        DrawChart(page, chart);
                        break;
                }
            }
            return Assemble(pages);
        }

        private static void DrawChart(Page page, ChartBlock chart)
        {
            var sb = page.Content;
            page.Y -= 14;
            Text(sb, Margin, page.Y, 10, true, chart.Title ?? "");
            double left = Margin + 40, right = PageWidth - Margin - 110, top = page.Y - 8, bottom = top - 160;
            sb.AppendFormat(CultureInfo.InvariantCulture, "0 G 0.5 w {0:0.##} {1:0.##} {2:0.##} {3:0.##} re S\n", left, bottom, right - left, top - bottom);
            var points = chart.Series.SelectMany(s => s.Points).ToList();
            if (points.Count > 0)
            {
                double minX = points.Min(p => p.Key), maxX = points.Max(p => p.Key);
                double minY = Math.Min(0, points.Min(p => p.Value)), maxY = points.Max(p => p.Value);
                if (maxX == minX) { minX -= 1; maxX += 1; }
                if (maxY == minY) maxY = minY + 1;
                Func<double, double> px = x => left + (x - minX) / (maxX - minX) * (right - left);
                Func<double, double> py = y => bottom + (y - minY) / (maxY - minY) * (top - bottom);
                Text(sb, Margin, top - 6, 7, false, Fit(Label(maxY), 7, 38));
                Text(sb, Margin, bottom, 7, false, Fit(Label(minY), 7, 38));
                Text(sb, left, bottom - 10, 7, false, AxisLabel(minX, chart));
                var maxLabel = AxisLabel(maxX, chart);
                Text(sb, right - maxLabel.Length * 3.5, bottom - 10, 7, false, maxLabel);
                double legendY = top;
                foreach (var s in chart.Series)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "{0:0.###} {1:0.###} {2:0.###} RG {0:0.###} {1:0.###} {2:0.###} rg 0.8 w\n", s.Color.R / 255.0, s.Color.G / 255.0, s.Color.B / 255.0);
                    var ordered = s.Points.OrderBy(p => p.Key).ToList();
                    if (s.Bars)
                        foreach (var p in ordered)
                            sb.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} m {0:0.##} {2:0.##} l S\n", px(p.Key), py(Math.Max(minY, 0)), py(p.Value));
                    else if (ordered.Count == 1)
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} 2 2 re f\n", px(ordered[0].Key) - 1, py(ordered[0].Value) - 1);
                    else
                    {
                        for (int i = 0; i < ordered.Count; i++)
                            sb.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} {2}\n", px(ordered[i].Key), py(ordered[i].Value), i == 0 ? "m" : "l");
                        sb.Append("S\n");
                    }
                    if (!string.IsNullOrEmpty(s.Name) && legendY > bottom)
                    {
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} 6 6 re f\n", right + 6, legendY - 7);
                        Text(sb, right + 15, legendY - 7, 7, false, Fit(s.Name, 7, 90));
                        legendY -= 10;
                    }
                }
                sb.Append("0 G 0 g\n");
            }
            else
                Text(sb, left + 10, (top + bottom) / 2, 8, false, "No data");
            if (!string.IsNullOrEmpty(chart.XTitle)) Text(sb, left, bottom - 20, 7, false, Fit(chart.XTitle, 7, right - left));
            if (!string.IsNullOrEmpty(chart.YTitle)) Text(sb, Margin, top + 2, 7, false, Fit(chart.YTitle, 7, right - Margin));
            page.Y = bottom - 26;
        }

        private static string Label(double v) => v.ToString("0.##", CultureInfo.InvariantCulture);

        private static string AxisLabel(double x, ChartBlock chart)
        {
            if (chart.XIsDate) return DateTime.FromOADate(x).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            if (chart.Categories != null && x >= 0 && x < chart.Categories.Length && x == Math.Floor(x)) return chart.Categories[(int)x];
            return Label(x);
        }

        private static IEnumerable<string> Wrap(string text, double size, double width)
        {
            // Width is estimated at half the font size per character, not measured: at 10 points
            // across 515 points, 103 characters fit.
            int max = Math.Max(10, (int)(width / (size * 0.5)));
            foreach (var paragraph in text.Replace("\r", "").Split('\n'))
            {
                var line = new StringBuilder();
                foreach (var word in paragraph.Split(' '))
                {
                    if (line.Length > 0 && line.Length + 1 + word.Length > max) { yield return line.ToString(); line.Clear(); }
                    if (line.Length > 0) line.Append(' ');
                    line.Append(word);
                }
                yield return line.ToString();
            }
        }

        private static string Fit(string s, double size, double width)
        {
            s = (s ?? "").Replace("\r", " ").Replace("\n", " ");
            int max = Math.Max(1, (int)(width / (size * 0.5)));
            // Text is cut to one line ending in "~" rather than wrapped; Telerik text boxes that
            // can grow show all of it.
            return s.Length <= max ? s : s.Substring(0, Math.Max(1, max - 1)) + "~";
        }

        private static void Text(StringBuilder sb, double x, double y, double size, bool bold, string text)
        {
            sb.AppendFormat(CultureInfo.InvariantCulture, "BT /{0} {1:0.#} Tf {2:0.##} {3:0.##} Td (", bold ? "F2" : "F1", size, x, y);
            foreach (char c in text)
            {
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
                else if (c < 32) sb.Append(' ');
                else if (c > 255) sb.Append('?');
                else sb.Append(c);
            }
            sb.Append(") Tj ET\n");
        }

        private static byte[] Assemble(List<Page> pages)
        {
            var latin1 = Encoding.GetEncoding(28591);
            var objects = new List<string>();
            // 1 catalog, 2 pages, 3 and 4 fonts, then a page and its content per page.
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (5 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < pages.Count; i++)
            {
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + (6 + 2 * i) + " 0 R >>");
                var content = pages[i].Content.ToString();
                objects.Add("<< /Length " + latin1.GetByteCount(content) + " >>\nstream\n" + content + "endstream");
            }
            using (var ms = new MemoryStream())
            {
                Action<string> write = s => { var b = latin1.GetBytes(s); ms.Write(b, 0, b.Length); };
                write("%PDF-1.4\n");
                var offsets = new List<long>();
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(ms.Position);
                    write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = ms.Position;
                write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (var o in offsets) write(o.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
                write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                return ms.ToArray();
            }
        }
    }
}
