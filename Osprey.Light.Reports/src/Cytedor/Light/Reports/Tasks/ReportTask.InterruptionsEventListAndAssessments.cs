/*
 * Builds the event-list, interruption and standard-specific flicker, harmonics and magnitude
 * sub-reports from the shared `_data` results, picking layouts and labels from `_criteria`. Each
 * method filters `_data.ClassifiedEvents` or `_data.AssessmentResults` by event class name or
 * parameter name, reshapes the matches into row objects and binds them as a table or chart
 * `DataSource`. The Create methods then fill nested sub-reports by calling further Create methods
 * and return the layout wrapped by `CreateInstanceReportSource`. The interruption methods instead
 * fill a caller-supplied report. Harmonic rows are split into three tables by the harmonic order
 * held as text in `CriteriaDescription`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using NLog;
using Telerik.Reporting;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Reports.Layouts.EN50160_2010;
using Osprey.Light.Reports.Layouts.Generic;
using Osprey.Light.Reports.Layouts.NRS048_2_2007;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Sources;
using Osprey.Light.Reports.Resources;

namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {
        #region Report

        /// <summary>
        /// Produces one summary row per distinct `EventClassName` whose lower-cased form contains
        /// "interruption". The match ignores case, but grouping uses the name as stored, so names
        /// differing only in case become separate rows. With no matching events an empty list is
        /// still bound.
        /// </summary>
        private void PopulateInterruptionEventsSummaryTable(InterruptionAssessmentSubReport report)
        {
            List<InterruptionEventsSummarySource> sources = new List<InterruptionEventsSummarySource>();
            foreach (var group in _data.ClassifiedEvents
                .Where(e => e.EventClassName.ToLower().Contains("interruption"))
                .GroupBy(e => e.EventClassName))
            {
                InterruptionEventsSummarySource summary = new InterruptionEventsSummarySource();
                summary.Category = group.Key;
                summary.NumberOfEvents = group.Count();

                // `Duration` values are summed and read as seconds. Worked example: 3725.5 s gives
                // `TotalDays` below 1, so no days; `TotalHours` is about 1.03, so "1 hours ";
                // `TotalMinutes` is about 62.1, so "2 minutes ". The result is "1 hours 2 minutes
                // 5.500 seconds". Each larger unit shows only the component left after the units
                // above it.
                TimeSpan interval = TimeSpan.FromSeconds((double)group.Sum(e => e.Duration).Value);
                StringBuilder durationBuilder = new StringBuilder();
                // Appending a null string adds nothing, so units that fail their threshold simply
                // vanish from the text.
                durationBuilder.Append((interval.TotalDays > 1) ? String.Format("{0} days ", interval.Days) : null);
                durationBuilder.Append((interval.TotalHours > 1) ? String.Format("{0} hours ", interval.Hours) : null);
                durationBuilder.Append((interval.TotalMinutes > 1) ? String.Format("{0} minutes ", interval.Minutes) : null);
                // Milliseconds are padded to three digits so that 5 ms reads "0.005" rather than
                // "0.5". The seconds part is always present.
                durationBuilder.Append(String.Format("{0}.{1} seconds", interval.Seconds, interval.Milliseconds.ToString("000")));
                summary.TotalDuration = durationBuilder.ToString();
                sources.Add(summary);
            }
            report.InterruptionEventsSummaryTable.DataSource = sources;
        }

        /// <summary>
        /// Lists each interruption event on its own row, using the same case-insensitive
        /// "interruption" filter as the summary table. `Duration` is passed through raw rather than
        /// formatted.
        /// </summary>
        private void PopulateInterruptionEventsDetailTable(InterruptionAssessmentSubReport report)
        {
            List<InterruptionEventsDetailSource> sources = _data.ClassifiedEvents
                .Where(e => e.EventClassName.ToLower().Contains("interruption"))
                .Select(e => new InterruptionEventsDetailSource()
                {
                    Category = e.EventClassName,
                    Duration = e.Duration,
                    StartDate = e.StartDateLocal
                }).ToList();
            report.InterruptionEventsDetailTable.DataSource = sources;
        }

        /// <summary>
        /// Lists every classified event, whatever its class. The class column caption is set only
        /// for the two handled standards; any other standard leaves the layout's default text.
        /// </summary>
        private InstanceReportSource CreateEventListSubReport()
        {
            EventListSubReport report = new EventListSubReport();
            switch (_criteria.ClassificationStandardType)
            {
                case ClassificationStandardType.NRS048_2007:
                    report.ClassTextBox.Value = ReportStrings.EventClass_Text_NRS048;
                    break;
                case ClassificationStandardType.EN50160_2010:
                    report.ClassTextBox.Value = ReportStrings.EventClass_Text_EN50160;
                    break;
            }

            // `Select` is deferred with no `ToList`, so these rows are built whenever the report
            // engine enumerates the `DataSource`, not at this point.
            IEnumerable<EventListSource> sources = _data.ClassifiedEvents.Select(e =>
                {
                    EventListSource s = new EventListSource()
                    {
                        StartDate = e.StartDateLocal,
                        Duration = e.Duration,
                        ResidualVoltage = e.ResidualVoltage,
                        EventClass = e.EventClassName,
                        MonitorGroupName = e.MonitorGroupName
                    };
                    // Joins the set dip channel flags with commas, a comma being added only after
                    // an earlier entry. Channels 1 and 3 give "1,3"; no flags give an empty
                    // string.
                    StringBuilder channelBuilder = new StringBuilder();
                    if (e.DipChannel1)
                    {
                        channelBuilder.Append("1");
                    }
                    if (e.DipChannel2)
                    {
                        if (channelBuilder.Length > 0) channelBuilder.Append(",");
                        channelBuilder.Append("2");
                    }
                    if (e.DipChannel3)
                    {
                        if (channelBuilder.Length > 0) channelBuilder.Append(",");
                        channelBuilder.Append("3");
                    }
                    s.AffectedChannels = channelBuilder.ToString();
                    return s;
                });
            report.EventListTable.DataSource = sources;

            return CreateInstanceReportSource(report);
        }

        #region NRS048-2-2007 Sub Reports

        /// <summary>
        /// Uses only the "VFLICKERPLT_95" results, with three outcomes: none found shows the
        /// no-criteria message, all zero shows the not-measured message, otherwise the results fill
        /// the table.
        /// </summary>
        private InstanceReportSource CreateVoltageFlickerAssessmentSubReport_NRS048_2_2007()
        {
            Layouts.NRS048_2_2007.VoltageFlickerAssessmentSubReport report = new Layouts.NRS048_2_2007.VoltageFlickerAssessmentSubReport();

            List<AssessmentResult> assessmentResults = _data.AssessmentResults.Where(a => a.ParameterName == "VFLICKERPLT_95").ToList();

            if (assessmentResults.Count > 0)
            {
                // `All` is reached only for a non-empty list. In this branch no `DataSource` is
                // bound, so the table shows its `NoDataMessage`.
                if (assessmentResults.All(a => a.AssessedValue == 0))
                {
                    // Found only zero criteria
                    report.VoltageFlickerCompatibilityTable.NoDataMessage = ReportStrings.VoltageFlickerNotMeasured_Message;
                }
                else
                {
                    report.VoltageFlickerCompatibilityTable.DataSource = assessmentResults;
                }
            }
            else
            {
                // No criteria found
                report.VoltageFlickerCompatibilityTable.NoDataMessage = ReportStrings.VoltageNoCriteria_Message;
            }

            // The nested flicker sub-reports are built whatever the assessment outcome above.
            report.VoltageFlickerSevenDayAssessmentSubReport.ReportSource = CreateVoltageFlickerSevenDayAssessmentSubReport();
            report.TenMinVoltageFlickerPLTReadingsSubReport.ReportSource = CreateTenMinVoltageFlickerPLTReadingsSubReport();
            report.TenMinVoltageFlickerPSTReadingsSubReport.ReportSource = CreateTenMinVoltageFlickerPSTReadingsSubReport();
            report.VoltageFlickerPLTProfileSubReport.ReportSource = CreateVoltageFlickerPLTProfileSubReport();
            report.VoltageFlickerPSTProfileSubReport.ReportSource = CreateVoltageFlickerPSTProfileSubReport();

            return CreateInstanceReportSource(report);
        }

        /// <summary>
        /// Keeps "VHARM" results whose assessed value exceeds a tenth of the criteria value. With a
        /// criteria value of 5, an assessed 0.4 is dropped and 0.6 is kept.
        /// </summary>
        private InstanceReportSource CreateVoltageHarmonicsAssessmentSubReport_NRS048_2_2007()
        {
            Layouts.NRS048_2_2007.VoltageHarmonicsAssessmentSubReport report = new Layouts.NRS048_2_2007.VoltageHarmonicsAssessmentSubReport();

            List<AssessmentResult> assessmentResults = _data.AssessmentResults.Where(r => r.ParameterName == "VHARM" && r.AssessedValue > (r.CriteriaValue / 10)).ToList();
            
            // The chart gets the harmonic order parsed as a double with the invariant culture. The
            // tables below parse the same text with `Convert.ToInt32` to decide odd, even and
            // multiples of three.
            List<HarmonicsAssessmentSource> harmonicsAssessmentSources = assessmentResults.Select(h => new HarmonicsAssessmentSource()
                  {
                      AssessedValue = h.AssessedValue,
                      CriteriaValue = h.CriteriaValue,
                      HarmonicNumber = Convert.ToDouble(h.CriteriaDescription, System.Globalization.CultureInfo.InvariantCulture)
                  }).ToList();
            
            // An empty list here covers both no "VHARM" results and all of them falling at or
            // below the one-tenth threshold. Either way the chart and content panel are hidden and
            // the not-measured text is shown.
            if (harmonicsAssessmentSources.Count == 0)
            {
                report.HarmonicsAssessmentSubReport.Visible = false;
                report.ContentPanel.Visible = false;
                report.NoDataTextBox.Visible = true;
                report.NoDataTextBox.Value = ReportStrings.VoltageHarmonicsNotMeasured_Message_NRS048;
            }
            else
            {
                // Routing example for the tables below: order 5 is odd and not a multiple of
                // three, order 9 is odd and a multiple of three, order 4 is even. Each filtered
                // result lands in exactly one table.
                report.HarmonicsAssessmentSubReport.ReportSource = CreateHarmonicsAssessmentSubReport(ReportStrings.HarmonicAssessment_Title_NRS048, ReportStrings.HarmonicAssessment_YAxis_Title_NRS048, harmonicsAssessmentSources);

                // Divide the dataset up into 3 subsets. One full of odd numbers that are not multiples of three, one full of odd numbers that are multiples of three, and one full of even numbers

                // Filter the odd, and not a multiple of three, parameters
                report.OddHarmonicsNotMultiplesTable.DataSource = assessmentResults.Where(h => Convert.ToInt32(h.CriteriaDescription) % 2 != 0 && Convert.ToInt32(h.CriteriaDescription) % 3 != 0).ToList();

                // Filter the odd and multiples of three parameters
                report.OddHarmonicsMultiplesTable.DataSource = assessmentResults.Where(h => Convert.ToInt32(h.CriteriaDescription) % 2 != 0 && Convert.ToInt32(h.CriteriaDescription) % 3 == 0).ToList();

                // Filter the even parameters
                report.EvenHarmonicsTable.DataSource = assessmentResults.Where(h => Convert.ToInt32(h.CriteriaDescription) % 2 == 0).ToList();
            }

            // These supporting sub-reports are built whether or not any harmonics passed the
            // filter.
            report.IndividualHarmonicTimeDistributionsSubReport.ReportSource = CreateIndividualHarmonicTimeDistributionsSubReport();
            report.TenMinTHDVoltageReadingsSubReport.ReportSource = CreateTenMinTHDVoltageReadingsSubReport();
            report.TenMinTHDCurrentReadingsSubReport.ReportSource = CreateTenMinTHDCurrentReadingsSubReport();
            report.TenMinRMSSTotalSubReport.ReportSource = CreateTenMinRMSSTotalReadingsSubReport();
            report.TenMinRMSVoltageReadingsSubReport.ReportSource = CreateTenMinRMSVoltageReadingsSubReport();

            return CreateInstanceReportSource(report);
        }

        /// <summary>
        /// Binds the "VRMS_V_MAX" results to the limit table, and the "VRMS_95" and "VRMS_05"
        /// results together to the compatibility table. There is no empty-data handling here, so an
        /// empty list is bound as is.
        /// </summary>
        private InstanceReportSource CreateVoltageMagnitudeAssessmentSubReport_NRS048_2_2007()
        {
            Layouts.NRS048_2_2007.VoltageMagnitudeAssessmentSubReport report = new Layouts.NRS048_2_2007.VoltageMagnitudeAssessmentSubReport();
            report.VMagLimitTable.DataSource = _data.AssessmentResults.Where(a => a.ParameterName == "VRMS_V_MAX").ToList();
            report.VMagCompatibilityTable.DataSource = _data.AssessmentResults.Where(a => a.ParameterName == "VRMS_95" || a.ParameterName == "VRMS_05").ToList();

            // The two helpers receive the layout and fill its consecutive ten-minute events table
            // and seven-day sliding graph in place, before the nested sub-reports are attached.
            PopulateConsecutiveTenMinEventsTable_NRS048_2_2007(report);
            PopulateVoltageMagnitudeSevenDaySlidingAssessmentsGraph_NRS048_2_2007(report);
            report.TenMinRMSVoltageReadingsSubReport.ReportSource = CreateTenMinRMSVoltageReadingsSubReport();
            report.TenMinRMSSTotalSubReport.ReportSource = CreateTenMinRMSSTotalReadingsSubReport();
            report.VoltageProfileSubReport.ReportSource = CreateVoltageProfileSubReport();

            return CreateInstanceReportSource(report);
        }

        #endregion

        #region EN50160-2010 Sub Reports

        /// <summary>
        /// Same three-way handling of "VFLICKERPLT_95" results as the NRS048 flicker method,
        /// applied to this layout's `AssessmentResultsTable`.
        /// </summary>
        private InstanceReportSource CreateVoltageFlickerAssessmentSubReport_EN50160_2010()
        {
            Layouts.EN50160_2010.VoltageFlickerAssessmentSubReport report = new Layouts.EN50160_2010.VoltageFlickerAssessmentSubReport();

            List<AssessmentResult> assessmentResults = _data.AssessmentResults.Where(a => a.ParameterName == "VFLICKERPLT_95").ToList();

            if (assessmentResults.Count > 0)
            {
                if (assessmentResults.All(a => a.AssessedValue == 0))
                {
                    // Found only zero criteria
                    report.AssessmentResultsTable.NoDataMessage = ReportStrings.VoltageFlickerNotMeasured_Message;
                }
                else
                {
                    report.AssessmentResultsTable.DataSource = assessmentResults;
                }
            }
            else
            {
                // No criteria found
                report.AssessmentResultsTable.NoDataMessage = ReportStrings.VoltageNoCriteria_Message;
            }

            // The nested flicker sub-reports are attached regardless of which message or data the
            // table received.
            report.VoltageFlickerSevenDayAssessmentSubReport.ReportSource = CreateVoltageFlickerSevenDayAssessmentSubReport();
            report.TenMinVoltageFlickerPLTReadingsSubReport.ReportSource = CreateTenMinVoltageFlickerPLTReadingsSubReport();
            report.TenMinVoltageFlickerPSTReadingsSubReport.ReportSource = CreateTenMinVoltageFlickerPSTReadingsSubReport();
            report.VoltageFlickerPLTProfileSubReport.ReportSource = CreateVoltageFlickerPLTProfileSubReport();
            report.VoltageFlickerPSTProfileSubReport.ReportSource = CreateVoltageFlickerPSTProfileSubReport();

            return CreateInstanceReportSource(report);
        }

        /// <summary>
        /// Builds a chart and three harmonic tables for each of channels 1 to 3, or hides all
        /// channel panels when no "VHARM" result exists at all.
        /// </summary>
        private InstanceReportSource CreateVoltageHarmonicsAssessmentSubReport_EN50160_2010()
        {
            Layouts.EN50160_2010.VoltageHarmonicsAssessmentSubReport report = new Layouts.EN50160_2010.VoltageHarmonicsAssessmentSubReport();
            // This check ignores both channel and threshold. A channel with no results, or only
            // results at or below a tenth of criteria, still keeps its panel visible, with an
            // empty chart and empty tables.
            if (_data.AssessmentResults.Any(r => r.ParameterName == "VHARM"))
            {
                for (int i = 1; i <= 3; i++)
                {
                    // Applies the same one-tenth threshold as the NRS048 method, further limited
                    // to the channel given by the loop counter.
                    List<AssessmentResult> assessmentResults = _data.AssessmentResults.Where(r => r.ParameterName == "VHARM" && r.ChannelNumber == i && r.AssessedValue > (r.CriteriaValue / 10)).ToList();

                    List<HarmonicsAssessmentSource> harmonicsAssessmentSources = assessmentResults.Select(h => new HarmonicsAssessmentSource()
                      {
                          AssessedValue = h.AssessedValue,
                          CriteriaValue = h.CriteriaValue,
                          HarmonicNumber = Convert.ToDouble(h.CriteriaDescription, System.Globalization.CultureInfo.InvariantCulture)
                      }).ToList();

                    // The switch maps the loop counter to that channel's controls. Because the
                    // loop runs only over 1 to 3, every case assigns them before use.
                    SubReport channelHarmonicsSubReport = null;
                    Table oddNotMultipleTable = null;
                    Table oddMultipleTable = null;
                    Table evenTable = null;
                    switch (i)
                    {
                        case 1:
                            channelHarmonicsSubReport = report.HarmonicAssessmentChannel1SubReport;
                            oddNotMultipleTable = report.OddHarmonicsNotMultiplesTable1;
                            oddMultipleTable = report.OddHarmonicsMultiplesTable1;
                            evenTable = report.EvenHarmonicsTable1;
                            break;
                        case 2:
                            channelHarmonicsSubReport = report.HarmonicAssessmentChannel2SubReport;
                            oddNotMultipleTable = report.OddHarmonicsNotMultiplesTable2;
                            oddMultipleTable = report.OddHarmonicsMultiplesTable2;
                            evenTable = report.EvenHarmonicsTable2;
                            break;
                        case 3:
                            channelHarmonicsSubReport = report.HarmonicAssessmentChannel3SubReport;
                            oddNotMultipleTable = report.OddHarmonicsNotMultiplesTable3;
                            oddMultipleTable = report.OddHarmonicsMultiplesTable3;
                            evenTable = report.EvenHarmonicsTable3;
                            break;
                    }
                    // The channel number is passed to `String.Format` as the title's first
                    // argument, so each chart title carries its own channel.
                    channelHarmonicsSubReport.ReportSource = CreateHarmonicsAssessmentSubReport(String.Format(ReportStrings.HarmonicAssessment_Title_EN50160, i), ReportStrings.HarmonicAssessment_YAxis_Title_EN50160, harmonicsAssessmentSources);

                    // Divide the dataset up into 3 subsets. One full of odd numbers that are not multiples of three, one full of odd numbers that are multiples of three, and one full of even numbers

                    // Filter the odd, and not a multiple of three, parameters
                    oddNotMultipleTable.DataSource = assessmentResults.Where(h => Convert.ToInt32(h.CriteriaDescription) % 2 != 0 && Convert.ToInt32(h.CriteriaDescription) % 3 != 0).ToList();

                    // Filter the odd and multiples of three parameters
                    oddMultipleTable.DataSource = assessmentResults.Where(h => Convert.ToInt32(h.CriteriaDescription) % 2 != 0 && Convert.ToInt32(h.CriteriaDescription) % 3 == 0).ToList();

                    // Filter the even parameters
                    evenTable.DataSource = assessmentResults.Where(h => Convert.ToInt32(h.CriteriaDescription) % 2 == 0).ToList();
                }
            }
            else
            {
                // All three channel panels are hidden together, so the single no-data text box
                // takes their place.
                report.Channel1Panel.Visible = false;
                report.Channel2Panel.Visible = false;
                report.Channel3Panel.Visible = false;
                report.NoDataTextBox.Visible = true;
                report.NoDataTextBox.Value = ReportStrings.VoltageHarmonicsNotMeasured_Message_EN50160;
            }

            // The supporting sub-reports are built on both paths, after the per-channel or no-data
            // handling.
            report.IndividualHarmonicTimeDistributionsSubReport.ReportSource = CreateIndividualHarmonicTimeDistributionsSubReport();
            report.TenMinTHDVoltageReadingsSubReport.ReportSource = CreateTenMinTHDVoltageReadingsSubReport();
            report.TenMinTHDCurrentReadingsSubReport.ReportSource = CreateTenMinTHDCurrentReadingsSubReport();
            report.TenMinRMSSTotalSubReport.ReportSource = CreateTenMinRMSSTotalReadingsSubReport();
            report.TenMinRMSVoltageReadingsSubReport.ReportSource = CreateTenMinRMSVoltageReadingsSubReport();

            return CreateInstanceReportSource(report);
        }

        #endregion

        #endregion
    }
}
