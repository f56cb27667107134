/*
 * Builds sub-reports from the shared _data rows: a three-phase voltage flicker PST profile,
 * hour-of-day and day-of-week distributions of individual harmonics, and a consumption summary
 * including a weekend daily profile. Each builder fills a layout object, attaches graph series
 * whose keys name properties of its row type, sets graph data sources and wraps the layout with
 * CreateInstanceReportSource. The harmonic graphs are bound late: the sub-report only lists the
 * distinct harmonic numbers, and the static [Function] methods, which report expressions can call,
 * filter _data by the harmonic number passed in at render time. Because those methods are static
 * and read _data, it must hold its rows before the report is rendered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Layouts;
using Osprey.Light.Reports.Layouts.Generic;
using Osprey.Light.Reports.Resources;
using Osprey.Light.Reports.Sources;
using Osprey.Light.Reports.Utilities;
using Telerik.Reporting;
using Telerik.Reporting.Expressions;
using Telerik.Reporting.Processing;
using Color = System.Drawing.Color;

namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {

        #region VoltageFlickerPST

        private InstanceReportSource CreateVoltageFlickerPSTProfileSubReport()
        {
            var report = CreateProfileSubReport(ReportStrings.Profile_Voltage_Flicker_PST_Title,
                ReportStrings.Profile_Voltage_Flicker_PST_YAxis_Title);
            // The callback fills each row's three averaged PST columns, one per phase, from the
            // rows in that row's grouping.
            var data = CreateProfileDataRows<VoltageFlickerPSTProfileSource>(
                (grouping, row) =>
                {
                    row.FLICKER_PST_1_AVG = grouping.Average(d => d.FLICKER_PST_1);
                    row.FLICKER_PST_2_AVG = grouping.Average(d => d.FLICKER_PST_2);
                    row.FLICKER_PST_3_AVG = grouping.Average(d => d.FLICKER_PST_3);
                });
            
            // The keys must match the property names set above, because the graph binds each
            // series by column name.
            AddProfileGraphSeries(report, new Dictionary<string, Tuple<Color, string>>
                                              {
                                                  {"FLICKER_PST_1_AVG", new Tuple<Color, string>(Color.Red, null)},
                                                  {"FLICKER_PST_2_AVG", new Tuple<Color, string>(Color.Green, null)},
                                                  {"FLICKER_PST_3_AVG", new Tuple<Color, string>(Color.Blue, null)}
                                              });
            // Sorting puts the points in time order so each line is drawn left to right.
            report.ProfileGraph.DataSource = data.OrderBy(d => d.Timestamp);
            return CreateInstanceReportSource(report);
        }
        #endregion VoltageFlickerPST


        #region IndividualHarmonicTimeDistributions

        private InstanceReportSource CreateIndividualHarmonicTimeDistributionsSubReport()
        {
            var report = new IndividualHarmonicTimeDistributionsSubReport();
            // Yields one entry per harmonic number, in the order each first appears in the rows
            // and not sorted numerically.
            var uniqueHarmonicRows = _data.TenMinuteHarmonicRows.Select(h => h.HARM_NUMBER).Distinct().ToList();
            var items = new List<HarmonicListSource>();
            foreach (var row in uniqueHarmonicRows)
            {
                items.Add(new HarmonicListSource { HarmonicNumber = row });
            }
            report.IndividualHarmonicList.DataSource = items;
            // These column names are properties of IndividualHarmonicTimeDistributionSource filled
            // by the Bind methods below, and the category column names the property used for the x
            // axis. Only this graph gives the channels display names.
            AddSeriesToGraph(report.HourOfTheDayGraph, new Dictionary<string, Tuple<Color, string>>
            {
                {"V_HARM_PCT_FUND_1_AVG", new Tuple<Color, string>(Color.Red, "Channel 1")},
                {"V_HARM_PCT_FUND_2_AVG", new Tuple<Color, string>(Color.Green, "Channel 2")},
                {"V_HARM_PCT_FUND_3_AVG", new Tuple<Color, string>(Color.Blue, "Channel 3")}
            }, "HourOfDay");
            AddSeriesToGraph(report.DayOfTheWeekGraph, new Dictionary<string, Tuple<Color, string>>
            {
                {"V_HARM_PCT_FUND_1_AVG", new Tuple<Color, string>(Color.Red, null)},
                {"V_HARM_PCT_FUND_2_AVG", new Tuple<Color, string>(Color.Green, null)},
                {"V_HARM_PCT_FUND_3_AVG", new Tuple<Color, string>(Color.Blue, null)}
            }, "DayOfWeek");
            return CreateInstanceReportSource(report);
            
        }

        /// <summary>
        /// Averages each channel by local hour for one harmonic. Hours with no rows produce no
        /// point, so the axis can have gaps. For example, two rows for harmonic 5 at 13:00 and
        /// 13:10 with channel 1 values 2.0 and 4.0 give HourOfDay 13 with an average of 3.0.
        /// </summary>
        [Function]
        public static List<IndividualHarmonicTimeDistributionSource> BindHourOfTheDayGraph(int harmonicNumber)
        {
            var harmonics = _data.TenMinuteHarmonicRows.Where(h => h.HARM_NUMBER == harmonicNumber)
                .GroupBy(h => h.MEASUREMENT_DATE_LOCAL.Hour)
                .ToList();
            var items = new List<IndividualHarmonicTimeDistributionSource>();
            foreach (var harmonic in harmonics)
            {
                items.Add(new IndividualHarmonicTimeDistributionSource
                              {
                                  HarmonicNumber = harmonicNumber,
                                  HourOfDay = harmonic.Key,
                                  V_HARM_PCT_FUND_1_AVG = harmonic.Average(g => g.V_HARM_PCT_FUND_1),
                                  V_HARM_PCT_FUND_2_AVG = harmonic.Average(g => g.V_HARM_PCT_FUND_2),
                                  V_HARM_PCT_FUND_3_AVG = harmonic.Average(g => g.V_HARM_PCT_FUND_3)
                              });
            }
            // GroupBy keeps first-appearance order, so the result is sorted to run from hour 0 to
            // 23.
            return items.OrderBy(d => d.HourOfDay).ToList();
        }

        /// <summary>
        /// Inserts the harmonic number into the resource format string, so each graph title names
        /// its own harmonic.
        /// </summary>
        [Function]
        public static string SetHourOfTheDayGraphTitle(int harmonicNumber)
        {
            return string.Format(ReportStrings.IndividualHarmonicTimeDistributionsSubReport_HourOfTheDayGraph_Title, harmonicNumber);
        }

        [Function]
        public static List<IndividualHarmonicTimeDistributionSource> BindDayOfTheWeekGraph(int harmonicNumber)
        {
            var harmonics = _data.TenMinuteHarmonicRows.Where(h => h.HARM_NUMBER == harmonicNumber)
                .GroupBy(h => h.MEASUREMENT_DATE_LOCAL.DayOfWeek)
                .ToList();
            var items = new List<IndividualHarmonicTimeDistributionSource>();
            foreach (var harmonic in harmonics)
            {
                // The DayOfWeek enum runs from 0 (Sunday) to 6 (Saturday). Adding 1 gives 1 to 7,
                // so Sunday is 1 and Wednesday (3) becomes 4.
                items.Add(new IndividualHarmonicTimeDistributionSource
                {
                    HarmonicNumber = harmonicNumber,
                    DayOfWeek = (int)harmonic.Key + 1,
                    V_HARM_PCT_FUND_1_AVG = harmonic.Average(g => g.V_HARM_PCT_FUND_1),
                    V_HARM_PCT_FUND_2_AVG = harmonic.Average(g => g.V_HARM_PCT_FUND_2),
                    V_HARM_PCT_FUND_3_AVG = harmonic.Average(g => g.V_HARM_PCT_FUND_3)
                });
            }
            // Sorting orders the groups from Sunday to Saturday, since GroupBy returns them in the
            // order they first appear.
            return items.OrderBy(d => d.DayOfWeek).ToList();
        }

        [Function]
        public static string SetDayOfTheWeekGraphTitle(int harmonicNumber)
        {
            return string.Format(ReportStrings.IndividualHarmonicTimeDistributionsSubReport_DayOfTheWeekGraph_Title, harmonicNumber);
        }

        #region ConsumptionSummary

        /// <summary>
        /// Fills the labels and graphs on one layout instance, attaches the consumption profile as
        /// a nested sub-report, and then builds the weekday and weekend profile graphs.
        /// </summary>
        private InstanceReportSource CreateConsumptionSummarySubReport()
        {
            var report = new ConsumptionSummarySubReport();
            report.ReportParameters["Title"].Value = ReportStrings.ConsumptionSummarySubReport_Title;

            PopulateConsumptionSummaryLabels(report);
            PopulateApparentAndActiveEnergyGraph(report);
            PopulateReactiveEneryGraph(report);
            PopulatePowerFactorGraph(report);
            PopulateCurrentUnbalanceGraph(report);
            PopulateEventChronologyGraph(report);

            report.ConsumptionProfileSubReport.ReportSource = CreateConsumptionProfileSubReport();
            PopulateWeekdayConsumptionProfileGraph(report);
            PopulateWeekendConsumptionProfileGraph(report);

            return CreateInstanceReportSource(report);
        }

        private void PopulateWeekendConsumptionProfileGraph(ConsumptionSummarySubReport report)
        {
            // Grouping by hour and minute only folds every Saturday and Sunday onto one 24-hour
            // axis, so each group holds all weekend readings taken at that time of day.
            var grouping = _data.TenMinuteRows.Where(d => d.MEASUREMENT_DATE_LOCAL.DayOfWeek == DayOfWeek.Saturday || d.MEASUREMENT_DATE_LOCAL.DayOfWeek == DayOfWeek.Sunday)
                .GroupBy(d => new { Hour = d.MEASUREMENT_DATE_LOCAL.Hour, Minute = d.MEASUREMENT_DATE_LOCAL.Minute });
            var profiles = new List<ConsumptionProfileSource>();
            foreach (var day in grouping)
            {
                // The fixed date carries only the time of day, which gives the graph a sortable
                // time value. The nulls are filtered out before averaging. If every value in a
                // group is null, the nullable Average returns null, and the point becomes 0.
                profiles.Add(new ConsumptionProfileSource
                {
                    Timestamp = new DateTime(2000, 1, 1, day.Key.Hour, day.Key.Minute, 0), //fake date of 1/1/2000
                    S_TOTAL_AVG = day.Where(d => d.S_TOTAL != null).Average(d => d.S_TOTAL) ?? 0,
                    P_TOTAL_AVG = day.Where(d => d.P_TOTAL != null).Average(d => d.P_TOTAL) ?? 0
                });
            }

            AddSeriesToGraph(report.WeekendDayProfileGraph, new Dictionary<string, Tuple<Color, string>>
                                                {
                                                    {"P_TOTAL_AVG", new Tuple<Color, string>(Color.Red, null)},
                                                    {"S_TOTAL_AVG", new Tuple<Color, string>(Color.Blue, null)}
                                                },
                                 categoryColumn: "Timestamp");

            //format consumption profile data
            var apparentSuffix = string.Empty;
            var activeSuffix = string.Empty;
            // With no weekend rows, both suffixes stay empty and the axis title reads "VA, W".
            if (profiles.Any())
            {
                // The scaler is given the series peak before ScalingFactor and Suffix are read, so
                // the whole series shares one unit. For example, if it picks a factor of 1000, a
                // peak of 2500 is plotted as 2.5.
                var apparentMaximum = profiles.Select(d => d.S_TOTAL_AVG).Max();
                var apparentUnitScaler = new UnitScaler(MonitorParameterTypes.ApparentPower);
                apparentUnitScaler.FormattedValue(Convert.ToDouble(apparentMaximum));
                profiles.ToList().ForEach(r => r.S_TOTAL_AVG = r.S_TOTAL_AVG / (decimal)apparentUnitScaler.ScalingFactor);
                apparentSuffix = apparentUnitScaler.Suffix;

                // Active power is scaled on its own peak, so its unit can differ from the apparent
                // power unit on the same axis.
                var activeMaximum = profiles.Select(d => d.P_TOTAL_AVG).Max();
                var activeUnitScaler = new UnitScaler(MonitorParameterTypes.RealPower);
                activeUnitScaler.FormattedValue(Convert.ToDouble(activeMaximum));
                profiles.ToList().ForEach(r => r.P_TOTAL_AVG = r.P_TOTAL_AVG / (decimal)activeUnitScaler.ScalingFactor);
                activeSuffix = activeUnitScaler.Suffix;
            }

            // The single y axis carries both units, apparent power in VA and active power in W,
            // each with its own prefix.
            report.YAxisWeekendDayGraph.Title = string.Format("{0}VA, {1}W", apparentSuffix, activeSuffix);
            // Ordered by time of day because the hour-and-minute groups come out in first-seen
            // order.
            report.WeekendDayProfileGraph.DataSource = profiles.OrderBy(d => d.Timestamp);
            return;
        }

        #endregion ConsumptionSummary
        #endregion IndividualHarmonicTimeDistributions
    }
}
