// Stand-in for Telerik Reporting (Telerik.Reporting): the report item model (reports, sections, text boxes,
// tables, sub-reports, data sources) that the report layouts build and the renderer walks.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public enum FilterOperator { Equal, NotEqual, GreaterThan, GreaterOrEqual, LessThan, LessOrEqual, Like, NotLike, In, NotIn, TopN, BottomN }
    public enum SortDirection { Asc, Desc }
    public enum PageBreak { None, Before, After, BeforeAndAfter }
    public enum SimpleType { String, Integer, Float, DateTime, Boolean }
    public enum ReportParameterType { String, Integer, Float, DateTime, Boolean }

    public class Filter
    {
        public Filter() { }
        public Filter(string expression, FilterOperator op, string value) { Expression = expression; Operator = op; Value = value; }
        public string Expression { get; set; }
        public FilterOperator Operator { get; set; }
        public string Value { get; set; }
    }

    public class FilterCollection : List<Filter>
    {
        public void Add(string expression, FilterOperator op, string value) => Add(new Filter(expression, op, value));
    }

    public class Sorting
    {
        public Sorting() { }
        public Sorting(string expression, SortDirection direction) { Expression = expression; Direction = direction; }
        public string Expression { get; set; }
        public SortDirection Direction { get; set; }
    }

    public class Grouping
    {
        public Grouping() { }
        public Grouping(string expression) { Expression = expression; }
        public string Expression { get; set; }
    }

    public class GroupingCollection : List<Grouping>
    {
        public void Add(string expression) => Add(new Grouping(expression));
    }

    /// <summary>Binds a property of an item (Visible, DataSource, Value...) to an expression evaluated when rendering.</summary>
    public class Binding
    {
        public Binding() { }
        public Binding(string propertyPath, string expression) { PropertyPath = propertyPath; Expression = expression; }
        public string PropertyPath { get; set; }
        public string Expression { get; set; }
    }

    public class ReportItemCollection : List<ReportItemBase>
    {
        private readonly ReportItemBase _owner;
        public ReportItemCollection(ReportItemBase owner) { _owner = owner; }
        public new void Add(ReportItemBase item) { item.Parent = _owner; base.Add(item); }
        public new void AddRange(IEnumerable<ReportItemBase> items) { foreach (var i in items) Add(i); }
        /// <summary>Items by name, searched in the whole tree below the owner when recursive.</summary>
        public ReportItemBase[] Find(string name, bool recursive)
        {
            var found = new List<ReportItemBase>();
            foreach (var i in this)
            {
                if (i.Name == name) found.Add(i);
                if (recursive) found.AddRange(i.Items.Find(name, true));
            }
            return found.ToArray();
        }
    }

    public abstract class ReportItemBase
    {
        protected ReportItemBase() { Items = new ReportItemCollection(this); }
        public string Name { get; set; }
        public Style Style { get; } = new Style();
        public string StyleName { get; set; }
        public bool Visible { get { return Style.Visible; } set { Style.Visible = value; } }
        public ReportItemCollection Items { get; }
        public List<Binding> Bindings { get; } = new List<Binding>();
        public List<FormattingRule> ConditionalFormatting { get; } = new List<FormattingRule>();
        public ReportItemBase Parent { get; internal set; }
        public Report Report { get { var p = this; while (p != null && !(p is Report)) p = p.Parent; return (Report)p; } }
    }

    public abstract class ReportItem : ReportItemBase
    {
        public PointU Location { get; set; }
        public SizeU Size { get; set; }
        public Unit Width { get { return Size.Width; } set { Size = new SizeU(value, Size.Height); } }
        public Unit Height { get { return Size.Height; } set { Size = new SizeU(Size.Width, value); } }
        public bool KeepTogether { get; set; }
        public PageBreak PageBreak { get; set; }
    }

    public abstract class TextItemBase : ReportItem
    {
        public string Value { get; set; }
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool Multiline { get; set; } = true;
        public string Format { get; set; }
    }

    public class TextBox : TextItemBase { }
    public class HtmlTextBox : TextItemBase { }
    public class Panel : ReportItem { }

    public class SubReport : ReportItem
    {
        public ReportSource ReportSource { get; set; }
    }

    /// <summary>An item that repeats over the rows of its DataSource.</summary>
    public abstract class DataItem : ReportItem
    {
        public object DataSource { get; set; }
        public FilterCollection Filters { get; } = new FilterCollection();
        public List<Sorting> Sortings { get; } = new List<Sorting>();
        public string NoDataMessage { get; set; }
        public Style NoDataStyle { get; } = new Style();
    }

    public abstract class ReportSectionBase : ReportItemBase
    {
        public Unit Height { get; set; }
        public PageBreak PageBreak { get; set; }
        public bool KeepTogether { get; set; }
        public bool PrintOnFirstPage { get; set; } = true;
        public bool PrintOnLastPage { get; set; } = true;
    }

    public class DetailSection : ReportSectionBase { }
    public class PageHeaderSection : ReportSectionBase { }
    public class PageFooterSection : ReportSectionBase { }
    public class ReportHeaderSection : ReportSectionBase { }
    public class ReportFooterSection : ReportSectionBase { }
    public class GroupHeaderSection : ReportSectionBase { }
    public class GroupFooterSection : ReportSectionBase { }

    public class Group
    {
        public string Name { get; set; }
        public GroupHeaderSection GroupHeader { get; set; }
        public GroupFooterSection GroupFooter { get; set; }
        public GroupingCollection Groupings { get; } = new GroupingCollection();
        public List<Sorting> Sortings { get; } = new List<Sorting>();
        public FilterCollection Filters { get; } = new FilterCollection();
    }

    public class ReportParameter
    {
        public ReportParameter() { }
        public ReportParameter(string name, ReportParameterType type, object value) { Name = name; Type = type; Value = value; }
        public string Name { get; set; }
        public string Text { get; set; }
        public ReportParameterType Type { get; set; }
        public object Value { get; set; }
        public bool AllowNull { get; set; }
        public bool AllowBlank { get; set; } = true;
        public bool Visible { get; set; }
    }

    public class ReportParameterCollection : List<ReportParameter>
    {
        /// <summary>The parameter of that name; an unknown name throws, as the reports expect every name they set to be declared.</summary>
        public ReportParameter this[string name]
        {
            get
            {
                var p = this.FirstOrDefault(x => x.Name == name);
                if (p == null) throw new ArgumentException("No report parameter named " + name, nameof(name));
                return p;
            }
        }
    }

    public class PageSettings
    {
        public bool Landscape { get; set; }
        public MarginsU Margins { get; set; }
        public System.Drawing.Printing.PaperKind PaperKind { get; set; } = System.Drawing.Printing.PaperKind.A4;
    }

    /// <summary>A report document: sections with items, parameters and groups.</summary>
    public class Report : ReportItemBase, ISupportInitialize
    {
        public object DataSource { get; set; }
        public Unit Width { get; set; }
        public string DocumentName { get; set; }
        public ReportParameterCollection ReportParameters { get; } = new ReportParameterCollection();
        public PageSettings PageSettings { get; } = new PageSettings();
        public List<Group> Groups { get; } = new List<Group>();
        public List<StyleRule> StyleSheet { get; } = new List<StyleRule>();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public abstract class ReportSource { }

    public class InstanceReportSource : ReportSource
    {
        public Report ReportDocument { get; set; }
    }

    public class DataColumn
    {
        public DataColumn() { }
        public DataColumn(string name, SimpleType type) { Name = name; Type = type; }
        public string Name { get; set; }
        public SimpleType Type { get; set; }
    }

    /// <summary>Comma separated text with an optional header line; the renderer reads it as rows.</summary>
    public class CsvDataSource
    {
        public string Name { get; set; }
        public object Source { get; set; }
        public bool HasHeaders { get; set; }
        public char[] FieldSeparators { get; set; } = { ',' };
        public char[] RecordSeparators { get; set; } = { '\r', '\n' };
        public List<DataColumn> Columns { get; } = new List<DataColumn>();

        /// <summary>The records as name/value rows (header names, or the declared columns, or Column1..n).</summary>
        public IEnumerable<IDictionary<string, object>> GetRows()
        {
            var text = Source == null ? "" : Source.ToString();
            var records = text.Split(RecordSeparators, StringSplitOptions.RemoveEmptyEntries);
            string[] names = null;
            int start = 0;
            if (HasHeaders && records.Length > 0) { names = records[0].Split(FieldSeparators); start = 1; }
            else if (Columns.Count > 0) names = Columns.Select(c => c.Name).ToArray();
            for (int i = start; i < records.Length; i++)
            {
                // Fields are split at every separator with no quoting, so a separator inside
                // quotes still starts a new field; Telerik's CsvDataSource honours a text
                // qualifier.
                var fields = records[i].Split(FieldSeparators);
                var row = new Dictionary<string, object>();
                for (int f = 0; f < fields.Length; f++)
                {
                    var name = names != null && f < names.Length ? names[f] : "Column" + (f + 1);
                    var column = Columns.FirstOrDefault(c => c.Name == name);
                    object value = fields[f];
                    // Only Float columns are converted here; Integer, DateTime and Boolean columns
                    // stay strings, while Telerik converts each column to its declared type.
                    if (column != null && column.Type == SimpleType.Float && double.TryParse(fields[f], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d))
                        value = d;
                    row[name] = value;
                }
                yield return row;
            }
        }
    }

    public class TableBodyColumn
    {
        public TableBodyColumn() { }
        public TableBodyColumn(Unit width) { Width = width; }
        public Unit Width { get; set; }
    }

    public class TableBodyRow
    {
        public TableBodyRow() { }
        public TableBodyRow(Unit height) { Height = height; }
        public Unit Height { get; set; }
    }

    public class TableBody
    {
        private readonly Table _table;
        private readonly Dictionary<Tuple<int, int>, ReportItem> _cells = new Dictionary<Tuple<int, int>, ReportItem>();
        internal TableBody(Table table) { _table = table; }
        public List<TableBodyColumn> Columns { get; } = new List<TableBodyColumn>();
        public List<TableBodyRow> Rows { get; } = new List<TableBodyRow>();
        public void SetCellContent(int row, int column, ReportItem item)
        {
            _cells[Tuple.Create(row, column)] = item;
            item.Parent = _table;
        }
        public ReportItem GetCellContent(int row, int column)
        {
            ReportItem item;
            return _cells.TryGetValue(Tuple.Create(row, column), out item) ? item : null;
        }
    }

    public class TableGroup
    {
        public string Name { get; set; }
        public ReportItem ReportItem { get; set; }
        public GroupingCollection Groupings { get; } = new GroupingCollection();
        public List<Sorting> Sortings { get; } = new List<Sorting>();
        public FilterCollection Filters { get; } = new FilterCollection();
        public List<TableGroup> ChildGroups { get; } = new List<TableGroup>();
    }

    /// <summary>A table: column headers from the column groups' items, one body row set per data row.</summary>
    public class Table : DataItem
    {
        public Table() { Body = new TableBody(this); }
        public TableBody Body { get; }
        public List<TableGroup> ColumnGroups { get; } = new List<TableGroup>();
        public List<TableGroup> RowGroups { get; } = new List<TableGroup>();
        public bool ColumnHeadersPrintOnEveryPage { get; set; }
    }

    /// <summary>A table whose single cell (usually a panel) repeats once per data row.</summary>
    public class List : Table { }
}

namespace Telerik.Reporting.Expressions
{
    /// <summary>Marks a public static method that report expressions may call by its full name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class FunctionAttribute : Attribute
    {
        public string Category { get; set; }
        public string Namespace { get; set; }
        public string Description { get; set; }
    }
}
