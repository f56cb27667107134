/*
 * Builds the events-assessment subreports for two standards. For NRS048 it groups the events held
 * in `_dipEvents` by day of week into per-class counts and binds them to a graph. For EN50160 it
 * creates the subreport layout and refills the shared `_dipEvents` field with a filtered list. It
 * then fills that layout's tables, graphs and nested subreports, all of which are called after the
 * field is set.
 */
using System;
using System.Linq;
using NLog;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Osprey.Common;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Sources;
using Osprey.Light.Reports.Sources.NRS048_2_2007;
using SagSources = Osprey.Light.Reports.Sources.EN50160_2010;
using NrsSources = Osprey.Light.Reports.Sources.NRS048_2_2007;


namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {
        #region NRS048_2_2007 Subreports

        private void PopulateDayOfWeekGraph_NRS048(Layouts.NRS048_2_2007.EventsAssessmentSubReport report)
        {
            // Only days that have at least one event form a group, sorted by key. Each column
            // counts exact class-code matches, so an event with any other code still creates its
            // day's group but adds to no column. Interruption adds momentary and sustained
            // interruptions together.
            IEnumerable<ClassifiedEventsSource> dayOfWeekSource = from e in _dipEvents
                                                                  group e by e.DayofWeek
                                                                      into g
                                                                      orderby g.Key
                                                                      select new ClassifiedEventsSource
                                                                      {
                                                                          // Shifts the grouping key up by one, so a group with
                                                                          // key 0 is reported as day 1.
                                                                          DayOfWeek = g.Key + 1,
                                                                          X1 = g.Where(a => a.EventClassCode == "DIP_TYPE_X1").Count(),
                                                                          X2 = g.Where(a => a.EventClassCode == "DIP_TYPE_X2").Count(),
                                                                          Y = g.Where(a => a.EventClassCode == "DIP_TYPE_Y").Count(),
                                                                          S = g.Where(a => a.EventClassCode == "DIP_TYPE_S").Count(),
                                                                          T = g.Where(a => a.EventClassCode == "DIP_TYPE_T").Count(),
                                                                          Z1 = g.Where(a => a.EventClassCode == "DIP_TYPE_Z1").Count(),
                                                                          Z2 = g.Where(a => a.EventClassCode == "DIP_TYPE_Z2").Count(),

                                                                          Swell = g.Where(a => a.EventClassCode == "VOLTAGE_SWELL").Count(),
                                                                          Overvoltage = g.Where(a => a.EventClassCode == "OVER_VOLTAGE").Count(),
                                                                          Undervoltage = g.Where(a => a.EventClassCode == "UNDER_VOLTAGE").Count(),
                                                                          Interruption = g.Where(a => a.EventClassCode == "MOMENTARY_INTERRUPTION" || a.EventClassCode == "SUSTAINED_INTERRUPTION").Count()

                                                                      };

            // The query is deferred: it runs whenever the graph enumerates it, against the list
            // object `_dipEvents` referred to when the query was built.
            report.DayOfWeekGraph.DataSource = dayOfWeekSource;
        }
        #endregion

        #region EN50160_2010 Subreports

        private InstanceReportSource CreateEventsAssessmentSubReport_EN50160()
        {
            var report = new Layouts.EN50160_2010.EventsAssessmentSubReport();
            // Must come before the populate calls below so they see only events with EventTypeID
            // below 3. `ToList` filters once instead of on every later enumeration.
            _dipEvents = _data.ClassifiedEvents.Where(a => a.EventTypeID < 3).ToList();
            PopulateVoltageDipsTableTable_EN50160(report);
            PopulateVoltageSwellsTableTable_EN50160(report);
            // Nested subreports are attached by setting their ReportSource, while tables and
            // graphs are filled directly on the layout.
            report.EventChronologySubReport.ReportSource = CreateEventChronologySubReport();
            PopulateScatterPlot(report.EN50160ScatterPlotGraph);
            PopulateHourOfDayGraph_EN50160(report);
            PopulateDayOfWeekGraph_EN50160(report);

            report.InterruptionAssessmentSubReport.ReportSource = CreateInterruptionAssessmentSubReport();
            report.EventListSubReport.ReportSource = CreateEventListSubReport();

            // Wraps the filled layout so the parent report can use it as a subreport source.
            return CreateInstanceReportSource(report);
        }

        #endregion
    }
}
