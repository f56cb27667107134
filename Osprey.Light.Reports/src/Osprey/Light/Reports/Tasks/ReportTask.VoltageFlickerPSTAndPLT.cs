/*
 * Builds the voltage flicker parts of the report: a ten-minute PST readings graph with its own
 * histogram, a PLT histogram filler and a PLT profile of per-group averages. Each builder gets a
 * sub-report from shared helpers on this partial class, sets its graph's DataSource, and wraps the
 * sub-report in an InstanceReportSource. The PST histogram reads its rows back from the ten-minute
 * graph's DataSource, so that graph must be filled first. Phases 1, 2 and 3 are drawn red, green
 * and blue in every graph.
 */
namespace Osprey.Light.Reports.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Osprey.Common.DataContracts.Reporting;
    using Interfaces;
    using Telerik.Reporting;
    using Osprey.Light.Reports.Layouts.Generic;
    using Osprey.Light.Reports.Resources;
    using Osprey.Light.Reports.Sources;

    /// <summary>
    /// Main Report Task
    /// </summary>
    public partial class ReportTask : IReportTask
    {
        #region Voltage Flicker PLT Graph - Histogram
        /// <summary>
        /// Fills a histogram with one series per PLT phase, skipping null readings, and gives all
        /// three series one shared value range.
        /// </summary>
        private void PopulateVoltageFlickerPLTHistogramGraph(List<TenMinuteVoltageFlickerPLTSource> data, HistogramSubReport histogramSubReport)
        {
            // Each phase's Min over its non-null values is null when that phase has none, and the
            // outer Min ignores nulls; for example, minimums 0.4, null and 0.2 give 0.2. If every
            // phase is empty, both bounds fall back to 0.
            decimal minXAxisValue = new List<decimal?>() { data.Where(d => d.FLICKER_PLT_1.HasValue).Min(d => d.FLICKER_PLT_1), data.Where(d => d.FLICKER_PLT_2.HasValue).Min(d => d.FLICKER_PLT_2), data.Where(d => d.FLICKER_PLT_3.HasValue).Min(d => d.FLICKER_PLT_3) }.Min() ?? 0m;
            decimal maxXAxisValue = new List<decimal?>() { data.Where(d => d.FLICKER_PLT_1.HasValue).Max(d => d.FLICKER_PLT_1), data.Where(d => d.FLICKER_PLT_2.HasValue).Max(d => d.FLICKER_PLT_2), data.Where(d => d.FLICKER_PLT_3.HasValue).Max(d => d.FLICKER_PLT_3) }.Max() ?? 0m;

            List<decimal> values1 = data.Where(d => d.FLICKER_PLT_1.HasValue).Select(d => d.FLICKER_PLT_1.Value).ToList();
            // The same min and max go to each phase's call, so the three series are computed over
            // one common range rather than each over its own.
            List<HistogramBinSource> y1Data = this.CreateHistogramSeriesAndData(1, histogramSubReport, minXAxisValue, maxXAxisValue, values1, Color.Red);

            List<decimal> values2 = data.Where(d => d.FLICKER_PLT_2.HasValue).Select(d => d.FLICKER_PLT_2.Value).ToList();
            List<HistogramBinSource> y2Data = this.CreateHistogramSeriesAndData(2, histogramSubReport, minXAxisValue, maxXAxisValue, values2, Color.Green);

            List<decimal> values3 = data.Where(d => d.FLICKER_PLT_3.HasValue).Select(d => d.FLICKER_PLT_3.Value).ToList();
            List<HistogramBinSource> y3Data = this.CreateHistogramSeriesAndData(3, histogramSubReport, minXAxisValue, maxXAxisValue, values3, Color.Blue);

            // The bins are concatenated in phase order 1, 2, 3 because the graph takes a single
            // list as its DataSource for all three series.
            List<HistogramBinSource> HistogramBinSource = new List<HistogramBinSource>();
            HistogramBinSource.AddRange(y1Data);
            HistogramBinSource.AddRange(y2Data);
            HistogramBinSource.AddRange(y3Data);

            histogramSubReport.HistogramGraph.DataSource = HistogramBinSource;
        }
        #endregion

        #region Voltage Flicker PST
        /// <summary>
        /// Builds the ten-minute PST readings sub-report, fills it, attaches a PST histogram built
        /// from the same rows, and returns it wrapped for embedding.
        /// </summary>
        private InstanceReportSource CreateTenMinVoltageFlickerPSTReadingsSubReport()
        {
            // Max over non-nullable values needs at least one ten-minute row, since an empty
            // sequence makes it throw. The y-axis top is set to this max times 1.05 (2.0 gives
            // 2.1), which leaves headroom above the highest phase; the lower bound is left null.
            decimal max = new List<decimal>() { _data.TenMinuteRows.Max(d => d.FLICKER_PST_1), _data.TenMinuteRows.Max(d => d.FLICKER_PST_2), _data.TenMinuteRows.Max(d => d.FLICKER_PST_3) }.Max();

            // Create the graph
            TenMinReadingsSubReport voltageFlickerPSTReading = this.CreateTenMinReadingsSubReport(ReportStrings.TenMin_Voltage_Flicker_PST_Title, ReportStrings.TenMin_Voltage_Flicker_PST_YAxis_Title, null, (Double?)max * 1.05);
            // This must run before the histogram step, which reads the rows from the graph's
            // DataSource instead of rebuilding them.
            this.PopulateTenMinVoltageFlickerPSTGraph(voltageFlickerPSTReading);

            // Create the histogram
            voltageFlickerPSTReading.HistogramSubReport.ReportSource = this.CreateHistogramSubReport(ReportStrings.Histogram_Voltage_Flicker_PST_Title,
                                                                                                        ReportStrings.Histogram_Voltage_Flicker_PST_XAxis_Title,
                                                                                                        ReportStrings.Histogram_YAxis_Left_Title,
                                                                                                        ReportStrings.Histogram_YAxis_Right_Title);
            // The `as` casts depend on this method having set the DataSource to a
            // List<TenMinuteVoltageFlickerPSTSource> and on CreateHistogramSubReport returning an
            // InstanceReportSource whose document is a HistogramSubReport; otherwise null is
            // passed on.
            this.PopulateVoltageFlickerPSTHistogramGraph(voltageFlickerPSTReading.TenMinuteGraph.DataSource as List<TenMinuteVoltageFlickerPSTSource>,
                                                            (((voltageFlickerPSTReading.HistogramSubReport.ReportSource) as InstanceReportSource).ReportDocument) as HistogramSubReport);

            return this.CreateInstanceReportSource(voltageFlickerPSTReading);
        }

        /// <summary>
        /// Copies the three PST phase values from each source row into a graph row, then registers
        /// one coloured series per phase on the ten-minute graph.
        /// </summary>
        private void PopulateTenMinVoltageFlickerPSTGraph(TenMinReadingsSubReport report)
        {
            List<TenMinuteVoltageFlickerPSTSource> dataRows = this.CreateDataRows<TenMinuteVoltageFlickerPSTSource>(
                (row, dataRow) =>
                {
                    dataRow.FLICKER_PST_1 = row.FLICKER_PST_1;
                    dataRow.FLICKER_PST_2 = row.FLICKER_PST_2;
                    dataRow.FLICKER_PST_3 = row.FLICKER_PST_3;
                }, true);

            // Keys are the property names copied above, each mapped to its series colour; renaming
            // a property without changing its key breaks that mapping.
            this.AddTenMinGraphSeries<TenMinuteVoltageFlickerPSTSource>(report.TenMinuteGraph,
                                                                        dataRows,
                                                                        new Dictionary<string, Tuple<Color, string>>()
                                                                        {
                                                                            { "FLICKER_PST_1", new Tuple<Color, string>(Color.Red, null) },
                                                                            { "FLICKER_PST_2", new Tuple<Color, string>(Color.Green, null) },
                                                                            { "FLICKER_PST_3", new Tuple<Color, string>(Color.Blue, null) }
                                                                        },
                                                                        null, true);

            // The graph is given the same list that was passed to AddTenMinGraphSeries.
            report.TenMinuteGraph.DataSource = dataRows;
        }
        #endregion

        #region Voltage Flicker PST Histogram
        /// <summary>
        /// Works the same way as the PLT histogram but reads the PST fields: it finds one range
        /// across all phases, makes one series per phase from the non-null values, and concatenates
        /// the bins.
        /// </summary>
        private void PopulateVoltageFlickerPSTHistogramGraph(List<TenMinuteVoltageFlickerPSTSource> data, HistogramSubReport histogramSubReport)
        {
            // If every phase is null or the list is empty, both bounds become 0.
            decimal minXAxisValue = new List<decimal?>() { data.Where(d => d.FLICKER_PST_1.HasValue).Min(d => d.FLICKER_PST_1), data.Where(d => d.FLICKER_PST_2.HasValue).Min(d => d.FLICKER_PST_2), data.Where(d => d.FLICKER_PST_3.HasValue).Min(d => d.FLICKER_PST_3) }.Min() ?? 0m;
            decimal maxXAxisValue = new List<decimal?>() { data.Where(d => d.FLICKER_PST_1.HasValue).Max(d => d.FLICKER_PST_1), data.Where(d => d.FLICKER_PST_2.HasValue).Max(d => d.FLICKER_PST_2), data.Where(d => d.FLICKER_PST_3.HasValue).Max(d => d.FLICKER_PST_3) }.Max() ?? 0m;

            List<decimal> values1 = data.Where(d => d.FLICKER_PST_1.HasValue).Select(d => d.FLICKER_PST_1.Value).ToList();
            List<HistogramBinSource> y1Data = this.CreateHistogramSeriesAndData(1, histogramSubReport, minXAxisValue, maxXAxisValue, values1, Color.Red);

            List<decimal> values2 = data.Where(d => d.FLICKER_PST_2.HasValue).Select(d => d.FLICKER_PST_2.Value).ToList();
            List<HistogramBinSource> y2Data = this.CreateHistogramSeriesAndData(2, histogramSubReport, minXAxisValue, maxXAxisValue, values2, Color.Green);

            List<decimal> values3 = data.Where(d => d.FLICKER_PST_3.HasValue).Select(d => d.FLICKER_PST_3.Value).ToList();
            List<HistogramBinSource> y3Data = this.CreateHistogramSeriesAndData(3, histogramSubReport, minXAxisValue, maxXAxisValue, values3, Color.Blue);

            // The bins go into one DataSource list in phase order 1, 2, 3.
            List<HistogramBinSource> HistogramBinSource = new List<HistogramBinSource>();
            HistogramBinSource.AddRange(y1Data);
            HistogramBinSource.AddRange(y2Data);
            HistogramBinSource.AddRange(y3Data);

            histogramSubReport.HistogramGraph.DataSource = HistogramBinSource;
        }
        #endregion

        #region Voltage Flicker PLT Profile
        /// <summary>
        /// Builds the PLT profile sub-report, where each profile row holds the per-phase average of
        /// one group of ten-minute rows.
        /// </summary>
        private InstanceReportSource CreateVoltageFlickerPLTProfileSubReport()
        {
            ProfileSubReport report = this.CreateProfileSubReport(ReportStrings.Profile_Voltage_Flicker_PLT_Title, ReportStrings.Profile_Voltage_Flicker_PLT_YAxis_Title);

            // The lambda gets each group of ten-minute rows from CreateProfileDataRows and writes
            // that group's average for each phase onto the profile row.
            var avgRows = this.CreateProfileDataRows<VoltageFlickerPLTProfileSource>((IEnumerable<TenMinuteRow> grouping, VoltageFlickerPLTProfileSource row) =>
                            {
                                row.FLICKER_PLT_1_AVG = grouping.Average(d => d.FLICKER_PLT_1);
                                row.FLICKER_PLT_2_AVG = grouping.Average(d => d.FLICKER_PLT_2);
                                row.FLICKER_PLT_3_AVG = grouping.Average(d => d.FLICKER_PLT_3);
                            });

            // Series keys must match the *_AVG property names set in the lambda above.
            this.AddProfileGraphSeries(report, new Dictionary<string, Tuple<Color, string>>()
                                                                    {
                                                                        { "FLICKER_PLT_1_AVG", new Tuple<Color, string>(Color.Red, null) },
                                                                        { "FLICKER_PLT_2_AVG", new Tuple<Color, string>(Color.Green, null) },
                                                                        { "FLICKER_PLT_3_AVG", new Tuple<Color, string>(Color.Blue, null) }
                                                                    });

            // Sorting by Timestamp makes the profile line plot in time order; the DataSource is
            // the deferred OrderBy query, not a materialised list.
            report.ProfileGraph.DataSource = avgRows.OrderBy(d => d.Timestamp);

            return this.CreateInstanceReportSource(report);
        }
        #endregion
    }
}
