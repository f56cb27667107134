using System.Drawing;
using Osprey.Light.Reports.Sources.EN50160_2010;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.EN50160_2010
{
    partial class EventsAssessmentSubReport
    {
        /// <summary>
        /// Lays out the EN 50160 events assessment: the dip and swell classification tables, the event
        /// chronology, the residual voltage / duration scatter plot (its CSV source holds the header the dips
        /// are appended to), the hour-of-day and day-of-week counts per class, the interruptions and the event list.
        /// </summary>
        private void InitializeComponent()
        {
            Name = "EventsAssessmentSubReport";
            VoltageDipsTable = LayoutParts.Table("VoltageDipsTable", typeof(VoltageDipSwellAssessmentSource));
            VoltageSwellsTable = LayoutParts.Table("VoltageSwellsTable", typeof(VoltageDipSwellAssessmentSource));
            EventChronologySubReport = LayoutParts.Sub("EventChronologySubReport");

            ScatterAnnotationSource = new CsvDataSource { Name = "ScatterAnnotationSource", HasHeaders = true, Source = "RecordType,ResidualVoltage,Duration,Label" };
            ScatterAnnotationSource.Columns.AddRange(new[]
            {
                new DataColumn("RecordType", SimpleType.String), new DataColumn("ResidualVoltage", SimpleType.Float),
                new DataColumn("Duration", SimpleType.Float), new DataColumn("Label", SimpleType.String)
            });
            EN50160ScatterPlotGraph = LayoutParts.Graph("EN50160ScatterPlotGraph", "Residual Voltage vs Duration", new LogarithmicScale(), out xLogarithmicAxis, out yNumericAxis);
            scatterPlotCoordinateSystem = (CartesianCoordinateSystem)EN50160ScatterPlotGraph.CoordinateSystems[0];
            xLogarithmicAxis.Title = "Duration";
            yNumericAxis.Title = "Residual Voltage (% Declared)";
            EN50160ScatterPlotGraph.DataSource = ScatterAnnotationSource;
            EN50160ScatterPlotGraph.CategoryGroups[0].Filters.Add("= Fields.RecordType", FilterOperator.Equal, "D");
            dataSeries = LayoutParts.Line(EN50160ScatterPlotGraph, "Duration", "ResidualVoltage", Color.Red, "Dips");
            dataSeries.MarkerType = DataPointMarkerType.Circle;
            dataSeries.LineStyle.Visible = false;

            var classes = new[] { "ShortInterruption", "LongInterruption", "Overvoltage", "Undervoltage" }
                .Concat("ABCDX", 5).Concat("ST", 3);
            HourOfDayGraph = LayoutParts.Graph("HourOfDayGraph", "Events by Hour of Day", new CategoryScale(), out XAxisHourOfDay, out YAxisHourOfDay);
            CartesianCoordinateSystem = (CartesianCoordinateSystem)HourOfDayGraph.CoordinateSystems[0];
            DayOfWeekGraph = LayoutParts.Graph("DayOfWeekGraph", "Events by Day of Week", new CategoryScale(), out graphAxis1, out graphAxis2);
            cartesianCoordinateSystem1 = (CartesianCoordinateSystem)DayOfWeekGraph.CoordinateSystems[0];
            int colour = 0;
            foreach (var eventClass in classes)
            {
                var c = Color.FromArgb(unchecked((int)0xFF000000) | (0x3F51B5 * ++colour & 0xFFFFFF));
                LayoutParts.Bars(HourOfDayGraph, "HourOfDay", eventClass, c);
                LayoutParts.Bars(DayOfWeekGraph, "DayOfWeek", eventClass, c);
            }

            InterruptionAssessmentSubReport = LayoutParts.Sub("InterruptionAssessmentSubReport");
            EventListSubReport = LayoutParts.Sub("EventListSubReport");
            detail = LayoutParts.Detail(this,
                LayoutParts.Text("VoltageDipsTitle", "Voltage Dips", 11, true), VoltageDipsTable,
                LayoutParts.Text("VoltageSwellsTitle", "Voltage Swells", 11, true), VoltageSwellsTable,
                EventChronologySubReport, EN50160ScatterPlotGraph, HourOfDayGraph, DayOfWeekGraph,
                InterruptionAssessmentSubReport, EventListSubReport);
        }
    }

    internal static class EventClassNames
    {
        /// <summary>The cell names of the given table rows, e.g. "AB" with 2 columns gives A1, A2, B1, B2.</summary>
        public static System.Collections.Generic.IEnumerable<string> Concat(this System.Collections.Generic.IEnumerable<string> names, string rows, int columns)
        {
            foreach (var n in names) yield return n;
            foreach (var row in rows)
                for (int i = 1; i <= columns; i++) yield return row.ToString() + i;
        }
    }
}
