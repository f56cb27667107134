/*
 * Builds the data and graph series for several report sections: dip/swell event counts per
 * duration class, a scatter plot of dip events, and ten-minute RMS voltage and apparent-power
 * trend subreports, each paired with a histogram subreport. Each ten-minute creator first fills
 * the trend graph's DataSource, then creates the histogram subreport and reads that DataSource
 * back to bin it, so the populate call must run first. Histogram bins from all series share one
 * min/max range and go into one list, and a per-series graph filter splits them again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Layouts.Generic;
using Osprey.Light.Reports.Resources;
using Osprey.Light.Reports.Sources;
using Osprey.Light.Reports.Sources.EN50160_2010;
using Osprey.Light.Reports.Utilities;
using Telerik.Reporting;
using Color = System.Drawing.Color;
using LineStyle = Telerik.Reporting.Drawing.LineStyle;

namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {
        /// <summary>
        /// Fills the five duration counters of source from the groups whose key belongs to
        /// eventSubClass, then appends source to data whether or not any group matched.
        /// </summary>
        private static void PopulateClassifiedEventSource_EN50160(IEnumerable<IGrouping<string, ReportClassifiedEvent>> eventClassGroups, VoltageDipSwellAssessmentSource source,
            string eventSubClass, List<VoltageDipSwellAssessmentSource> data)
        {
            // The second-to-last key character selects the sub-class; for example, with
            // eventSubClass "B" a key ending in "B3" matches, and a key shorter than two
            // characters makes Substring throw.
            foreach (var e in eventClassGroups.Where(g => g.Key.Substring((g.Key.Length - 2), 1) == eventSubClass))
            {
                // The last key character is the duration class, so "B3" sets DurationThree to that
                // group's event count; digits outside 1 to 5 are ignored and a non-digit makes
                // Convert.ToInt32 throw.
                switch (Convert.ToInt32(e.Key.Substring((e.Key.Length - 1))))
                {
                    case 1:
                        source.DurationOne = e.Count();
                        break;
                    case 2:
                        source.DurationTwo = e.Count();
                        break;
                    case 3:
                        source.DurationThree = e.Count();
                        break;
                    case 4:
                        source.DurationFour = e.Count();
                        break;
                    case 5:
                        source.DurationFive = e.Count();
                        break;
                }
            }
            // Counters with no matching group keep whatever value source already held.
            data.Add(source);
        }

        private void PopulateScatterPlot(Graph scatterPlotGraph)
        {
            // The graph's existing CSV text is kept as the first part, and one row per dip event
            // is appended below it.
            var dataSource = (scatterPlotGraph.DataSource as CsvDataSource);
            var builder = new StringBuilder();
            builder.Append(dataSource.Source.ToString() + Environment.NewLine);
            foreach (var e in _dipEvents)
            {
                // The invariant culture keeps a dot as the decimal separator, so the
                // comma-separated fields are not split inside a number; the "D" marks each row as
                // a dip.
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "D,{0},{1},", e.ResidualVoltage, e.Duration));
            }

            dataSource.Source = builder.ToString();
        }

        private InstanceReportSource CreateHistogramSubReport(string reportTitle, string xAxisTitle, string yAxisLeftTitle, string yAxisRightTitle)
        {
            var histogramSubReport = new HistogramSubReport();
            // Replaces the first graph title if the layout already has one, so a second title is
            // never added.
            if (histogramSubReport.HistogramGraph.Titles.Any())
                histogramSubReport.HistogramGraph.Titles[0].Text = reportTitle;
            else
                histogramSubReport.HistogramGraph.Titles.Add(new GraphTitle { Text = reportTitle });
            histogramSubReport.XAxis.Title = xAxisTitle;
            histogramSubReport.YAxisLeft.Title = yAxisLeftTitle;
            histogramSubReport.YAxisRight.Title = yAxisRightTitle;
            return CreateInstanceReportSource(histogramSubReport);
        }

        /// <summary>
        /// Bins the values and adds two series bound to them: percentage per bin on the left axis
        /// and the running total on the right axis, drawn dotted. The bins are only returned; the
        /// caller must put them into the graph's DataSource.
        /// </summary>
        private List<HistogramBinSource> CreateHistogramSeriesAndData(int series, HistogramSubReport histogramSubReport,
            decimal min, decimal max, List<decimal> source, Color lineColor)
        {
            var returnData = CreateHistogramBinSource(series, min, max, source);
            
            var seriesGroup = CreateGraphGroup(series.ToString(), "Series");
            // The series number is written into every bin, and this filter keeps each series'
            // lines to its own bins when several series share one DataSource.
            seriesGroup.Filters.Add("=Fields.Series", FilterOperator.Equal, series.ToString());
            histogramSubReport.HistogramGraph.SeriesGroups.Add(seriesGroup);
            var percentageSeries = CreateLineSeries(series, histogramSubReport.CartesianCoordinateSystemLeft, histogramSubReport.HistogramGraph.CategoryGroups[0], seriesGroup,
                "XValue", "YValue", lineColor, LineSeries.LineTypes.Spline, null, null, false);
            histogramSubReport.HistogramGraph.Series.Add(percentageSeries);
            
            var cumulativeSeries = CreateLineSeries(series, histogramSubReport.CartesianCoordinateSystemRight, histogramSubReport.HistogramGraph.CategoryGroups[0], seriesGroup,
                "XValue", "YValueCumalative", lineColor,LineSeries.LineTypes.Spline, LineStyle.Dotted, null, false);
            histogramSubReport.HistogramGraph.Series.Add(cumulativeSeries);
            return returnData;
        }

        public List<HistogramBinSource> CreateHistogramBinSource(int series, decimal min, decimal max, List<decimal> data)
        {
            const int binCount = 10;
            // With min 100 and max 110 each bin is 1 wide; if min equals max the width is 0 and
            // every bin stays empty.
            var binWidth = (max - min) / binCount;
            var bins = new List<HistogramBinSource>();
            decimal cumulativePercentage = 0;
            // Returning before the loop also avoids dividing by a zero data count below.
            if (data.Count == 0)
                return bins;
            // Runs 12 times, not 10: bin 0 covers [99,100) in the example, bins 1 to 10 cover
            // [100,110), and bin 11 covers [110,111), so a value equal to max lands in the last
            // bin.
            for (int i = 0; i <= (binCount + 1); i++)
            {
                var bin = new HistogramBinSource();
                bin.Left = min + (i - 1) * binWidth;
                bin.Right = min + i * binWidth;
                bin.Series = series;
                bin.XValue = (i - 1) * binWidth + (binWidth / 2) + min;
                // Lower edge inclusive, upper edge exclusive, so a value on a boundary is counted
                // once; the count becomes a percentage of all values.
                bin.YValue = (decimal)data.Where(d => d >= bin.Left && d < bin.Right).Count()/ data.Count * 100;
                cumulativePercentage += bin.YValue;
                bin.YValueCumalative = cumulativePercentage;
                // Bins centred below zero are flattened onto the axis, but their percentage was
                // already added to the running total.
                if (bin.XValue < 0)
                {
                    bin.XValue = 0;
                    bin.YValue = 0;
                }
                bins.Add(bin);
            }
            return bins;
        }

        private InstanceReportSource CreateTenMinRMSVoltageReadingsSubReport()
        {
            // The trend graph's range is widened by 5% either side of the assessed VRMS_05 and
            // VRMS_95 values; a VRMS_05 of 90 gives a lower bound of 85.5.
            var tenMinSubReport = CreateTenMinReadingsSubReport(
                ReportStrings.TenMin_RMS_Voltage_Title, ReportStrings.TenMin_RMS_Voltage_YAxis_Title,
                (double)_data.ReportAssessment.VRMS_05*0.95,
                (double)_data.ReportAssessment.VRMS_95*1.05);
            // Must run before the histogram is filled, as it sets the DataSource read back below.
            PopulateTenMinRMSVoltageGraph(tenMinSubReport);
            tenMinSubReport.HistogramSubReport.ReportSource = CreateHistogramSubReport(ReportStrings.Histogram_Vrms_Title, ReportStrings.Histogram_Vrms_XAxis_Title, ReportStrings.Histogram_YAxis_Left_Title,
                ReportStrings.Histogram_YAxis_Right_Title);
            PopulateVrmsHistogramGraph((tenMinSubReport.TenMinuteGraph.DataSource as List<TenMinuteRMSVoltageSource>),
                ((tenMinSubReport.HistogramSubReport.ReportSource as InstanceReportSource).ReportDocument as
                    HistogramSubReport));
            return CreateInstanceReportSource(tenMinSubReport);
        }

        private void PopulateTenMinRMSVoltageGraph(TenMinReadingsSubReport report)
        {
            var source = CreateDataRows<TenMinuteRMSVoltageSource>((row, dataRow) =>
            {
                dataRow.V_RMS_PCT_1 = row.V_RMS_PCT_1;
                dataRow.V_RMS_PCT_2 = row.V_RMS_PCT_2;
                dataRow.V_RMS_PCT_3 = row.V_RMS_PCT_3;
            }, true);

            AddTenMinGraphSeries(report.TenMinuteGraph, source, new Dictionary<string, Tuple<Color,string>>
            {
                {"V_RMS_PCT_1",new Tuple<Color,string>( Color.Red,null)},
                {"V_RMS_PCT_2",new Tuple<Color,string>( Color.Green,null)},
                {"V_RMS_PCT_3",new Tuple<Color,string>( Color.Blue,null)}
            }, null, true);
            report.TenMinuteGraph.DataSource = source;
        }

        private void PopulateVrmsHistogramGraph(List<TenMinuteRMSVoltageSource> data, HistogramSubReport histogramSubReport)
        {
            // The lower range ignores readings at or below VRMS_05, matching the series data
            // filtered further down.
            var min1 = data.Where(d => d.V_RMS_PCT_1.HasValue && d.V_RMS_PCT_1.Value > _data.ReportAssessment.VRMS_05)
                .Select(d => d.V_RMS_PCT_1)
                .Min();

            var min2 = data.Where(d => d.V_RMS_PCT_2.HasValue && d.V_RMS_PCT_2.Value > _data.ReportAssessment.VRMS_05)
                .Select(d => d.V_RMS_PCT_2)
                .Min();

            var min3 = data.Where(d => d.V_RMS_PCT_3.HasValue && d.V_RMS_PCT_3.Value > _data.ReportAssessment.VRMS_05)
                .Select(d => d.V_RMS_PCT_3)
                .Min();

            // Min over nullable values skips nulls, so a phase with no qualifying readings does
            // not count; if all three are null the range starts at 0.
            var min = (new[] {min1, min2, min3}).Min() ?? 0;

            // The upper range uses every reading, with no threshold, so each phase's maximum is
            // inside the shared range.
            var max1 = data.Where(d => d.V_RMS_PCT_1.HasValue)
                .Select(d => d.V_RMS_PCT_1)
                .Max();

            var max2 = data.Where(d => d.V_RMS_PCT_2.HasValue)
                .Select(d => d.V_RMS_PCT_2)
                .Max();

            var max3 = data.Where(d => d.V_RMS_PCT_3.HasValue)
                .Select(d => d.V_RMS_PCT_3)
                .Max();

            var max = (new[] {max1, max2, max3}).Max() ?? 0;

            // For example, with VRMS_05 at 95, readings 94, 96 and 110 give series data 96 and
            // 110; all three phases are binned over the same min and max so their bins line up on
            // one x axis.
            var series1Data = data.Where(d => d.V_RMS_PCT_1.HasValue && d.V_RMS_PCT_1.Value > _data.ReportAssessment.VRMS_05)
            .Select(d => d.V_RMS_PCT_1.Value)
            .ToList();

            var series1Bins = CreateHistogramSeriesAndData(1, histogramSubReport, min, max, series1Data, Color.Red);

            var series2Data = data.Where(d => d.V_RMS_PCT_2.HasValue && d.V_RMS_PCT_2.Value > _data.ReportAssessment.VRMS_05)
            .Select(d => d.V_RMS_PCT_2.Value)
            .ToList();
            
            var series2Bins = CreateHistogramSeriesAndData(2, histogramSubReport, min, max, series2Data, Color.Green);

            var series3Data = data.Where(d => d.V_RMS_PCT_3.HasValue && d.V_RMS_PCT_3.Value > _data.ReportAssessment.VRMS_05)
            .Select(d => d.V_RMS_PCT_3.Value)
            .ToList();
            
            var series3Bins = CreateHistogramSeriesAndData(3, histogramSubReport, min, max, series3Data, Color.Blue);

            // The bins of all three series are combined in one list; the Series filters added per
            // group keep each line on its own rows.
            var bins = new List<HistogramBinSource>();
            bins.AddRange(series1Bins);
            bins.AddRange(series2Bins);
            bins.AddRange(series3Bins);
            histogramSubReport.HistogramGraph.DataSource = bins;
        }

        private InstanceReportSource CreateTenMinRMSSTotalReadingsSubReport()
        {
            
            // Null limits leave the trend graph's axis range to its defaults, as apparent power
            // has no assessed limits here.
            var tenMinSubReport = CreateTenMinReadingsSubReport( ReportStrings.TenMin_RMS_STotal_Title, ReportStrings.TenMin_RMS_STotal_YAxis_Title, null, null);
            // Returns the unit suffix chosen while scaling, used in the histogram's x-axis title.
            var units = PopulateTenMinuteRMSSTotalGraph(tenMinSubReport);
            tenMinSubReport.HistogramSubReport.ReportSource = CreateHistogramSubReport(ReportStrings.Histogram_Stotal_Title, string.Format(ReportStrings.Histogram_Stotal_XAxis_Title,units), ReportStrings.Histogram_YAxis_Left_Title,
                ReportStrings.Histogram_YAxis_Right_Title);
            PopulateStotalHistogramGraph((tenMinSubReport.TenMinuteGraph.DataSource as List<TenMinuteRMSSTotalSource>),
                ((tenMinSubReport.HistogramSubReport.ReportSource as InstanceReportSource).ReportDocument as
                    HistogramSubReport));
            return CreateInstanceReportSource(tenMinSubReport);
        }

        private string PopulateTenMinuteRMSSTotalGraph(TenMinReadingsSubReport report)
        {
            var source = CreateDataRows<TenMinuteRMSSTotalSource>((row, dataRow) =>
            {
                dataRow.S_TOTAL = row.S_TOTAL;
            }, true);

            // The maximum is taken from the raw values before they are scaled, and Max skips
            // nulls, giving null only when no row has a value.
            var max = source.Select(d => d.S_TOTAL).Max();
            var scaler = new UnitScaler(MonitorParameterTypes.ApparentPower);
            // With no values the graph gets 1 as this scaled maximum.
            var scaledMax = max.HasValue ? scaler.FormattedValue((double) max.Value) : 1d;
            // Each non-null value is divided by the scaler's factor, so the graph shows the same
            // unit as the suffix put in the axis title.
            source.Where(d => d.S_TOTAL.HasValue).ToList().ForEach(r => r.S_TOTAL = r.S_TOTAL.Value/(decimal) scaler.ScalingFactor);
            report.YAxis.Title = string.Format(ReportStrings.TenMin_RMS_STotal_YAxis_Title, scaler.Suffix);
            AddTenMinGraphSeries(report.TenMinuteGraph, source, new Dictionary<string, Tuple<Color, string>>
            {
                {"S_TOTAL",new Tuple<Color,string>( Color.Red,null)},
            },scaledMax, true);
            report.TenMinuteGraph.DataSource = source;
            return scaler.Suffix;
        }
        
    }
}
