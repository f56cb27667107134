// Stand-in for Telerik Reporting's DOCX rendering extension: writes the laid-out blocks as a minimal Word document
// (paragraphs, tables, and each graph as a table of its series).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;

namespace Telerik.Reporting.Processing
{
    internal static class DocxWriter
    {
        public static byte[] Write(List<Block> blocks)
        {
            var body = new StringBuilder();
            foreach (var block in blocks)
            {
                switch (block)
                {
                    case PageBreakBlock _:
                        body.Append("<w:p><w:r><w:br w:type=\"page\"/></w:r></w:p>");
                        break;
                    case TextBlock t:
                        Paragraph(body, t.Text, t.Size, t.Bold);
                        break;
                    case TableBlock tb:
                        var rows = new List<string[]>();
                        if (tb.Header != null) rows.Add(tb.Header);
                        rows.AddRange(tb.Rows);
                        Table(body, rows, tb.Header != null);
                        break;
                    // A graph is written as its title and a table of point counts and extremes;
                    // Telerik's DOCX output draws the graph itself.
                    case ChartBlock chart:
                        Paragraph(body, chart.Title ?? "", 10, true);
                        var summary = new List<string[]> { new[] { "Series", "Points", "Minimum", "Maximum" } };
                        summary.AddRange(chart.Series.Select(s => new[]
                        {
                            s.Name ?? "", s.Points.Count.ToString(CultureInfo.InvariantCulture),
                            s.Points.Min(p => p.Value).ToString("0.###", CultureInfo.CurrentCulture),
                            s.Points.Max(p => p.Value).ToString("0.###", CultureInfo.CurrentCulture)
                        }));
                        Table(body, summary, true);
                        break;
                }
            }
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    Entry(zip, "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>");
                    Entry(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>");
                    // Page size and margins are fixed in twips (A4, 800 each side) whatever the
                    // report's PageSettings say; Telerik takes them from the report.
                    Entry(zip, "word/document.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" + body + "<w:sectPr><w:pgSz w:w=\"11906\" w:h=\"16838\"/><w:pgMar w:top=\"800\" w:right=\"800\" w:bottom=\"800\" w:left=\"800\" w:header=\"0\" w:footer=\"0\" w:gutter=\"0\"/></w:sectPr></w:body></w:document>");
                }
                return ms.ToArray();
            }
        }

        private static void Paragraph(StringBuilder body, string text, double size, bool bold)
        {
            body.Append("<w:p><w:r><w:rPr>").Append(bold ? "<w:b/>" : "")
                .AppendFormat(CultureInfo.InvariantCulture, "<w:sz w:val=\"{0}\"/>", (int)(size * 2))
                .Append("</w:rPr><w:t xml:space=\"preserve\">").Append(SecurityElement.Escape(text)).Append("</w:t></w:r></w:p>");
        }

        private static void Table(StringBuilder body, List<string[]> rows, bool header)
        {
            body.Append("<w:tbl><w:tblPr><w:tblBorders><w:top w:val=\"single\" w:sz=\"4\"/><w:left w:val=\"single\" w:sz=\"4\"/><w:bottom w:val=\"single\" w:sz=\"4\"/><w:right w:val=\"single\" w:sz=\"4\"/><w:insideH w:val=\"single\" w:sz=\"4\"/><w:insideV w:val=\"single\" w:sz=\"4\"/></w:tblBorders></w:tblPr>");
            for (int r = 0; r < rows.Count; r++)
            {
                body.Append("<w:tr>");
                foreach (var cell in rows[r])
                {
                    body.Append("<w:tc><w:p><w:r>").Append(header && r == 0 ? "<w:rPr><w:b/></w:rPr>" : "")
                        .Append("<w:t xml:space=\"preserve\">").Append(SecurityElement.Escape(cell ?? "")).Append("</w:t></w:r></w:p></w:tc>");
                }
                body.Append("</w:tr>");
            }
            body.Append("</w:tbl><w:p/>");
        }

        private static void Entry(ZipArchive zip, string name, string text)
        {
            var entry = zip.CreateEntry(name);
            using (var s = entry.Open())
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                s.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
