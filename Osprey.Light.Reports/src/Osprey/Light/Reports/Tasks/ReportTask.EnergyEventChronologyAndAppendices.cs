/*
 * Builds several Telerik sub-reports from the shared `_data` and `_criteria` fields: a seven-day
 * active and apparent energy graph, consumption summary text, an event chronology graph with event
 * markers, standard-specific appendices, harmonic assessments and interruption assessments. Each
 * Create method makes a new layout, sets its titles, scales and data sources, and wraps it through
 * `CreateInstanceReportSource`. Each Populate method fills a layout that its caller already made.
 * Where titles or appendix content depend on the standard, the code switches on
 * `_criteria.ClassificationStandardType`. Only NRS048_2007 and EN50160_2010 are handled, so any
 * other value leaves those text boxes and sub-report sources as the layout defines them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Management;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Layouts.EN50160_2010;
using Osprey.Light.Reports.Layouts.Generic;
using Osprey.Light.Reports.Layouts.NRS048_2_2007;
using Osprey.Light.Reports.Resources;
using Osprey.Light.Reports.Sources;
using Osprey.Light.Reports.Sources.EN50160_2010;
using Osprey.Light.Reports.Utilities;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;

using Telerik.Reporting;

namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {
        // Converts the values in the given 10 minute rows into the required format for graphing active and apparent power
        private void PopulateApparentAndActiveEnergyGraph(ConsumptionSummarySubReport report)
        {
            // 7 days of data (7 * 24 * 60) / 10 = 1008 rows)
            SetXAxisStep(report.XAxisApparantAndActiveEnergy, _data.SevenDayAssessments.Count);

            // The lambda copies only the total active and apparent values from each ten-minute row
            // into its graph row; any other graph row fields are left as `CreateDataRows` sets
            // them.
            var apparentAndActivePower = CreateDataRows<ApparentAndActiveEnergySource>(
                (row, dataRow) =>
                {
                    dataRow.P_TOTAL = row.P_TOTAL;
                    dataRow.S_TOTAL = row.S_TOTAL;
                }, true
                );

            // `Max` over nullable decimals skips nulls and returns null when every `S_TOTAL` is
            // null or the list is empty, so the scaled maximum falls back to 0 in those cases.
            decimal? maxApparentPower = apparentAndActivePower.Select(d => d.S_TOTAL).Max();
            var unitScaler = new UnitScaler(MonitorParameterTypes.ApparentPower);
            // The maximum comes from unscaled values converted through `FormattedValue`, while the
            // rows are divided by `ScalingFactor` in the next statement, so the axis maximum
            // matches the plotted points only if those two conversions agree.
            double maxApparentPowerScaled = maxApparentPower.HasValue ? unitScaler.FormattedValue((double)maxApparentPower.Value) : 0;
            // `ToList` is needed because `ForEach` is a `List` method; the rows are changed in
            // place, and null entries are skipped so they stay null rather than throwing.
            apparentAndActivePower
                .Where(d => d.S_TOTAL.HasValue)
                .ToList()
                .ForEach(r => r.S_TOTAL = r.S_TOTAL.Value / (decimal)unitScaler.ScalingFactor);

            string apparentUnit = unitScaler.Suffix;
            // The minimum is taken after the rows are scaled, so it is already in display units:
            // with a factor of 1000, rows of 1500 and 2000 become 1.5 and 2, and the minimum is
            // 1.5. An all-null list gives 0.
            decimal minApparentPower = apparentAndActivePower.Where(d => d.S_TOTAL.HasValue).Min(d => d.S_TOTAL) ?? 0;

            decimal? maxActivePower = apparentAndActivePower.Select(d => d.P_TOTAL).Max();
            // The scaler is replaced, so `ScalingFactor` and `Suffix` from here on belong to real
            // power, and the apparent suffix must already have been saved in `apparentUnit`.
            unitScaler = new UnitScaler(MonitorParameterTypes.RealPower);
            double maxActivePowerScaled = maxActivePower.HasValue ? unitScaler.FormattedValue((double)maxActivePower.Value) : 0;
            apparentAndActivePower
                .Where(d => d.P_TOTAL.HasValue)
                .ToList()
                .ForEach(r => r.P_TOTAL = r.P_TOTAL.Value / (decimal)unitScaler.ScalingFactor);

            string activeUnit = unitScaler.Suffix;
            decimal minActivePower = apparentAndActivePower.Where(d => d.P_TOTAL.HasValue).Min(d => d.P_TOTAL) ?? 0;

            // Both series share one Y axis, so its title joins the apparent suffix with VA and the
            // active suffix with W. The scale runs from the smaller of the two minima to the
            // larger of the two maxima so that both series fit.
            report.YAxisApparantAndActiveEnergy.Title = string.Format("{0}VA, {1}W", apparentUnit, activeUnit);
            (report.YAxisApparantAndActiveEnergy.Scale as NumericalScale).Minimum = minApparentPower < minActivePower
                                                                                        ? (double) minApparentPower
                                                                                        : (double) minActivePower;
            (report.YAxisApparantAndActiveEnergy.Scale as NumericalScale).Maximum = maxApparentPowerScaled > maxActivePowerScaled
                                                                                        ? maxApparentPowerScaled
                                                                                        : maxActivePowerScaled;

            // The dictionary keys must match property names on `ApparentAndActiveEnergySource`;
            // each maps a series to its colour and legend text.
            AddTenMinGraphSeries(report.ApparantAndActiveEnergyGraph,
                                    apparentAndActivePower,
                                    new Dictionary<string, Tuple<Color, string>> { 
                                        {"P_TOTAL", new Tuple<Color, string>(Color.Red, ReportStrings.ConsumptionProfileSubReport_ActiveEnergy) },
                                        {"S_TOTAL", new Tuple<Color, string>(Color.Blue, ReportStrings.ConsumptionProfileSubReport_ApparentEnergy) }
                                        }, null, true);

            // The graph is bound to the same list the series were built against, after scaling, so
            // the plotted values are in the units shown in the axis title.
            report.ApparantAndActiveEnergyGraph.DataSource = apparentAndActivePower;
        }

        // Populates the text boxes of the consumption summary
        private void PopulateConsumptionSummaryLabels(ConsumptionSummarySubReport report)
        {
            // Without a consumption summary every text box below keeps its layout default.
            if (_data.ConsumptionSummary == null)
                return;

            // Each format string below takes the value as {0} and `Environment.NewLine` as {1}, so
            // the resource text decides where the line break falls. This one apparent-power scaler
            // converts every value passed to `Convert` below.
            var unitScaler = new UnitScaler(MonitorParameterTypes.ApparentPower);

            report.TotalApparantEnergyTextBox.Value = string.Format(ReportStrings.ConsumptionSummarySubReport_TotalApparantEnergy_Text, 
                unitScaler.Convert(_data.ConsumptionSummary.TotalApparantEnergy), Environment.NewLine);
            report.TotalActiveEnergyTextBox.Value = string.Format(ReportStrings.ConsumptionSummarySubReport_TotalActiveEnergy_Text, 
                unitScaler.Convert(_data.ConsumptionSummary.TotalActiveEnergy), Environment.NewLine);
            // Maximum demand time is shown in local time on a 24-hour clock, to the minute.
            report.MaxDemandDateTextBox.Value = string.Format(ReportStrings.ConsumptionSummarySubReport_MaxDemandDate_Text, 
                _data.ConsumptionSummary.MaxDemandDateLocal.ToString("yyyy-MM-dd HH:mm"), Environment.NewLine);
            report.MaxDemandApparentTextBox.Value = string.Format(ReportStrings.ConsumptionSummarySubReport_MaximumDemandApparantPower_Text,
                unitScaler.Convert(_data.ConsumptionSummary.MaxDemandS), Environment.NewLine);
            report.MaxDemandActiveTextBox.Value = string.Format(ReportStrings.ConsumptionSummarySubReport_MaximumDemandActivePower_Text,
                unitScaler.Convert(_data.ConsumptionSummary.MaxDemandP), Environment.NewLine);
            report.MaxDemandReactiveTextBox.Value = string.Format(ReportStrings.ConsumptionSummarySubReport_MaxDemandReactive_Text,
                unitScaler.Convert(_data.ConsumptionSummary.MaxDemandQ), Environment.NewLine);
            report.AverageReactiveTextBox.Value = string.Format(ReportStrings.ConsumptionSummarySubReport_AverageReactive_Text,
                unitScaler.Convert(_data.ConsumptionSummary.AverageReactivePower), Environment.NewLine);
            // Power factors are written with three decimals, for example 0.9 becomes "0.900", and
            // are not passed through the scaler.
            report.MaxDemandPowerFactorTextBox.Value = string.Format(ReportStrings.ConsumptionSummarySubReport_MaxDemandPowerFactor_Text,
                _data.ConsumptionSummary.MaxDemandPF.ToString("F3"), Environment.NewLine);
            report.AveragePowerFactorTextBox.Value = string.Format(ReportStrings.ConsumptionSummarySubReport_AveragePowerFactor_Text,
                _data.ConsumptionSummary.AveragePF.ToString("F3"), Environment.NewLine);
            report.MaxDemandIUnbalanceTextBox.Value = string.Format(ReportStrings.ConsumptionSummarySubReport_MaxDemandIUnbalance_Text,
                unitScaler.Convert(_data.ConsumptionSummary.MaxDemandIUnbalance), Environment.NewLine);
            report.AverageIUnbalanceTextBox.Value = string.Format(ReportStrings.ConsumptionSummarySubReport_AverageIUnbalance_Text,
                unitScaler.Convert(_data.ConsumptionSummary.AverageIUnbalance), Environment.NewLine);
        }

        // Creates the events chronology sub report
        private InstanceReportSource CreateEventChronologySubReport()
        {
            // The Y axis runs from 95% of `VRMS_05` to 105% of `VRMS_95` of the whole report
            // assessment; for example, 220 and 240 give an axis from 209 to 252.
            var report = new EventsChronologySubReport();

            // Make room for the events at the top of the graph
            (report.YAxis.Scale as NumericalScale).Minimum = (double)_data.ReportAssessment.VRMS_05 * 0.95;
            (report.YAxis.Scale as NumericalScale).Maximum = (double)_data.ReportAssessment.VRMS_95 * 1.05;
            
            // The X axis step is derived from the number of seven-day assessments, the same count
            // used for the energy graph.
            SetXAxisStep(report.XAxis, _data.SevenDayAssessments.Count);

            // Only the three phase voltage percentages are copied into each ten-minute row; the
            // false flag is passed where the energy graph passes true.
            var sources = CreateDataRows<EventChronologySource>(
                (row, dataRow) =>
                {
                    dataRow.V_RMS_PCT_1 = row.V_RMS_PCT_1;
                    dataRow.V_RMS_PCT_2 = row.V_RMS_PCT_2;
                    dataRow.V_RMS_PCT_3 = row.V_RMS_PCT_3;
                }, false);

            // An alpha of 64 out of 255 draws the three phase traces at about one quarter opacity.
            // Their legend text is null.
            AddTenMinGraphSeries(report.EventsChronologyGraph, 
                sources, new Dictionary<string, Tuple<Color, string>>{
                    {"V_RMS_PCT_1", new Tuple<Color, string>(Color.FromArgb(64, Color.Red), null) },
                    {"V_RMS_PCT_2", new Tuple<Color, string>(Color.FromArgb(64, Color.Lime), null) },
                    {"V_RMS_PCT_3", new Tuple<Color, string>(Color.FromArgb(64, Color.Blue), null) }
                    }, null, false);

            // Add the events with an event type below 3
            foreach (ReportClassifiedEvent osprey3Event in _data.ClassifiedEvents.Where(a => a.EventTypeID < 3))
            {
                // Event rows go into the same list as the ten-minute rows, so one data source
                // feeds both the phase traces and the markers. Event rows carry Type "E", Series
                // 1, a timestamp and a residual voltage, and their phase fields stay at their
                // defaults.
                sources.Add(new EventChronologySource
                {
                    Type = "E",
                    Series = 1,
                    Timestamp = osprey3Event.StartDateLocal,
                    ResidualVoltage = osprey3Event.ResidualVoltage
                });
            }

            #region Event Markers

            // The marker series needs its own category group keyed on event timestamps; it must be
            // added to the graph before the series that references it is created.
            var categoryGroups = CreateEventCategoryGroup();
            report.EventsChronologyGraph.CategoryGroups.Add(categoryGroups);

            // The markers plot `ResidualVoltage` against `Timestamp` in red on the second
            // coordinate system and the first series group, so the layout must define at least two
            // coordinate systems and one series group.
            var scatterSeries = CreateLineSeries(
                    1,
                    report.EventsChronologyGraph.CoordinateSystems[1],
                    categoryGroups,
                    report.EventsChronologyGraph.SeriesGroups[0],
                    "Timestamp",
                    "ResidualVoltage",
                    Color.Red,
                    LineSeries.LineTypes.Straight,
                    Telerik.Reporting.Drawing.LineStyle.Solid,
                    null,
                    true);

            report.EventsChronologyGraph.Series.Add(scatterSeries);

            #endregion

            // The data source is assigned only after the event rows are appended, so the bound
            // list holds both row kinds.
            report.EventsChronologyGraph.DataSource = sources;

            return CreateInstanceReportSource(report);
        }

        /// <summary>
        /// Builds the appendices: the voltage magnitude sub-report and three section titles depend
        /// on the standard, then the THD, unbalance and flicker tables are filled for every
        /// standard.
        /// </summary>
        private InstanceReportSource CreateAppendicesSubReport()
        {
            var report = new AppendicesSubReport();

            switch (_criteria.ClassificationStandardType)
            {
                case ClassificationStandardType.NRS048_2007:
                    report.VoltageMagnitudeAppendixSubReport.ReportSource = CreateVoltageMagnitudeAppendixSubReport_NRS048();
            
                    // Set the headers based on the standard
                    report.VoltageTHDAssessmentTextBox.Value = ReportStrings.VoltageTHDAssessmentAppendix_Title_NRS048;
                    report.VoltageUnbalanceAssessmentTextBox.Value = ReportStrings.VoltageUnbalanceAssessmentAppendix_Title_NRS048;
                    report.VoltageFlickerAssessmentTextBox.Value = ReportStrings.VoltageFlickerAssessmentAppendix_Title_NRS048;

                    break;
                case ClassificationStandardType.EN50160_2010:
                    report.VoltageMagnitudeAppendixSubReport.ReportSource = CreateVoltageMagnitudeAppendixSubReport_EN50160();

                    // Set the headers based on the standard
                    report.VoltageTHDAssessmentTextBox.Value = ReportStrings.VoltageTHDAssessmentAppendix_Title_EN50160;
                    report.VoltageUnbalanceAssessmentTextBox.Value = ReportStrings.VoltageUnbalanceAssessmentAppendix_Title_EN50160;
                    report.VoltageFlickerAssessmentTextBox.Value = ReportStrings.VoltageFlickerAssessmentAppendix_Title_EN50160;

                    break;
            }

            // These three tables are filled after the switch and do not depend on the standard;
            // only their titles do.
            PopulateVoltageTHDAppendixTable(report);
            PopulateVoltageUnbalanceAppendixTable(report);
            PopulateVoltageFlickerAppendixTable(report);

            return CreateInstanceReportSource(report);
        }

        private InstanceReportSource CreateVoltageMagnitudeAppendixSubReport_NRS048()
        {
            // The layout is fully qualified because both imported layout namespaces define a
            // `VoltageMagnitudeAppendixSubReport`.
            var report = new Layouts.NRS048_2_2007.VoltageMagnitudeAppendixSubReport();

            report.VoltageMagnitudeAssessmentsTitleTextBox.Value = ReportStrings.VoltageMagnitudeAppendix_Title_NRS048;

            // Each row covers a seven-day window that ends on its assessment date: `AddDays(-6)`
            // makes the range inclusive, so an assessment on day 7 shows days 1 to 7. `Select` is
            // deferred, so rows are built when the table enumerates the source, not here.
            var source = _data.SevenDayAssessments.Select(
                d => new AppendixTableSource
                {
                    AssessmentDate = d.AssessmentDateLocal,
                    DateRanges = string.Format(ReportStrings.VoltageMagnitudeAppendixSubReport_DateRanges,
                                               d.AssessmentDateLocal.AddDays(-6).ToString("yyyy-MM-dd"),
                                               d.AssessmentDateLocal.ToString("yyyy-MM-dd")),
                    Maximum = d.VRMS_MAX,
                    Highest95 = d.VRMS_95,
                    Lowest95 = d.VRMS_05,
                    Minimum = d.VRMS_MIN,
                    Average = d.VRMS_AVG
                }
                );

            report.VoltageMagnitudeTable.DataSource = source;

            return CreateInstanceReportSource(report);
        }

        private void PopulateVoltageTHDAppendixTable(AppendicesSubReport report)
        {
            // The THD rows reuse the voltage magnitude date-range format string and set only
            // Maximum, Highest95 and Average; Lowest95 and Minimum keep their defaults.
            var source = _data.SevenDayAssessments.Select(
                d => new AppendixTableSource
                {
                    AssessmentDate = d.AssessmentDateLocal,
                    DateRanges = string.Format(ReportStrings.VoltageMagnitudeAppendixSubReport_DateRanges,
                                               d.AssessmentDateLocal.AddDays(-6).ToString("yyyy-MM-dd"),
                                               d.AssessmentDateLocal.ToString("yyyy-MM-dd")),
                    Maximum = d.VTHD_MAX,
                    Highest95 = d.VTHD_95,
                    Average = d.VTHD_AVG
                }
                );

            report.VoltageTHDTable.DataSource = source;
        }

        private void PopulateVoltageUnbalanceAppendixTable(AppendicesSubReport report)
        {
            // Unbalance rows follow the same shape as the THD rows, drawing on the `VUNBALANCE`
            // fields.
            var source = _data.SevenDayAssessments.Select(
                d => new AppendixTableSource
                {
                    AssessmentDate = d.AssessmentDateLocal,
                    DateRanges = string.Format(ReportStrings.VoltageMagnitudeAppendixSubReport_DateRanges,
                                               d.AssessmentDateLocal.AddDays(-6).ToString("yyyy-MM-dd"),
                                               d.AssessmentDateLocal.ToString("yyyy-MM-dd")),
                    Maximum = d.VUNBALANCE_MAX,
                    Highest95 = d.VUNBALANCE_95,
                    Average = d.VUNBALANCE_AVG
                }
                );

            report.VoltageUnbalanceTable.DataSource = source;
        }

        private void PopulateVoltageFlickerAppendixTable(AppendicesSubReport report)
        {
            // Flicker rows use the long-term flicker (PLT) maximum, 95% and average values in the
            // same three columns.
            var source = _data.SevenDayAssessments.Select(
                d => new AppendixTableSource
                {
                    AssessmentDate = d.AssessmentDateLocal,
                    DateRanges = string.Format(ReportStrings.VoltageMagnitudeAppendixSubReport_DateRanges,
                                               d.AssessmentDateLocal.AddDays(-6).ToString("yyyy-MM-dd"),
                                               d.AssessmentDateLocal.ToString("yyyy-MM-dd")),
                    Maximum = d.VFLICKERPLT_MAX,
                    Highest95 = d.VFLICKERPLT_95,
                    Average = d.VFLICKERPLT_AVG
                }
                );

            report.VoltageFlickerTable.DataSource = source;
        }

        private InstanceReportSource CreateVoltageMagnitudeAppendixSubReport_EN50160()
        {
            // The EN50160 layout counts, for each phase, the percentage of time spent inside two
            // voltage bands instead of the magnitude statistics the NRS048 variant shows.
            var report = new Layouts.EN50160_2010.VoltageMagnitudeAppendixSubReport();

            report.VoltageMagnitudeAssessmentsTitleTextBox.Value = ReportStrings.VoltageMagnitudeAppendix_Title_EN50160;

            var source = new List<VoltageMagnitudeAppendixSource>();
            // Sites whose nominal VoltageLevel is above 1000.0 get the 85-115 group header and
            // rows from the VRMSn_PCT_BETWEEN_85_115 fields, and all other sites get the 85-110
            // header and rows from the VRMSn_PCT_BETWEEN_85_110 fields.
            if (_data.SiteInfo.VoltageLevel > 1000.0)
            {
                // The header text is the only thing that tells a reader which second band the
                // shared `PCT_85_110_115` columns hold.
                report.Group2HeaderTextBox.Value = ReportStrings.VoltageMagnitudeAppendixSubReport_EN50160_10Min_85_115;
                // A list is built eagerly here, unlike the deferred `Select` used for the NRS048
                // table.
                foreach (var d in _data.SevenDayAssessments)
                {
                    var s = new VoltageMagnitudeAppendixSource();
                    s.AssessmentDate = d.AssessmentDateLocal;
                    s.PCT_90_110_V1 = d.VRMS1_PCT_BETWEEN_90_110;
                    s.PCT_90_110_V2 = d.VRMS2_PCT_BETWEEN_90_110;
                    s.PCT_90_110_V3 = d.VRMS3_PCT_BETWEEN_90_110;
                    // In this branch the shared columns hold the 85–115 band fields; the other
                    // branch fills them from the 85–110 fields.
                    s.PCT_85_110_115_V1 = d.VRMS1_PCT_BETWEEN_85_115;
                    s.PCT_85_110_115_V2 = d.VRMS2_PCT_BETWEEN_85_115;
                    s.PCT_85_110_115_V3 = d.VRMS3_PCT_BETWEEN_85_115;

                    source.Add(s);
                }
            }
            else
            {
                report.Group2HeaderTextBox.Value = ReportStrings.VoltageMagnitudeAppendixSubReport_EN50160_10Min_85_110;
                foreach (var d in _data.SevenDayAssessments)
                {
                    var s = new VoltageMagnitudeAppendixSource();
                    s.AssessmentDate = d.AssessmentDateLocal;
                    s.PCT_90_110_V1 = d.VRMS1_PCT_BETWEEN_90_110;
                    s.PCT_90_110_V2 = d.VRMS2_PCT_BETWEEN_90_110;
                    s.PCT_90_110_V3 = d.VRMS3_PCT_BETWEEN_90_110;
                    s.PCT_85_110_115_V1 = d.VRMS1_PCT_BETWEEN_85_110;
                    s.PCT_85_110_115_V2 = d.VRMS2_PCT_BETWEEN_85_110;
                    s.PCT_85_110_115_V3 = d.VRMS3_PCT_BETWEEN_85_110;

                    source.Add(s);
                }
            }

            // Binding happens after the header is set, and both branches fill the same list type,
            // so the table layout is the same for either band.
            report.VoltageMagnitudeTable.DataSource = source;

            return CreateInstanceReportSource(report);
        }

        // Creates a harmonic assessment report from the given 10 minute rows for the given type of assessment
        private InstanceReportSource CreateHarmonicsAssessmentSubReport(string reportTitle, string yAxisTitle, List<HarmonicsAssessmentSource> source)
        {
            // The title is written to `Titles[0]`, so the layout must define at least one chart
            // title. The caller supplies the rows already shaped for the graph.
            var report = new HarmonicsAssessmentSubReport();

            report.HarmonicAssessmentGraph.Titles[0].Text = reportTitle;
            report.YAxis.Title = yAxisTitle;
            report.HarmonicAssessmentGraph.DataSource = source;
            
            return CreateInstanceReportSource(report);
        }

        /// <summary>
        /// Declared to return the base `ReportSource` although it returns an
        /// `InstanceReportSource`. The title and list text depend on the standard, and then the
        /// summary and detail tables are filled for any standard.
        /// </summary>
        private ReportSource CreateInterruptionAssessmentSubReport()
        {
            var report = new InterruptionAssessmentSubReport();

            switch (_criteria.ClassificationStandardType)
            {
                case ClassificationStandardType.NRS048_2007:
                    report.InterruptionAssessmentTitleTextBox.Value = ReportStrings.InterruptionAssessment_Title_NRS048;
                    report.InterruptionsListTextBox.Value = ReportStrings.InterruptionsList_Text_NRS048;
                    break;
                case ClassificationStandardType.EN50160_2010:
                    report.InterruptionAssessmentTitleTextBox.Value = ReportStrings.InterruptionAssessment_Title_EN50160;
                    report.InterruptionsListTextBox.Value = ReportStrings.InterruptionsList_Text_EN50160;
                    break;
            }

            PopulateInterruptionEventsSummaryTable(report);
            PopulateInterruptionEventsDetailTable(report);

            return CreateInstanceReportSource(report);
        }
    }
}
