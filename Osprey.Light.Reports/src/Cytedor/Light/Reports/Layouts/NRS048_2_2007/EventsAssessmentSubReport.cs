/*
 * Lays out one A4 portrait section with 10 mm margins. It holds an event-count table, an NRS048
 * scatter plot, hour-of-day and day-of-week bar graphs, and three embedded subreports, all at
 * fixed places in a single detail section. The scatter plot reads rows from a CSV text stored in
 * the resources. The table and both bar graphs read the count fields Y, X1, X2, S, T, Z1, Z2,
 * Swell, Interruption, Overvoltage and Undervoltage from whatever data they are given. Callers
 * supply data and subreport documents through the public fields once the constructor has run.
 */
namespace Osprey.Light.Reports.Layouts.NRS048_2_2007
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Summary description for EventsAssessmentSubReport.
    /// </summary>
    public class EventsAssessmentSubReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// KeepTogether is false, so this 8.74 inch section may split across pages.
        /// </summary>
        private Telerik.Reporting.DetailSection detail;
        /// <summary>
        /// Body cells are bound in the same order as the header groups: Y, X1, X2, S, T, Z1, Z2,
        /// Swell, Interruption, Over Voltage, Under Voltage. Changing either side alone mislabels
        /// the counts.
        /// </summary>
        public Telerik.Reporting.Table EventsAssessmentTable;
        /// <summary>
        /// Body cells are textBox2, 13, 11, 12, 4, 6, 8, 10, 19, 21 and 23, in column order.
        /// textBox13 sits in column 1 (X1) and textBox11 in column 2 (X2), so the numbering does
        /// not follow the columns.
        /// </summary>
        private TextBox textBox2;
        private TextBox textBox11;
        private TextBox textBox12;
        private TextBox textBox13;
        /// <summary>
        /// Header labels are textBox14 to 17, then 3, 5, 7, 9, 18, 20 and 22, each the ReportItem
        /// of one column group in that order.
        /// </summary>
        private TextBox textBox14;
        private TextBox textBox15;
        private TextBox textBox16;
        private TextBox textBox17;
        private TextBox textBox4;
        private TextBox textBox6;
        private TextBox textBox8;
        private TextBox textBox10;
        private TextBox textBox19;
        private TextBox textBox21;
        private TextBox textBox23;
        private TextBox textBox3;
        private TextBox textBox5;
        private TextBox textBox7;
        private TextBox textBox9;
        private TextBox textBox18;
        private TextBox textBox20;
        private TextBox textBox22;
        /// <summary>
        /// EventChronologySubReport, InterruptionAssessmentSubReport and EventListSubReport all
        /// start with a null ReportDocument, so they render nothing until a document is assigned.
        /// </summary>
        public Telerik.Reporting.SubReport EventChronologySubReport;
        /// <summary>
        /// Pairs the logarithmic duration axis with a residual-voltage axis fixed at 0 to 120, with
        /// labels every 10.
        /// </summary>
        private CartesianCoordinateSystem scatterPlotCoordinateSystem;
        private GraphAxis xLogarithmicAxis;
        private GraphAxis yNumericAxis;
        /// <summary>
        /// Marker and line are hidden, so each "L" row shows only its Label text at its (Duration,
        /// ResidualVoltage) point.
        /// </summary>
        private LineSeries labelSeries;
        private LineSeries annotationSeries;
        private LineSeries dataSeries;
        /// <summary>
        /// Rows are split by RecordType. "T" rows draw the black reference lines, "D" rows draw red
        /// star points, and "L" rows place text labels only. Duration sits on a log axis from 0.01
        /// to 1000, so a zero or negative duration cannot be plotted.
        /// </summary>
        public Telerik.Reporting.Graph NRS048ScatterPlotGraph;
        /// <summary>
        /// Columns are RecordType, ResidualVoltage (float), Duration (float) and Label. The text
        /// needs a header row and uses commas as separators.
        /// </summary>
        public Telerik.Reporting.CsvDataSource ScatterAnnotationSource;
        /// <summary>
        /// DataSource starts null. Rows need HourOfDay (axis 0 to 23) plus one count field per
        /// event class, and those counts are stacked.
        /// </summary>
        public Telerik.Reporting.Graph HourOfDayGraph;
        /// <summary>
        /// The hour axis spans 0 to 23 and labels every second hour, for example 0, 2, 4.
        /// </summary>
        public Telerik.Reporting.CartesianCoordinateSystem CartesianCoordinateSystem;
        public Telerik.Reporting.GraphAxis XAxisHourOfDay;
        public Telerik.Reporting.GraphAxis YAxisHourOfDay;
        /// <summary>
        /// Every series groups by HourOfDay through graphGroup1, so all rows with the same hour
        /// stack into one column. Colours match the day-of-week series of the same class.
        /// </summary>
        private BarSeries InterruptionSeries;
        private BarSeries OvervoltageSeries;
        private BarSeries UndervoltageSeries;
        private BarSeries X1Series;
        private BarSeries X2Series;
        private BarSeries SSeries;
        private BarSeries TSeries;
        private BarSeries Z1Series;
        private BarSeries Z2Series;
        private BarSeries SwellSeries;
        private BarSeries YSeries;
        /// <summary>
        /// DayOfWeek runs from 1 to 7, where 1 is Sunday. Unlike the hour graph, its bars are not
        /// stacked.
        /// </summary>
        public Telerik.Reporting.Graph DayOfWeekGraph;
        /// <summary>
        /// The day axis is fixed to 1 through 7.
        /// </summary>
        private CartesianCoordinateSystem cartesianCoordinateSystem1;
        public GraphAxis graphAxis1;
        public GraphAxis graphAxis2;
        /// <summary>
        /// SSeries2 also hides its own legend item, although this graph's whole legend is already
        /// hidden.
        /// </summary>
        private BarSeries SSeries2;
        private BarSeries InterruptionSeries2;
        private BarSeries OvervoltageSeries2;
        private BarSeries UndervoltageSeries2;
        private BarSeries X1Series2;
        private BarSeries X2Series2;
        private BarSeries TSeries2;
        private BarSeries Z1Series2;
        private BarSeries Z2Series2;
        private BarSeries SwellSeries2;
        private BarSeries YSeries2;
        /// <summary>
        /// Placed at 19.9 cm, just below the graphs; the event list follows at 21.2 cm.
        /// </summary>
        public Telerik.Reporting.SubReport InterruptionAssessmentSubReport;
        public Telerik.Reporting.SubReport EventListSubReport;

        public EventsAssessmentSubReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup detailTableGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.InstanceReportSource instanceReportSource3 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.GraphGroup annotationCategoryGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup dataCategoryGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup LabelCategoryGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphTitle graphTitle1 = new Telerik.Reporting.GraphTitle();
            Telerik.Reporting.LogarithmicScale logarithmicScale1 = new Telerik.Reporting.LogarithmicScale();
            Telerik.Reporting.NumericalScale yScale = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.DataColumn recordTypeColumn = new Telerik.Reporting.DataColumn();
            Telerik.Reporting.DataColumn residualVoltageColumn = new Telerik.Reporting.DataColumn();
            Telerik.Reporting.DataColumn durationColumn = new Telerik.Reporting.DataColumn();
            Telerik.Reporting.DataColumn labelColumn = new Telerik.Reporting.DataColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventsAssessmentSubReport));
            Telerik.Reporting.GraphGroup scatterPlotSeriesGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup HourOfDayGraphSeriesGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphTitle graphTitle2 = new Telerik.Reporting.GraphTitle();
            Telerik.Reporting.NumericalScale numericalScale1 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.NumericalScale numericalScale2 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.GraphGroup graphGroup1 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup hourOfDaySeriesGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup dayOfWeekCategoryGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphTitle graphTitle3 = new Telerik.Reporting.GraphTitle();
            Telerik.Reporting.NumericalScale numericalScale3 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.NumericalScale numericalScale4 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.GraphGroup dayOfWeekSeriesGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.InstanceReportSource instanceReportSource1 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.InstanceReportSource instanceReportSource2 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            this.textBox14 = new Telerik.Reporting.TextBox();
            this.textBox15 = new Telerik.Reporting.TextBox();
            this.textBox16 = new Telerik.Reporting.TextBox();
            this.textBox17 = new Telerik.Reporting.TextBox();
            this.textBox3 = new Telerik.Reporting.TextBox();
            this.textBox5 = new Telerik.Reporting.TextBox();
            this.textBox7 = new Telerik.Reporting.TextBox();
            this.textBox9 = new Telerik.Reporting.TextBox();
            this.textBox18 = new Telerik.Reporting.TextBox();
            this.textBox20 = new Telerik.Reporting.TextBox();
            this.textBox22 = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.EventsAssessmentTable = new Telerik.Reporting.Table();
            this.textBox2 = new Telerik.Reporting.TextBox();
            this.textBox11 = new Telerik.Reporting.TextBox();
            this.textBox12 = new Telerik.Reporting.TextBox();
            this.textBox13 = new Telerik.Reporting.TextBox();
            this.textBox4 = new Telerik.Reporting.TextBox();
            this.textBox6 = new Telerik.Reporting.TextBox();
            this.textBox8 = new Telerik.Reporting.TextBox();
            this.textBox10 = new Telerik.Reporting.TextBox();
            this.textBox19 = new Telerik.Reporting.TextBox();
            this.textBox21 = new Telerik.Reporting.TextBox();
            this.textBox23 = new Telerik.Reporting.TextBox();
            this.EventChronologySubReport = new Telerik.Reporting.SubReport();
            this.NRS048ScatterPlotGraph = new Telerik.Reporting.Graph();
            this.scatterPlotCoordinateSystem = new Telerik.Reporting.CartesianCoordinateSystem();
            this.xLogarithmicAxis = new Telerik.Reporting.GraphAxis();
            this.yNumericAxis = new Telerik.Reporting.GraphAxis();
            this.ScatterAnnotationSource = new Telerik.Reporting.CsvDataSource();
            this.labelSeries = new Telerik.Reporting.LineSeries();
            this.annotationSeries = new Telerik.Reporting.LineSeries();
            this.dataSeries = new Telerik.Reporting.LineSeries();
            this.HourOfDayGraph = new Telerik.Reporting.Graph();
            this.CartesianCoordinateSystem = new Telerik.Reporting.CartesianCoordinateSystem();
            this.XAxisHourOfDay = new Telerik.Reporting.GraphAxis();
            this.YAxisHourOfDay = new Telerik.Reporting.GraphAxis();
            this.InterruptionSeries = new Telerik.Reporting.BarSeries();
            this.OvervoltageSeries = new Telerik.Reporting.BarSeries();
            this.UndervoltageSeries = new Telerik.Reporting.BarSeries();
            this.X1Series = new Telerik.Reporting.BarSeries();
            this.X2Series = new Telerik.Reporting.BarSeries();
            this.SSeries = new Telerik.Reporting.BarSeries();
            this.TSeries = new Telerik.Reporting.BarSeries();
            this.Z1Series = new Telerik.Reporting.BarSeries();
            this.Z2Series = new Telerik.Reporting.BarSeries();
            this.SwellSeries = new Telerik.Reporting.BarSeries();
            this.YSeries = new Telerik.Reporting.BarSeries();
            this.DayOfWeekGraph = new Telerik.Reporting.Graph();
            this.cartesianCoordinateSystem1 = new Telerik.Reporting.CartesianCoordinateSystem();
            this.graphAxis1 = new Telerik.Reporting.GraphAxis();
            this.graphAxis2 = new Telerik.Reporting.GraphAxis();
            this.SSeries2 = new Telerik.Reporting.BarSeries();
            this.InterruptionSeries2 = new Telerik.Reporting.BarSeries();
            this.OvervoltageSeries2 = new Telerik.Reporting.BarSeries();
            this.UndervoltageSeries2 = new Telerik.Reporting.BarSeries();
            this.X1Series2 = new Telerik.Reporting.BarSeries();
            this.X2Series2 = new Telerik.Reporting.BarSeries();
            this.TSeries2 = new Telerik.Reporting.BarSeries();
            this.Z1Series2 = new Telerik.Reporting.BarSeries();
            this.Z2Series2 = new Telerik.Reporting.BarSeries();
            this.SwellSeries2 = new Telerik.Reporting.BarSeries();
            this.YSeries2 = new Telerik.Reporting.BarSeries();
            this.InterruptionAssessmentSubReport = new Telerik.Reporting.SubReport();
            this.EventListSubReport = new Telerik.Reporting.SubReport();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // textBox14
            // 
            this.textBox14.Name = "textBox14";
            this.textBox14.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F), Telerik.Reporting.Drawing.Unit.Cm(0.7000002861022949F));
            this.textBox14.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox14.Style.Color = System.Drawing.Color.White;
            this.textBox14.Style.Font.Name = "Arial";
            this.textBox14.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.textBox14.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox14.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Justify;
            this.textBox14.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox14.Value = "Dip Y";
            // 
            // textBox15
            // 
            this.textBox15.Name = "textBox15";
            this.textBox15.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F), Telerik.Reporting.Drawing.Unit.Cm(0.7000002861022949F));
            this.textBox15.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox15.Style.Color = System.Drawing.Color.White;
            this.textBox15.Style.Font.Name = "Arial";
            this.textBox15.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox15.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox15.StyleName = "";
            this.textBox15.Value = "Dip X1";
            // 
            // textBox16
            // 
            this.textBox16.Name = "textBox16";
            this.textBox16.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F), Telerik.Reporting.Drawing.Unit.Cm(0.7000002861022949F));
            this.textBox16.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox16.Style.Color = System.Drawing.Color.White;
            this.textBox16.Style.Font.Name = "Arial";
            this.textBox16.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox16.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox16.Value = "Dip X2";
            // 
            // textBox17
            // 
            this.textBox17.Name = "textBox17";
            this.textBox17.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.399999976158142F), Telerik.Reporting.Drawing.Unit.Cm(0.7000002861022949F));
            this.textBox17.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox17.Style.Color = System.Drawing.Color.White;
            this.textBox17.Style.Font.Name = "Arial";
            this.textBox17.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox17.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox17.Value = "Dip S";
            // 
            // textBox3
            // 
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.399999976158142F), Telerik.Reporting.Drawing.Unit.Cm(0.7000002861022949F));
            this.textBox3.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox3.Style.Color = System.Drawing.Color.White;
            this.textBox3.Style.Font.Name = "Arial";
            this.textBox3.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox3.StyleName = "";
            this.textBox3.Value = "Dip T";
            // 
            // textBox5
            // 
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F), Telerik.Reporting.Drawing.Unit.Cm(0.7000002861022949F));
            this.textBox5.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox5.Style.Color = System.Drawing.Color.White;
            this.textBox5.Style.Font.Name = "Arial";
            this.textBox5.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox5.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox5.StyleName = "";
            this.textBox5.Value = "Dip Z1";
            // 
            // textBox7
            // 
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.399999976158142F), Telerik.Reporting.Drawing.Unit.Cm(0.7000002861022949F));
            this.textBox7.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox7.Style.Color = System.Drawing.Color.White;
            this.textBox7.Style.Font.Name = "Arial";
            this.textBox7.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox7.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox7.StyleName = "";
            this.textBox7.Value = "Dip Z2";
            // 
            // textBox9
            // 
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F), Telerik.Reporting.Drawing.Unit.Cm(0.7000002861022949F));
            this.textBox9.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox9.Style.Color = System.Drawing.Color.White;
            this.textBox9.Style.Font.Name = "Arial";
            this.textBox9.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox9.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox9.StyleName = "";
            this.textBox9.Value = "Swell";
            // 
            // textBox18
            // 
            this.textBox18.Name = "textBox18";
            this.textBox18.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684F), Telerik.Reporting.Drawing.Unit.Cm(0.7000002861022949F));
            this.textBox18.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox18.Style.Color = System.Drawing.Color.White;
            this.textBox18.Style.Font.Name = "Arial";
            this.textBox18.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox18.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox18.StyleName = "";
            this.textBox18.Value = "Interruption";
            // 
            // textBox20
            // 
            this.textBox20.Name = "textBox20";
            this.textBox20.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684F), Telerik.Reporting.Drawing.Unit.Cm(0.7000002861022949F));
            this.textBox20.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox20.Style.Color = System.Drawing.Color.White;
            this.textBox20.Style.Font.Name = "Arial";
            this.textBox20.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox20.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox20.StyleName = "";
            this.textBox20.Value = "Over Voltage";
            // 
            // textBox22
            // 
            this.textBox22.Name = "textBox22";
            this.textBox22.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999996662139893F), Telerik.Reporting.Drawing.Unit.Cm(0.7000002861022949F));
            this.textBox22.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox22.Style.Color = System.Drawing.Color.White;
            this.textBox22.Style.Font.Name = "Arial";
            this.textBox22.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox22.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox22.StyleName = "";
            this.textBox22.Value = "Under Voltage";
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(8.7401580810546875D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.EventsAssessmentTable,
            this.EventChronologySubReport,
            this.NRS048ScatterPlotGraph,
            this.HourOfDayGraph,
            this.DayOfWeekGraph,
            this.InterruptionAssessmentSubReport,
            this.EventListSubReport});
            this.detail.KeepTogether = false;
            this.detail.Name = "detail";
            // 
            // EventsAssessmentTable
            // 
            this.EventsAssessmentTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F)));
            this.EventsAssessmentTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F)));
            this.EventsAssessmentTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F)));
            this.EventsAssessmentTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F)));
            this.EventsAssessmentTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F)));
            this.EventsAssessmentTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F)));
            this.EventsAssessmentTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F)));
            this.EventsAssessmentTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F)));
            this.EventsAssessmentTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.5999996662139893F)));
            this.EventsAssessmentTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.5999996662139893F)));
            this.EventsAssessmentTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.5999996662139893F)));
            this.EventsAssessmentTable.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F)));
            this.EventsAssessmentTable.Body.SetCellContent(0, 0, this.textBox2);
            this.EventsAssessmentTable.Body.SetCellContent(0, 2, this.textBox11);
            this.EventsAssessmentTable.Body.SetCellContent(0, 3, this.textBox12);
            this.EventsAssessmentTable.Body.SetCellContent(0, 1, this.textBox13);
            this.EventsAssessmentTable.Body.SetCellContent(0, 4, this.textBox4);
            this.EventsAssessmentTable.Body.SetCellContent(0, 5, this.textBox6);
            this.EventsAssessmentTable.Body.SetCellContent(0, 6, this.textBox8);
            this.EventsAssessmentTable.Body.SetCellContent(0, 7, this.textBox10);
            this.EventsAssessmentTable.Body.SetCellContent(0, 8, this.textBox19);
            this.EventsAssessmentTable.Body.SetCellContent(0, 9, this.textBox21);
            this.EventsAssessmentTable.Body.SetCellContent(0, 10, this.textBox23);
            tableGroup1.Name = "tableGroup";
            tableGroup1.ReportItem = this.textBox14;
            tableGroup2.Name = "group";
            tableGroup2.ReportItem = this.textBox15;
            tableGroup3.Name = "tableGroup1";
            tableGroup3.ReportItem = this.textBox16;
            tableGroup4.Name = "tableGroup2";
            tableGroup4.ReportItem = this.textBox17;
            group.Name = "group1";
            group.ReportItem = this.textBox3;
            group2.Name = "group2";
            group2.ReportItem = this.textBox5;
            group3.Name = "group3";
            group3.ReportItem = this.textBox7;
            group4.Name = "group4";
            group4.ReportItem = this.textBox9;
            group5.Name = "group5";
            group5.ReportItem = this.textBox18;
            group6.Name = "group6";
            group6.ReportItem = this.textBox20;
            group7.Name = "group7";
            group7.ReportItem = this.textBox22;
            this.EventsAssessmentTable.ColumnGroups.Add(tableGroup1);
            this.EventsAssessmentTable.ColumnGroups.Add(tableGroup2);
            this.EventsAssessmentTable.ColumnGroups.Add(tableGroup3);
            this.EventsAssessmentTable.ColumnGroups.Add(tableGroup4);
            this.EventsAssessmentTable.ColumnGroups.Add(group);
            this.EventsAssessmentTable.ColumnGroups.Add(group2);
            this.EventsAssessmentTable.ColumnGroups.Add(group3);
            this.EventsAssessmentTable.ColumnGroups.Add(group4);
            this.EventsAssessmentTable.ColumnGroups.Add(group5);
            this.EventsAssessmentTable.ColumnGroups.Add(group6);
            this.EventsAssessmentTable.ColumnGroups.Add(group7);
            this.EventsAssessmentTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox2,
            this.textBox11,
            this.textBox12,
            this.textBox13,
            this.textBox4,
            this.textBox6,
            this.textBox8,
            this.textBox10,
            this.textBox19,
            this.textBox21,
            this.textBox23,
            this.textBox14,
            this.textBox15,
            this.textBox16,
            this.textBox17,
            this.textBox3,
            this.textBox5,
            this.textBox7,
            this.textBox9,
            this.textBox18,
            this.textBox20,
            this.textBox22});
            this.EventsAssessmentTable.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.29999998211860657D));
            this.EventsAssessmentTable.Name = "EventsAssessmentTable";
            detailTableGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            detailTableGroup.Name = "detailTableGroup";
            this.EventsAssessmentTable.RowGroups.Add(detailTableGroup);
            this.EventsAssessmentTable.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19F), Telerik.Reporting.Drawing.Unit.Cm(1.4000003337860107F));
            this.EventsAssessmentTable.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.EventsAssessmentTable.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.EventsAssessmentTable.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            this.EventsAssessmentTable.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            this.EventsAssessmentTable.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.EventsAssessmentTable.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.EventsAssessmentTable.Style.Font.Bold = false;
            this.EventsAssessmentTable.Style.Font.Name = "Calibri";
            // 
            // textBox2
            // 
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F), Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F));
            this.textBox2.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox2.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox2.Style.Font.Name = "Arial";
            this.textBox2.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox2.Value = "=Fields.Y";
            // 
            // textBox11
            // 
            this.textBox11.Format = "";
            this.textBox11.Name = "textBox11";
            this.textBox11.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F), Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F));
            this.textBox11.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox11.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox11.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox11.Style.Font.Name = "Arial";
            this.textBox11.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox11.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox11.Value = "=Fields.X2";
            // 
            // textBox12
            // 
            this.textBox12.Name = "textBox12";
            this.textBox12.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.399999976158142F), Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F));
            this.textBox12.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox12.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox12.Style.Font.Name = "Arial";
            this.textBox12.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox12.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox12.Value = "=Fields.S";
            // 
            // textBox13
            // 
            this.textBox13.Name = "textBox13";
            this.textBox13.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F), Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F));
            this.textBox13.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox13.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox13.Style.Font.Name = "Arial";
            this.textBox13.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox13.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox13.StyleName = "";
            this.textBox13.Value = "=Fields.X1";
            // 
            // textBox4
            // 
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.399999976158142F), Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F));
            this.textBox4.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox4.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox4.Style.Font.Name = "Arial";
            this.textBox4.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox4.StyleName = "";
            this.textBox4.Value = "=Fields.T";
            // 
            // textBox6
            // 
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F), Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F));
            this.textBox6.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox6.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox6.Style.Font.Name = "Arial";
            this.textBox6.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox6.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox6.StyleName = "";
            this.textBox6.Value = "=Fields.Z1";
            // 
            // textBox8
            // 
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.399999976158142F), Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F));
            this.textBox8.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox8.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox8.Style.Font.Name = "Arial";
            this.textBox8.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox8.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox8.StyleName = "";
            this.textBox8.Value = "=Fields.Z2";
            // 
            // textBox10
            // 
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.4000000953674316F), Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F));
            this.textBox10.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox10.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox10.Style.Font.Name = "Arial";
            this.textBox10.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox10.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox10.StyleName = "";
            this.textBox10.Value = "=Fields.Swell";
            // 
            // textBox19
            // 
            this.textBox19.Name = "textBox19";
            this.textBox19.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684F), Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F));
            this.textBox19.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox19.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox19.Style.Font.Name = "Arial";
            this.textBox19.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox19.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox19.StyleName = "";
            this.textBox19.Value = "=Fields.Interruption";
            // 
            // textBox21
            // 
            this.textBox21.Name = "textBox21";
            this.textBox21.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684F), Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F));
            this.textBox21.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox21.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox21.Style.Font.Name = "Arial";
            this.textBox21.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox21.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox21.StyleName = "";
            this.textBox21.Value = "=Fields.Overvoltage";
            // 
            // textBox23
            // 
            this.textBox23.Name = "textBox23";
            this.textBox23.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999996662139893F), Telerik.Reporting.Drawing.Unit.Cm(0.7000001072883606F));
            this.textBox23.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox23.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.textBox23.Style.Font.Name = "Arial";
            this.textBox23.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox23.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox23.StyleName = "";
            this.textBox23.Value = "=Fields.Undervoltage";
            // 
            // EventChronologySubReport
            // 
            this.EventChronologySubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0F), Telerik.Reporting.Drawing.Unit.Cm(2F));
            this.EventChronologySubReport.Name = "EventChronologySubReport";
            instanceReportSource3.ReportDocument = null;
            this.EventChronologySubReport.ReportSource = instanceReportSource3;
            this.EventChronologySubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.99989891052246F), Telerik.Reporting.Drawing.Unit.Cm(1F));
            // 
            // NRS048ScatterPlotGraph
            // 
            annotationCategoryGroup.Filters.Add(new Telerik.Reporting.Filter("= Fields.RecordType", Telerik.Reporting.FilterOperator.Equal, "T"));
            annotationCategoryGroup.Groupings.Add(new Telerik.Reporting.Grouping(""));
            annotationCategoryGroup.Name = "annotationCategoryGroup";
            dataCategoryGroup.Filters.Add(new Telerik.Reporting.Filter("= Fields.RecordType", Telerik.Reporting.FilterOperator.Equal, "D"));
            dataCategoryGroup.Groupings.Add(new Telerik.Reporting.Grouping(""));
            dataCategoryGroup.Name = "dataCategoryGroup";
            LabelCategoryGroup.Filters.Add(new Telerik.Reporting.Filter("= Fields.RecordType", Telerik.Reporting.FilterOperator.Equal, "L"));
            LabelCategoryGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            LabelCategoryGroup.Name = "LabelCategoryGroup";
            this.NRS048ScatterPlotGraph.CategoryGroups.Add(annotationCategoryGroup);
            this.NRS048ScatterPlotGraph.CategoryGroups.Add(dataCategoryGroup);
            this.NRS048ScatterPlotGraph.CategoryGroups.Add(LabelCategoryGroup);
            this.NRS048ScatterPlotGraph.CoordinateSystems.Add(this.scatterPlotCoordinateSystem);
            this.NRS048ScatterPlotGraph.DataSource = this.ScatterAnnotationSource;
            this.NRS048ScatterPlotGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.NRS048ScatterPlotGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.NRS048ScatterPlotGraph.Legend.Style.Visible = false;
            this.NRS048ScatterPlotGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0F), Telerik.Reporting.Drawing.Unit.Cm(3.29999995F));
            this.NRS048ScatterPlotGraph.Name = "NRS048ScatterPlotGraph";
            this.NRS048ScatterPlotGraph.PlotAreaStyle.BackgroundColor = System.Drawing.Color.Transparent;
            this.NRS048ScatterPlotGraph.PlotAreaStyle.BackgroundImage.ImageData = ((System.Drawing.Image)(resources.GetObject("NRS048ScatterPlotGraph.PlotAreaStyle.BackgroundImage.ImageData")));
            this.NRS048ScatterPlotGraph.PlotAreaStyle.BackgroundImage.MimeType = "image/x-emf";
            this.NRS048ScatterPlotGraph.PlotAreaStyle.BorderColor.Default = System.Drawing.Color.Orange;
            this.NRS048ScatterPlotGraph.PlotAreaStyle.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.NRS048ScatterPlotGraph.PlotAreaStyle.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.NRS048ScatterPlotGraph.PlotAreaStyle.LineColor = System.Drawing.Color.Black;
            this.NRS048ScatterPlotGraph.PlotAreaStyle.LineStyle = Telerik.Reporting.Drawing.LineStyle.Solid;
            this.NRS048ScatterPlotGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.NRS048ScatterPlotGraph.Series.Add(this.labelSeries);
            this.NRS048ScatterPlotGraph.Series.Add(this.annotationSeries);
            this.NRS048ScatterPlotGraph.Series.Add(this.dataSeries);
            scatterPlotSeriesGroup.Name = "seriesGroup";
            this.NRS048ScatterPlotGraph.SeriesGroups.Add(scatterPlotSeriesGroup);
            this.NRS048ScatterPlotGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19F), Telerik.Reporting.Drawing.Unit.Cm(10F));
            this.NRS048ScatterPlotGraph.Style.BackgroundColor = System.Drawing.Color.Transparent;
            this.NRS048ScatterPlotGraph.Style.BackgroundImage.MimeType = "";
            this.NRS048ScatterPlotGraph.Style.BackgroundImage.Repeat = Telerik.Reporting.Drawing.BackgroundRepeat.NoRepeat;
            this.NRS048ScatterPlotGraph.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.NRS048ScatterPlotGraph.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0F);
            this.NRS048ScatterPlotGraph.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0F);
            this.NRS048ScatterPlotGraph.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0F);
            this.NRS048ScatterPlotGraph.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0F);
            graphTitle1.Position = Telerik.Reporting.GraphItemPosition.Top;
            graphTitle1.Style.LineColor = System.Drawing.Color.LightGray;
            graphTitle1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle1.Text = "NRS048 Scatter Plot";
            this.NRS048ScatterPlotGraph.Titles.Add(graphTitle1);
            // 
            // scatterPlotCoordinateSystem
            // 
            this.scatterPlotCoordinateSystem.Name = "scatterPlotCoordinateSystem";
            this.scatterPlotCoordinateSystem.Style.BackgroundColor = System.Drawing.Color.Transparent;
            this.scatterPlotCoordinateSystem.XAxis = this.xLogarithmicAxis;
            this.scatterPlotCoordinateSystem.YAxis = this.yNumericAxis;
            // 
            // xLogarithmicAxis
            // 
            this.xLogarithmicAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.xLogarithmicAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.xLogarithmicAxis.MajorGridLineStyle.Visible = false;
            this.xLogarithmicAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Inside;
            this.xLogarithmicAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.xLogarithmicAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.xLogarithmicAxis.MinorGridLineStyle.Visible = false;
            this.xLogarithmicAxis.MinorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Inside;
            this.xLogarithmicAxis.Name = "xLogarithmicAxis";
            logarithmicScale1.Maximum = 1000D;
            logarithmicScale1.Minimum = 0.01D;
            this.xLogarithmicAxis.Scale = logarithmicScale1;
            this.xLogarithmicAxis.Style.BackgroundColor = System.Drawing.Color.Transparent;
            this.xLogarithmicAxis.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.xLogarithmicAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.xLogarithmicAxis.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.xLogarithmicAxis.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0F);
            this.xLogarithmicAxis.Title = "Duration (seconds)";
            // 
            // yNumericAxis
            // 
            this.yNumericAxis.MajorGridLineStyle.BorderColor.Default = System.Drawing.Color.Red;
            this.yNumericAxis.MajorGridLineStyle.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.yNumericAxis.MajorGridLineStyle.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.yNumericAxis.MajorGridLineStyle.Color = System.Drawing.Color.Black;
            this.yNumericAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.Black;
            this.yNumericAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.yNumericAxis.MajorGridLineStyle.Visible = true;
            this.yNumericAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Inside;
            this.yNumericAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.yNumericAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.yNumericAxis.MinorGridLineStyle.Visible = false;
            this.yNumericAxis.MinorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Inside;
            this.yNumericAxis.Name = "yNumericAxis";
            yScale.LabelStep = 10D;
            yScale.MajorStep = 10D;
            yScale.Maximum = 120D;
            yScale.Minimum = 0D;
            yScale.MinorStep = 5D;
            yScale.SpacingSlotCount = 0D;
            this.yNumericAxis.Scale = yScale;
            this.yNumericAxis.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.yNumericAxis.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.yNumericAxis.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.yNumericAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.yNumericAxis.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.yNumericAxis.Title = "Residual Voltage (% Declared)";
            // 
            // ScatterAnnotationSource
            // 
            recordTypeColumn.Name = "RecordType";
            residualVoltageColumn.Name = "ResidualVoltage";
            residualVoltageColumn.Type = Telerik.Reporting.SimpleType.Float;
            durationColumn.Name = "Duration";
            durationColumn.Type = Telerik.Reporting.SimpleType.Float;
            labelColumn.Name = "Label";
            this.ScatterAnnotationSource.Columns.AddRange(new Telerik.Reporting.DataColumn[] {
            recordTypeColumn,
            residualVoltageColumn,
            durationColumn,
            labelColumn});
            this.ScatterAnnotationSource.FieldSeparators = new char[] {
        ','};
            this.ScatterAnnotationSource.HasHeaders = true;
            this.ScatterAnnotationSource.Name = "ScatterAnnotationSource";
            this.ScatterAnnotationSource.RecordSeparators = new char[] {
        '\r',
        '\n'};
            this.ScatterAnnotationSource.Source = resources.GetString("ScatterAnnotationSource.Source");
            // 
            // labelSeries
            // 
            this.labelSeries.CategoryGroup = LabelCategoryGroup;
            this.labelSeries.CoordinateSystem = this.scatterPlotCoordinateSystem;
            this.labelSeries.DataPointLabel = "= Fields.Label";
            this.labelSeries.DataPointLabelAlignment = Telerik.Reporting.LineDataPointLabelAlignment.BottomLeft;
            this.labelSeries.DataPointLabelStyle.BackgroundColor = System.Drawing.Color.Transparent;
            this.labelSeries.DataPointLabelStyle.BorderColor.Default = System.Drawing.Color.Transparent;
            this.labelSeries.DataPointLabelStyle.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.labelSeries.DataPointLabelStyle.Color = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSeries.DataPointLabelStyle.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.labelSeries.DataPointLabelStyle.LineColor = System.Drawing.Color.Transparent;
            this.labelSeries.DataPointLabelStyle.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.labelSeries.DataPointLabelStyle.Visible = true;
            this.labelSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.Transparent;
            this.labelSeries.DataPointStyle.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.labelSeries.DataPointStyle.Color = System.Drawing.Color.Transparent;
            this.labelSeries.DataPointStyle.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.labelSeries.DataPointStyle.LineColor = System.Drawing.Color.Transparent;
            this.labelSeries.DataPointStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.labelSeries.DataPointStyle.Visible = false;
            this.labelSeries.LineStyle.BackgroundColor = System.Drawing.Color.Empty;
            this.labelSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.labelSeries.LineStyle.Visible = false;
            this.labelSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.labelSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(0D);
            this.labelSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(0D);
            this.labelSeries.Name = "labelSeries";
            this.labelSeries.SeriesGroup = scatterPlotSeriesGroup;
            this.labelSeries.Size = null;
            this.labelSeries.X = "= Fields.Duration";
            this.labelSeries.Y = "= Fields.ResidualVoltage";
            // 
            // annotationSeries
            // 
            this.annotationSeries.CategoryGroup = annotationCategoryGroup;
            this.annotationSeries.CoordinateSystem = this.scatterPlotCoordinateSystem;
            this.annotationSeries.DataPointLabelAlignment = Telerik.Reporting.LineDataPointLabelAlignment.BottomLeft;
            this.annotationSeries.DataPointLabelStyle.LineColor = System.Drawing.Color.Black;
            this.annotationSeries.DataPointLabelStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.annotationSeries.DataPointLabelStyle.Visible = false;
            this.annotationSeries.DataPointStyle.Color = System.Drawing.Color.Black;
            this.annotationSeries.DataPointStyle.LineColor = System.Drawing.Color.Black;
            this.annotationSeries.DataPointStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.annotationSeries.DataPointStyle.Visible = false;
            this.annotationSeries.LegendItem.Style.Visible = false;
            this.annotationSeries.LineStyle.BackgroundColor = System.Drawing.Color.Transparent;
            this.annotationSeries.LineStyle.BorderColor.Default = System.Drawing.Color.Black;
            this.annotationSeries.LineStyle.Color = System.Drawing.Color.Black;
            this.annotationSeries.LineStyle.LineColor = System.Drawing.Color.Black;
            this.annotationSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.annotationSeries.LineStyle.Visible = true;
            this.annotationSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.annotationSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.annotationSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.annotationSeries.Name = "annotationSeries";
            this.annotationSeries.SeriesGroup = scatterPlotSeriesGroup;
            this.annotationSeries.Size = null;
            this.annotationSeries.X = "= Fields.Duration";
            this.annotationSeries.Y = "= Fields.ResidualVoltage";
            // 
            // dataSeries
            // 
            this.dataSeries.CategoryGroup = dataCategoryGroup;
            this.dataSeries.CoordinateSystem = this.scatterPlotCoordinateSystem;
            this.dataSeries.DataPointLabelStyle.Visible = false;
            this.dataSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.Red;
            this.dataSeries.DataPointStyle.Color = System.Drawing.Color.Red;
            this.dataSeries.DataPointStyle.LineColor = System.Drawing.Color.Red;
            this.dataSeries.DataPointStyle.Visible = true;
            this.dataSeries.LegendItem.Value = "Series 1";
            this.dataSeries.LineStyle.BackgroundColor = System.Drawing.Color.Transparent;
            this.dataSeries.LineStyle.Color = System.Drawing.Color.Red;
            this.dataSeries.LineStyle.LineColor = System.Drawing.Color.Red;
            this.dataSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.dataSeries.LineStyle.Visible = false;
            this.dataSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.dataSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.dataSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.dataSeries.MarkerType = Telerik.Reporting.DataPointMarkerType.Star;
            this.dataSeries.Name = "dataSeries";
            this.dataSeries.SeriesGroup = scatterPlotSeriesGroup;
            this.dataSeries.Size = null;
            this.dataSeries.X = "= Fields.Duration";
            this.dataSeries.Y = "= Fields.ResidualVoltage";
            // 
            // HourOfDayGraph
            // 
            graphGroup.Groupings.Add(new Telerik.Reporting.Grouping("=Fields.HourOfDay"));
            graphGroup.Name = "graphGroup";
            this.HourOfDayGraph.CategoryGroups.Add(graphGroup1);
            this.HourOfDayGraph.CoordinateSystems.Add(this.CartesianCoordinateSystem);
            this.HourOfDayGraph.DataSource = null;
            this.HourOfDayGraph.Legend.Position = Telerik.Reporting.GraphItemPosition.Right;
            this.HourOfDayGraph.Legend.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.HourOfDayGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.HourOfDayGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.HourOfDayGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0F), Telerik.Reporting.Drawing.Unit.Cm(13.59999943F));
            this.HourOfDayGraph.Name = "HourOfDayGraph";
            this.HourOfDayGraph.PlotAreaStyle.BackgroundColor = System.Drawing.Color.Empty;
            this.HourOfDayGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            this.HourOfDayGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.HourOfDayGraph.Series.Add(this.InterruptionSeries);
            this.HourOfDayGraph.Series.Add(this.OvervoltageSeries);
            this.HourOfDayGraph.Series.Add(this.UndervoltageSeries);
            this.HourOfDayGraph.Series.Add(this.X1Series);
            this.HourOfDayGraph.Series.Add(this.X2Series);
            this.HourOfDayGraph.Series.Add(this.SSeries);
            this.HourOfDayGraph.Series.Add(this.TSeries);
            this.HourOfDayGraph.Series.Add(this.Z1Series);
            this.HourOfDayGraph.Series.Add(this.Z2Series);
            this.HourOfDayGraph.Series.Add(this.SwellSeries);
            this.HourOfDayGraph.Series.Add(this.YSeries);
            HourOfDayGraphSeriesGroup.Name = "seriesGroup";
            this.HourOfDayGraph.SeriesGroups.Add(hourOfDaySeriesGroup);
            this.HourOfDayGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(12.999699592590332F), Telerik.Reporting.Drawing.Unit.Cm(6F));
            this.HourOfDayGraph.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.HourOfDayGraph.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.HourOfDayGraph.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.HourOfDayGraph.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle2.Position = Telerik.Reporting.GraphItemPosition.Top;
            graphTitle2.Style.LineColor = System.Drawing.Color.LightGray;
            graphTitle2.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle2.Text = "Events per Hour-of-day";
            this.HourOfDayGraph.Titles.Add(graphTitle2);
            // 
            // CartesianCoordinateSystem
            // 
            this.CartesianCoordinateSystem.Name = "CartesianCoordinateSystem";
            this.CartesianCoordinateSystem.XAxis = this.XAxisHourOfDay;
            this.CartesianCoordinateSystem.YAxis = this.YAxisHourOfDay;
            // 
            // XAxisHourOfDay
            // 
            this.XAxisHourOfDay.LabelAngle = 0;
            this.XAxisHourOfDay.LabelFormat = "";
            this.XAxisHourOfDay.LabelPlacement = Telerik.Reporting.GraphAxisLabelPlacement.BetweenTicks;
            this.XAxisHourOfDay.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxisHourOfDay.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxisHourOfDay.MajorGridLineStyle.Visible = false;
            this.XAxisHourOfDay.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Inside;
            this.XAxisHourOfDay.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxisHourOfDay.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxisHourOfDay.MinorGridLineStyle.Visible = false;
            this.XAxisHourOfDay.MinorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.None;
            this.XAxisHourOfDay.MultiLevelCategoryLabels = true;
            this.XAxisHourOfDay.Name = "XAxisHourOfDay";
            numericalScale1.LabelStep = 2D;
            numericalScale1.MajorStep = 2D;
            numericalScale1.Maximum = 23D;
            numericalScale1.Minimum = 0D;
            this.XAxisHourOfDay.Scale = numericalScale1;
            this.XAxisHourOfDay.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.XAxisHourOfDay.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.XAxisHourOfDay.Style.Visible = true;
            this.XAxisHourOfDay.Title = "Hour of Day";
            this.XAxisHourOfDay.TitlePlacement = Telerik.Reporting.GraphAxisTitlePlacement.Center;
            // 
            // YAxisHourOfDay
            // 
            this.YAxisHourOfDay.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxisHourOfDay.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxisHourOfDay.MajorGridLineStyle.Visible = false;
            this.YAxisHourOfDay.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Inside;
            this.YAxisHourOfDay.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxisHourOfDay.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxisHourOfDay.MinorGridLineStyle.Visible = false;
            this.YAxisHourOfDay.Name = "YAxisHourOfDay";
            this.YAxisHourOfDay.Scale = numericalScale2;
            this.YAxisHourOfDay.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.YAxisHourOfDay.Title = "Number of Events";
            // 
            // InterruptionSeries
            // 
            this.InterruptionSeries.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            graphGroup1.Groupings.Add(new Telerik.Reporting.Grouping("=Fields.HourOfDay"));
            graphGroup1.Name = "graphGroup";
            this.InterruptionSeries.CategoryGroup = graphGroup1;
            this.InterruptionSeries.CoordinateSystem = this.CartesianCoordinateSystem;
            this.InterruptionSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.HotPink;
            this.InterruptionSeries.DataPointStyle.LineColor = System.Drawing.Color.HotPink;
            this.InterruptionSeries.LegendItem.Value = "Interruption";
            this.InterruptionSeries.Name = "InterruptionSeries";
            hourOfDaySeriesGroup.Name = "seriesGroup";
            this.InterruptionSeries.SeriesGroup = hourOfDaySeriesGroup;
            this.InterruptionSeries.X = "=Fields.HourOfDay";
            this.InterruptionSeries.Y = "=Fields.Interruption";
            // 
            // OvervoltageSeries
            // 
            this.OvervoltageSeries.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            this.OvervoltageSeries.CategoryGroup = graphGroup1;
            this.OvervoltageSeries.CoordinateSystem = this.CartesianCoordinateSystem;
            this.OvervoltageSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.Purple;
            this.OvervoltageSeries.DataPointStyle.LineColor = System.Drawing.Color.Purple;
            this.OvervoltageSeries.LegendItem.Value = "Over Voltage";
            this.OvervoltageSeries.Name = "OvervoltageSeries";
            this.OvervoltageSeries.SeriesGroup = hourOfDaySeriesGroup;
            this.OvervoltageSeries.X = "=Fields.HourOfDay";
            this.OvervoltageSeries.Y = "=Fields.Overvoltage";
            // 
            // UndervoltageSeries
            // 
            this.UndervoltageSeries.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            this.UndervoltageSeries.CategoryGroup = graphGroup1;
            this.UndervoltageSeries.CoordinateSystem = this.CartesianCoordinateSystem;
            this.UndervoltageSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.Plum;
            this.UndervoltageSeries.DataPointStyle.LineColor = System.Drawing.Color.Plum;
            this.UndervoltageSeries.LegendItem.Value = "Under Voltage";
            this.UndervoltageSeries.Name = "UndervoltageSeries";
            this.UndervoltageSeries.SeriesGroup = hourOfDaySeriesGroup;
            this.UndervoltageSeries.X = "=Fields.HourOfDay";
            this.UndervoltageSeries.Y = "=Fields.Undervoltage";
            // 
            // X1Series
            // 
            this.X1Series.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            this.X1Series.CategoryGroup = graphGroup1;
            this.X1Series.CoordinateSystem = this.CartesianCoordinateSystem;
            this.X1Series.DataPointStyle.BackgroundColor = System.Drawing.Color.DeepSkyBlue;
            this.X1Series.DataPointStyle.LineColor = System.Drawing.Color.DeepSkyBlue;
            this.X1Series.LegendItem.Value = "X1";
            this.X1Series.Name = "X1Series";
            this.X1Series.SeriesGroup = hourOfDaySeriesGroup;
            this.X1Series.X = "=Fields.HourOfDay";
            this.X1Series.Y = "=Fields.X1";
            // 
            // X2Series
            // 
            this.X2Series.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            this.X2Series.CategoryGroup = graphGroup1;
            this.X2Series.CoordinateSystem = this.CartesianCoordinateSystem;
            this.X2Series.DataPointStyle.BackgroundColor = System.Drawing.Color.MidnightBlue;
            this.X2Series.DataPointStyle.LineColor = System.Drawing.Color.MidnightBlue;
            this.X2Series.LegendItem.Value = "X2";
            this.X2Series.Name = "X2Series";
            this.X2Series.SeriesGroup = hourOfDaySeriesGroup;
            this.X2Series.X = "=Fields.HourOfDay";
            this.X2Series.Y = "=Fields.X2";
            // 
            // SSeries
            // 
            this.SSeries.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            this.SSeries.CategoryGroup = graphGroup1;
            this.SSeries.CoordinateSystem = this.CartesianCoordinateSystem;
            this.SSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.PaleGoldenrod;
            this.SSeries.DataPointStyle.LineColor = System.Drawing.Color.PaleGoldenrod;
            this.SSeries.LegendItem.Value = "S";
            this.SSeries.Name = "SSeries";
            this.SSeries.SeriesGroup = hourOfDaySeriesGroup;
            this.SSeries.X = "=Fields.HourOfDay";
            this.SSeries.Y = "=Fields.S";
            // 
            // TSeries
            // 
            this.TSeries.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            this.TSeries.CategoryGroup = graphGroup1;
            this.TSeries.CoordinateSystem = this.CartesianCoordinateSystem;
            this.TSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.Yellow;
            this.TSeries.DataPointStyle.LineColor = System.Drawing.Color.Yellow;
            this.TSeries.LegendItem.Value = "T";
            this.TSeries.Name = "TSeries";
            this.TSeries.SeriesGroup = hourOfDaySeriesGroup;
            this.TSeries.X = "=Fields.HourOfDay";
            this.TSeries.Y = "=Fields.T";
            // 
            // Z1Series
            // 
            this.Z1Series.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            this.Z1Series.CategoryGroup = graphGroup1;
            this.Z1Series.CoordinateSystem = this.CartesianCoordinateSystem;
            this.Z1Series.DataPointStyle.BackgroundColor = System.Drawing.Color.Chartreuse;
            this.Z1Series.DataPointStyle.LineColor = System.Drawing.Color.Chartreuse;
            this.Z1Series.LegendItem.Value = "Z1";
            this.Z1Series.Name = "Z1Series";
            this.Z1Series.SeriesGroup = hourOfDaySeriesGroup;
            this.Z1Series.X = "=Fields.HourOfDay";
            this.Z1Series.Y = "=Fields.Z1";
            // 
            // Z2Series
            // 
            this.Z2Series.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            this.Z2Series.CategoryGroup = graphGroup1;
            this.Z2Series.CoordinateSystem = this.CartesianCoordinateSystem;
            this.Z2Series.DataPointStyle.BackgroundColor = System.Drawing.Color.DarkGreen;
            this.Z2Series.DataPointStyle.LineColor = System.Drawing.Color.DarkGreen;
            this.Z2Series.LegendItem.Value = "Z2";
            this.Z2Series.Name = "Z2Series";
            this.Z2Series.SeriesGroup = hourOfDaySeriesGroup;
            this.Z2Series.X = "=Fields.HourOfDay";
            this.Z2Series.Y = "=Fields.Z2";
            // 
            // SwellSeries
            // 
            this.SwellSeries.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            this.SwellSeries.CategoryGroup = graphGroup1;
            this.SwellSeries.CoordinateSystem = this.CartesianCoordinateSystem;
            this.SwellSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.Orange;
            this.SwellSeries.DataPointStyle.LineColor = System.Drawing.Color.Orange;
            this.SwellSeries.LegendItem.Value = "Swell";
            this.SwellSeries.Name = "SwellSeries";
            this.SwellSeries.SeriesGroup = hourOfDaySeriesGroup;
            this.SwellSeries.X = "=Fields.HourOfDay";
            this.SwellSeries.Y = "=Fields.Swell";
            // 
            // YSeries
            // 
            this.YSeries.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            this.YSeries.CategoryGroup = graphGroup1;
            this.YSeries.CoordinateSystem = this.CartesianCoordinateSystem;
            this.YSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.Crimson;
            this.YSeries.DataPointStyle.LineColor = System.Drawing.Color.Crimson;
            this.YSeries.LegendItem.Value = "Y";
            this.YSeries.Name = "YSeries";
            this.YSeries.SeriesGroup = hourOfDaySeriesGroup;
            this.YSeries.X = "=Fields.HourOfDay";
            this.YSeries.Y = "=Fields.Y";
            // 
            // DayOfWeekGraph
            // 
            dayOfWeekCategoryGroup.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.DayOfWeek"));
            dayOfWeekCategoryGroup.Name = "graphGroup1";
            this.DayOfWeekGraph.CategoryGroups.Add(dayOfWeekCategoryGroup);
            this.DayOfWeekGraph.CoordinateSystems.Add(this.cartesianCoordinateSystem1);
            this.DayOfWeekGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.DayOfWeekGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.DayOfWeekGraph.Legend.Style.Visible = false;
            this.DayOfWeekGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(12.999900817871094F), Telerik.Reporting.Drawing.Unit.Cm(13.59999943F));
            this.DayOfWeekGraph.Name = "DayOfWeekGraph";
            this.DayOfWeekGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            this.DayOfWeekGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.DayOfWeekGraph.Series.Add(this.InterruptionSeries2);
            this.DayOfWeekGraph.Series.Add(this.OvervoltageSeries2);
            this.DayOfWeekGraph.Series.Add(this.UndervoltageSeries2);
            this.DayOfWeekGraph.Series.Add(this.X1Series2);
            this.DayOfWeekGraph.Series.Add(this.X2Series2);
            this.DayOfWeekGraph.Series.Add(this.SSeries2);
            this.DayOfWeekGraph.Series.Add(this.TSeries2);
            this.DayOfWeekGraph.Series.Add(this.Z1Series2);
            this.DayOfWeekGraph.Series.Add(this.Z2Series2);
            this.DayOfWeekGraph.Series.Add(this.SwellSeries2);
            this.DayOfWeekGraph.Series.Add(this.YSeries2);
            dayOfWeekSeriesGroup.Name = "graphGroup2";
            this.DayOfWeekGraph.SeriesGroups.Add(dayOfWeekSeriesGroup);
            this.DayOfWeekGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.999999523162842F), Telerik.Reporting.Drawing.Unit.Cm(6F));
            graphTitle3.Style.LineColor = System.Drawing.Color.LightGray;
            graphTitle3.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle3.Text = "Events per Day-of-week";
            this.DayOfWeekGraph.Titles.Add(graphTitle3);
            // 
            // cartesianCoordinateSystem1
            // 
            this.cartesianCoordinateSystem1.Name = "cartesianCoordinateSystem1";
            this.cartesianCoordinateSystem1.XAxis = this.graphAxis1;
            this.cartesianCoordinateSystem1.YAxis = this.graphAxis2;
            // 
            // graphAxis1
            // 
            this.graphAxis1.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.graphAxis1.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.graphAxis1.MajorGridLineStyle.Visible = false;
            this.graphAxis1.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Inside;
            this.graphAxis1.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.graphAxis1.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.graphAxis1.MinorGridLineStyle.Visible = false;
            this.graphAxis1.Name = "GraphAxis1";
            numericalScale3.Maximum = 7D;
            numericalScale3.Minimum = 1D;
            this.graphAxis1.Scale = numericalScale3;
            this.graphAxis1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.graphAxis1.Title = "Day of Week (1=Sunday)";
            // 
            // graphAxis2
            // 
            this.graphAxis2.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.graphAxis2.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.graphAxis2.MajorGridLineStyle.Visible = false;
            this.graphAxis2.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Inside;
            this.graphAxis2.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.graphAxis2.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.graphAxis2.MinorGridLineStyle.Visible = false;
            this.graphAxis2.Name = "GraphAxis2";
            this.graphAxis2.Scale = numericalScale4;
            this.graphAxis2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.graphAxis2.Title = "Number of Events";
            // 
            // InterruptionSeries2
            // 
            this.InterruptionSeries2.CategoryGroup = dayOfWeekCategoryGroup;
            this.InterruptionSeries2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.InterruptionSeries2.DataPointStyle.BackgroundColor = System.Drawing.Color.HotPink;
            this.InterruptionSeries2.DataPointStyle.LineColor = System.Drawing.Color.HotPink;
            this.InterruptionSeries2.Name = "InterruptionSeries2";
            this.InterruptionSeries2.SeriesGroup = dayOfWeekSeriesGroup;
            this.InterruptionSeries2.X = "= Fields.DayOfWeek";
            this.InterruptionSeries2.Y = "= Fields.Interruption";
            // 
            // OvervoltageSeries2
            // 
            this.OvervoltageSeries2.CategoryGroup = dayOfWeekCategoryGroup;
            this.OvervoltageSeries2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.OvervoltageSeries2.DataPointStyle.BackgroundColor = System.Drawing.Color.Purple;
            this.OvervoltageSeries2.DataPointStyle.LineColor = System.Drawing.Color.Purple;
            this.OvervoltageSeries2.Name = "OvervoltageSeries2";
            this.OvervoltageSeries2.SeriesGroup = dayOfWeekSeriesGroup;
            this.OvervoltageSeries2.X = "= Fields.DayOfWeek";
            this.OvervoltageSeries2.Y = "= Fields.Overvoltage";
            // 
            // UndervoltageSeries2
            // 
            this.UndervoltageSeries2.CategoryGroup = dayOfWeekCategoryGroup;
            this.UndervoltageSeries2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.UndervoltageSeries2.DataPointStyle.BackgroundColor = System.Drawing.Color.Plum;
            this.UndervoltageSeries2.DataPointStyle.LineColor = System.Drawing.Color.Plum;
            this.UndervoltageSeries2.Name = "UndervoltageSeries2";
            this.UndervoltageSeries2.SeriesGroup = dayOfWeekSeriesGroup;
            this.UndervoltageSeries2.X = "= Fields.DayOfWeek";
            this.UndervoltageSeries2.Y = "=Fields.Undervoltage";
            // 
            // X1Series2
            // 
            this.X1Series2.CategoryGroup = dayOfWeekCategoryGroup;
            this.X1Series2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.X1Series2.DataPointStyle.BackgroundColor = System.Drawing.Color.DeepSkyBlue;
            this.X1Series2.DataPointStyle.LineColor = System.Drawing.Color.DeepSkyBlue;
            this.X1Series2.Name = "X1Series2";
            this.X1Series2.SeriesGroup = dayOfWeekSeriesGroup;
            this.X1Series2.X = "= Fields.DayOfWeek";
            this.X1Series2.Y = "=Fields.X1";
            // 
            // X2Series2
            // 
            this.X2Series2.CategoryGroup = dayOfWeekCategoryGroup;
            this.X2Series2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.X2Series2.DataPointStyle.BackgroundColor = System.Drawing.Color.MidnightBlue;
            this.X2Series2.DataPointStyle.LineColor = System.Drawing.Color.MidnightBlue;
            this.X2Series2.Name = "X2Series2";
            this.X2Series2.SeriesGroup = dayOfWeekSeriesGroup;
            this.X2Series2.X = "= Fields.DayOfWeek";
            this.X2Series2.Y = "=Fields.X2";
            // 
            // SSeries2
            // 
            this.SSeries2.CategoryGroup = dayOfWeekCategoryGroup;
            this.SSeries2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.SSeries2.DataPointStyle.BackgroundColor = System.Drawing.Color.PaleGoldenrod;
            this.SSeries2.DataPointStyle.LineColor = System.Drawing.Color.PaleGoldenrod;
            this.SSeries2.LegendItem.Style.Visible = false;
            this.SSeries2.Name = "SSeries2";
            this.SSeries2.SeriesGroup = dayOfWeekSeriesGroup;
            this.SSeries2.X = "= Fields.DayOfWeek";
            this.SSeries2.Y = "= Fields.S";
            // 
            // TSeries2
            // 
            this.TSeries2.CategoryGroup = dayOfWeekCategoryGroup;
            this.TSeries2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.TSeries2.DataPointStyle.BackgroundColor = System.Drawing.Color.Yellow;
            this.TSeries2.DataPointStyle.LineColor = System.Drawing.Color.Yellow;
            this.TSeries2.Name = "TSeries2";
            this.TSeries2.SeriesGroup = dayOfWeekSeriesGroup;
            this.TSeries2.X = "= Fields.DayOfWeek";
            this.TSeries2.Y = "=Fields.T";
            // 
            // Z1Series2
            // 
            this.Z1Series2.CategoryGroup = dayOfWeekCategoryGroup;
            this.Z1Series2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.Z1Series2.DataPointStyle.BackgroundColor = System.Drawing.Color.Chartreuse;
            this.Z1Series2.DataPointStyle.LineColor = System.Drawing.Color.Chartreuse;
            this.Z1Series2.Name = "Z1Series2";
            this.Z1Series2.SeriesGroup = dayOfWeekSeriesGroup;
            this.Z1Series2.X = "= Fields.DayOfWeek";
            this.Z1Series2.Y = "=Fields.Z1";
            // 
            // Z2Series2
            // 
            this.Z2Series2.CategoryGroup = dayOfWeekCategoryGroup;
            this.Z2Series2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.Z2Series2.DataPointStyle.BackgroundColor = System.Drawing.Color.DarkGreen;
            this.Z2Series2.DataPointStyle.LineColor = System.Drawing.Color.DarkGreen;
            this.Z2Series2.Name = "Z2Series2";
            this.Z2Series2.SeriesGroup = dayOfWeekSeriesGroup;
            this.Z2Series2.X = "= Fields.DayOfWeek";
            this.Z2Series2.Y = "=Fields.Z2";
            // 
            // SwellSeries2
            // 
            this.SwellSeries2.CategoryGroup = dayOfWeekCategoryGroup;
            this.SwellSeries2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.SwellSeries2.DataPointStyle.BackgroundColor = System.Drawing.Color.Orange;
            this.SwellSeries2.DataPointStyle.LineColor = System.Drawing.Color.Orange;
            this.SwellSeries2.Name = "SwellSeries2";
            this.SwellSeries2.SeriesGroup = dayOfWeekSeriesGroup;
            this.SwellSeries2.X = "= Fields.DayOfWeek";
            this.SwellSeries2.Y = "=Fields.Swell";
            // 
            // YSeries2
            // 
            this.YSeries2.CategoryGroup = dayOfWeekCategoryGroup;
            this.YSeries2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.YSeries2.DataPointStyle.BackgroundColor = System.Drawing.Color.Crimson;
            this.YSeries2.DataPointStyle.LineColor = System.Drawing.Color.Crimson;
            this.YSeries2.Name = "YSeries2";
            this.YSeries2.SeriesGroup = dayOfWeekSeriesGroup;
            this.YSeries2.X = "= Fields.DayOfWeek";
            this.YSeries2.Y = "=Fields.Y";
            // 
            // InterruptionAssessmentSubReport
            // 
            this.InterruptionAssessmentSubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0F), Telerik.Reporting.Drawing.Unit.Cm(19.899999618530273F));
            this.InterruptionAssessmentSubReport.Name = "InterruptionAssessmentSubReport";
            instanceReportSource1.ReportDocument = null;
            this.InterruptionAssessmentSubReport.ReportSource = instanceReportSource1;
            this.InterruptionAssessmentSubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.99989891052246F), Telerik.Reporting.Drawing.Unit.Cm(1F));
            // 
            // EventListSubReport
            // 
            this.EventListSubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666F), Telerik.Reporting.Drawing.Unit.Cm(21.200000762939453F));
            this.EventListSubReport.Name = "EventListSubReport";
            instanceReportSource2.ReportDocument = null;
            this.EventListSubReport.ReportSource = instanceReportSource2;
            this.EventListSubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.99989891052246F), Telerik.Reporting.Drawing.Unit.Cm(1F));
            // 
            // EventsAssessmentSubReport
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail});
            this.Name = "EventsAssessmentSubReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule2.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule2.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule2});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(19F);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
