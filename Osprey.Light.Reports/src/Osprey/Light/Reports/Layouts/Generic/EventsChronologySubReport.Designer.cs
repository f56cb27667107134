namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public class EventsChronologySubReport : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        public Telerik.Reporting.Graph EventsChronologyGraph;
        public Telerik.Reporting.CartesianCoordinateSystem CartesianCoordinateSystem;
        public Telerik.Reporting.GraphAxis XAxis;
        public Telerik.Reporting.GraphAxis YAxis;
        private Telerik.Reporting.CartesianCoordinateSystem cartesianCoordinateSystem1;
        private Telerik.Reporting.GraphAxis YAxis2;

        public EventsChronologySubReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - 
        /// do not modify the following code.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.GraphGroup graphGroup4 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphTitle graphTitle4 = new Telerik.Reporting.GraphTitle();
            Telerik.Reporting.DateTimeScale dateTimeScale1 = new Telerik.Reporting.DateTimeScale();
            Telerik.Reporting.DateTimeScaleCrossAxisPosition dateTimeScaleCrossAxisPosition1 = new Telerik.Reporting.DateTimeScaleCrossAxisPosition();
            Telerik.Reporting.DateTimeScaleCrossAxisPosition dateTimeScaleCrossAxisPosition2 = new Telerik.Reporting.DateTimeScaleCrossAxisPosition();
            Telerik.Reporting.NumericalScale yAxisScale1 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.NumericalScale numericalScale1 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.detail = new Telerik.Reporting.DetailSection();
            this.EventsChronologyGraph = new Telerik.Reporting.Graph();
            this.CartesianCoordinateSystem = new Telerik.Reporting.CartesianCoordinateSystem();
            this.XAxis = new Telerik.Reporting.GraphAxis();
            this.YAxis = new Telerik.Reporting.GraphAxis();
            this.cartesianCoordinateSystem1 = new Telerik.Reporting.CartesianCoordinateSystem();
            this.YAxis2 = new Telerik.Reporting.GraphAxis();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(6.0001001358032227d);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.EventsChronologyGraph});
            this.detail.Name = "detail";
            // 
            // EventsChronologyGraph
            // 
            this.EventsChronologyGraph.CoordinateSystems.Add(this.CartesianCoordinateSystem);
            this.EventsChronologyGraph.CoordinateSystems.Add(this.cartesianCoordinateSystem1);
            this.EventsChronologyGraph.DataSource = null;
            this.EventsChronologyGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.EventsChronologyGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0d);
            this.EventsChronologyGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0d), Telerik.Reporting.Drawing.Unit.Cm(9.9921220680698747E-05d));
            this.EventsChronologyGraph.Name = "EventsChronologyGraph";
            this.EventsChronologyGraph.PlotAreaStyle.BackgroundColor = System.Drawing.Color.Empty;
            this.EventsChronologyGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            this.EventsChronologyGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0d);
            graphGroup4.Name = "seriesGroup";
            this.EventsChronologyGraph.SeriesGroups.Add(graphGroup4);
            this.EventsChronologyGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19d), Telerik.Reporting.Drawing.Unit.Cm(6d));
            this.EventsChronologyGraph.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0d);
            this.EventsChronologyGraph.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0d);
            this.EventsChronologyGraph.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0d);
            this.EventsChronologyGraph.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0d);
            graphTitle4.Position = Telerik.Reporting.GraphItemPosition.TopLeft;
            graphTitle4.Style.LineColor = System.Drawing.Color.LightGray;
            graphTitle4.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0d);
            graphTitle4.Text = "Event Chronology, Vrms as context";
            this.EventsChronologyGraph.Titles.Add(graphTitle4);
            // 
            // CartesianCoordinateSystem
            // 
            this.CartesianCoordinateSystem.Name = "CartesianCoordinateSystem";
            this.CartesianCoordinateSystem.XAxis = this.XAxis;
            this.CartesianCoordinateSystem.YAxis = this.YAxis;
            // 
            // XAxis
            // 
            this.XAxis.LabelAngle = 0;
            this.XAxis.LabelFormat = "{0:dd MMM}";
            this.XAxis.LabelPlacement = Telerik.Reporting.GraphAxisLabelPlacement.BetweenTicks;
            this.XAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1d);
            this.XAxis.MajorGridLineStyle.Visible = false;
            this.XAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.XAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1d);
            this.XAxis.MinorGridLineStyle.Visible = false;
            this.XAxis.MinorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.None;
            this.XAxis.MultiLevelCategoryLabels = true;
            this.XAxis.Name = "XAxis";
            dateTimeScale1.BaseUnit = Telerik.Reporting.DateTimeScaleUnits.Months;
            dateTimeScaleCrossAxisPosition1.Position = Telerik.Reporting.GraphScaleCrossAxisPosition.Minimum;
            dateTimeScaleCrossAxisPosition1.Value = new System.DateTime(((long)(0)));
            dateTimeScaleCrossAxisPosition2.Position = Telerik.Reporting.GraphScaleCrossAxisPosition.Maximum;
            dateTimeScaleCrossAxisPosition2.Value = new System.DateTime(((long)(0)));
            dateTimeScale1.CrossAxisPositions.Add(dateTimeScaleCrossAxisPosition1);
            dateTimeScale1.CrossAxisPositions.Add(dateTimeScaleCrossAxisPosition2);
            dateTimeScale1.LabelUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale1.MajorUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale1.MinorStep = 0;
            dateTimeScale1.SpacingSlotCount = 2D;
            this.XAxis.Scale = dateTimeScale1;
            this.XAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8d);
            this.XAxis.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.XAxis.Style.Visible = true;
            this.XAxis.Title = "Date";
            this.XAxis.TitlePlacement = Telerik.Reporting.GraphAxisTitlePlacement.Center;
            // 
            // YAxis
            // 
            this.YAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1d);
            this.YAxis.MajorGridLineStyle.Visible = false;
            this.YAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.YAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1d);
            this.YAxis.MinorGridLineStyle.Visible = false;
            this.YAxis.Name = "YAxis";
            this.YAxis.Scale = yAxisScale1;
            this.YAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8d);
            this.YAxis.Title = "% of Declared Voltage";
            // 
            // cartesianCoordinateSystem1
            // 
            this.cartesianCoordinateSystem1.Name = "cartesianCoordinateSystem1";
            this.cartesianCoordinateSystem1.XAxis = this.XAxis;
            this.cartesianCoordinateSystem1.YAxis = this.YAxis2;
            // 
            // YAxis2
            // 
            this.YAxis2.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis2.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1d);
            this.YAxis2.MajorGridLineStyle.Visible = false;
            this.YAxis2.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.YAxis2.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis2.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1d);
            this.YAxis2.MinorGridLineStyle.Visible = false;
            this.YAxis2.Name = "YAxis2";
            this.YAxis2.Scale = numericalScale1;
            this.YAxis2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8d);
            this.YAxis2.Title = "Residual V %";
            // 
            // EventsChronologySubReport
            // 
            this.DataSource = null;
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail});
            this.Name = "TenMinRMSVoltageReadingsSubReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(0d), Telerik.Reporting.Drawing.Unit.Mm(0d), Telerik.Reporting.Drawing.Unit.Mm(0d), Telerik.Reporting.Drawing.Unit.Mm(0d));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2d);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2d);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(19d);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
