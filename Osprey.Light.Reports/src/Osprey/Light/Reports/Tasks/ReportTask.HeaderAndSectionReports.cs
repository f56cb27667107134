/*
 * Builds the Telerik report objects for a power-quality report run from the already loaded `_data`
 * and the selected `_criteria`. `CreateHeaderSubReport` fills a shared header with site details,
 * data-availability figures and classification-standard assessments, and stores it in
 * `_headerReportSource`; the other builders read that field, so it must run first. Each
 * per-section builder either installs its report as the document of `_reportSource` or, when it is
 * embedded, returns it wrapped for a parent such as the site assessment report.
 * `PrepareTenMinuteRowsWithGaps` splits the ten-minute rows into numbered runs wherever readings
 * are more than ten minutes apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Telerik.Reporting;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Layouts.Generic;
using Osprey.Light.Reports.Sources;

namespace Osprey.Light.Reports.Tasks
{
    public partial class ReportTask : IReportTask
    {
        /// <summary>
        /// Fills a header sub-report from `criteria` and `_data`, and leaves the wrapped result in
        /// `_headerReportSource` for the section builders below. Along the way it overwrites
        /// `_data.SiteInfo.VoltageLevel` with the nominal voltage it derives, so any later code
        /// reading that property sees the adjusted value, not the loaded one.
        /// </summary>
        private void CreateHeaderSubReport(ReportCriteria criteria, string title)
        {
            HeaderSubReport report = new HeaderSubReport();

            report.ReportParameters["MeterPointName"].Value = criteria.MeterPoint.Name;
            // Only the local calendar date is shown here, while the consumption summary also
            // prints the time of day.
            report.ReportParameters["FromDate"].Value = criteria.DateFrom.ToLocalTime().ToString("yyyy-MM-dd");
            report.ReportParameters["ToDate"].Value = criteria.DateTo.ToLocalTime().ToString("yyyy-MM-dd");
            report.ReportParameters["Title"].Value = title;
            // `TimeZoneInfo.Local.ToString()` gives the display name of the machine's local time
            // zone, matching the `ToLocalTime` conversion of the dates above.
            report.ReportParameters["TimeZone"].Value = TimeZoneInfo.Local.ToString();

            report.ReportParameters["LastInstrument"].Value = _data.SiteInfo.SerialNumber;
            // The voltage is formatted with two decimals and a "V" suffix, e.g. 230 becomes
            // "230.00V", using the current culture's decimal separator.
            report.ReportParameters["LastDeclaredVoltage"].Value = string.Format("{0}V", _data.SiteInfo.DeclaredVoltage.ToString("F2"));

            // A `VoltageLevel` of -1 is treated as "no level known", so the declared voltage is
            // used as the nominal voltage and the difference computed below comes out as zero.
            if (_data.SiteInfo.VoltageLevel == -1)
            {
                _data.SiteInfo.VoltageLevel = _data.SiteInfo.DeclaredVoltage;
            }
            else
            {
                // For these three topologies the stored level is divided by √3, e.g. 400 becomes
                // 230.94; other topologies keep the level unchanged.
                if (_data.SiteInfo.Topology is MeterPointTopologyEnum.Star or MeterPointTopologyEnum.Delta or MeterPointTopologyEnum.DeltaPhaseCurrent)
                {
                    _data.SiteInfo.VoltageLevel = _data.SiteInfo.VoltageLevel / Math.Sqrt(3);
                }
            }

            report.ReportParameters["LastNominalVoltage"].Value = string.Format("{0}V", _data.SiteInfo.VoltageLevel.ToString("F2"));

            // The difference is the declared voltage as a percentage of nominal, minus 100.
            // Example: nominal 230.94 and declared 230 give 230 / 2.3094 ≈ 99.59, so the
            // difference is -0.41 and the text reads "0.41% below".
            double previousPercentage = _data.SiteInfo.VoltageLevel / 100.0;
            double declaredVoltageDifference = Math.Abs(_data.SiteInfo.DeclaredVoltage / previousPercentage) - 100.0;

            // Positive means declared is above nominal. Exactly zero, as in the -1 case above,
            // gives "equal to". Anything else, including a NaN result, falls into the "below"
            // branch.
            if (declaredVoltageDifference > 0)
            {
                report.ReportParameters["LastDeclaredToNominalDifference"].Value = string.Format("{0}% above", declaredVoltageDifference.ToString("F2"));
            }
            else if (declaredVoltageDifference == 0)
            {
                report.ReportParameters["LastDeclaredToNominalDifference"].Value = "equal to";
            }
            else
            {
                report.ReportParameters["LastDeclaredToNominalDifference"].Value = string.Format("{0}% below", Math.Abs(declaredVoltageDifference).ToString("F2"));
            }

            // When there are instrument changes, each row is copied into a flat source object so
            // the table can bind to it. With no rows, the whole group is hidden instead of showing
            // an empty table.
            if (_data.InstrumentChangedRows.Any())
            {
                var instrumentChanges = new List<InstrumentChangesSource>();
                foreach (var row in _data.InstrumentChangedRows)
                {
                    instrumentChanges.Add(new InstrumentChangesSource
                    {
                        OldSerial = row.OldSerialNumber,
                        NewSerial = row.NewSerialNumber,
                        DateChanged = row.ChangedDate
                    });
                }

                report.InstrumentChangesTable.DataSource = instrumentChanges;
            }
            else
            {
                report.InstrumentChangesGroup.Visible = false;
            }

            // Declared-voltage changes follow the same pattern as instrument changes: bind when
            // rows exist, otherwise hide the group.
            if (_data.DeclaredVoltageChangedRows.Any())
            {
                var voltageChanges = new List<DeclaredVoltageChangesSource>();
                foreach (var row in _data.DeclaredVoltageChangedRows)
                {
                    voltageChanges.Add(new DeclaredVoltageChangesSource
                    {
                        OldVoltage = row.OldDeclaredVoltage,
                        NewVoltage = row.NewDeclaredVoltage,
                        DateChanged = row.ChangedDate
                    });
                }

                report.DeclaredVoltageChangesTable.DataSource = voltageChanges;
            }
            else
            {
                report.DeclaredVoltageChangesGroup.Visible = false;
            }

            // Is Valid data with the new classification standard? So the data has to be over or equivalent to 95% or 98%...
            switch (_criteria.ClassificationStandardType)
            {
                    // Nrs 048 - 2007
                case ClassificationStandardType.NRS048_2007:

                    // Under NRS048 two verdicts are shown, each set to the valid or invalid
                    // resource string. For example, a `PercentageValid` of 96.5 passes the 95
                    // threshold but fails the 98 threshold.
                    report.DataAvailabilityText.Value = Light.Reports.Resources.ReportStrings.HeaderSubReport_DataAvailability_NRS048;

                    // for all data to be considered valid, 100% - 95% has to be valid...
                    string status95 = _data.DataAvailabilityAssessment.PercentageValid >= 95 ? Resources.ReportStrings.HeaderSubReport_Valid : Resources.ReportStrings.HeaderSubReport_Invalid;
                    // for all data to be considered valid with no flags, 100% - 98% has to be valid...
                    string status98 = _data.DataAvailabilityAssessment.PercentageValid >= 98 ? Light.Reports.Resources.ReportStrings.HeaderSubReport_Valid : Light.Reports.Resources.ReportStrings.HeaderSubReport_Invalid;

                    report.ReportParameters["StatisticalAssessment"].Value = status95;
                    report.ReportParameters["InvestigationalAssessment"].Value = status98;

                    break;
                    // En50160 - 2010
                case ClassificationStandardType.EN50160_2010:

                    // EN50160 sets no assessment parameters and hides both verdict texts. A
                    // standard type matching neither case leaves the availability text and the
                    // verdicts as the layout defines them.
                    report.DataAvailabilityText.Value = Resources.ReportStrings.HeaderSubReport_DataAvailability_EN50160;
                    report.AssessmentInvalidText.Visible = false;
                    report.AssessmentValidText.Visible = false;

                    break;
            }

            // The pie chart always binds to the three percentages, whatever the classification
            // standard.
            report.HeaderPieGraph.DataSource = new DataAvailabilitySource
            {
                Flagged = _data.DataAvailabilityAssessment.PercentageFlagged,
                Missing = _data.DataAvailabilityAssessment.PercentageMissing,
                Valid = _data.DataAvailabilityAssessment.PercentageValid
            };

            // Other builders read this field, so it has to be set before any of them is called.
            _headerReportSource = CreateInstanceReportSource(report);
        }

        /// <summary>
        /// Assembles the combined report from every section, all embedded, and makes it the
        /// document of `_reportSource`. It only reads `_headerReportSource`, so
        /// `CreateHeaderSubReport` must have run before it.
        /// </summary>
        private void CreateSiteAssessmentReport()
        {
            SiteAssessmentReport report = new SiteAssessmentReport();
            report.HeaderSubReport.ReportSource = _headerReportSource;
            // Passing false makes each section builder return a wrapped report instead of
            // replacing `_reportSource.ReportDocument`. Passing true here would instead return
            // null and leave the sub-report empty.
            report.VoltageMagnitudeSubReport.ReportSource = CreateVoltageMagnitudeReport(false);
            report.VoltageTHDSubReport.ReportSource = CreateVoltageTHDReport(false);
            report.VoltageUnbalanceSubReport.ReportSource = CreateVoltageUnbalanceReport(false);
            report.VoltageFlickerSubReport.ReportSource = CreateVoltageFlickerReport(false);
            report.VoltageHarmonicsSubReport.ReportSource = CreateVoltageHarmonicsReport(false);
            report.ConsumptionSummarySubReport.ReportSource = CreateConsumptionSummarySubReport();
            report.VoltageEventsSubReport.ReportSource = CreateVoltageEventsReport(false);
            report.AppendicesSubReport.ReportSource = CreateAppendicesSubReport();
            // Only the outer report gets a footer; the embedded sections skip it because they
            // receive false.
            PopulateReportFooter(report.CreatedByTextBox, report.CreatedDateTextBox);

            // This assignment comes after all section builders have run, so it is the final
            // document of `_reportSource`.
            _reportSource.ReportDocument = report;
        }

        /// <summary>
        /// Builds the voltage magnitude section. With `headerFooterVisible` true it is a standalone
        /// report: it shows the shared header and footer, becomes the document of `_reportSource`,
        /// and the method returns null. With false, the header is hidden and unset, no footer is
        /// written, and the report is returned wrapped for embedding.
        /// </summary>
        private InstanceReportSource CreateVoltageMagnitudeReport(bool headerFooterVisible)
        {
            Layouts.Generic.VoltageMagnitudeReport report = new VoltageMagnitudeReport();

            // If this is not the main report in report(that has the header) let's hide this header...
            report.HeaderSubReport.Visible = headerFooterVisible;
            // The header source is only attached when the header is visible, so an embedded
            // section does not render the shared header a second time.
            report.HeaderSubReport.ReportSource = headerFooterVisible ? _headerReportSource : null;
            if (headerFooterVisible)
            {
                PopulateReportFooter(report.CreatedByTextBox, report.CreatedDateTextBox);
            }

            // The standard type picks both the title string and which assessment sub-report is
            // built. A type matching neither case leaves both unset.
            switch (_criteria.ClassificationStandardType)
            {
                case ClassificationStandardType.NRS048_2007:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageMagnitudeReport_Compliance_NRS048;
                    report.VoltageMagnitudeAssessmentSubReport.ReportSource = CreateVoltageMagnitudeAssessmentSubReport_NRS048_2_2007();

                    break;

                case ClassificationStandardType.EN50160_2010:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageMagnitudeReport_Compliance_EN50160;
                    report.VoltageMagnitudeAssessmentSubReport.ReportSource = CreateVoltageMagnitudeAssessmentSubReport_EN50160_2010();

                    break;
            }

            InstanceReportSource returnSource = null;

            // This decides whether the section owns `_reportSource` or is handed back to the
            // caller.
            if (headerFooterVisible)
            {
                _reportSource.ReportDocument = report;
            }
            else
            {
                // If we need to wrap, let's return it in an instance report source...
                returnSource = CreateInstanceReportSource(report);
            }

            return returnSource;
        }

        /// <summary>
        /// Builds the voltage THD section with the same standalone-or-embedded behaviour as the
        /// voltage magnitude builder, choosing the THD title and assessment for the selected
        /// standard.
        /// </summary>
        private InstanceReportSource CreateVoltageTHDReport(bool headerFooterVisible)
        {
            Layouts.Generic.VoltageTHDReport report = new VoltageTHDReport();

            // If this is not the main report in report(that has the header) let's hide this header...
            report.HeaderSubReport.Visible = headerFooterVisible;
            report.HeaderSubReport.ReportSource = headerFooterVisible ? _headerReportSource : null;
            if (headerFooterVisible)
            {
                PopulateReportFooter(report.CreatedByTextBox, report.CreatedDateTextBox);
            }

            switch (_criteria.ClassificationStandardType)
            {
                case ClassificationStandardType.NRS048_2007:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageTHDReport_Compliance_NRS048;
                    report.VoltageTHDAssessmentSubReport.ReportSource = CreateVoltageTHDAssessmentSubReport_NRS048_2_2007();

                    break;

                case ClassificationStandardType.EN50160_2010:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageTHDReport_Compliance_EN50160;
                    report.VoltageTHDAssessmentSubReport.ReportSource = CreateVoltageTHDAssessmentSubReport_EN50160_2010();

                    break;
            }

            InstanceReportSource returnSource = null;

            if (headerFooterVisible)
            {
                _reportSource.ReportDocument = report;
            }
            else
            {
                // If we need to wrap, let's return it in an instance report source...
                returnSource = new InstanceReportSource { ReportDocument = report };
            }

            return returnSource;
        }

        /// <summary>
        /// Builds the voltage unbalance section with the same header, footer and return rules as
        /// the other section builders.
        /// </summary>
        private InstanceReportSource CreateVoltageUnbalanceReport(bool headerFooterVisible)
        {
            Layouts.Generic.VoltageUnbalanceReport report = new VoltageUnbalanceReport();

            // If this is not the main report in report(that has the header) let's hide this header...
            report.HeaderSubReport.Visible = headerFooterVisible;
            report.HeaderSubReport.ReportSource = headerFooterVisible ? _headerReportSource : null;
            if (headerFooterVisible)
            {
                PopulateReportFooter(report.CreatedByTextBox, report.CreatedDateTextBox);
            }

            switch (_criteria.ClassificationStandardType)
            {
                case ClassificationStandardType.NRS048_2007:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageUnbalanceReport_Compliance_NRS048;
                    report.VoltageUnbalanceAssessmentSubReport.ReportSource = CreateVoltageUnbalanceAssessmentSubReport_NRS048_2_2007();

                    break;

                case ClassificationStandardType.EN50160_2010:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageUnbalanceReport_Compliance_EN50160;
                    report.VoltageUnbalanceAssessmentSubReport.ReportSource = CreateVoltageUnbalanceAssessmentSubReport_EN50160_2010();

                    break;
            }

            InstanceReportSource returnSource = null;

            if (headerFooterVisible)
            {
                _reportSource.ReportDocument = report;
            }
            else
            {
                // If we need to wrap, let's return it in an instance report source...
                returnSource = new InstanceReportSource { ReportDocument = report };
            }

            return returnSource;
        }

        /// <summary>
        /// Builds the voltage harmonics section. As in the other builders, it returns null when
        /// standalone and a wrapped report when embedded.
        /// </summary>
        private InstanceReportSource CreateVoltageHarmonicsReport(bool headerFooterVisible)
        {
            Layouts.Generic.VoltageHarmonicsReport report = new VoltageHarmonicsReport();

            // If this is not the main report in report(that has the header) let's hide this header...
            report.HeaderSubReport.Visible = headerFooterVisible;
            report.HeaderSubReport.ReportSource = headerFooterVisible ? _headerReportSource : null;
            if (headerFooterVisible)
            {
                PopulateReportFooter(report.CreatedByTextBox, report.CreatedDateTextBox);
            }

            switch (_criteria.ClassificationStandardType)
            {
                case ClassificationStandardType.NRS048_2007:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageHarmonicsReport_Compliance_NRS048;
                    report.VoltageHarmonicsAssessmentSubReport.ReportSource = CreateVoltageHarmonicsAssessmentSubReport_NRS048_2_2007();

                    break;

                case ClassificationStandardType.EN50160_2010:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageHarmonicsReport_Compliance_EN50160;
                    report.VoltageHarmonicsAssessmentSubReport.ReportSource = CreateVoltageHarmonicsAssessmentSubReport_EN50160_2010();

                    break;
            }

            InstanceReportSource returnSource = null;

            if (headerFooterVisible)
            {
                _reportSource.ReportDocument = report;
            }
            else
            {
                // If we need to wrap, let's return it in an instance report source...
                returnSource = new InstanceReportSource { ReportDocument = report };
            }

            return returnSource;
        }

        /// <summary>
        /// Builds the voltage flicker section, choosing its title and assessment sub-report by
        /// classification standard.
        /// </summary>
        private InstanceReportSource CreateVoltageFlickerReport(bool headerFooterVisible)
        {
            Layouts.Generic.VoltageFlickerReport report = new VoltageFlickerReport();

            // If this is not the main report in report(that has the header) let's hide this header...
            report.HeaderSubReport.Visible = headerFooterVisible;
            report.HeaderSubReport.ReportSource = headerFooterVisible ? _headerReportSource : null;
            if (headerFooterVisible)
            {
                PopulateReportFooter(report.CreatedByTextBox, report.CreatedDateTextBox);
            }

            switch (_criteria.ClassificationStandardType)
            {
                case ClassificationStandardType.NRS048_2007:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageFlickerReport_Compliance_NRS048;
                    report.VoltageFlickerAssessmentSubReport.ReportSource = CreateVoltageFlickerAssessmentSubReport_NRS048_2_2007();

                    break;

                case ClassificationStandardType.EN50160_2010:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageFlickerReport_Compliance_EN50160;
                    report.VoltageFlickerAssessmentSubReport.ReportSource = CreateVoltageFlickerAssessmentSubReport_EN50160_2010();

                    break;
            }

            InstanceReportSource returnSource = null;

            if (headerFooterVisible)
            {
                _reportSource.ReportDocument = report;
            }
            else
            {
                // If we need to wrap, let's return it in an instance report source...
                returnSource = new InstanceReportSource { ReportDocument = report };
            }

            return returnSource;
        }

        /// <summary>
        /// Builds the voltage events section. The events assessment builders are picked by
        /// standard, and the header and footer rules match the other sections.
        /// </summary>
        private InstanceReportSource CreateVoltageEventsReport(bool headerFooterVisible)
        {
            Layouts.Generic.VoltageEventsReport report = new VoltageEventsReport();

            // If this is not the main report in report(that has the header) let's hide this header...
            report.HeaderSubReport.Visible = headerFooterVisible;
            report.HeaderSubReport.ReportSource = headerFooterVisible ? _headerReportSource : null;
            if (headerFooterVisible)
            {
                PopulateReportFooter(report.CreatedByTextBox, report.CreatedDateTextBox);
            }

            switch (_criteria.ClassificationStandardType)
            {
                case ClassificationStandardType.NRS048_2007:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageEventsReport_Compliance_NRS048;
                    report.EventsAssessmentSubReport.ReportSource = CreateEventsAssessmentSubReport_NRS048();

                    break;

                case ClassificationStandardType.EN50160_2010:

                    report.ReportParameters["Title"].Value = Resources.ReportStrings.VoltageEventsReport_Compliance_EN50160;
                    report.EventsAssessmentSubReport.ReportSource = CreateEventsAssessmentSubReport_EN50160();

                    break;
            }

            InstanceReportSource returnSource = null;

            if (headerFooterVisible)
            {
                _reportSource.ReportDocument = report;
            }
            else
            {
                // If we need to wrap, let's return it in an instance report source...
                returnSource = new InstanceReportSource { ReportDocument = report };
            }

            return returnSource;
        }

        /// <summary>
        /// Builds the standalone consumption summary. Unlike the other sections it sets its own
        /// meter point, dates and time zone parameters instead of attaching the shared header. The
        /// return and footer rules for `headerFooterVisible` match the other builders.
        /// </summary>
        private InstanceReportSource CreateConsumptionSummaryReport(bool headerFooterVisible)
        {
            var report = new ConsumptionSummaryReport();

            if (headerFooterVisible)
            {
                PopulateReportFooter(report.CreatedByTextBox, report.CreatedDateTextBox);
            }

            report.ReportParameters["MeterPointName"].Value = _criteria.MeterPoint.Name;
            // These dates include the time of day, unlike the header sub-report, which prints the
            // date only.
            report.ReportParameters["FromDate"].Value = _criteria.DateFrom.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
            report.ReportParameters["ToDate"].Value = _criteria.DateTo.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
            report.ReportParameters["TimeZone"].Value = TimeZoneInfo.Local.ToString();

            report.ReportParameters["Title"].Value = Resources.ReportStrings.ConsumptionSummaryReport_Title;
            // The same sub-report builder also feeds the consumption section of the site
            // assessment report.
            report.ConsumptionSummarySubReport.ReportSource = CreateConsumptionSummarySubReport();

            InstanceReportSource returnSource = null;

            if (headerFooterVisible)
            {
                _reportSource.ReportDocument = report;
            }
            else
            {
                // If we need to wrap, let's return it in an instance report source...
                returnSource = new InstanceReportSource { ReportDocument = report };
            }

            return returnSource;
        }

        /// <summary>
        /// Splits `_data.TenMinuteRows` into runs stored in `_tenMinuteRowsWithGaps` under keys 1,
        /// 2, 3 and so on. A new run starts whenever a row is more than ten minutes after the
        /// previous kept row. The grouping compares consecutive rows only, so it depends on the
        /// rows arriving in ascending time order. If there are no rows on or after `DateFrom`, the
        /// dictionary is left unchanged.
        /// </summary>
        private void PrepareTenMinuteRowsWithGaps()
        {
            DateTime? previousDate = null;
            // The gap must be 10min to be considered an actual gap, otherwise this is fine...
            TimeSpan gap = new TimeSpan(0, 10, 0);

            // The first run uses key 1. Because `Add` throws on a duplicate key, the dictionary
            // must not already hold keys from an earlier fill.
            int currentKey = 1;

            // Rows before `DateFrom` are skipped and do not affect gap detection.
            foreach (var row in _data.TenMinuteRows.Where(row => row.MEASUREMENT_DATE_UTC >= _criteria.DateFrom))
            {
                if (previousDate != null)
                {
                    DateTime? dateToSum = previousDate + gap;

                    // The row must be strictly later than previous plus ten minutes. For example,
                    // 10:00, 10:10 and 10:30 give run 1 holding 10:00 and 10:10, because 10:10 is
                    // not later than 10:10, and run 2 starting at 10:30, because 10:30 is later
                    // than 10:20.
                    if (dateToSum != null && row.MEASUREMENT_DATE_UTC > dateToSum.Value)
                    {
                        currentKey++;

                        // Opens the new run and puts the row in it, then skips the shared add
                        // below so the row is not stored twice.
                        _tenMinuteRowsWithGaps.Add(currentKey, new List<TenMinuteRow>());
                        _tenMinuteRowsWithGaps[currentKey].Add(row);

                        previousDate = row.MEASUREMENT_DATE_UTC;
                        continue;
                    }
                }

                // Only the very first kept row needs to create its list here; every later run is
                // created in the gap branch above.
                if (!_tenMinuteRowsWithGaps.ContainsKey(currentKey))
                {
                    _tenMinuteRowsWithGaps.Add(currentKey, new List<TenMinuteRow>());
                }
                _tenMinuteRowsWithGaps[currentKey].Add(row);

                // The comparison for the next row uses this row's time, so gaps are measured
                // between neighbouring rows and not from the start of the run.
                previousDate = row.MEASUREMENT_DATE_UTC;
            }
        }
    }
}
