/*
 * Builds and renders an assessment report for the given criteria on a dedicated thread, and fills
 * the events-assessment sub-report with its summary table and graphs. ExecuteWithCriteria stores
 * the criteria and the loaded data in instance fields, and the report builders and sub-report
 * helpers read those fields afterwards, so the data must be loaded before any of them run. Timings
 * collects named stopwatch durations for extraction, processing and rendering, which are written
 * to trace and console when the thread ends. Failures are logged together with the input criteria
 * and flagged on the returned ReportResult instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Layouts.NRS048_2_2007;
using Osprey.Light.Reports.Resources;
using NLog;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {
        /// <summary>
        /// Invoked to execute a report using the given criteria, returns raw render bytes for the specified format.
        /// </summary>
        /// <param name="criteria">The input criteria defining which report object to retrieve data for.</param>
        /// <returns>
        ///     Raw report render bytes.
        /// </returns>
        public ReportResult ExecuteWithCriteria(ReportCriteria criteria)
        {
            // Created outside the thread so the worker can set its flags and the caller can return
            // the same object after Join.
            ReportResult result = new ReportResult();
            // The culture set inside this thread affects only this thread, so the caller's culture
            // stays untouched while numbers and dates in the report follow en-ZA.
            Thread t = new Thread(() =>
                {
                    var cultureInfo = new System.Globalization.CultureInfo("en-ZA");
                    // Forcing the decimal separator to a point means numbers formatted during the
                    // build and render use '.' whatever the culture's default is.
                    cultureInfo.NumberFormat.NumberDecimalSeparator = ".";
                    Thread.CurrentThread.CurrentUICulture = cultureInfo;
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                    try
                    {
                        // _criteria and _data are instance fields read later by the header and
                        // report builders, so one instance holds the state of one report at a
                        // time.
                        _criteria = criteria;
                        var stopWatch = Stopwatch.StartNew();
                        _data = _reportingDal.GetAssessmentReportData(_criteria);
                        stopWatch.Stop();

                        // Dictionary.Add throws if the key is already present, and the catch block
                        // below would handle that exception.
                        Timings.Add("Extract data", stopWatch.Elapsed);

                        // A null data set means there is no data. A non-null set whose seven-day
                        // list exists but is empty means too little data. A null seven-day list
                        // passes both checks and the build continues.
                        if (_data == null)
                        {
                            result.NoData = true;
                            // Returning from the lambda ends the thread early. The finally block
                            // still prints the timings, and Join then hands back the flagged
                            // result.
                            return;
                        }
                        else if (_data.SevenDayAssessments != null && !_data.SevenDayAssessments.Any())
                        {
                            result.NotEnoughData = true;
                            return;
                        }

                        // Runs once on the loaded data, before any report builder in the switch
                        // below.
                        PrepareTenMinuteRowsWithGaps();

                        Stopwatch watch = Stopwatch.StartNew();

                        // An id that matches no case builds nothing but still goes on to
                        // rendering. Consumption summary is the only type built without a header
                        // sub-report.
                        switch (criteria.ReportType.Id)
                        {
                            case (int) ReportTypes.SITE_ASSESSMENT:
                                CreateHeaderSubReport(criteria, ReportStrings.SiteAssessmentReport_Title);
                                CreateSiteAssessmentReport();
                                break;
                            case (int) ReportTypes.VOLTAGE_MAGNITUDE:
                                CreateHeaderSubReport(criteria, ReportStrings.VoltageMagnitudeReport_Title);
                                CreateVoltageMagnitudeReport(true);
                                break;
                            case (int) ReportTypes.VOLTAGE_THD:
                                CreateHeaderSubReport(criteria, ReportStrings.VoltageTHDReport_Title);
                                CreateVoltageTHDReport(true);
                                break;
                            case (int) ReportTypes.VOLTAGE_UNBALANCE:
                                CreateHeaderSubReport(criteria, ReportStrings.VoltageUnbalanceReport_Title);
                                CreateVoltageUnbalanceReport(true);
                                break;
                            case (int) ReportTypes.VOLTAGE_HARMONICS:
                                CreateHeaderSubReport(criteria, ReportStrings.VoltageHarmonicsReport_Title);
                                CreateVoltageHarmonicsReport(true);
                                break;
                            case (int) ReportTypes.VOLTAGE_FLICKER:
                                CreateHeaderSubReport(criteria, ReportStrings.VoltageFlickerReport_Title);
                                CreateVoltageFlickerReport(true);
                                break;
                            case (int) ReportTypes.VOLTAGE_EVENTS:
                                CreateHeaderSubReport(criteria, ReportStrings.VoltageEventsReport_Title);
                                CreateVoltageEventsReport(true);
                                break;
                            case (int) ReportTypes.CONSUMPTION_SUMMARY:
                                CreateConsumptionSummaryReport(true);
                                break;
                        }
                        watch.Stop();
                        this.Timings.Add("Process report", watch.Elapsed);

                        var renderWatch = Stopwatch.StartNew();
                        // In a 32-bit process PDF and then DOCX are rendered one after the other.
                        // In a 64-bit process they run as two parallel tasks. In both paths DOCX
                        // is skipped when RenderDOCX is false, and both write into the same result
                        // object.
                        if (!Environment.Is64BitProcess)
                        {
                            RenderPDF(result);
                            if (criteria.RenderDOCX)
                            {
                                RenderDOCX(result);
                            }
                        }
                        else
                        {
                            Task pdfTask = Task.Factory.StartNew(() =>
                            {
                                RenderPDF(result);
                            });
                            Task docxTask = Task.Factory.StartNew(() =>
                            {
                                if (criteria.RenderDOCX)
                                {
                                    RenderDOCX(result);
                                }
                            });
                            // WaitAll blocks until both tasks finish. An exception from either
                            // task is rethrown wrapped in an AggregateException and handled by the
                            // catch below.
                            Task.WaitAll(pdfTask, docxTask);
                        }
                        renderWatch.Stop();
                        this.Timings.Add("Render report", renderWatch.Elapsed);
                    }
                    catch (Exception ex)
                    {
                        // The message records the criteria, with dates converted to local time, so
                        // the log shows which report failed.
                        StringBuilder message = new StringBuilder();
                        message.AppendLine("Report error ocurred. Input parameters:");
                        message.AppendLine(string.Format(" MeterPoint.Name = [{0}]", criteria.MeterPoint.Name));
                        message.AppendLine(string.Format(" ClassificationStandardType = [{0}]", criteria.ClassificationStandardType.ToString()));
                        message.AppendLine(string.Format(" ReportType.Name = [{0}]", criteria.ReportType.Name));
                        message.AppendLine(string.Format(" DateFrom = [{0}]", criteria.DateFrom.ToLocalTime().ToString()));
                        message.AppendLine(string.Format(" DateTo [{0}]", criteria.DateTo.ToLocalTime().ToString()));
                        _logger.ErrorException(message.ToString(), ex);
                        // The exception is not rethrown on this thread, so the caller learns of
                        // the failure only through HasError.
                        result.HasError = true;
                    }
                    finally
                    {
                        // Runs after success, early return and error alike, and prints every entry
                        // in Timings at that moment.
                        foreach (var t2 in Timings)
                        {
                            Trace.WriteLine(string.Format("{0} : {1}", t2.Key, t2.Value));
                            Console.WriteLine("{0} : {1}", t2.Key, t2.Value);
                        }
                    }
                }) { Name = "Report Task Execute Thread" };

            // Start followed by Join blocks the caller until the worker ends, so result is fully
            // set when it is returned.
            t.Start();
            t.Join();
            return result;
        }

        /// <summary>
        /// Holds step names mapped to elapsed times. The setter is private, so outside code can
        /// read the dictionary and add to it but cannot replace it.
        /// </summary>
        public Dictionary<string, TimeSpan> Timings
        {
            get
            {
                return this._timings;
            }
            private set
            {
                this._timings = value;
            }
        }

        /// <summary>
        /// _dipEvents must be assigned before the table and graph helpers run, because they read
        /// it. Only classified events with EventTypeID below 3 are kept. The remaining sub-reports
        /// are built by their own helpers and attached to this report before it is wrapped as an
        /// instance source.
        /// </summary>
        private InstanceReportSource CreateEventsAssessmentSubReport_NRS048()
        {
            var report = new EventsAssessmentSubReport();
            _dipEvents = _data.ClassifiedEvents.Where(a => a.EventTypeID < 3).ToList();
            PopulateEventsAssessmentTable_NRS048(report);
            report.EventChronologySubReport.ReportSource = CreateEventChronologySubReport();
            PopulateScatterPlot(report.NRS048ScatterPlotGraph);
            PopulateHourOfDayGraph_NRS048(report);
            PopulateDayOfWeekGraph_NRS048(report);
            report.InterruptionAssessmentSubReport.ReportSource = CreateInterruptionAssessmentSubReport();
            report.EventListSubReport.ReportSource = CreateEventListSubReport();
            return CreateInstanceReportSource(report);
        }

        private void PopulateEventsAssessmentTable_NRS048(EventsAssessmentSubReport report)
        {
            // Builds a single row of totals per class code, with momentary and sustained
            // interruptions summed into one Interruption count. An event whose code matches none
            // of the listed codes adds to no column. For example, codes DIP_TYPE_Y, DIP_TYPE_Y and
            // SUSTAINED_INTERRUPTION give Y=2, Interruption=1 and zero everywhere else.
            List<Sources.NRS048_2_2007.ClassifiedEventsSource> ClassifiedEventsDetails = new List<Sources.NRS048_2_2007.ClassifiedEventsSource>();
            ClassifiedEventsDetails.Add(new Sources.NRS048_2_2007.ClassifiedEventsSource
            {
                Y = _dipEvents.Where(a => a.EventClassCode == "DIP_TYPE_Y").Count(),
                X1 = _dipEvents.Where(a => a.EventClassCode == "DIP_TYPE_X1").Count(),
                X2 = _dipEvents.Where(a => a.EventClassCode == "DIP_TYPE_X2").Count(),
                S = _dipEvents.Where(a => a.EventClassCode == "DIP_TYPE_S").Count(),
                T = _dipEvents.Where(a => a.EventClassCode == "DIP_TYPE_T").Count(),
                Z1 = _dipEvents.Where(a => a.EventClassCode == "DIP_TYPE_Z1").Count(),
                Z2 = _dipEvents.Where(a => a.EventClassCode == "DIP_TYPE_Z2").Count(),
                Swell = _dipEvents.Where(a => a.EventClassCode == "VOLTAGE_SWELL").Count(),
                Overvoltage = _dipEvents.Where(a => a.EventClassCode == "OVER_VOLTAGE").Count(),
                Undervoltage = _dipEvents.Where(a => a.EventClassCode == "UNDER_VOLTAGE").Count(),
                Interruption = _dipEvents.Where(a => a.EventClassCode == "MOMENTARY_INTERRUPTION" || a.EventClassCode == "SUSTAINED_INTERRUPTION").Count(),
            });
            report.EventsAssessmentTable.DataSource = ClassifiedEventsDetails;
        }

        private void PopulateHourOfDayGraph_NRS048(EventsAssessmentSubReport report)
        {
            // Groups events by HourofDay and sorts the groups by hour, giving one row per hour
            // that has at least one event. Hours with no events get no row. For example, events at
            // hours 3, 3 and 14 give two rows, hour 3 with its two events counted by class and
            // hour 14 with one.
            var hourOfDaySource = from e in _dipEvents
                      group e by e.HourofDay into g
                      orderby g.Key
                      select new Sources.NRS048_2_2007.ClassifiedEventsSource
                      {
                          HourOfDay = g.Key,
                          Y = g.Where(a => a.EventClassCode == "DIP_TYPE_Y").Count(),
                          X1 = g.Where(a => a.EventClassCode == "DIP_TYPE_X1").Count(),
                          X2 = g.Where(a => a.EventClassCode == "DIP_TYPE_X2").Count(),
                          S = g.Where(a => a.EventClassCode == "DIP_TYPE_S").Count(),
                          T = g.Where(a => a.EventClassCode == "DIP_TYPE_T").Count(),
                          Z1 = g.Where(a => a.EventClassCode == "DIP_TYPE_Z1").Count(),
                          Z2 = g.Where(a => a.EventClassCode == "DIP_TYPE_Z2").Count(),
                          Swell = g.Where(a => a.EventClassCode == "VOLTAGE_SWELL").Count(),
                          Overvoltage = g.Where(a => a.EventClassCode == "OVER_VOLTAGE").Count(),
                          Undervoltage = g.Where(a => a.EventClassCode == "UNDER_VOLTAGE").Count(),
                          Interruption = g.Where(a => a.EventClassCode == "MOMENTARY_INTERRUPTION" || a.EventClassCode == "SUSTAINED_INTERRUPTION").Count()
                      };
            // The query is deferred, so it runs against _dipEvents when the graph reads its
            // DataSource, not at this assignment.
            report.HourOfDayGraph.DataSource = hourOfDaySource;
        }
    }
}
