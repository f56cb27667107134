/*
 * Builds a Telerik sub-report whose single detail section holds one graph, plotting a date-time X
 * axis against a numeric Y axis; the public graph, coordinate system and axes are created and
 * wired together in InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Unit = Telerik.Reporting.Drawing.Unit;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// Summary description for ProfileSubReport.
    /// </summary>
    public class ProfileSubReport : Report
    {
        /// <summary>
        /// Holds only ProfileGraph; its height of 6.3 cm fits the 6 cm graph placed 0.3 cm down.
        /// </summary>
        private DetailSection detail;
        /// <summary>
        /// Public so parent reports can fill in the data and replace the "Title" and "Y Title"
        /// placeholders.
        /// </summary>
        public Graph ProfileGraph;
        /// <summary>
        /// Links XAxis and YAxis to ProfileGraph; both axes are assigned to it in
        /// InitializeComponent.
        /// </summary>
        public CartesianCoordinateSystem CartesianCoordinateSystem;
        /// <summary>
        /// Date-time scale with minute resolution, labelled once per day as the day number.
        /// </summary>
        public GraphAxis XAxis;
        /// <summary>
        /// Uses a numeric scale with its grid lines hidden and the placeholder title "Y Title".
        /// </summary>
        public GraphAxis YAxis;
        /// <summary>
        /// The public fields stay null until InitializeComponent creates them.
        /// </summary>
        public ProfileSubReport()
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
            Telerik.Reporting.GraphGroup graphGroup1 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphTitle graphTitle1 = new Telerik.Reporting.GraphTitle();
            Telerik.Reporting.DateTimeScale dateTimeScale1 = new Telerik.Reporting.DateTimeScale();
            Telerik.Reporting.NumericalScale numericalScale1 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            detail = new Telerik.Reporting.DetailSection();
            ProfileGraph =  new Telerik.Reporting.Graph();
            CartesianCoordinateSystem = new Telerik.Reporting.CartesianCoordinateSystem();
            XAxis = new Telerik.Reporting.GraphAxis();
            YAxis = new Telerik.Reporting.GraphAxis();

            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            detail.Height = Unit.Cm(6.3000001907348633D);
            this.detail.Items.AddRange(
                        new Telerik.Reporting.ReportItemBase[] {
                            this.ProfileGraph});
            this.detail.Name = "detail";
            // 
            // ProfileGraph
            // 
            this.ProfileGraph.CoordinateSystems.Add(this.CartesianCoordinateSystem);
            this.ProfileGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.ProfileGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.ProfileGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.30000004172325134D));
            this.ProfileGraph.Name = "ProfileGraph";
            this.ProfileGraph.PlotAreaStyle.BackgroundColor = System.Drawing.Color.Empty;
            this.ProfileGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            this.ProfileGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphGroup1.Name = "seriesGroup";
            this.ProfileGraph.SeriesGroups.Add(graphGroup1);
            this.ProfileGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.999898910522D), Telerik.Reporting.Drawing.Unit.Cm(6D));
            this.ProfileGraph.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.ProfileGraph.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.ProfileGraph.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.ProfileGraph.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle1.Position = Telerik.Reporting.GraphItemPosition.TopCenter;
            graphTitle1.Style.LineColor = System.Drawing.Color.LightGray;
            graphTitle1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle1.Text = "Title";
            this.ProfileGraph.Titles.Add(graphTitle1);
            this.CartesianCoordinateSystem.Name = "CartesianCoordinateSystem";
            this.CartesianCoordinateSystem.XAxis = this.XAxis;
            this.CartesianCoordinateSystem.YAxis = this.YAxis;
            // 
            // XAxis
            // 
            this.XAxis.LabelAngle = 0;
            this.XAxis.LabelFormat = "{0:%d}";
            this.XAxis.LabelPlacement = Telerik.Reporting.GraphAxisLabelPlacement.NextToAxis;
            this.XAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MajorGridLineStyle.Visible = false;
            this.XAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.XAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MinorGridLineStyle.Visible = false;
            this.XAxis.MinorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.None;
			this.XAxis.MultiLevelCategoryLabels = true;
            this.XAxis.Name = "XAxis";
            dateTimeScale1.BaseUnit = Telerik.Reporting.DateTimeScaleUnits.Minutes;
            dateTimeScale1.LabelUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale1.MajorUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale1.MinorStep = 0;
            dateTimeScale1.SpacingSlotCount = 2;
			this.XAxis.Scale = dateTimeScale1;
            this.XAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.XAxis.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.XAxis.Style.Visible = true;
            this.XAxis.Title = "Time of Week (1 = Sunday)";
            this.XAxis.TitlePlacement = Telerik.Reporting.GraphAxisTitlePlacement.MinOuter;
            // 
            // YAxis
            // 
            this.YAxis.LabelPlacement = Telerik.Reporting.GraphAxisLabelPlacement.NextToAxis;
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
            this.YAxis.Title = "Y Title";
            // 
            // VoltageProfileSubReport
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail});
            this.Name = "VoltageProfileSubReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(19.0D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
