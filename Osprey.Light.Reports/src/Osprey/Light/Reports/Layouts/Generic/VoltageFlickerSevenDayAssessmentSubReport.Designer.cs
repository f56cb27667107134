namespace Osprey.Light.Reports.Layouts.Generic
{
    using System.Drawing;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Summary description for VoltageFlickerSevenDayAssessmentSubReport.
    /// </summary>
    public class VoltageFlickerSevenDayAssessmentSubReport : Telerik.Reporting.Report
    {
        private DetailSection detail;
        public Graph VoltageFlickerSevenDayGraph;
        private CartesianCoordinateSystem DeclaredVoltageCartesianCoordinate;
        public GraphAxis XAxis;
        public GraphAxis YAxis;
        private CartesianCoordinateSystem MissingDataCartesianCoordinateSystem;
        private GraphAxis GraphAxis1;
        private LineSeries MaxSeries;
        private LineSeries NightyFiveMaxSeries;
        private LineSeries AverageSeries;
        private LineSeries MaxCompSeries;
        private BarSeries MissingDataSeries;
        public LineSeries MaxCompLabelSeries;
        public VoltageFlickerSevenDayAssessmentSubReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            this.InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support 
        /// - do not modify
        /// - the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.GraphGroup graphGroup1 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup2 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup3 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup4 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphTitle graphTitle1 = new Telerik.Reporting.GraphTitle();
            Telerik.Reporting.DateTimeScale dateTimeScale1 = new Telerik.Reporting.DateTimeScale();
            Telerik.Reporting.DateTimeScaleCrossAxisPosition dateTimeScaleCrossAxisPosition1 = new Telerik.Reporting.DateTimeScaleCrossAxisPosition();
            Telerik.Reporting.DateTimeScaleCrossAxisPosition dateTimeScaleCrossAxisPosition2 = new Telerik.Reporting.DateTimeScaleCrossAxisPosition();
            Telerik.Reporting.NumericalScale numericalScale1 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.LogarithmicScale logarithmicScale1 = new Telerik.Reporting.LogarithmicScale();
            Telerik.Reporting.GraphGroup graphGroup5 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.detail = new Telerik.Reporting.DetailSection();
            this.VoltageFlickerSevenDayGraph = new Telerik.Reporting.Graph();
            this.DeclaredVoltageCartesianCoordinate = new Telerik.Reporting.CartesianCoordinateSystem();
            this.XAxis = new Telerik.Reporting.GraphAxis();
            this.YAxis = new Telerik.Reporting.GraphAxis();
            this.MissingDataCartesianCoordinateSystem = new Telerik.Reporting.CartesianCoordinateSystem();
            this.GraphAxis1 = new Telerik.Reporting.GraphAxis();
            this.MaxSeries = new Telerik.Reporting.LineSeries();
            this.NightyFiveMaxSeries = new Telerik.Reporting.LineSeries();
            this.AverageSeries = new Telerik.Reporting.LineSeries();
            this.MaxCompSeries = new Telerik.Reporting.LineSeries();
            this.MaxCompLabelSeries = new Telerik.Reporting.LineSeries();
            this.MissingDataSeries = new Telerik.Reporting.BarSeries();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(2.7559449672698975D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.VoltageFlickerSevenDayGraph});
            this.detail.Name = "detail";
            // 
            // dataGroup
            // 
            graphGroup1.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "D"));
            graphGroup1.Groupings.Add(new Telerik.Reporting.Grouping(null));
            graphGroup1.Name = "dataGroup";
            // 
            // 95compAnnoGroup
            // 
            graphGroup2.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "95C"));
            graphGroup2.Groupings.Add(new Telerik.Reporting.Grouping(null));
            graphGroup2.Name = "95compAnnoGroup";
            // 
            // 05compAnnoGroup
            // 
            graphGroup3.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "05C"));
            graphGroup3.Groupings.Add(new Telerik.Reporting.Grouping(null));
            graphGroup3.Name = "05compAnnoGroup";
            // 
            // limitLevelGroup
            // 
            graphGroup4.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "LL"));
            graphGroup4.Groupings.Add(new Telerik.Reporting.Grouping(null));
            graphGroup4.Name = "limitLevelGroup";
            // 
            // VoltageFlickerSevenDayGraph
            // 
            this.VoltageFlickerSevenDayGraph.CategoryGroups.Add(graphGroup1);
            this.VoltageFlickerSevenDayGraph.CategoryGroups.Add(graphGroup2);
            this.VoltageFlickerSevenDayGraph.CategoryGroups.Add(graphGroup3);
            this.VoltageFlickerSevenDayGraph.CategoryGroups.Add(graphGroup4);
            this.VoltageFlickerSevenDayGraph.CoordinateSystems.Add(this.DeclaredVoltageCartesianCoordinate);
            this.VoltageFlickerSevenDayGraph.CoordinateSystems.Add(this.MissingDataCartesianCoordinateSystem);
            this.VoltageFlickerSevenDayGraph.Legend.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.VoltageFlickerSevenDayGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.VoltageFlickerSevenDayGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.VoltageFlickerSevenDayGraph.Legend.Width = Telerik.Reporting.Drawing.Unit.Cm(4.5D);
            this.VoltageFlickerSevenDayGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.00010002215276472266D));
            this.VoltageFlickerSevenDayGraph.Name = "VoltageFlickerSevenDayGraph";
            this.VoltageFlickerSevenDayGraph.NoDataStyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.VoltageFlickerSevenDayGraph.NoDataStyle.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.VoltageFlickerSevenDayGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            this.VoltageFlickerSevenDayGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.VoltageFlickerSevenDayGraph.Series.Add(this.MaxCompSeries);
            this.VoltageFlickerSevenDayGraph.Series.Add(this.MaxSeries);
            this.VoltageFlickerSevenDayGraph.Series.Add(this.NightyFiveMaxSeries);
            this.VoltageFlickerSevenDayGraph.Series.Add(this.AverageSeries);
            this.VoltageFlickerSevenDayGraph.Series.Add(this.MaxCompLabelSeries);
            this.VoltageFlickerSevenDayGraph.Series.Add(this.MissingDataSeries);
            this.VoltageFlickerSevenDayGraph.SeriesGroups.Add(graphGroup5);
            this.VoltageFlickerSevenDayGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.999799728393555D), Telerik.Reporting.Drawing.Unit.Cm(7D));
            graphTitle1.Style.LineColor = System.Drawing.Color.LightGray;
            graphTitle1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle1.Text = "Voltage Flicker PLT (Daily 7-day sliding assessments)";
            this.VoltageFlickerSevenDayGraph.Titles.Add(graphTitle1);
            // 
            // DeclaredVoltageCartesianCoordinate
            // 
            this.DeclaredVoltageCartesianCoordinate.Name = "DeclaredVoltageCartesianCoordinate";
            this.DeclaredVoltageCartesianCoordinate.XAxis = this.XAxis;
            this.DeclaredVoltageCartesianCoordinate.YAxis = this.YAxis;
            // 
            // XAxis
            // 
            this.XAxis.LabelFormat = "{0:dd MMM}";
            this.XAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MajorGridLineStyle.Visible = false;
            this.XAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.XAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MinorGridLineStyle.Visible = false;
            this.XAxis.Name = "XAxis";
            dateTimeScale1.BaseUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScaleCrossAxisPosition1.Position = Telerik.Reporting.GraphScaleCrossAxisPosition.Auto;
            dateTimeScaleCrossAxisPosition1.Value = new System.DateTime(((long)(0)));
            dateTimeScaleCrossAxisPosition2.Position = Telerik.Reporting.GraphScaleCrossAxisPosition.AtMaximum;
            dateTimeScaleCrossAxisPosition2.Value = new System.DateTime(((long)(0)));
            dateTimeScale1.CrossAxisPositions.Add(dateTimeScaleCrossAxisPosition1);
            dateTimeScale1.CrossAxisPositions.Add(dateTimeScaleCrossAxisPosition2);
            dateTimeScale1.LabelStep = 3;
            dateTimeScale1.LabelUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale1.MajorStep = 3;
            dateTimeScale1.MajorUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale1.MinorUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale1.PositionMode = Telerik.Reporting.AxisPositionMode.OnTicks;
            dateTimeScale1.SpacingSlotCount = 0.2D;
            this.XAxis.Scale = dateTimeScale1;
            this.XAxis.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.XAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.XAxis.Title = "Date";
            // 
            // YAxis
            // 
            this.YAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxis.MajorGridLineStyle.Visible = false;
            this.YAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.YAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxis.MinorGridLineStyle.Visible = false;
            this.YAxis.Name = "YAxis";
            this.YAxis.Scale = numericalScale1;
            this.YAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.YAxis.Title = "Flicker";
            // 
            // MissingDataCartesianCoordinateSystem
            // 
            this.MissingDataCartesianCoordinateSystem.Name = "MissingDataCartesianCoordinateSystem";
            this.MissingDataCartesianCoordinateSystem.XAxis = this.XAxis;
            this.MissingDataCartesianCoordinateSystem.YAxis = this.GraphAxis1;
            // 
            // GraphAxis1
            // 
            this.GraphAxis1.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.GraphAxis1.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.GraphAxis1.MajorGridLineStyle.Visible = false;
            this.GraphAxis1.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.GraphAxis1.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.GraphAxis1.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.GraphAxis1.MinorGridLineStyle.Visible = false;
            this.GraphAxis1.MinorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.None;
            this.GraphAxis1.Name = "GraphAxis1";
            logarithmicScale1.Maximum = 100D;
            logarithmicScale1.Minimum = 1D;
            this.GraphAxis1.Scale = logarithmicScale1;
            this.GraphAxis1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.GraphAxis1.Title = "% Missing Data (Logarithmic)";
            // 
            // MaxSeries
            // 
            this.MaxSeries.CategoryGroup = graphGroup1;
            this.MaxSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.MaxSeries.DataPointStyle.Visible = false;
            this.MaxSeries.LegendItem.Value = "Max";
            this.MaxSeries.LineStyle.LineColor = System.Drawing.Color.Red;
            this.MaxSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.MaxSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.MaxSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxSeries.Name = "MaxSeries";
            this.MaxSeries.SeriesGroup = graphGroup5;
            this.MaxSeries.Size = null;
            this.MaxSeries.X = "=Fields.AssessmentDateLocal";
            this.MaxSeries.Y = "=Fields.VFlickerPLT_MAX";
            // 
            // NightyFiveMaxSeries
            // 
            this.NightyFiveMaxSeries.CategoryGroup = graphGroup1;
            this.NightyFiveMaxSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.NightyFiveMaxSeries.DataPointStyle.Visible = false;
            this.NightyFiveMaxSeries.LegendItem.Value = "95Max";
            this.NightyFiveMaxSeries.LineStyle.LineColor = System.Drawing.Color.Green;
            this.NightyFiveMaxSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.NightyFiveMaxSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.NightyFiveMaxSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.NightyFiveMaxSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.NightyFiveMaxSeries.Name = "NightyFiveMaxSeries";
            this.NightyFiveMaxSeries.SeriesGroup = graphGroup5;
            this.NightyFiveMaxSeries.Size = null;
            this.NightyFiveMaxSeries.X = "=Fields.AssessmentDateLocal";
            this.NightyFiveMaxSeries.Y = "=Fields.VFlickerPLT_95";
            // 
            // AverageSeries
            // 
            this.AverageSeries.CategoryGroup = graphGroup1;
            this.AverageSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.AverageSeries.DataPointStyle.Visible = false;
            this.AverageSeries.LegendItem.Value = "Average";
            this.AverageSeries.LineStyle.LineColor = System.Drawing.Color.Blue;
            this.AverageSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.AverageSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.AverageSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.AverageSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.AverageSeries.Name = "AverageSeries";
            this.AverageSeries.SeriesGroup = graphGroup5;
            this.AverageSeries.Size = null;
            this.AverageSeries.X = "=Fields.AssessmentDateLocal";
            this.AverageSeries.Y = "=Fields.VFlickerPLT_AVG";
            // 
            // MaxCompSeries
            // 
            this.MaxCompSeries.CategoryGroup = graphGroup1;
            this.MaxCompSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.MaxCompSeries.DataPointStyle.Visible = false;
            this.MaxCompSeries.LegendItem.Style.Visible = false;
            this.MaxCompSeries.LineStyle.LineColor = System.Drawing.Color.Green;
            this.MaxCompSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.MaxCompSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.MaxCompSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxCompSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxCompSeries.Name = "MaxCompSeries";
            // 
            // graphGroup5
            // 
            graphGroup5.Name = "seriesGroup";
            this.MaxCompSeries.SeriesGroup = graphGroup5;
            this.MaxCompSeries.Size = null;
            this.MaxCompSeries.X = "= Fields.AssessmentDateLocal";
            this.MaxCompSeries.Y = "= Fields.VFlickerPLT_95_COMP";
            // 
            // MaxCompLabelSeries
            // 
            this.MaxCompLabelSeries.CategoryGroup = graphGroup2;
            this.MaxCompLabelSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.MaxCompLabelSeries.DataPointLabel = "Compatibility Level";
            this.MaxCompLabelSeries.DataPointLabelStyle.Color = System.Drawing.Color.Green;
            this.MaxCompLabelSeries.DataPointLabelStyle.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.MaxCompLabelSeries.DataPointStyle.Visible = false;
            this.MaxCompLabelSeries.LegendItem.Style.Visible = false;
            this.MaxCompLabelSeries.LineStyle.Color = System.Drawing.Color.Green;
            this.MaxCompLabelSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.MaxCompLabelSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.MaxCompLabelSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxCompLabelSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxCompLabelSeries.Name = "MaxCompLabelSeries";
            this.MaxCompLabelSeries.SeriesGroup = graphGroup5;
            this.MaxCompLabelSeries.Size = null;
            this.MaxCompLabelSeries.X = "= Fields.AssessmentDateLocal";
            this.MaxCompLabelSeries.Y = "= Fields.VFlickerPLT_95_COMP";
            // 
            // MissingDataSeries
            // 
            this.MissingDataSeries.CategoryGroup = graphGroup1;
            this.MissingDataSeries.CoordinateSystem = this.MissingDataCartesianCoordinateSystem;
            this.MissingDataSeries.DataPointLabelStyle.BackgroundColor = System.Drawing.Color.Red;
            this.MissingDataSeries.DataPointLabelStyle.BorderColor.Default = System.Drawing.Color.Yellow;
            this.MissingDataSeries.DataPointLabelStyle.Color = System.Drawing.Color.Black;
            this.MissingDataSeries.DataPointLabelStyle.LineColor = System.Drawing.Color.Empty;
            this.MissingDataSeries.DataPointLabelStyle.Visible = false;
            this.MissingDataSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(255)))), ((int)(((byte)(205)))), ((int)(((byte)(0)))));
            this.MissingDataSeries.DataPointStyle.BorderColor.Default = System.Drawing.Color.Fuchsia;
            this.MissingDataSeries.DataPointStyle.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.MissingDataSeries.DataPointStyle.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.MissingDataSeries.DataPointStyle.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(255)))), ((int)(((byte)(205)))), ((int)(((byte)(0)))));
            this.MissingDataSeries.DataPointStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.MissingDataSeries.DataPointStyle.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.MissingDataSeries.LegendItem.MarkStyle.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(255)))), ((int)(((byte)(205)))), ((int)(((byte)(0)))));
            this.MissingDataSeries.LegendItem.MarkStyle.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(255)))), ((int)(((byte)(205)))), ((int)(((byte)(0)))));
            this.MissingDataSeries.LegendItem.MarkStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.MissingDataSeries.LegendItem.MarkStyle.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.MissingDataSeries.LegendItem.MarkStyle.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.MissingDataSeries.LegendItem.MarkStyle.Visible = true;
            this.MissingDataSeries.LegendItem.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.MissingDataSeries.LegendItem.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.MissingDataSeries.LegendItem.Value = "Missing / Interrupted / Flagged";
            this.MissingDataSeries.Name = "MissingDataSeries";
            this.MissingDataSeries.SeriesGroup = graphGroup5;
            this.MissingDataSeries.X = "= Fields.AssessmentDateLocal";
            this.MissingDataSeries.Y = "= Fields.MissingDataAvailability";
            // 
            // VoltageTHDSevenDayAssessmentSubReport
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail});
            this.Name = "VoltageTHDSevenDayAssessmentSubReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(19D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
