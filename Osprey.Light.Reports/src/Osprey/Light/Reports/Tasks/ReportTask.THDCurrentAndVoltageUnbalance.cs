/*
 * Builds the current THD, voltage THD profile and voltage unbalance sections of the report from
 * the shared _data rows and the _criteria date range and standard. Each ten-minute section sizes
 * its Y axis from the raw rows, fills the ten-minute graph, and then builds a histogram sub-report
 * from the very list it assigned as that graph's DataSource, so the graph must be populated before
 * the histogram. The profile section averages grouped rows per phase. The seven-day unbalance
 * section merges daily assessment points with an optional flat compatibility-level line and sizes
 * the Y axis from every plotted value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Layouts.Generic;
using Osprey.Light.Reports.Resources;
using Osprey.Light.Reports.Sources;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Tasks
{
    /// <summary>
    /// Represents a report task.
    /// </summary>
    public partial class ReportTask : IReportTask
    {
        /// <summary>
        /// Creates a ten minute graph for THD - current phase.
        /// </summary>
        private ReportSource CreateTenMinTHDCurrentReadingsSubReport()
        {
            // TenMinuteRows must hold at least one row here, because Max over a non-nullable
            // decimal selector throws on an empty sequence.
            var maximumValuesRange = new List<decimal>
                                        {
                                            _data.TenMinuteRows.Max(d => d.I_THD_1),
                                            _data.TenMinuteRows.Max(d => d.I_THD_2),
                                            _data.TenMinuteRows.Max(d => d.I_THD_3)
                                        };

            var maxYAxisValue = maximumValuesRange.Max();
            // An all-zero data set would give a zero-height axis, so the maximum falls back to 1;
            // for example, all readings of 0 give an axis top of 1 × 1.05 = 1.05.
            if ((double) maxYAxisValue < double.Epsilon) { maxYAxisValue = 1.0M; }

            // The axis top gets 5% headroom above the highest phase value, so a peak of 4.0 gives
            // an axis maximum of 4.2.
            var subReport = CreateTenMinReadingsSubReport(ReportStrings.TenMin_Current_THD_Title, ReportStrings.TenMin_Current_THD_YAxis_Title, null, (double) maxYAxisValue*1.05);

            // This step sets TenMinuteGraph.DataSource, which the histogram call below reads back,
            // so the two calls cannot be swapped.
            PopulateTenMinuteTHDCurrentGraph(subReport);

            subReport.HistogramSubReport.ReportSource =  CreateHistogramSubReport(ReportStrings.Histogram_Current_THD_Title, ReportStrings.Histogram_Current_THD_XAxis_Title,
                                                                                  ReportStrings.Histogram_YAxis_Left_Title, ReportStrings.Histogram_YAxis_Right_Title);

            // The 'as' casts yield null if the graph's DataSource is not a
            // List<TenMinuteTHDCurrentSource> or the histogram source's document is not a
            // HistogramSubReport.
            PopulateTHDCurrentHistogramGraph(subReport.TenMinuteGraph.DataSource as List<TenMinuteTHDCurrentSource>, (((InstanceReportSource) subReport.HistogramSubReport.ReportSource).ReportDocument as HistogramSubReport));

            return CreateInstanceReportSource(subReport);
        }


        /// <summary>
        /// Populates the graph on the 10-minute current THD graph.
        /// </summary>
        private void PopulateTenMinuteTHDCurrentGraph(TenMinReadingsSubReport report)
        {
            // Each source row copies the three per-phase current THD readings from the matching
            // raw row.
            var data = CreateDataRows<TenMinuteTHDCurrentSource>((row, dataRow) =>
            {
                dataRow.I_THD_1 = row.I_THD_1;
                dataRow.I_THD_2 = row.I_THD_2;
                dataRow.I_THD_3 = row.I_THD_3;
            }, true);

            // The keys must match property names on TenMinuteTHDCurrentSource, because each entry
            // becomes one coloured series bound to that field; phases 1 to 3 are drawn red, green
            // and blue.
            var phases = new Dictionary<string, Tuple<Color, string>>
                             {
                                 {"I_THD_1", new Tuple<Color, string>(Color.Red, null)},
                                 {"I_THD_2", new Tuple<Color, string>(Color.Green, null)},
                                 {"I_THD_3", new Tuple<Color, string>(Color.Blue, null)}
                             };

            AddTenMinGraphSeries(report.TenMinuteGraph, data, phases, null, true);

            report.TenMinuteGraph.DataSource = data;
        }

        /// <summary>
        /// Populates the histogram graph for THD current.
        /// </summary>
        private void PopulateTHDCurrentHistogramGraph(List<TenMinuteTHDCurrentSource> data, HistogramSubReport histogramSubReport)
        {
            //default the maxes to zero if there are no values
            var allMin = new List<decimal?>
                             {
                                 data.Where(d => d.I_THD_1.HasValue).Min(d => d.I_THD_1),
                                 data.Where(d => d.I_THD_2.HasValue).Min(d => d.I_THD_2),
                                 data.Where(d => d.I_THD_3.HasValue).Min(d => d.I_THD_3)
                             }.Min() ?? 0;

            // The range is shared across all phases so the three histograms use the same bin
            // range. Nullable Min/Max return null for an empty phase and the outer Min/Max skip
            // nulls; for example, phase maxima of 3.1, 4.7 and null give 4.7, and 0 is used only
            // when no phase has any value.
            var allMax = new List<decimal?>
                             {
                                 data.Where(d => d.I_THD_1.HasValue).Max(d => d.I_THD_1),
                                 data.Where(d => d.I_THD_2.HasValue).Max(d => d.I_THD_2),
                                 data.Where(d => d.I_THD_3.HasValue).Max(d => d.I_THD_3)
                             }.Max() ?? 0;

            var dataPhaseA = data.Where(d => d.I_THD_1.HasValue).Select(d => d.I_THD_1.Value).ToList();
            // Each phase gets its own series, numbered 1 to 3 and coloured like its ten-minute
            // series, and the method returns that phase's bins.
            var bins_THD_1 = CreateHistogramSeriesAndData(1, histogramSubReport, allMin, allMax, dataPhaseA, Color.Red);

            var dataPhaseB = data.Where(d => d.I_THD_2.HasValue).Select(d => d.I_THD_2.Value).ToList();
            var bins_THD_2 = CreateHistogramSeriesAndData(2, histogramSubReport, allMin, allMax, dataPhaseB, Color.Green);

            var dataPhaseC = data.Where(d => d.I_THD_3.HasValue).Select(d => d.I_THD_3.Value).ToList();
            var bins_THD_3 = CreateHistogramSeriesAndData(3, histogramSubReport, allMin, allMax, dataPhaseC, Color.Blue);

            // The graph takes a single data source, so all three phases' bins are joined into one
            // list in phase order.
            var bins = new List<HistogramBinSource>();
            bins.AddRange(bins_THD_1);
            bins.AddRange(bins_THD_2);
            bins.AddRange(bins_THD_3);

            histogramSubReport.HistogramGraph.DataSource = bins;
        }

        /// <summary>
        /// Creates the voltage THD profile report.
        /// </summary>
        private InstanceReportSource CreateVoltageTHDProfileSubReport()
        {
            var report = CreateProfileSubReport(ReportStrings.Profile_Voltage_THD_Title, ReportStrings.Profile_Voltage_THD_YAxis_Title);

            // Each profile row averages the grouped raw rows separately for each voltage phase.
            var data = CreateProfileDataRows<VoltageTHDProfileSource>((grouping, row) =>
            {
                row.V_THD_1_AVG = grouping.Average(d => d.V_THD_1);
                row.V_THD_2_AVG = grouping.Average(d => d.V_THD_2);
                row.V_THD_3_AVG = grouping.Average(d => d.V_THD_3);
            });

            // The keys name the averaged properties on VoltageTHDProfileSource, so renaming a
            // property requires the same change here.
            var phases = new Dictionary<string, Tuple<Color, string>>
                             {
                                 {"V_THD_1_AVG", new Tuple<Color, string>(Color.Red, null)},
                                 {"V_THD_2_AVG", new Tuple<Color, string>(Color.Green, null)},
                                 {"V_THD_3_AVG", new Tuple<Color, string>(Color.Blue, null)}
                             };

            AddProfileGraphSeries(report, phases);

            // The rows are sorted by timestamp so the profile line is plotted in time order.
            report.ProfileGraph.DataSource = data.OrderBy(d => d.Timestamp);

            return CreateInstanceReportSource(report);
        }

        /// <summary>
        /// Creates the voltage unbalance 7 day assessment report.
        /// </summary>
        private InstanceReportSource CreateVoltageUnbalanceSevenDayAssessmentSubReport()
        {
            var report = new VoltageUnbalanceSevenDayAssessmentSubReport();

            PopulateVoltageUnbalanceSevenDaySlidingAssessmentsGraph(report);

            return CreateInstanceReportSource(report);
        }

        /// <summary>
        /// Populates the graph for the voltage unbalance 7 day sliding assessments.
        /// </summary>
        private void PopulateVoltageUnbalanceSevenDaySlidingAssessmentsGraph(VoltageUnbalanceSevenDayAssessmentSubReport report)
        {
            var data = new List<VoltageUnbalanceSevenDayAssessmentSource>();

            decimal? assessmentCompatibilityLevel = null;
            // Single throws if more than one result has this name, so at most one VUNBALANCE_95
            // assessment result is allowed; the level stays null when there is none.
            if (_data.AssessmentResults.Any(a => a.ParameterName == "VUNBALANCE_95"))
            {
                assessmentCompatibilityLevel = _data.AssessmentResults.Single(a => a.ParameterName == "VUNBALANCE_95").CriteriaValue;
            }

            // The X-axis label step is derived from the number of daily assessments.
            SetXAxisStep(report.XAxis, _data.SevenDayAssessments.Count);

            foreach (var sevenDayAssessment in _data.SevenDayAssessments)
            {
                // Each daily assessment becomes one "D" row holding its maximum, 95th percentile,
                // average and missing-data availability.
                data.Add(new VoltageUnbalanceSevenDayAssessmentSource
                             {
                                 Type = "D",
                                 AssessmentDateLocal = sevenDayAssessment.AssessmentDateLocal,
                                 VUnbalance_MAX = sevenDayAssessment.VUNBALANCE_MAX,
                                 VUnbalance_95 = sevenDayAssessment.VUNBALANCE_95,
                                 VUnbalance_AVG = sevenDayAssessment.VUNBALANCE_AVG,
                                 MissingDataAvailability = sevenDayAssessment.MissingDataAvailability
                             });
            }

            // The compatibility level is drawn as a flat line from DateFrom to one day past
            // DateTo. Each endpoint reuses an existing "D" row on that date when one exists, so no
            // second point is added for the same date; otherwise a new row carrying only the level
            // is added.
            if (assessmentCompatibilityLevel.HasValue)
            {
                var minDate = _criteria.DateFrom;
                var maxDate = _criteria.DateTo.AddDays(1);
                // The midpoint of the range positions the separate "95C" row added below.
                var averageDate = GetAverageDate(minDate, maxDate);

                var firstCompPoint = data.FirstOrDefault(d => d.AssessmentDateLocal == minDate);
                if (firstCompPoint != null)
                {
                    firstCompPoint.VUnbalance_95_COMP = assessmentCompatibilityLevel;
                }
                else
                {
                    firstCompPoint = new VoltageUnbalanceSevenDayAssessmentSource
                                         {
                                             Type = "D",
                                             AssessmentDateLocal = minDate,
                                             VUnbalance_95_COMP = assessmentCompatibilityLevel
                                         };

                    data.Add(firstCompPoint);
                }

                var lastCompPoint = data.FirstOrDefault(d => d.AssessmentDateLocal == maxDate);
                if (lastCompPoint != null)
                {
                    lastCompPoint.VUnbalance_95_COMP = assessmentCompatibilityLevel;
                }
                else
                {
                    lastCompPoint = new VoltageUnbalanceSevenDayAssessmentSource
                    {
                        Type = "D",
                        AssessmentDateLocal = maxDate,
                        VUnbalance_95_COMP = assessmentCompatibilityLevel
                    };

                    data.Add(lastCompPoint);
                }

                // This "95C" row carries only the level, at the midpoint date, and is kept apart
                // from the "D" rows that form the line.
                data.Add(new VoltageUnbalanceSevenDayAssessmentSource
                             {
                                 Type = "95C",
                                 AssessmentDateLocal = averageDate,
                                 VUnbalance_95_COMP = assessmentCompatibilityLevel
                             });

                // Only the two listed standards set a data-point label; any other standard leaves
                // MaxCompLabelSeries' label unchanged.
                switch (_criteria.ClassificationStandardType)
                {
                    case ClassificationStandardType.NRS048_2007:
                        report.MaxCompLabelSeries.DataPointLabel = ReportStrings.SevenDayCompatibilityLevel_Label_NRS048;
                        break;
                    case ClassificationStandardType.EN50160_2010:
                        report.MaxCompLabelSeries.DataPointLabel = ReportStrings.SevenDayCompatibilityLevel_Label_EN50160;
                        break;
                }
            }

            // Nullable Max skips nulls, so rows that hold only the compatibility level do not pull
            // the MAX, 95 or AVG maxima down to zero.
            var graphMax_VUnbalance_MAX = data.Max(d => d.VUnbalance_MAX);
            var graphMax_VUnbalance_95 = data.Max(d => d.VUnbalance_95);
            var graphMax_VUnbalance_AVG = data.Max(d => d.VUnbalance_AVG);
            var graphMax_VUnbalance_95_COMP = data.Max(d => d.VUnbalance_95_COMP);

            var maximumValuesRange = new List<decimal?>
                                         {
                                             graphMax_VUnbalance_MAX,
                                             graphMax_VUnbalance_95,
                                             graphMax_VUnbalance_AVG,
                                             graphMax_VUnbalance_95_COMP
                                         };

            // graphMax is null only when every plotted value is null, for example with no
            // assessments and no compatibility level.
            var graphMax = maximumValuesRange.Max();

            // When there is no value the scale maximum is left as the report defines it; otherwise
            // it gets 10% headroom, so a top value of 2.0 gives 2.2.
            if (graphMax.HasValue)
            {
                ((NumericalScale) report.YAxis.Scale).Maximum = (double) graphMax.Value*1.1;
            }

            report.VUnbalanceSevenDayGraph.DataSource = data;
        }

        /// <summary>
        /// Creates the ten minute voltage unbalance readings report. 
        /// </summary>
        private InstanceReportSource CreateTenMinVoltageUnbalanceReadingsSubReport()
        {

            // The axis top is the highest unbalance reading plus 5%, so 2.0 gives 2.1; Max throws
            // if TenMinuteRows is empty.
            var subReport = CreateTenMinReadingsSubReport(ReportStrings.TenMin_Voltage_Unbalance_Title, ReportStrings.TenMin_Voltage_Unbalance_YAxis_Title,
                                                          null, (double)_data.TenMinuteRows.Max(d => d.V_UNBALANCE) * 1.05);

            // This call must run before the histogram call, because that call reads
            // TenMinuteGraph.DataSource, which is set here.
            PopulateTenMinuteVoltageUnbalanceGraph(subReport);

            subReport.HistogramSubReport.ReportSource = CreateHistogramSubReport(ReportStrings.Histogram_Voltage_Unbalance_Title, ReportStrings.Histogram_Voltage_Unbalance_XAxis_Title,
                                                                                 ReportStrings.Histogram_YAxis_Left_Title, ReportStrings.Histogram_YAxis_Right_Title);

            // The histogram reuses the ten-minute source rows, so it is built from the same values
            // the ten-minute graph shows.
            PopulateVoltageUnbalanceHistogramGraph(subReport.TenMinuteGraph.DataSource as List<TenMinuteVoltageUnbalanceSource>,
                                                   (((InstanceReportSource)subReport.HistogramSubReport.ReportSource).ReportDocument as HistogramSubReport));
            
            return CreateInstanceReportSource(subReport);
        }

        /// <summary>
        /// Populates the graph for 10-minute voltage unbalance.
        /// </summary>
        private void PopulateTenMinuteVoltageUnbalanceGraph(TenMinReadingsSubReport report)
        {
            // Each source row copies only the single voltage unbalance reading from the matching
            // raw row.
            var data = CreateDataRows<TenMinuteVoltageUnbalanceSource>((row, dataRow) =>
            {
                dataRow.V_UNBALANCE = row.V_UNBALANCE;
            }, true);

            // Voltage unbalance has one value rather than three phases, so a single red series
            // bound to V_UNBALANCE is drawn.
            var phases = new Dictionary<string, Tuple<Color, string>>
                             {
                                 {"V_UNBALANCE", new Tuple<Color, string>(Color.Red, null)},
                             };

            AddTenMinGraphSeries(report.TenMinuteGraph, data, phases, null, true);

            report.TenMinuteGraph.DataSource = data;
        }
    }
}
