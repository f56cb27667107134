/*
 * Builds the unbalance and flicker PLT sections of the report. These are ten-minute readings
 * graphs with linked histograms for current unbalance and flicker, a histogram for voltage
 * unbalance, a voltage unbalance profile, and a seven-day flicker assessment chart. Each Create
 * method builds a sub-report, fills its graphs from helper row builders or the shared _data and
 * _criteria fields, and wraps it with CreateInstanceReportSource. The ten-minute builders populate
 * their graph first and then feed the histogram from that graph's DataSource, so that call order
 * matters. Y-axis maxima are set a margin above the largest plotted value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Layouts.Generic;
using Osprey.Light.Reports.Resources;
using Osprey.Light.Reports.Sources;
using Telerik.Reporting;
using Color = System.Drawing.Color;

namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {
        private void PopulateVoltageUnbalanceHistogramGraph(List<TenMinuteVoltageUnbalanceSource> data, HistogramSubReport histogramSubReport) 
        {
            // Nulls are filtered out before Min and Max, so a null result only means there were no
            // readings; the range then falls back to 0..0.
            var minBinSize = data.Where(d => d.V_UNBALANCE != null).Select(d => d.V_UNBALANCE).Min() ?? 0;
            var maxBinSize = data.Where(d => d.V_UNBALANCE != null).Select(d => d.V_UNBALANCE).Max() ?? 0;

            List<decimal> values = data.Where(d => d.V_UNBALANCE != null).Select(d => d.V_UNBALANCE.Value).ToList();

            // Bins are built over the range from the smallest to the largest reading, and every
            // non-null reading is passed in as a value.
            List<HistogramBinSource> source = CreateHistogramSeriesAndData(1, histogramSubReport, minBinSize, maxBinSize, values, Color.Red);

            histogramSubReport.HistogramGraph.DataSource = source;
        }

        private ReportSource CreateTenMinCurrentUnbalanceReadingsSubReport()
        {
            var title = ReportStrings.TenMin_Current_Unbalance_Title;
            var yAxisTitle = ReportStrings.TenMin_Current_Unbalance_YAxis_Title;

            // The y-axis top is the largest current unbalance across all ten-minute rows plus 5%,
            // for example 2.0 gives 2.1; with no readings it falls back to 1 and becomes 1.05.
            var report = CreateTenMinReadingsSubReport(title, yAxisTitle, null, (double?)(_data.TenMinuteRows.Max(d => d.I_UNBALANCE) ?? 1) * 1.05);

            PopulateTenMinuteCurrentUnbalanceGraph(report);

            report.HistogramSubReport.ReportSource = CreateHistogramSubReport(ReportStrings.Histogram_Current_Unbalance_Title,
                ReportStrings.Histogram_Current_Unbalance_XAxis_Title,
                ReportStrings.Histogram_YAxis_Left_Title,
                ReportStrings.Histogram_YAxis_Right_Title);

            // The histogram reads its rows back from the ten-minute graph's DataSource, so
            // PopulateTenMinuteCurrentUnbalanceGraph must run before this call. The histogram
            // sub-report must also already be attached as an InstanceReportSource.
            PopulateCurrentUnbalancetHistogramGraph((report.TenMinuteGraph as GraphBase).DataSource as List<TenMinuteCurrentUnbalanceSource>,
                ((report.HistogramSubReport.ReportSource as InstanceReportSource).ReportDocument as HistogramSubReport));

            return CreateInstanceReportSource(report);
        }

        private void PopulateTenMinuteCurrentUnbalanceGraph(TenMinReadingsSubReport report)
        {
            // Each ten-minute row copies only its current unbalance value into the graph row.
            var data = CreateDataRows<TenMinuteCurrentUnbalanceSource>((row, dataRow) =>
            {
                dataRow.I_UNBALANCE = row.I_UNBALANCE;
            });

            // One red series is bound to the I_UNBALANCE property, and the series key must match
            // that property name.
            AddTenMinGraphSeries(report.TenMinuteGraph, data, new Dictionary<string, Tuple<Color, string>>()
            {
                { "I_UNBALANCE", Tuple.Create(Color.Red, (string)null) }
            });

            report.TenMinuteGraph.DataSource = data;
        }

        private void PopulateCurrentUnbalancetHistogramGraph(List<TenMinuteCurrentUnbalanceSource> data, HistogramSubReport histogramSubReport)
        {
            var minBinSize = data.Where(d => d.I_UNBALANCE != null).Select(d => d.I_UNBALANCE).Min();
            var maxBinSize = data.Where(d => d.I_UNBALANCE != null).Select(d => d.I_UNBALANCE).Max();

            List<decimal> values = data.Where(d => d.I_UNBALANCE != null).Select(d => d.I_UNBALANCE.Value).ToList();

            // Unlike the voltage histogram, an empty data set gives the range 0..1 here instead of
            // 0..0.
            List<HistogramBinSource> source = CreateHistogramSeriesAndData(1, histogramSubReport, minBinSize ?? 0, maxBinSize ?? 1, values, Color.Red);

            histogramSubReport.HistogramGraph.DataSource = source;
        }

        private InstanceReportSource CreateVoltageUnbalanceProfileSubReport()
        {
            var report = CreateProfileSubReport(ReportStrings.Profile_Voltage_Unbalance_Title, ReportStrings.Profile_Voltage_Unbalance_YAxis_Title);

            var data = CreateProfileDataRows<VoltageUnbalanceProfileSource>((grouping, row) =>
            {
                // Each profile bucket plots the mean voltage unbalance of its grouped rows; null
                // readings are ignored by Average, and a bucket with only nulls gets null.
                row.V_UNBALANCE_AVG = grouping.Average(d => d.V_UNBALANCE);
            });

            AddProfileGraphSeries(report, new Dictionary<string, Tuple<Color, string>>()
            {
                { "V_UNBALANCE_AVG", Tuple.Create(Color.Red, (string)null) }
            });

            // Rows are sorted by timestamp so the profile line is drawn in time order.
            report.ProfileGraph.DataSource = data.OrderBy(d => d.Timestamp);

            return CreateInstanceReportSource(report);
        }

        private InstanceReportSource CreateVoltageFlickerSevenDayAssessmentSubReport()
        {
            var report = new VoltageFlickerSevenDayAssessmentSubReport();

            PopulateVoltageFlickerSevenDaySlidingAssessmentsGraph(report);

            return CreateInstanceReportSource(report);
        }

        private void PopulateVoltageFlickerSevenDaySlidingAssessmentsGraph(VoltageFlickerSevenDayAssessmentSubReport report)
        {
            var source = new List<VoltageFlickerSevenDayAssessmentSource>();

            decimal? vFlickerPlt_95_comp = null;

            // The compatibility level comes from the assessment result named VFLICKERPLT_95; when
            // there is none, no compatibility line or label is added.
            if (_data.AssessmentResults.Any(a => a.ParameterName == "VFLICKERPLT_95"))
            {
                // Single throws if more than one result has this name.
                vFlickerPlt_95_comp = _data.AssessmentResults.Single(a => a.ParameterName == "VFLICKERPLT_95").CriteriaValue;
            }

            // The x-axis step depends on how many daily assessments will be plotted.
            SetXAxisStep(report.XAxis, _data.SevenDayAssessments.Count);

            // Each seven-day assessment becomes one daily row of type D carrying its max, 95th
            // percentile, average and missing-data figures.
            foreach (var assessment in _data.SevenDayAssessments)
            {
                source.Add(new VoltageFlickerSevenDayAssessmentSource()
                {
                    Type = "D",
                    AssessmentDateLocal = assessment.AssessmentDateLocal,
                    VFlickerPLT_MAX = assessment.VFLICKERPLT_MAX,
                    VFlickerPLT_95 = assessment.VFLICKERPLT_95,
                    VFlickerPLT_AVG = assessment.VFLICKERPLT_AVG,
                    MissingDataAvailability = assessment.MissingDataAvailability
                });
            }

            // The compatibility level is drawn as a horizontal line from the start date to the day
            // after the end date. Both end rows get the value, reusing an existing daily row when
            // one has the same date or adding a new one.
            if (vFlickerPlt_95_comp.HasValue)
            {
                var minDate = _criteria.DateFrom;
                // One day is added so the line reaches the right edge of the last plotted day, for
                // example DateTo 7 March ends the line on 8 March.
                var maxDate = _criteria.DateTo.AddDays(1);
                var averageDate = GetAverageDate(minDate, maxDate);

                var firstSourceRow = source.FirstOrDefault(d => d.AssessmentDateLocal == minDate);
                if (firstSourceRow != null)
                {
                    firstSourceRow.VFlickerPLT_95_COMP = vFlickerPlt_95_comp;
                }
                else
                {
                    firstSourceRow = new VoltageFlickerSevenDayAssessmentSource()
                    {
                        Type = "D",
                        AssessmentDateLocal = minDate,
                        VFlickerPLT_95_COMP = vFlickerPlt_95_comp
                    };
                    source.Add(firstSourceRow);
                }

                var lastSourceRow = source.FirstOrDefault(d => d.AssessmentDateLocal == maxDate);
                if (lastSourceRow != null)
                {
                    lastSourceRow.VFlickerPLT_95_COMP = vFlickerPlt_95_comp;
                }
                else
                {
                    lastSourceRow = new VoltageFlickerSevenDayAssessmentSource()
                    {
                        Type = "D",
                        AssessmentDateLocal = maxDate,
                        VFlickerPLT_95_COMP = vFlickerPlt_95_comp
                    };
                    source.Add(lastSourceRow);
                }

                // A separate 95C row placed at the midpoint date carries the label for the
                // compatibility line.
                source.Add(
                    new VoltageFlickerSevenDayAssessmentSource()
                    {
                        Type = "95C",
                        AssessmentDateLocal = averageDate,
                        VFlickerPLT_95_COMP = vFlickerPlt_95_comp
                    });

                // The label text depends on the classification standard. Standards other than
                // these two leave the series label unchanged.
                switch (_criteria.ClassificationStandardType)
                {
                    case Osprey.Common.DataContracts.ClassificationStandardType.NRS048_2007:
                        report.MaxCompLabelSeries.DataPointLabel = ReportStrings.SevenDayCompatibilityLevel_Label_NRS048;
                        break;
                    case Osprey.Common.DataContracts.ClassificationStandardType.EN50160_2010:
                        report.MaxCompLabelSeries.DataPointLabel = ReportStrings.SevenDayCompatibilityLevel_Label_EN50160;
                        break;
                }    
            }

            // Max over nullable decimals skips nulls, so each figure is the highest non-null value
            // of its column across all rows, including the added compatibility rows.
            var violatingValueMax = source.Select(d => d.VFlickerPLT_MAX).Max();
            var violatingValueP95 = source.Select(d => d.VFlickerPLT_95).Max();
            var violatingValueAvg = source.Select(d => d.VFlickerPLT_AVG).Max();
            var violatingValueCritCompatLevel = source.Select(d => d.VFlickerPLT_95_COMP).Max();
            // The axis is scaled only when at least one row has a non-null reading or
            // compatibility value; otherwise the scale is left as it is.
            var violatingValue = new decimal?[] { violatingValueMax, violatingValueP95, violatingValueAvg, violatingValueCritCompatLevel }.Max();

            // The y-axis top is 10% above the highest plotted value, for example 1.0 gives 1.1, so
            // the largest bar or line stays inside the chart.
            if (violatingValue.HasValue)
            {
                (report.YAxis.Scale as NumericalScale).Maximum = (double)violatingValue.Value * 1.1;
            }

            report.VoltageFlickerSevenDayGraph.DataSource = source;
        }

        private InstanceReportSource CreateTenMinVoltageFlickerPLTReadingsSubReport()
        {
            // The y-axis top is the overall maximum flicker PLT from the report assessment plus
            // 5%.
            var report = CreateTenMinReadingsSubReport(ReportStrings.TenMin_Voltage_Flicker_PLT_Title,
                ReportStrings.TenMin_Voltage_Flicker_PLT_YAxis_Title,
                null,
                (double)_data.ReportAssessment.VFLICKERPLT_MAX * 1.05);

            PopulateTenMinVoltageFlickerPLTGraph(report);

            report.HistogramSubReport.ReportSource = CreateHistogramSubReport(ReportStrings.Histogram_Voltage_Flicker_PLT_Title,
                ReportStrings.Histogram_Voltage_Flicker_PLT_XAxis_Title,
                ReportStrings.Histogram_YAxis_Left_Title,
                ReportStrings.Histogram_YAxis_Right_Title);

            // As with current unbalance, the histogram takes its rows from the ten-minute graph
            // populated just above.
            PopulateVoltageFlickerPLTHistogramGraph((report.TenMinuteGraph as GraphBase).DataSource as List<TenMinuteVoltageFlickerPLTSource>,
                ((report.HistogramSubReport.ReportSource as InstanceReportSource).ReportDocument as HistogramSubReport));

            return CreateInstanceReportSource(report);
        }

        private void PopulateTenMinVoltageFlickerPLTGraph(TenMinReadingsSubReport report)
        {
            // Each graph row carries the three per-phase flicker PLT readings.
            var data = CreateDataRows<TenMinuteVoltageFlickerPLTSource>((row, dataRow) =>
            {
                dataRow.FLICKER_PLT_1 = row.FLICKER_PLT_1;
                dataRow.FLICKER_PLT_2 = row.FLICKER_PLT_2;
                dataRow.FLICKER_PLT_3 = row.FLICKER_PLT_3;
            });

            // One series is added per phase, in red, green and blue, and each key names the
            // property it binds to.
            AddTenMinGraphSeries(report.TenMinuteGraph, data, new Dictionary<string, Tuple<Color, string>>()
            {
                { "FLICKER_PLT_1", Tuple.Create(Color.Red, (string)null) },
                { "FLICKER_PLT_2", Tuple.Create(Color.Green, (string)null) },
                { "FLICKER_PLT_3", Tuple.Create(Color.Blue, (string)null) }
            });

            report.TenMinuteGraph.DataSource = data;
        }
    }
}
