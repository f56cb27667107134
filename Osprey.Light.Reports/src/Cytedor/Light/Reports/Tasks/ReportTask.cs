/*
 * Builds the data sources for an events assessment sub-report from the shared _dipEvents
 * collection: a day-of-week chart of event counts, a voltage swell table and a voltage dip table.
 * Each method reads _dipEvents, shapes it into source objects and assigns them to the matching
 * control's DataSource. The two table methods filter events by residual voltage and group them by
 * event class code. They then call PopulateClassifiedEventSource_EN50160 once per row letter,
 * passing the grouped events, a labelled row object and the list that is later bound to the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Light.Reports.Interfaces;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Reports.Sources.EN50160_2010;
using Osprey.Light.Reports.Resources;

namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {
        /// <summary>
        /// Counts events per class code for each day-of-week key. Only keys that occur in
        /// _dipEvents produce a point, so a day with no events has no entry at all rather than a
        /// row of zeros.
        /// </summary>
        private void PopulateDayOfWeekGraph_EN50160(Osprey.Light.Reports.Layouts.EN50160_2010.EventsAssessmentSubReport report)
        {
            // The query is deferred, so _dipEvents is read when the graph enumerates the
            // DataSource, not here. Each group is scanned once per counted field, and an event
            // whose code matches none of the listed strings is counted in no field. Each key is
            // shifted up by one before it is stored, so a key of 0 is reported as 1.
            var dayOfWeekSource = _dipEvents.GroupBy(e => e.DayofWeek).OrderBy(g => g.Key).Select(g =>
                                        new ClassifiedEventsSource()
                                        {
                                            DayOfWeek = g.Key + 1,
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

            // The unevaluated query is bound as is, so it may be enumerated again each time the
            // control reads it.
            report.DayOfWeekGraph.DataSource = dayOfWeekSource;

        }

        /// <summary>
        /// Fills the swell table with one row per swell letter, S then T, each labelled from the
        /// report resources.
        /// </summary>
        private void PopulateVoltageSwellsTableTable_EN50160(Osprey.Light.Reports.Layouts.EN50160_2010.EventsAssessmentSubReport report)
        {

            // Shared accumulator handed to every PopulateClassifiedEventSource_EN50160 call below
            // and bound to the table at the end.
            List<VoltageDipSwellAssessmentSource> ListVoltageSwellsAssessment = new List<VoltageDipSwellAssessmentSource>();


            // Keeps only events with a residual voltage strictly above 110, so exactly 110 is
            // excluded, as is an event with no residual voltage. The grouped query is deferred and
            // is evaluated again by each call that enumerates it.
            var voltageSwells = _dipEvents.Where(e => e.ResidualVoltage > 110 && e.ResidualVoltage != null).GroupBy(s => s.EventClassCode);

            VoltageDipSwellAssessmentSource A = new VoltageDipSwellAssessmentSource()
            {
                ResidualVoltageRange = ReportStrings.EventsAssessmentSubReport_S_Swell
            };

            // The letter tells the helper which class codes belong to this row.
            PopulateClassifiedEventSource_EN50160(voltageSwells, A, "S", ListVoltageSwellsAssessment);

            VoltageDipSwellAssessmentSource B = new VoltageDipSwellAssessmentSource()
            {
                ResidualVoltageRange = ReportStrings.EventsAssessmentSubReport_T_Swell
            };

            // Same grouped events as the S row, with the T letter and label.
            PopulateClassifiedEventSource_EN50160(voltageSwells, B, "T", ListVoltageSwellsAssessment);

            // Binds the list after both rows have been handled.
            report.VoltageSwellsTable.DataSource = ListVoltageSwellsAssessment;
        }

        /// <summary>
        /// Fills the dip table with one row per dip letter, A, B, C, D and X, using the same helper
        /// as the swell table.
        /// </summary>
        private void PopulateVoltageDipsTableTable_EN50160(Osprey.Light.Reports.Layouts.EN50160_2010.EventsAssessmentSubReport report)
        {

            List<VoltageDipSwellAssessmentSource> ListVoltageDipAssessment = new List<VoltageDipSwellAssessmentSource>();


            // Keeps only events with a residual voltage strictly below 90, so exactly 90 is
            // excluded, as is an event with no residual voltage.
            var Dips = _dipEvents.Where(e => e.ResidualVoltage < 90 && e.ResidualVoltage != null).GroupBy(s => s.EventClassCode);

            VoltageDipSwellAssessmentSource A = new VoltageDipSwellAssessmentSource()
            {
                ResidualVoltageRange = ReportStrings.EventsAssessmentSubReport_A_Dip
            };

            // The letter tells the helper which class codes belong to this row.
            PopulateClassifiedEventSource_EN50160(Dips, A, "A", ListVoltageDipAssessment);

            VoltageDipSwellAssessmentSource B = new VoltageDipSwellAssessmentSource()
            {
                ResidualVoltageRange = ReportStrings.EventsAssessmentSubReport_B_Dip
            };

            PopulateClassifiedEventSource_EN50160(Dips, B, "B", ListVoltageDipAssessment);

            VoltageDipSwellAssessmentSource C = new VoltageDipSwellAssessmentSource()
            {
                ResidualVoltageRange =  ReportStrings.EventsAssessmentSubReport_C_Dip
            };

            PopulateClassifiedEventSource_EN50160(Dips, C, "C", ListVoltageDipAssessment);

            VoltageDipSwellAssessmentSource D = new VoltageDipSwellAssessmentSource()
            {
                ResidualVoltageRange = ReportStrings.EventsAssessmentSubReport_D_Dip
            };

            PopulateClassifiedEventSource_EN50160(Dips, D, "D", ListVoltageDipAssessment);

            VoltageDipSwellAssessmentSource X = new VoltageDipSwellAssessmentSource()
            {
                ResidualVoltageRange = ReportStrings.EventsAssessmentSubReport_X_Dip
            };

            PopulateClassifiedEventSource_EN50160(Dips, X, "X", ListVoltageDipAssessment);

            // Binds the list after all five letters have been handled.
            report.VoltageDipsTable.DataSource = ListVoltageDipAssessment;
        }
    }
}
