/*
 * Declares the controls of a Telerik Reporting report: a detail section, two tables, several
 * subreports, three graphs, and the coordinate systems, axes and line or bar series that belong
 * with those graphs. The constructor does nothing but call InitializeComponent, so every field
 * below keeps its default null until that call assigns it. Public fields can be read or replaced
 * by any code holding the report instance, while private fields are reachable only from inside
 * this class.
 */
namespace Osprey.Light.Reports.Layouts.EN50160_2010
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    
    /// <summary>
    /// Summary description for EventsAssessmentSubReport.
    /// </summary>
    public partial class EventsAssessmentSubReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Telerik.Reporting.DetailSection detail;
        /// <summary>
        /// Public, like VoltageSwellsTable, so code outside the class can reach the table object
        /// directly rather than searching the report's item tree.
        /// </summary>
        public Telerik.Reporting.Table VoltageDipsTable;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox textBox11;
        private Telerik.Reporting.TextBox textBox13;
        private Telerik.Reporting.TextBox textBox14;
        private Telerik.Reporting.TextBox textBox15;
        private Telerik.Reporting.TextBox textBox16;
        private Telerik.Reporting.TextBox textBox19;
        private Telerik.Reporting.TextBox textBox21;
        private Telerik.Reporting.TextBox textBox23;
        private Telerik.Reporting.TextBox textBox18;
        private Telerik.Reporting.TextBox textBox20;
        private Telerik.Reporting.TextBox textBox22;
        public Telerik.Reporting.SubReport EventChronologySubReport;
        /// <summary>
        /// Nothing in this class ties these private coordinate system, axis and series fields to a
        /// particular graph, so any grouping with a graph exists only where they are assigned.
        /// </summary>
        private CartesianCoordinateSystem scatterPlotCoordinateSystem;
        private GraphAxis xLogarithmicAxis;
        private GraphAxis yNumericAxis;
        private LineSeries labelSeries;
        private LineSeries annotationSeries;
        private LineSeries dataSeries;
        public Graph EN50160ScatterPlotGraph;
        /// <summary>
        /// A public CsvDataSource field, so outside code can reach this data source object just as
        /// it can the public graphs and subreports.
        /// </summary>
        public CsvDataSource ScatterAnnotationSource;
        /// <summary>
        /// The graph, its coordinate system and both axes are public, so code outside the class can
        /// reach the axes without going through the graph.
        /// </summary>
        public Graph HourOfDayGraph;
        public CartesianCoordinateSystem CartesianCoordinateSystem;
        public GraphAxis XAxisHourOfDay;
        public GraphAxis YAxisHourOfDay;
        /// <summary>
        /// Bar series without a numeric suffix, together with those from B3Series to T3Series
        /// further down, mirror the set whose names end in 2; only the names pair them, so adding
        /// or removing one series usually needs the matching change in the other set.
        /// </summary>
        private BarSeries ShortInterruptionSeries;
        private BarSeries OverVoltageSeries;
        private BarSeries UnderVoltageSeries;
        private BarSeries LongInterruptionSeries;
        private BarSeries A1Series;
        private BarSeries A2Series;
        private BarSeries A3Series;
        private BarSeries A4Series;
        private BarSeries A5Series;
        private BarSeries B1Series;
        private BarSeries B2Series;
        public Graph DayOfWeekGraph;
        /// <summary>
        /// Unlike CartesianCoordinateSystem above, this coordinate system field is private, while
        /// its two axes stay public.
        /// </summary>
        private CartesianCoordinateSystem cartesianCoordinateSystem1;
        public GraphAxis graphAxis1;
        public GraphAxis graphAxis2;
        /// <summary>
        /// Start of the second series set, whose members are listed in a different order from the
        /// first set.
        /// </summary>
        private BarSeries A2Series2;
        private BarSeries ShortInterruptionSeries2;
        private BarSeries OvervoltageSeries2;
        private BarSeries UndervoltageSeries2;
        private BarSeries LongInterruptionSeries2;
        private BarSeries A1Series2;
        private BarSeries A3Series2;
        private BarSeries A4Series2;
        private BarSeries A5Series2;
        private BarSeries B1Series2;
        private BarSeries B2Series2;
        public SubReport InterruptionAssessmentSubReport;
        public SubReport EventListSubReport;
        private TextBox textBox24;
        private TextBox textBox25;
        private TextBox textBox1;
        private TextBox textBox3;
        public Table VoltageSwellsTable;
        private TextBox textBox4;
        private TextBox textBox6;
        private TextBox textBox7;
        private TextBox textBox9;
        private TextBox textBox10;
        private TextBox textBox12;
        private TextBox textBox17;
        private TextBox textBox27;
        private TextBox textBox29;
        private TextBox textBox30;
        private BarSeries B3Series;
        private BarSeries B4Series;
        private BarSeries B5Series;
        private BarSeries C1Series;
        private BarSeries C2Series;
        private BarSeries C3Series;
        private BarSeries C4Series;
        private BarSeries C5Series;
        private BarSeries D1Series;
        private BarSeries D2Series;
        private BarSeries D3Series;
        private BarSeries D4Series;
        private BarSeries D5Series;
        private BarSeries X1Series;
        private BarSeries X2Series;
        private BarSeries X3Series;
        private BarSeries X4Series;
        private BarSeries X5Series;
        private BarSeries S1Series;
        private BarSeries S2Series;
        private BarSeries S3Series;
        private BarSeries T1Series;
        private BarSeries T2Series;
        private BarSeries T3Series;
        /// <summary>
        /// Listed under the name B3Series3, yet it sits among the second set, between T3Series and
        /// B4Series2.
        /// </summary>
        private BarSeries B3Series3;
        private BarSeries B4Series2;
        private BarSeries B5Series2;
        private BarSeries C1Series2;
        private BarSeries C2Series2;
        private BarSeries C3Series2;
        private BarSeries C4Series2;
        private BarSeries C5Series2;
        private BarSeries D1Series2;
        private BarSeries D2Series2;
        private BarSeries D3Series2;
        private BarSeries D4Series2;
        private BarSeries D5Series2;
        private BarSeries X1Series2;
        private BarSeries X2Series2;
        private BarSeries X3Series2;
        private BarSeries X4Series2;
        private BarSeries X5Series2;
        private BarSeries S1Series2;
        private BarSeries S2Series2;
        private BarSeries S3Series2;
        private BarSeries T1Series2;
        private BarSeries T2Series2;
        private BarSeries T3Series2;
        
        /// <summary>
        /// Leaves all work to InitializeComponent; no field is set here before that call returns.
        /// </summary>
        public EventsAssessmentSubReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            this.InitializeComponent();
        }
    }
}
