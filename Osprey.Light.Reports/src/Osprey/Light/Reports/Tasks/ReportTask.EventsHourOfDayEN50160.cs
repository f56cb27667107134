/*
 * Builds the data for the hour-of-day events chart of the EN 50160 events assessment subreport, as
 * one method of the partial ReportTask class. It reads the _dipEvents collection, groups the
 * events by their hour, and counts each group's events for each event class code the chart has a
 * column for. It then hands the result to the subreport's HourOfDayGraph as its data source. The
 * method keeps no state of its own. It only needs _dipEvents to be set before the chart reads its
 * data.
 */
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Layouts.EN50160_2010;
using Osprey.Light.Reports.Sources;
using System;
using System.ComponentModel.Composition;
using System.Drawing.Printing;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Reports.Sources.EN50160_2010;
using Telerik.Reporting.Drawing;
using System.Linq;
using Osprey.Common;
using Osprey.Light.Reports.Layouts;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {
        /// <summary>
        /// Binds the per-hour event counts to the hour-of-day chart of the events assessment
        /// subreport. Each row holds one hour of day and one count for each event class.
        /// </summary>
        private void PopulateHourOfDayGraph_EN50160(EventsAssessmentSubReport report)
        {
            // Groups are sorted by hour in ascending order. A row appears only for an hour that
            // has at least one event, so hours with no events are left out rather than shown as
            // zero rows. Each of the 35 properties counts the group's events whose EventClassCode
            // equals one literal. The comparison is exact and case-sensitive string equality. An
            // event with a code not in this list still creates its hour's row, but it adds to no
            // count. For example, two DIP_CELL_A1 events and one OVER_VOLTAGE event at hour 14
            // give HourOfDay 14, A1 2, Overvoltage 1, and 0 in every other column. The group is
            // scanned once for each code.
            var events = _dipEvents.GroupBy(e => e.HourofDay).OrderBy(g => g.Key).Select(g => new ClassifiedEventsSource
                                                                                                   {
                                                                                                       HourOfDay = g.Key,
                                                                                                       ShortInterruption = g.Where(a => a.EventClassCode == "SHORT_INTERRUPTION").Count(),
                                                                                                       LongInterruption = g.Where(a => a.EventClassCode == "LONG_INTERRUPTION").Count(),
                                                                                                       Overvoltage = g.Where(a => a.EventClassCode == "OVER_VOLTAGE").Count(),
                                                                                                       Undervoltage = g.Where(a => a.EventClassCode == "UNDER_VOLTAGE").Count(),
                                                                                                       A1 = g.Where(a => a.EventClassCode == "DIP_CELL_A1").Count(),
                                                                                                       A2 = g.Where(a => a.EventClassCode == "DIP_CELL_A2").Count(),
                                                                                                       A3 = g.Where(a => a.EventClassCode == "DIP_CELL_A3").Count(),
                                                                                                       A4 = g.Where(a => a.EventClassCode == "DIP_CELL_A4").Count(),
                                                                                                       A5 = g.Where(a => a.EventClassCode == "DIP_CELL_A5").Count(),
                                                                                                       B1 = g.Where(a => a.EventClassCode == "DIP_CELL_B1").Count(),
                                                                                                       B2 = g.Where(a => a.EventClassCode == "DIP_CELL_B2").Count(),
                                                                                                       B3 = g.Where(a => a.EventClassCode == "DIP_CELL_B3").Count(),
                                                                                                       B4 = g.Where(a => a.EventClassCode == "DIP_CELL_B4").Count(),
                                                                                                       B5 = g.Where(a => a.EventClassCode == "DIP_CELL_B5").Count(),
                                                                                                       C1 = g.Where(a => a.EventClassCode == "DIP_CELL_C1").Count(),
                                                                                                       C2 = g.Where(a => a.EventClassCode == "DIP_CELL_C2").Count(),
                                                                                                       C3 = g.Where(a => a.EventClassCode == "DIP_CELL_C3").Count(),
                                                                                                       C4 = g.Where(a => a.EventClassCode == "DIP_CELL_C4").Count(),
                                                                                                       C5 = g.Where(a => a.EventClassCode == "DIP_CELL_C5").Count(),
                                                                                                       D1 = g.Where(a => a.EventClassCode == "DIP_CELL_D1").Count(),
                                                                                                       D2 = g.Where(a => a.EventClassCode == "DIP_CELL_D2").Count(),
                                                                                                       D3 = g.Where(a => a.EventClassCode == "DIP_CELL_D3").Count(),
                                                                                                       D4 = g.Where(a => a.EventClassCode == "DIP_CELL_D4").Count(),
                                                                                                       D5 = g.Where(a => a.EventClassCode == "DIP_CELL_D5").Count(),
                                                                                                       X1 = g.Where(a => a.EventClassCode == "DIP_CELL_X1").Count(),
                                                                                                       X2 = g.Where(a => a.EventClassCode == "DIP_CELL_X2").Count(),
                                                                                                       X3 = g.Where(a => a.EventClassCode == "DIP_CELL_X3").Count(),
                                                                                                       X4 = g.Where(a => a.EventClassCode == "DIP_CELL_X4").Count(),
                                                                                                       X5 = g.Where(a => a.EventClassCode == "DIP_CELL_X5").Count(),
                                                                                                       S1 = g.Where(a => a.EventClassCode == "DIP_CELL_S1").Count(),
                                                                                                       S2 = g.Where(a => a.EventClassCode == "DIP_CELL_S2").Count(),
                                                                                                       S3 = g.Where(a => a.EventClassCode == "DIP_CELL_S3").Count(),
                                                                                                       T1 = g.Where(a => a.EventClassCode == "DIP_CELL_T1").Count(),
                                                                                                       T2 = g.Where(a => a.EventClassCode == "DIP_CELL_T2").Count(),
                                                                                                       T3 = g.Where(a => a.EventClassCode == "DIP_CELL_T3").Count()
                                                                                                   });
            // The query above is deferred, so it does not run at this point. It runs when the
            // chart enumerates its data source, and it reads _dipEvents as it stands then. If the
            // chart enumerates the source more than once, the grouping and counting run again each
            // time.
            report.HourOfDayGraph.DataSource = events;
        }
    }
}
