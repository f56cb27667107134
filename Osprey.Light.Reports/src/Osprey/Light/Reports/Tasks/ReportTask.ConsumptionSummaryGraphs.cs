/*
 * Builds the data behind the consumption summary graphs. These cover weekday and whole-period load
 * profiles of averaged apparent and real power, an event chronology, and ten-minute series for
 * current unbalance, power factor and reactive power. Each method reads the shared _data, builds
 * source rows, attaches series to a Telerik graph, and sets the axis range or title before
 * assigning the data source. Power values are divided by a UnitScaler factor so the axis title can
 * carry the matching unit prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using NLog;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Layouts.Generic;
using Osprey.Light.Reports.Resources;
using Osprey.Light.Reports.Sources;
using Osprey.Light.Reports.Utilities;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Color = System.Drawing.Color;
using File = System.IO.File;

namespace Osprey.Light.Reports.Tasks {
	public partial class ReportTask : IReportTask {
		#region Consumption Profile

		private void PopulateWeekdayConsumptionProfileGraph(ConsumptionSummarySubReport report) {
			// Keeps Monday to Friday only, because DayOfWeek runs Sunday = 0 through Saturday = 6.
			// Grouping by local hour and minute merges every weekday's reading at, say, 14:20 into
			// one bucket.
			var grouping = from d in _data.TenMinuteRows
				where d.MEASUREMENT_DATE_LOCAL.DayOfWeek >= DayOfWeek.Monday &&
				      d.MEASUREMENT_DATE_LOCAL.DayOfWeek <= DayOfWeek.Friday
				group d by new {d.MEASUREMENT_DATE_LOCAL.Hour, d.MEASUREMENT_DATE_LOCAL.Minute}
				into l
				select l;
			var rows = new List<ConsumptionProfileSource>();
			foreach (var metricGroup in grouping) {
				// The fixed date 2000-01-01 leaves only time of day varying, so ordering by
				// Timestamp lays out a single day. Averages skip nulls: readings 10, null and 20
				// give 15. A bucket with no values at all averages to null and becomes 0.
				var row = new ConsumptionProfileSource {
					Timestamp = new DateTime(2000, 1, 1, metricGroup.Key.Hour, metricGroup.Key.Minute, 0),
					S_TOTAL_AVG = metricGroup.Where(d => d.S_TOTAL.HasValue).Average(d => d.S_TOTAL) ?? 0,
					P_TOTAL_AVG = metricGroup.Where(d => d.P_TOTAL.HasValue).Average(d => d.P_TOTAL) ?? 0
				};
				rows.Add(row);
			}
			AddSeriesToGraph(report.WeekdayProfileGraph, new Dictionary<string, Tuple<Color, string>> {
				{"P_TOTAL_AVG", new Tuple<Color, string>(Color.Red, null)},
				{"S_TOTAL_AVG", new Tuple<Color, string>(Color.Blue, null)}
			}, "Timestamp");

			// Max over a non-nullable sequence throws on an empty list, so at least one weekday
			// ten-minute row is required. The maximum is taken before scaling so the scaler sees
			// raw magnitudes.
			var maximum = rows.Max(d => d.S_TOTAL_AVG);
			var units = new UnitScaler(MonitorParameterTypes.ApparentPower);
			// The formatted string is discarded. ScalingFactor and Suffix are read from the scaler
			// afterwards.
			units.FormattedValue((double)maximum);
			rows.ToList().ForEach(r => r.S_TOTAL_AVG = r.S_TOTAL_AVG / (decimal)units.ScalingFactor);
			var apparentPowerUnits = units.Suffix;

			// Real power gets its own scaler, so the two series may end up with different
			// prefixes. Both suffixes appear in the axis title.
			maximum = rows.Max(d => d.P_TOTAL_AVG);
			units = new UnitScaler(MonitorParameterTypes.RealPower);
			units.FormattedValue((double)maximum);
			rows.ToList().ForEach(r => r.P_TOTAL_AVG = r.P_TOTAL_AVG / (decimal)units.ScalingFactor);
			var activePowerUnits = units.Suffix;

			report.YAxisWeekdayGraph.Title = string.Format("{0}VA, {1}W", apparentPowerUnits, activePowerUnits);
			// Sorting is needed because groups come out in the order their keys first appear in
			// the data, not by time of day.
			report.WeekdayProfileGraph.DataSource = rows.OrderBy(d => d.Timestamp);
		}

		private InstanceReportSource CreateConsumptionProfileSubReport() {
			var report = CreateProfileSubReport(ReportStrings.Profile_Consumption_Title, string.Empty);
			// Applies the same null-skipping averages as the weekday graph, per group supplied by
			// CreateProfileDataRows.
			var rows = CreateProfileDataRows<ConsumptionProfileSource>((grouping, row) => {
				row.S_TOTAL_AVG = grouping.Where(d => d.S_TOTAL.HasValue).Average(d => d.S_TOTAL) ?? 0;
				row.P_TOTAL_AVG = grouping.Where(d => d.P_TOTAL.HasValue).Average(d => d.P_TOTAL) ?? 0;
			});
			AddProfileGraphSeries(report, new Dictionary<string, Tuple<Color, string>> {
				{"P_TOTAL_AVG", new Tuple<Color, string>(Color.Red, ReportStrings.ConsumptionProfileSubReport_ActiveEnergy)},
				{
					"S_TOTAL_AVG",
					new Tuple<Color, string>(Color.Blue, ReportStrings.ConsumptionProfileSubReport_ApparentEnergy)
				}
			});
			// Mirrors the weekday scaling: pick factors from each series' raw maximum, then divide
			// every row.
			var maximum = rows.Max(d => d.S_TOTAL_AVG);
			var units = new UnitScaler(MonitorParameterTypes.ApparentPower);
			units.FormattedValue((double)maximum);
			rows.ToList().ForEach(r => r.S_TOTAL_AVG = r.S_TOTAL_AVG / (decimal)units.ScalingFactor);
			var apparentPowerUnits = units.Suffix;

			maximum = rows.Max(d => d.P_TOTAL_AVG);
			units = new UnitScaler(MonitorParameterTypes.RealPower);
			units.FormattedValue((double)maximum);
			rows.ToList().ForEach(r => r.P_TOTAL_AVG = r.P_TOTAL_AVG / (decimal)units.ScalingFactor);
			var activePowerUnits = units.Suffix;

			report.YAxis.Title = string.Format("{0}VA, {1}W", apparentPowerUnits, activePowerUnits);
			// Here the series carry legend names, unlike the weekday graph, so the legend is
			// placed above the plot.
			report.ProfileGraph.Legend.Position = GraphItemPosition.TopCenter;
			report.ProfileGraph.DataSource = rows.OrderBy(d => d.Timestamp);
			return CreateInstanceReportSource(report);
		}

		#endregion

		#region Event Chronology

		private void PopulateEventChronologyGraph(ConsumptionSummarySubReport report) {
			// The x-axis step is derived from the number of seven-day assessments.
			SetXAxisStep(report.XAxisEventChronology, _data.SevenDayAssessments.Count);
			// Only events with EventTypeID below 3 are plotted, as residual voltage against local
			// measurement time.
			var rows = _data.ClassifiedEvents.Where(a => a.EventTypeID < 3);
			var series = CreateLineSeries(1, report.EventChronologyGraph.CoordinateSystems[0],
				report.EventChronologyGraph.CategoryGroups[0], report.EventChronologyGraph.SeriesGroups[0],
				"MeasuredDateLocal", "ResidualVoltage",
				Color.Red, LineSeries.LineTypes.Straight, LineStyle.Solid);
			report.EventChronologyGraph.Series.Add(series);
			report.EventChronologyGraph.DataSource = rows;
		}

		#endregion

		#region Current Unbalance

		/// <summary>
		/// Min and Max over nullable values ignore nulls and return null when none exist. The 0 and
		/// 1 fallbacks give the axis a usable range in that case.
		/// </summary>
		private void PopulateCurrentUnbalanceGraph(ConsumptionSummarySubReport report) {
			SetXAxisStep(report.XAxisCurrentUnbalance, _data.SevenDayAssessments.Count);
			var rows = CreateDataRows<CurrentUnbalanceSource>((row, dataRow) => {
				dataRow.I_UNBALANCE = row.I_UNBALANCE;
			});
			((NumericalScale)report.YAxisCurrentUnbalance.Scale).Minimum = (double)(rows.Where(d => d.I_UNBALANCE.HasValue).Min(d => d.I_UNBALANCE) ?? 0);
			((NumericalScale)report.YAxisCurrentUnbalance.Scale).Maximum = (double)(rows.Where(d => d.I_UNBALANCE.HasValue).Max(d => d.I_UNBALANCE) ?? 1);
			AddTenMinGraphSeries(report.CurrentUnbalanceGraph, rows, new Dictionary<string, Tuple<Color, string>> {
				{"I_UNBALANCE", new Tuple<Color, string>(Color.Red, null)}
			});
			report.CurrentUnbalanceGraph.DataSource = rows;
		}

		#endregion

		#region Power Factor

		private void PopulatePowerFactorGraph(ConsumptionSummarySubReport report) {
			SetXAxisStep(report.XAxisPowerFactor, _data.SevenDayAssessments.Count);
			var rows = CreateDataRows<PowerFactorSource>((row, dataRow) => {
				dataRow.P_FACTOR_TOTAL = row.P_FACTOR_TOTAL;
			});
			((NumericalScale)report.YAxisPowerFactor.Scale).Minimum = (double)(rows.Where(d => d.P_FACTOR_TOTAL.HasValue).Min(d => d.P_FACTOR_TOTAL) ?? 0);
			((NumericalScale)report.YAxisPowerFactor.Scale).Maximum = (double)(rows.Where(d => d.P_FACTOR_TOTAL.HasValue).Max(d => d.P_FACTOR_TOTAL) ?? 1);
			AddTenMinGraphSeries(report.PowerFactorGraph, rows, new Dictionary<string, Tuple<Color, string>> {
				{"P_FACTOR_TOTAL", new Tuple<Color, string>(Color.Red, null)}
			});
			report.PowerFactorGraph.DataSource = rows;
		}

		#endregion

		#region Reactive Energy

		private void PopulateReactiveEneryGraph(ConsumptionSummarySubReport report) {
			SetXAxisStep(report.XAxisReactiveEnergy, _data.SevenDayAssessments.Count);
			var rows = CreateDataRows<ReactiveEnergySource>((row, dataRow) => {
				dataRow.Q_TOTAL = row.Q_TOTAL;
			});
			// Max ignores null readings. An all-null series yields null, which gives an axis
			// maximum of 0.
			var max = rows.Max(d => d.Q_TOTAL);
			var units = new UnitScaler(MonitorParameterTypes.ReactivePower);
			var formattedMax = max.HasValue ? units.FormattedValue((double)max.Value) : 0;
			// Only rows with a value are divided, since reading Value on a null would throw.
			rows.Where(d => d.Q_TOTAL.HasValue).ToList().ForEach(r => r.Q_TOTAL = r.Q_TOTAL.Value / (decimal)units.ScalingFactor);
			// The minimum is taken after scaling so it is in the same units as the plotted values.
			// The maximum instead comes from FormattedValue.
			var min = rows.Where(d => d.Q_TOTAL.HasValue).Min(d => d.Q_TOTAL);
			// The axis title is the scaler's suffix followed by VAR.
			report.YAxisReactiveEnergy.Title = string.Format("{0}VAR", units.Suffix);
			((NumericalScale)report.YAxisReactiveEnergy.Scale).Minimum = min.HasValue ? (double)min.Value : 0;
			((NumericalScale)report.YAxisReactiveEnergy.Scale).Maximum = formattedMax;
			AddTenMinGraphSeries(report.ReactiveEnergyGraph, rows, new Dictionary<string, Tuple<Color, string>> {
				{"Q_TOTAL", new Tuple<Color, string>(Color.Red, null)}
			});
			report.ReactiveEnergyGraph.DataSource = rows;
		}

		#endregion
	}
}
