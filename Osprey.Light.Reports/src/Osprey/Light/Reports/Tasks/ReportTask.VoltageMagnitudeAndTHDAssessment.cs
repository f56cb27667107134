/*
 * Builds the data behind the voltage magnitude and voltage THD sections of a report, for the
 * NRS048-2 2007 and EN50160 2010 layouts, reading the shared _data results and the _criteria date
 * range. The NRS048 graph method turns each seven-day assessment into a chart row, then adds rows
 * that carry the limit values at the range ends and between them, so limit lines can be drawn
 * across the graph. The events method scans ten-minute readings for runs that stay beyond the
 * lower or upper limit. The Create methods build a layout, bind assessment results filtered by
 * parameter name, attach child sub-reports from other Create methods, and wrap the layout with
 * CreateInstanceReportSource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Layouts.EN50160_2010;
using Osprey.Light.Reports.Layouts.NRS048_2_2007;
using Osprey.Light.Reports.Sources;
using Osprey.Light.Reports.Resources;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Tasks
{
	public partial class ReportTask : IReportTask
	{
		#region NRS048 2 2007 Vmag Switching

		private void PopulateVoltageMagnitudeSevenDaySlidingAssessmentsGraph_NRS048_2_2007(Layouts.NRS048_2_2007.VoltageMagnitudeAssessmentSubReport report)
		{
			var sources = new List<VoltageMagnitudeSevenDayAssessmentSource>();
			// Single throws unless exactly one assessment result has this parameter name, so each
			// of these three criteria must be present once.
			var VRMS_95 = _data.AssessmentResults.Where(a => a.ParameterName == "VRMS_95").Select(a => a.CriteriaValue).Single();
			var VRMS_05 = _data.AssessmentResults.Where(a => a.ParameterName == "VRMS_05").Select(a => a.CriteriaValue).Single();
			// Expresses the maximum-voltage criterion as a percentage of the declared voltage: 253
			// against a declared 230 gives 253 / 230 * 100 = 110. A declared voltage of zero
			// throws DivideByZeroException.
			var VRMS_V_MAX = (_data.AssessmentResults.Where(a => a.ParameterName == "VRMS_V_MAX").Select(a => a.CriteriaValue).Single() / (decimal)_data.SiteInfo.DeclaredVoltage) * 100;

			// Math.Truncate drops the fraction, so a declared 230.4 appears as 230 in the axis
			// title.
			report.YAxis.Title = string.Format(ReportStrings.VoltageMagnitudeSevenDaySlidingAssessmentsGraph_YAxis_Title, Math.Truncate(_data.SiteInfo.DeclaredVoltage));

			// The layout's Y scale must be a NumericalScale, otherwise the cast gives null and the
			// next line throws.
			var numericalScale = report.YAxis.Scale as NumericalScale;
			// Pads the axis 10% past the limits so the limit lines stay off the chart edges:
			// VRMS_05 of 90 gives a minimum of 81, VRMS_95 of 110 gives a maximum of 121.
			numericalScale.Minimum = (double)VRMS_05 * 0.9;
			numericalScale.Maximum = (double)VRMS_95 * 1.1;

			SetXAxisStep(report.XAxis, _data.SevenDayAssessments.Count);

			// The label shows the raw VRMS_V_MAX criterion, not the percentage computed above.
			report.MaxLimitLabelSeries.DataPointLabel = string.Format(ReportStrings.VoltageMagnitudeSevenDaySlidingAssessmentsGraph_MaxLimitLabelSeries_Label, _data.AssessmentResults.Where(a => a.ParameterName == "VRMS_V_MAX").Select(a => a.CriteriaValue).Single());

			foreach (var row in _data.SevenDayAssessments)
			{
				// Day rows copy the measured statistics only; the comparison and limit fields stay
				// unset unless a reference step below sets them.
				sources.Add(new VoltageMagnitudeSevenDayAssessmentSource()
				{
					Type = "D",
					AssessmentDateLocal = row.AssessmentDateLocal,
					VRMS_MAX = row.VRMS_MAX,
					VRMS_95 = row.VRMS_95,
					VRMS_AVG = row.VRMS_AVG,
					VRMS_05 = row.VRMS_05,
					VRMS_MIN = row.VRMS_MIN,
					MissingDataAvailability = row.MissingDataAvailability
				});
			}

			var minDate = _criteria.DateFrom;
			// Adding a day puts the right end of the limit lines at the start of the day after
			// DateTo, so the last selected day is covered.
			var maxDate = _criteria.DateTo.AddDays(1);
			var avgDate = GetAverageDate(minDate, maxDate);

			// The match uses exact DateTime equality, so a day row joins only if its
			// AssessmentDateLocal equals DateFrom exactly. Otherwise a day row holding only the
			// limit value is added at that date.
			var minDateSource = sources.FirstOrDefault(d => d.AssessmentDateLocal == minDate);
			if (minDateSource != null)
				minDateSource.VRMS_95_COMP = VRMS_95;
			else
			{
				minDateSource = new VoltageMagnitudeSevenDayAssessmentSource();
				minDateSource.Type = "D";
				minDateSource.AssessmentDateLocal = minDate;
				minDateSource.VRMS_95_COMP = VRMS_95;
				sources.Add(minDateSource);
			}

			var maxDateSource = sources.FirstOrDefault(d => d.AssessmentDateLocal == maxDate);
			if (maxDateSource != null)
				maxDateSource.VRMS_95_COMP = VRMS_95;
			else
			{
				maxDateSource = new VoltageMagnitudeSevenDayAssessmentSource();
				maxDateSource.Type = "D";
				maxDateSource.AssessmentDateLocal = maxDate;
				maxDateSource.VRMS_95_COMP = VRMS_95;
				sources.Add(maxDateSource);
			}

			// Row typed 95C at avgDate, separate from the day rows, carrying only the VRMS_95
			// value.
			sources.Add(new VoltageMagnitudeSevenDayAssessmentSource() { Type = "95C", AssessmentDateLocal = avgDate, VRMS_95_COMP = VRMS_95 });

			// The VRMS_95 step above already found or added a row at minDate, so this lookup
			// returns that row and VRMS_05 is stored on it too.
			var minDateSourceVRMS_05COMP = sources.FirstOrDefault(d => d.AssessmentDateLocal == minDate);
			if (minDateSourceVRMS_05COMP != null)
				minDateSourceVRMS_05COMP.VRMS_05_COMP = VRMS_05;
			else
			{
				minDateSourceVRMS_05COMP = new VoltageMagnitudeSevenDayAssessmentSource();
				minDateSourceVRMS_05COMP.Type = "D";
				minDateSourceVRMS_05COMP.AssessmentDateLocal = minDate;
				minDateSourceVRMS_05COMP.VRMS_05_COMP = VRMS_05;
				sources.Add(minDateSourceVRMS_05COMP);
			}

			// Likewise a row at maxDate already exists, so VRMS_05 is set on the same row as the
			// VRMS_95 end value.
			var maxDateSourceVRMS_05COMP = sources.FirstOrDefault(d => d.AssessmentDateLocal == maxDate);
			if (maxDateSourceVRMS_05COMP != null)
				maxDateSourceVRMS_05COMP.VRMS_05_COMP = VRMS_05;
			else
			{
				maxDateSourceVRMS_05COMP = new VoltageMagnitudeSevenDayAssessmentSource();
				maxDateSourceVRMS_05COMP.Type = "D";
				minDateSourceVRMS_05COMP.AssessmentDateLocal = maxDate;
				maxDateSourceVRMS_05COMP.VRMS_05_COMP = VRMS_05;
				sources.Add(maxDateSourceVRMS_05COMP);
			}

			sources.Add(new VoltageMagnitudeSevenDayAssessmentSource() { Type = "05C", AssessmentDateLocal = avgDate, VRMS_05_COMP = VRMS_05 });

			// The maximum-limit percentage is attached to the row already present at minDate.
			var minDateSourceVRMS_V_MAX_LIMIT = sources.FirstOrDefault(d => d.AssessmentDateLocal == minDate);
			if (minDateSourceVRMS_V_MAX_LIMIT != null)
				minDateSourceVRMS_V_MAX_LIMIT.VRMS_V_MAX_LIMIT = VRMS_V_MAX;
			else
			{
				minDateSourceVRMS_V_MAX_LIMIT = new VoltageMagnitudeSevenDayAssessmentSource();
				minDateSourceVRMS_V_MAX_LIMIT.Type = "D";
				minDateSourceVRMS_V_MAX_LIMIT.AssessmentDateLocal = minDate;
				minDateSourceVRMS_V_MAX_LIMIT.VRMS_V_MAX_LIMIT = VRMS_V_MAX;
				sources.Add(minDateSourceVRMS_05COMP);
			}

			var maxDateSourceVRMS_V_MAX_LIMIT = sources.FirstOrDefault(d => d.AssessmentDateLocal == maxDate);

			if (maxDateSourceVRMS_V_MAX_LIMIT != null)
				maxDateSourceVRMS_V_MAX_LIMIT.VRMS_V_MAX_LIMIT = VRMS_V_MAX;
			else
			{
				maxDateSourceVRMS_V_MAX_LIMIT = new VoltageMagnitudeSevenDayAssessmentSource();
				maxDateSourceVRMS_V_MAX_LIMIT.Type = "D";
				minDateSourceVRMS_V_MAX_LIMIT.AssessmentDateLocal = maxDate;
				maxDateSourceVRMS_V_MAX_LIMIT.VRMS_V_MAX_LIMIT = VRMS_V_MAX;
				sources.Add(maxDateSourceVRMS_V_MAX_LIMIT);
			}

			// The LL row sits at the point GetAverageDate gives for avgDate and maxDate, apart
			// from the 95C and 05C rows at avgDate.
			sources.Add(new VoltageMagnitudeSevenDayAssessmentSource() { Type = "LL", AssessmentDateLocal = GetAverageDate(avgDate, maxDate), VRMS_V_MAX_LIMIT = VRMS_V_MAX });

			// Rows are bound in the order they were added; reference rows follow the day rows and
			// the list is not sorted here.
			report.VrmsSevenDayGraph.DataSource = sources;
		}

		/// <summary>
		/// Finds events where readings stay beyond the VRMS_05 or VRMS_95 criterion for at least
		/// three consecutive ten-minute intervals. Each event gives its start time, its duration as
		/// 10 minutes per reading and its worst value.
		/// </summary>
		private void PopulateConsecutiveTenMinEventsTable_NRS048_2_2007(Layouts.NRS048_2_2007.VoltageMagnitudeAssessmentSubReport report)
		{
			var sources = new List<VmagComplianceEventSource>();
			var exceedanceSources = new List<VmagComplianceExceedenceSource>();
			var currentCount = 0;
			var eventDate = DateTime.MinValue;
			var lastEventDate = DateTime.MinValue;
			var testValue = 0m;

			#region Lower Threshold
			var criteria = _data.AssessmentResults.Single(a => a.ParameterName == "VRMS_05").CriteriaValue;
			// A reading counts as a lower exceedance if any of the three phases is below the
			// criterion; its value is the lowest phase. Times are converted from UTC to local.
			exceedanceSources.AddRange(_data.TenMinuteRows
				.Where(row => row.V_RMS_PCT_1 < criteria || row.V_RMS_PCT_2 < criteria || row.V_RMS_PCT_3 < criteria)
				.Select(row => new VmagComplianceExceedenceSource()
				{
					MeasurementDate = row.MEASUREMENT_DATE_UTC.ToLocalTime(),
					Value = Math.Min(Math.Min(row.V_RMS_PCT_1, row.V_RMS_PCT_2), row.V_RMS_PCT_3)
				})
				.OrderBy(m => m.MeasurementDate));

			if (exceedanceSources.Count() > 0)
			{
				// Seeding from the first exceedance means the first loop pass satisfies the gap
				// test, because its date equals lastEventDate. That pass sets currentCount to 1
				// and keeps testValue.
				lastEventDate = exceedanceSources.Select(a => a.MeasurementDate).First();
				eventDate = lastEventDate;
				testValue = exceedanceSources.Select(a => a.Value).First();

				foreach (var x in exceedanceSources.OrderBy(a => a.MeasurementDate))
				{
					// A reading within 10 minutes of the previous exceedance extends the run. For
					// example, 10:00, 10:10 and 10:20 make a run of 3. A next reading at 10:40 is
					// 20 minutes later, so it closes that run and starts a new one.
					if (x.MeasurementDate <= lastEventDate + new TimeSpan(0, 10, 0))
					{
						currentCount++;
						testValue = Math.Min(testValue, x.Value);

					}
					else
					{
						// Runs shorter than three readings, under 30 minutes, are dropped without
						// an event.
						if (currentCount >= 3)
						{
							sources.Add(new VmagComplianceEventSource()
							{
								EventDate = eventDate,
								Duration = 10 * currentCount,
								WorstValue = testValue,
								UpperLowerThresholdExceeded = "Lower"
							});
						}
						currentCount = 1;
						eventDate = x.MeasurementDate;
						testValue = x.Value;
					}

					lastEventDate = x.MeasurementDate;
				}

				// The last run has no later reading to close it, so it is checked here after the
				// loop.
				if (currentCount >= 3)
				{
					sources.Add(new VmagComplianceEventSource()
					{
						EventDate = eventDate,
						Duration = 10 * currentCount,
						WorstValue = testValue,
						UpperLowerThresholdExceeded = "Lower"
					});
				}
			}
			#endregion

			#region Upper Threshold
			// The list is reused for the upper pass; the lower events stay in sources.
			exceedanceSources.Clear();
			criteria = _data.AssessmentResults.Single(a => a.ParameterName == "VRMS_95").CriteriaValue;
			exceedanceSources.AddRange(_data.TenMinuteRows
				.Where(row => row.V_RMS_PCT_1 > criteria || row.V_RMS_PCT_2 > criteria || row.V_RMS_PCT_3 > criteria)
				.Select(row => new VmagComplianceExceedenceSource()
				{
					MeasurementDate = row.MEASUREMENT_DATE_UTC.ToLocalTime(),
					Value = Math.Max(Math.Max(row.V_RMS_PCT_1, row.V_RMS_PCT_2), row.V_RMS_PCT_3)
				})
				.OrderBy(m => m.MeasurementDate));

			// Without this reset, the count left over from the lower pass would be added to the
			// first upper run.
			currentCount = 0;

			if (exceedanceSources.Count() > 0)
			{
				lastEventDate = exceedanceSources.Select(a => a.MeasurementDate).First();
				eventDate = lastEventDate;
				testValue = exceedanceSources.Select(a => a.Value).First();

				foreach (var x in exceedanceSources.OrderBy(a => a.MeasurementDate))
				{
					if (x.MeasurementDate <= lastEventDate + new TimeSpan(0, 10, 0))
					{
						currentCount++;
						testValue = Math.Max(testValue, x.Value);

					}
					else
					{
						if (currentCount >= 3)
						{
							sources.Add(new VmagComplianceEventSource()
							{
								EventDate = eventDate,
								Duration = 10 * currentCount,
								WorstValue = testValue,
								UpperLowerThresholdExceeded = "Upper"
							});
						}
						currentCount = 1;
						eventDate = x.MeasurementDate;
						testValue = x.Value;
					}

					lastEventDate = x.MeasurementDate;
				}

				if (currentCount >= 3)
				{
					sources.Add(new VmagComplianceEventSource()
					{
						EventDate = eventDate,
						Duration = 10 * currentCount,
						WorstValue = testValue,
						UpperLowerThresholdExceeded = "Upper"
					});
				}
			}
			#endregion

			// Lower and upper events are merged and sorted by start time. OrderBy is stable, so a
			// lower event comes before an upper event with the same start time.
			report.ConsecutiveTenMinEventsTable.DataSource = sources.OrderBy(c => c.EventDate);
		}
		#endregion

		#region EN50160 2010 Vmag

		private InstanceReportSource CreateVoltageMagnitudeAssessmentSubReport_EN50160_2010()
		{
			Layouts.EN50160_2010.VoltageMagnitudeAssessmentSubReport report = new Layouts.EN50160_2010.VoltageMagnitudeAssessmentSubReport();

			// Only the three voltage range criteria named here appear in the results table.
			var assessmentResults = _data.AssessmentResults
										.Where(a => a.ParameterName == "VRMS_90_110" 
										         || a.ParameterName == "VRMS_85_110" 
										         || a.ParameterName == "VRMS_85_115").ToList();

			// With no assessment results the table shows the no-criteria message instead of empty rows.
			if (assessmentResults.Count > 0)
				report.TestResultsTable.DataSource = assessmentResults;
			else
				report.TestResultsTable.NoDataMessage = ReportStrings.VoltageNoCriteria_Message;

			report.TenMinRMSVoltageReadingsSubReport.ReportSource = CreateTenMinRMSVoltageReadingsSubReport();
			report.TenMinRMSSTotalSubReport.ReportSource = CreateTenMinRMSSTotalReadingsSubReport();
			report.VoltageProfileSubReport.ReportSource = CreateVoltageProfileSubReport();

			return CreateInstanceReportSource(report);
		}

		#endregion

		#region EN50160 2010 THD

		/// <summary>
		/// Builds the NRS048 THD section. It shows a not-measured message when the VTHD_95 results
		/// exist but every assessed value is zero. It then attaches the same six child sub-reports
		/// as the EN50160 THD method.
		/// </summary>
		private InstanceReportSource CreateVoltageTHDAssessmentSubReport_NRS048_2_2007()
		{
			Layouts.NRS048_2_2007.VoltageTHDAssessmentSubReport report = new Layouts.NRS048_2_2007.VoltageTHDAssessmentSubReport();
			var tableSource = _data.AssessmentResults.Where(a => a.ParameterName == "VTHD_95").ToList();
			//Check if not empty
			if (tableSource.Count > 0)
			{
				//Check if all are zero
				if (tableSource.All(a => a.AssessedValue == 0))
				{
					report.VTHDCompatibilityTable.NoDataMessage = ReportStrings.VoltageTHDNotMeasured_Message;
				}
				else
					report.VTHDCompatibilityTable.DataSource = tableSource;
			}
			else
				report.VTHDCompatibilityTable.DataSource = tableSource;
			report.VoltageTHDSevenDayAssessmentSubReport.ReportSource = CreateVoltageTHDSevenDayAssessmentSubReport();
			report.TenMinTHDVoltageReadingsSubReport.ReportSource = CreateTenMinTHDVoltageReadingsSubReport();
			report.TenMinTHDCurrentReadingsSubReport.ReportSource = CreateTenMinTHDCurrentReadingsSubReport();
			report.TenMinRMSSTotalSubReport.ReportSource = CreateTenMinRMSSTotalReadingsSubReport();
			report.TenMinRMSVoltageReadingsSubReport.ReportSource = CreateTenMinRMSVoltageReadingsSubReport();
			report.VoltageTHDProfileSubReport.ReportSource = CreateVoltageTHDProfileSubReport();
			return CreateInstanceReportSource(report);
		}

		/// <summary>
		/// Unlike the NRS048 version, this hides the results table when there are no VTHD_95
		/// results and does not treat all-zero values differently.
		/// </summary>
		public InstanceReportSource CreateVoltageTHDAssessmentSubReport_EN50160_2010()
		{
			Layouts.EN50160_2010.VoltageTHDAssessmentSubReport report = new Layouts.EN50160_2010.VoltageTHDAssessmentSubReport();

			var tableSource = _data.AssessmentResults.Where(a => a.ParameterName == "VTHD_95").ToList();
			if (tableSource.Count > 0)
				report.AssessmentResultsTable.DataSource = tableSource;
			else 
				report.AssessmentResultsTable.Visible = false;
			report.VoltageTHDSevenDayAssessmentSubReport.ReportSource = CreateVoltageTHDSevenDayAssessmentSubReport();
			report.TenMinTHDVoltageReadingsSubReport.ReportSource = CreateTenMinTHDVoltageReadingsSubReport();
			report.TenMinTHDCurrentReadingsSubReport.ReportSource = CreateTenMinTHDCurrentReadingsSubReport();
			report.TenMinRMSSTotalSubReport.ReportSource = CreateTenMinRMSSTotalReadingsSubReport();
			report.TenMinRMSVoltageReadingsSubReport.ReportSource = CreateTenMinRMSVoltageReadingsSubReport();
			report.VoltageTHDProfileSubReport.ReportSource = CreateVoltageTHDProfileSubReport();
			return CreateInstanceReportSource(report);
		}
		#endregion
	}
}
