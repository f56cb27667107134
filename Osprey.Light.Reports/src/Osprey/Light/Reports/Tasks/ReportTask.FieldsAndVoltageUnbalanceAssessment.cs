/*
 * Part of ReportTask holding its shared fields and the two builders for the voltage unbalance
 * assessment section, one for each standard's layout. Each builder filters the task's assessment
 * results down to the VUNBALANCE_95 parameter, binds them to the layout's table, fills six nested
 * subreport slots by calling the matching Create methods, and finally wraps the layout through
 * CreateInstanceReportSource. The two builders differ only in table handling: the NRS048_2_2007
 * one binds the list even when it is empty, while the EN50160_2010 one hides its table when
 * nothing matches. Both read _data, so it must be loaded before either is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Osprey.Light.Reports.Layouts.NRS048_2_2007;
using Osprey.Light.Reports.Layouts;
using Telerik.Reporting.Processing;
using Telerik.Reporting;
using System.Dynamic;
using Osprey.Light.Reports.Sources;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Sources.NRS048_2_2007;
using System.ComponentModel.Composition.Hosting;
using Osprey.Common;
using Osprey.Light.Reports.Layouts.EN50160_2010;
using NLog;
using Osprey.Common.DataContracts.Reporting;

namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {
        #region Properties & Variables
        /// <summary>
        /// Telerik report processor, one instance per ReportTask, created by the field initializer
        /// at construction.
        /// </summary>
        ReportProcessor _reportProcessor = new ReportProcessor();
        /// <summary>
        /// Telerik instance report source, created once for each task.
        /// </summary>
        InstanceReportSource _reportSource = new InstanceReportSource();
        /// <summary>
        /// Per-task map from a string name to a TimeSpan; it is empty when the task is constructed.
        /// </summary>
        Dictionary<string, TimeSpan> _timings = new Dictionary<string, TimeSpan>();
        /// <summary>
        /// Lists of TenMinuteRow grouped under an integer key; it starts empty for every new task.
        /// </summary>
        Dictionary<int, List<TenMinuteRow>> _tenMinuteRowsWithGaps = new Dictionary<int, List<TenMinuteRow>>();
        /// <summary>
        /// NLog logger named after this class through GetCurrentClassLogger.
        /// </summary>
        Logger _logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Constructor
        /// <summary>
        /// The body is empty: all state comes from the field initializers above, which run before
        /// it.
        /// </summary>
        public ReportTask()
        {
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Nested row type pairing a measurement date with one decimal value; because it is private
        /// to ReportTask, only ReportTask's own members can build it.
        /// </summary>
        class VmagComplianceExceedenceSource { public DateTime MeasurementDate { get; set; } public decimal Value { get; set; } }

        /// <summary>
        /// Builds the NRS048_2_2007 voltage unbalance section and returns it as an instance report
        /// source that can be assigned to a parent subreport slot.
        /// </summary>
        private InstanceReportSource CreateVoltageUnbalanceAssessmentSubReport_NRS048_2_2007()
        {
            var subReport = new Layouts.NRS048_2_2007.VoltageUnbalanceAssessmentSubReport();
            // This is an exact, case-sensitive match on the parameter name, and ToList runs the
            // query at once, so the table gets a fixed list. An exception follows if _data or
            // AssessmentResults is null.
            var results = _data.AssessmentResults.Where(a => a.ParameterName == "VUNBALANCE_95").ToList();
            // Bound even when the filter matched nothing, so in this layout the table stays
            // visible and is bound to an empty list.
            subReport.VMagCompatibilityTable.DataSource = results;
            // Each of the six nested slots gets a newly built source from its own Create method.
            subReport.VoltageUnbalanceSevenDayAssessmentSubReport.ReportSource = CreateVoltageUnbalanceSevenDayAssessmentSubReport();
            subReport.TenMinVoltageUnbalanceReadingsSubReport.ReportSource = CreateTenMinVoltageUnbalanceReadingsSubReport();
            subReport.TenMinRMSVoltageReadingsSubReport.ReportSource = CreateTenMinRMSVoltageReadingsSubReport();
            subReport.TenMinCurrentUnbalanceReadingsSubReport.ReportSource = CreateTenMinCurrentUnbalanceReadingsSubReport();
            subReport.TenMinRMSSTotalSubReport.ReportSource = CreateTenMinRMSSTotalReadingsSubReport();
            subReport.VoltageUnbalanceProfileSubReport.ReportSource = CreateVoltageUnbalanceProfileSubReport();
            // Wraps the filled layout as the section's return value.
            return CreateInstanceReportSource(subReport);
        }

        /// <summary>
        /// Builds the EN50160_2010 version of the same section; the nested subreports are the same,
        /// and only the assessment table handling differs.
        /// </summary>
        private InstanceReportSource CreateVoltageUnbalanceAssessmentSubReport_EN50160_2010()
        {
            var subReport = new Layouts.EN50160_2010.VoltageUnbalanceAssessmentSubReport();
            var results = _data.AssessmentResults.Where(a => a.ParameterName == "VUNBALANCE_95").ToList();
            // Example: if no result has the ParameterName VUNBALANCE_95, Count is 0 and the table
            // is hidden rather than bound to an empty list.
            if (results.Count > 0)
            {
                subReport.AssessmentResultsTable.DataSource = results;
            }
            else
            {
                // Only this branch sets Visible; when results exist, the layout's own visibility
                // setting is left unchanged.
                subReport.AssessmentResultsTable.Visible = false;
            }
            // The same six nested sources, in the same order, as in the NRS048_2_2007 builder.
            subReport.VoltageUnbalanceSevenDayAssessmentSubReport.ReportSource = CreateVoltageUnbalanceSevenDayAssessmentSubReport();
            subReport.TenMinVoltageUnbalanceReadingsSubReport.ReportSource = CreateTenMinVoltageUnbalanceReadingsSubReport();
            subReport.TenMinRMSVoltageReadingsSubReport.ReportSource = CreateTenMinRMSVoltageReadingsSubReport();
            subReport.TenMinCurrentUnbalanceReadingsSubReport.ReportSource = CreateTenMinCurrentUnbalanceReadingsSubReport();
            subReport.TenMinRMSSTotalSubReport.ReportSource = CreateTenMinRMSSTotalReadingsSubReport();
            subReport.VoltageUnbalanceProfileSubReport.ReportSource = CreateVoltageUnbalanceProfileSubReport();
            return CreateInstanceReportSource(subReport);
        }
        #endregion
    }
}
