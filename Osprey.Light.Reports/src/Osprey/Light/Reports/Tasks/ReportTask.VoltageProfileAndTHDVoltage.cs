/*
 * Builds the voltage sub-reports of the report task: a voltage profile chart of averaged per-phase
 * RMS percentages, a seven-day voltage THD assessment chart with an optional compatibility-level
 * line, and a ten-minute THD readings chart paired with a per-phase histogram, plus a histogram of
 * total S values. Each Create method builds a report object, fills its graph data sources from the
 * shared _data and _criteria fields, and wraps the result with CreateInstanceReportSource. In the
 * ten-minute THD path the readings graph has to be filled first, because the histogram reads its
 * rows back from TenMinuteGraph.DataSource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Extensions;
using Osprey.Common.Interfaces;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Layouts;
using Osprey.Light.Reports.Layouts.Generic;
using Osprey.Light.Reports.Resources;
using Osprey.Light.Reports.Sources;
using Telerik.Reporting;
using Telerik.Reporting.Charting;
using HAlign = Telerik.Reporting.Charting.HAlign;
using VAlign = Telerik.Reporting.Charting.VAlign;

namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {
        /// <summary>
        /// Draws a single red series with index 1 from the S_TOTAL values, and skips rows whose
        /// S_TOTAL is null.
        /// </summary>
        private void PopulateStotalHistogramGraph(List<TenMinuteRMSSTotalSource> data, HistogramSubReport histogramSubReport)
        {
            var min = data.Where(d => d.S_TOTAL.HasValue).Select(d => d.S_TOTAL).Min();
            var max = data.Where(d => d.S_TOTAL.HasValue).Select(d => d.S_TOTAL).Max();

            var list = data.Where(d => d.S_TOTAL.HasValue).Select(d => d.S_TOTAL.Value).ToList();
            // When no row has an S_TOTAL, min and max are both null, so the range falls back to 0
            // to 1 and the value list is empty.
            var bins = CreateHistogramSeriesAndData(1, histogramSubReport, min ?? 0, max ?? 1, list, Color.Red);

            histogramSubReport.HistogramGraph.DataSource = bins;
        }

        private InstanceReportSource CreateVoltageProfileSubReport()
        {
            var report = CreateProfileSubReport(ReportStrings.Profile_Voltage_Title, ReportStrings.Profile_Voltage_YAxis_Title);

            // For each grouping of readings the lambda fills the matching row; Average over
            // nullable values ignores nulls and gives null when every value in the group is null.
            var rows = CreateProfileDataRows<VoltageProfileSource>((grouping, row) =>
            {
                row.V_RMS_PCT_1_AVG = grouping.Average(d => d.V_RMS_PCT_1);
                row.V_RMS_PCT_2_AVG = grouping.Average(d => d.V_RMS_PCT_2);
                row.V_RMS_PCT_3_AVG = grouping.Average(d => d.V_RMS_PCT_3);
            });

            // The keys must match property names on VoltageProfileSource, because each series is
            // tied to its data by this string; the second tuple item is passed as null for all
            // three series.
            AddProfileGraphSeries(report, new Dictionary<string, Tuple<Color, string>> { { "V_RMS_PCT_1_AVG", new Tuple<Color, string>(Color.Red, null) }, { "V_RMS_PCT_2_AVG", new Tuple<Color, string>(Color.Green, null) }, { "V_RMS_PCT_3_AVG", new Tuple<Color, string>(Color.Blue, null) } });

            // Rows are ordered by timestamp so the series points run in time order.
            report.ProfileGraph.DataSource = rows.OrderBy(d => d.Timestamp);

            return CreateInstanceReportSource(report);
        }

        private InstanceReportSource CreateVoltageTHDSevenDayAssessmentSubReport()
        {
            var report = new VoltageTHDSevenDayAssessmentSubReport();

            PopulateVoltageTHDSevenDaySlidingAssessmentsGraph(report);

            return CreateInstanceReportSource(report);
        }

        private void PopulateVoltageTHDSevenDaySlidingAssessmentsGraph(VoltageTHDSevenDayAssessmentSubReport report)
        {
            var rows   = new List<VoltageTHDSevenDayAssessmentSource>();

            var compatabilityLevel = default(decimal?);

            // The level is the CriteriaValue of the VTHD_95 assessment result; when there is no
            // such result it stays null and all of the compatibility rows below are skipped.
            if (_data.AssessmentResults.Any(a => a.ParameterName == "VTHD_95"))
            {
                compatabilityLevel = _data.AssessmentResults.Single(a => a.ParameterName == "VTHD_95").CriteriaValue;
            }

            SetXAxisStep(report.XAxis, _data.SevenDayAssessments.Count);

            foreach (var sevenDayAssessment in _data.SevenDayAssessments)
            {
                // Each seven-day assessment becomes one row of type "D" that carries its measured
                // THD values.
                rows.Add(new VoltageTHDSevenDayAssessmentSource
                {
                    Type            = "D",
                    AssessmentDateLocal = sevenDayAssessment.AssessmentDateLocal,
                    VTHD_MAX            = sevenDayAssessment.VTHD_MAX,
                    VTHD_95             = sevenDayAssessment.VTHD_95,
                    VTHD_AVG            = sevenDayAssessment.VTHD_AVG,
                    MissingDataAvailability = sevenDayAssessment.MissingDataAvailability
                });
            }

            if (compatabilityLevel != null)
            {
                var minDate = _criteria.DateFrom;
                // The end point is one day past DateTo, so the line reaches the day after the last
                // selected day; for example, a DateTo on the 7th gives an end point on the 8th.
                var maxDate = _criteria.DateTo.AddDays(1);

                var averageDate = GetAverageDate(minDate, maxDate);

                // If an assessment row already sits exactly on the start date, the level is added
                // to that row; otherwise a "D" row that holds only the level is added, so the
                // level has a point at both ends in either case.
                var minRow = rows.FirstOrDefault(d => d.AssessmentDateLocal == minDate);

                if (minRow != null)
                {
                    minRow.VTHD_95_COMP = compatabilityLevel;
                }
                else
                {
                    minRow = new VoltageTHDSevenDayAssessmentSource();

                    minRow.Type            = "D";
                    minRow.AssessmentDateLocal = minDate;
                    minRow.VTHD_95_COMP    = compatabilityLevel;

                    rows.Add(minRow);
                }

                var maxRow = rows.FirstOrDefault(d => d.AssessmentDateLocal == maxDate);

                if (maxRow != null)
                {
                    maxRow.VTHD_95_COMP = compatabilityLevel;
                }
                else
                {
                    maxRow = new VoltageTHDSevenDayAssessmentSource();

                    maxRow.Type            = "D";
                    maxRow.AssessmentDateLocal = maxDate;
                    maxRow.VTHD_95_COMP    = compatabilityLevel;

                    rows.Add(maxRow);
                }

                // An extra "95C" row at the date from GetAverageDate for the two end dates also
                // carries the level.
                rows.Add(new VoltageTHDSevenDayAssessmentSource
                {
                    Type           = "95C",
                    AssessmentDateLocal = averageDate,
                    VTHD_95_COMP   = compatabilityLevel
                });

                // The label text depends on the classification standard; for any other standard
                // the series label is left unchanged.
                if (_criteria.ClassificationStandardType == ClassificationStandardType.NRS048_2007)
                    report.MaxCompLabelSeries.DataPointLabel = ReportStrings.SevenDayCompatibilityLevel_Label_NRS048;
                else if (_criteria.ClassificationStandardType == ClassificationStandardType.EN50160_2010)
                    report.MaxCompLabelSeries.DataPointLabel = ReportStrings.SevenDayCompatibilityLevel_Label_EN50160;
            }

            // Max over nullable decimals ignores nulls, so rows that hold only the compatibility
            // level do not affect the reading maxima.
            var vthdMax = rows.Select(d => d.VTHD_MAX).Max();
            var vthd95  = rows.Select(d => d.VTHD_95).Max();
            var vthdAvg = rows.Select(d => d.VTHD_AVG).Max();
            var vthd95C = rows.Select(d => d.VTHD_95_COMP).Max();

            // maximum is null only when no row has any reading and there is no compatibility
            // level, for example with no seven-day assessments and no VTHD_95 result; then the
            // scale is left as it is.
            var maximum = new[] { vthdMax, vthd95, vthdAvg, vthd95C }.Max();

            // Leaves 10% headroom above the highest value; for example, a maximum of 4.0 gives a
            // scale maximum of 4.4.
            if (maximum.HasValue)
                ((NumericalScale)report.YAxis.Scale).Maximum = (double)maximum.Value * 1.1;

            report.VTHDSevenDayGraph.DataSource = rows;
        }

        private InstanceReportSource CreateTenMinTHDVoltageReadingsSubReport()
        {
            // The Y axis upper bound sits 5% above the report assessment's VTHD_MAX; for example,
            // 3.0 gives 3.15.
            var report = CreateTenMinReadingsSubReport(ReportStrings.TenMin_Voltage_THD_Title, ReportStrings.TenMin_Voltage_THD_YAxis_Title, null, (double)_data.ReportAssessment.VTHD_MAX * 1.05);

            // This call sets TenMinuteGraph.DataSource, which the histogram call below reads back,
            // so the two calls must stay in this order.
            PopulateTHDVoltageHistogramGraph(report);

            report.HistogramSubReport.ReportSource = CreateHistogramSubReport(ReportStrings.Histogram_Voltage_THD_Title,
                ReportStrings.Histogram_Voltage_THD_XAxis_Title,
                ReportStrings.Histogram_YAxis_Left_Title,
                ReportStrings.Histogram_YAxis_Right_Title);


            // The histogram sub-report is taken back out of the instance report source that was
            // just created, so its graph can be filled with the same rows as the ten-minute chart.
            PopulateTHDVoltageHistogramGraph(report.TenMinuteGraph.DataSource as List<TenMinuteTHDVoltageSource>, (report.HistogramSubReport.ReportSource as InstanceReportSource).ReportDocument as HistogramSubReport);

            return CreateInstanceReportSource(report);
        }

        private void PopulateTHDVoltageHistogramGraph(TenMinReadingsSubReport report)
        {
            // Each data row gets the three phase THD values from the matching source reading.
            var rows = CreateDataRows<TenMinuteTHDVoltageSource>((row, dataRow) =>
            {
                dataRow.V_THD_1 = row.V_THD_1;
                dataRow.V_THD_2 = row.V_THD_2;
                dataRow.V_THD_3 = row.V_THD_3;
            }, true);

            AddTenMinGraphSeries(report.TenMinuteGraph, rows, new Dictionary<string, Tuple<Color, string>> { { "V_THD_1", new Tuple<Color, string>(Color.Red, null) }, { "V_THD_2", new Tuple<Color, string>(Color.Green, null) }, { "V_THD_3", new Tuple<Color, string>(Color.Blue, null) }}, null, true);

            report.TenMinuteGraph.DataSource = rows;
        }

        /// <summary>
        /// All three phases share one range taken across the phases, so their bins line up; for
        /// example, phase minima of 1.2, 0.8 and 1.0 give a min of 0.8. If no phase has a value,
        /// both min and max become 0.
        /// </summary>
        private void PopulateTHDVoltageHistogramGraph(List<TenMinuteTHDVoltageSource> data, HistogramSubReport histogramSubReport)
        {
            var min = (new List<decimal?>(new [] { 
                data.Where(d => d.V_THD_1.HasValue).Select(d => d.V_THD_1).Min(), 
                data.Where(d => d.V_THD_2.HasValue).Select(d => d.V_THD_2).Min(), 
                data.Where(d => d.V_THD_3.HasValue).Select(d => d.V_THD_3).Min(), })).Min()   ?? 0;

            var max = (new List<decimal?>(new[] {
                data.Where(d => d.V_THD_1.HasValue).Select(d => d.V_THD_1).Max(), 
                data.Where(d => d.V_THD_2.HasValue).Select(d => d.V_THD_2).Max(), 
                data.Where(d => d.V_THD_3.HasValue).Select(d => d.V_THD_3).Max(), })).Max() ?? 0;

            var thd1 = data.Where(d => d.V_THD_1.HasValue).Select(d => d.V_THD_1.Value).ToList();

            var bins1Thd = CreateHistogramSeriesAndData(1, histogramSubReport, min, max, thd1, Color.Red);

            var thd2 = data.Where(d => d.V_THD_2.HasValue).Select(d => d.V_THD_2.Value).ToList();
            var bins2Thd = CreateHistogramSeriesAndData(2, histogramSubReport, min, max, thd2, Color.Green);

            var thd3 = data.Where(d => d.V_THD_3.HasValue).Select(d => d.V_THD_3.Value).ToList();
            var bins3Thd = CreateHistogramSeriesAndData(3, histogramSubReport, min, max, thd3, Color.Blue);

            // The bins from the three phases are joined into one list that becomes the graph's
            // single data source.
            var bins = new List<HistogramBinSource>();
            bins.AddRange(bins1Thd);
            bins.AddRange(bins2Thd);
            bins.AddRange(bins3Thd);

            histogramSubReport.HistogramGraph.DataSource = bins;
        }
    }
}
