/*
 * Runs the report task as the server composes it: MEF builds it from the reports assembly, and DAL
 * doubles that hand out a fixed dataset fill its imports. Data builds a week of ten-minute rows,
 * daily assessments, events and summaries. Run composes the task, executes it with fixed criteria
 * and returns the ReportResult. PdfText turns the PDF bytes into a string so the tests can search
 * for text. The tests cover every report type, the no-data and not-enough-data results, wording
 * that depends on the classification standard, DOCX output and the histogram bin builder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Text;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Light.Reports;
using Osprey.Light.Reports.Interfaces;
using Osprey.Light.Reports.Tasks;
using Xunit;

namespace Osprey.Tests.Reports
{
    /// <summary>The report task keeps its data in a static field, so reports run one at a time (the Firebird
    /// reports of tests/Dal run before these).</summary>
    [CollectionDefinition("Reports", DisableParallelization = true)]
    public class ReportsCollection
    {
    }

    [Collection("Reports")]
    public class ReportTaskTests
    {
        private static readonly DateTime From = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>A week of ten-minute readings with a one-hour gap, a few events and the DAL's assessments.</summary>
        private static AssessmentReportData Data()
        {
            var rows = new List<TenMinuteRow>();
            // 144 ten-minute slots per day over 7 days gives 1008 slots. Slots 30 to 35 are
            // skipped, which leaves a one-hour gap starting 5 hours after From and 1002 rows in
            // total.
            for (int i = 0; i < 7 * 144; i++)
            {
                if (i >= 30 && i < 36) continue;
                // sin(i/20) stays within -1 to 1, so V_RMS_PCT_1 varies between 99 and 101 percent
                // while the other values move around their base figures.
                decimal wave = (decimal)Math.Sin(i / 20.0);
                rows.Add(new TenMinuteRow
                {
                    MEASUREMENT_DATE_UTC = From.AddMinutes(10 * i),
                    V_RMS_PCT_1 = 100 + wave, V_RMS_PCT_2 = 99 + wave, V_RMS_PCT_3 = 101 - wave,
                    V_THD_1 = 2 + wave / 2, V_THD_2 = 2.1m, V_THD_3 = 1.9m, V_UNBALANCE = 0.8m + wave / 10,
                    FLICKER_PST_1 = 0.4m, FLICKER_PST_2 = 0.5m, FLICKER_PST_3 = 0.45m, FLICKER_PLT_1 = 0.3m, FLICKER_PLT_2 = 0.35m, FLICKER_PLT_3 = 0.32m,
                    S_TOTAL = 12000 + 500 * wave, P_TOTAL = 11000 + 400 * wave, Q_TOTAL = 3000, P_FACTOR_TOTAL = 0.92m, I_UNBALANCE = 3 + wave,
                    I_THD_1 = 4, I_THD_2 = 5, I_THD_3 = 4.5m
                });
            }
            // One assessment per day, starting at From. Each has an empty VHARM list, so no
            // harmonic data reaches the reports.
            var days = Enumerable.Range(0, 7).Select(d => new SevenDayAssessment
            {
                AssessmentDateUtc = From.AddDays(d), VRMS_MAX = 101.5m, VRMS_95 = 101, VRMS_AVG = 100, VRMS_05 = 99, VRMS_MIN = 98.5m,
                VTHD_MAX = 2.6m, VTHD_95 = 2.4m, VTHD_AVG = 2, VUNBALANCE_MAX = 1, VUNBALANCE_95 = 0.9m, VUNBALANCE_AVG = 0.8m,
                VFLICKERPLT_MAX = 0.4m, VFLICKERPLT_95 = 0.35m, VFLICKERPLT_AVG = 0.3m,
                VHARM = new List<VoltageHarmonicAssessment>()
            }).ToList();
            // The i-th event starts 5 + 20·i hours after From, giving 5, 25, 45, 65 and 85 hours.
            // Its duration is 0.1 to 0.5 and its residual voltage falls from 70 to 30 in steps of
            // 10.
            var events = new[] { "DIP_TYPE_X1", "DIP_TYPE_Y", "DIP_CELL_A1", "DIP_CELL_B2", "SHORT_INTERRUPTION" }.Select((code, i) => new ReportClassifiedEvent
            {
                MeasuredDateUtc = From.AddHours(5 + 20 * i), DayofWeek = i % 7, HourofDay = 5 + i,
                Duration = 0.1m * (i + 1), ResidualVoltage = 70 - 10 * i, EventClassCode = code, EventClassName = code, EventTypeID = 1, DipChannel1 = true
            }).ToList();
            // The availability of 96.5 percent is below 98; the NRS048 wording test depends on
            // this value.
            return new AssessmentReportData
            {
                SiteInfo = new SiteInformation { SerialNumber = "SN-1001", DeclaredVoltage = 230, VoltageLevel = 400, Topology = MeterPointTopologyEnum.Star, MeterTypeIds = new List<int> { 1, 3 } },
                TenMinuteRows = rows,
                TenMinuteHarmonicRows = new List<TenMinuteHarmonicRow>(),
                ConsumptionRows = new List<ConsumptionRow>(),
                SevenDayAssessments = days,
                ReportAssessment = new ReportAssessment { VRMS_05 = 99, VRMS_95 = 101, VRMS_MAX = 101.5m, VTHD_MAX = 2.6m, VTHD_95 = 2.4m, VHARM = new List<VoltageHarmonicAssessment>() },
                AssessmentResults = new List<AssessmentResult>
                {
                    new AssessmentResult { ParameterName = "VRMS_95", CriteriaDescription = "95%", CriteriaValue = 110, AssessedValue = 101, Result = "Pass" },
                    new AssessmentResult { ParameterName = "VRMS_05", CriteriaDescription = "5%", CriteriaValue = 90, AssessedValue = 99, Result = "Pass" },
                    new AssessmentResult { ParameterName = "VRMS_V_MAX", CriteriaDescription = "Max", CriteriaValue = 110, AssessedValue = 101.5m, Result = "Pass" },
                    new AssessmentResult { ParameterName = "VTHD_95", CriteriaDescription = "THD", CriteriaValue = 8, AssessedValue = 2.4m, Result = "Pass" }
                },
                DataAvailabilityAssessment = new DataAvailabilityAssessment { PercentageValid = 96.5, PercentageFlagged = 1, PercentageMissing = 2.5 },
                ClassifiedEvents = events,
                MeteringConfigs = new List<ReportMeteringConfig> { new ReportMeteringConfig { HasCurrent = true } },
                DeclaredVoltageChangedRows = new List<DeclaredVoltageChangedRow>(),
                InstrumentChangedRows = new List<InstrumentChangedRow> { new InstrumentChangedRow { OldSerialNumber = "SN-0999", NewSerialNumber = "SN-1001", ChangedDate = From } },
                ConsumptionSummary = new ConsumptionSummary { TotalApparantEnergy = 2016000, TotalActiveEnergy = 1848000, MaxDemandDateUtc = From.AddHours(31), MaxDemandS = 12500, MaxDemandP = 11400, MaxDemandQ = 3000, MaxDemandPF = 0.92m, AveragePF = 0.9m }
            };
        }

        /// <summary>Resolves the report task through MEF the way the server's ReportService does.</summary>
        private static ReportResult Run(AssessmentReportData data, ReportTypes type, ClassificationStandardType standard, bool docx = false)
        {
            // The catalog covers the assembly that declares IReportTask, so the task and its other
            // exports in that assembly become available to the container.
            var container = new CompositionContainer(new AssemblyCatalog(typeof(IReportTask).Assembly));
            // Exporting the doubles before resolving the task means its DAL imports are filled
            // with these objects, and the report reads only the data passed to Run.
            container.ComposeExportedValue<IReportingDal>(new ReportingDalDouble(data));
            container.ComposeExportedValue<IOspreyConfigDal>(new ConfigDalDouble());
            // In MEF, GetExportedValue throws unless exactly one IReportTask export exists.
            var task = container.GetExportedValue<IReportTask>();
            // The report covers From to From plus 6 days, which is the seven days that Data fills.
            return task.ExecuteWithCriteria(new ReportCriteria
            {
                MeterPoint = new MeterPoint { Name = "Substation 7" },
                ReportType = new ReportType { Id = (int)type, Name = type.ToString() },
                ClassificationStandardType = standard,
                DateFrom = From, DateTo = From.AddDays(6), RenderDOCX = docx
            });
        }

        /// <summary>
        /// A single-byte code page maps every byte to one character, so binary PDF streams decode
        /// without errors and the plain text operators can be searched.
        /// </summary>
        private static string PdfText(ReportResult result) => Encoding.GetEncoding(28591).GetString(result.PDF);

        [Theory]
        [InlineData(ReportTypes.SITE_ASSESSMENT, ClassificationStandardType.NRS048_2007)]
        [InlineData(ReportTypes.SITE_ASSESSMENT, ClassificationStandardType.EN50160_2010)]
        [InlineData(ReportTypes.VOLTAGE_MAGNITUDE, ClassificationStandardType.NRS048_2007)]
        [InlineData(ReportTypes.VOLTAGE_THD, ClassificationStandardType.EN50160_2010)]
        [InlineData(ReportTypes.VOLTAGE_UNBALANCE, ClassificationStandardType.NRS048_2007)]
        [InlineData(ReportTypes.VOLTAGE_HARMONICS, ClassificationStandardType.EN50160_2010)]
        [InlineData(ReportTypes.VOLTAGE_FLICKER, ClassificationStandardType.NRS048_2007)]
        [InlineData(ReportTypes.VOLTAGE_EVENTS, ClassificationStandardType.EN50160_2010)]
        [InlineData(ReportTypes.CONSUMPTION_SUMMARY, ClassificationStandardType.NRS048_2007)]
        public void Each_report_type_renders_a_pdf(ReportTypes type, ClassificationStandardType standard)
        {
            var result = Run(Data(), type, standard);
            Assert.False(result.HasError);
            Assert.StartsWith("%PDF", PdfText(result));
            // The test skips everything up to the first hyphen of the file name and expects the
            // rest to be the meter point name, a hyphen and the standard's enum name, for example
            // "Substation 7-NRS048_2007".
            Assert.Equal("Substation 7-" + standard, result.PDF_FileName.Substring(result.PDF_FileName.IndexOf('-') + 1));
        }
            [Fact]
        public void No_data_from_the_dal_builds_no_report()
        {
            // Passing null data makes the DAL double return nothing; the task must then report
            // NoData without producing a PDF.
            var result = Run(null, ReportTypes.SITE_ASSESSMENT, ClassificationStandardType.NRS048_2007);
            Assert.True(result.NoData);
            Assert.Null(result.PDF);
        }

        [Fact]
        public void No_seven_day_assessment_is_not_enough_data()
        {
            var data = Data();
            // The seven-day assessments are removed while everything else in the data is kept;
            // that is enough for the task to answer NotEnoughData.
            data.SevenDayAssessments.Clear();
            var result = Run(data, ReportTypes.VOLTAGE_MAGNITUDE, ClassificationStandardType.NRS048_2007);
            Assert.True(result.NotEnoughData);
            Assert.Null(result.PDF);
        }

        [Fact]
        public void Nrs048_availability_below_98_percent_is_valid_only_for_statistics()
        {
            // The two sentences are expected only under NRS048, and the EN50160 run below must not
            // contain them.
            var text = PdfText(Run(Data(), ReportTypes.VOLTAGE_THD, ClassificationStandardType.NRS048_2007));
            Assert.Contains("This assessment is Valid for statistical purposes", text);
            Assert.Contains("This assessment is Invalid for investigational purposes", text);
            var en = PdfText(Run(Data(), ReportTypes.VOLTAGE_THD, ClassificationStandardType.EN50160_2010));
            Assert.DoesNotContain("for statistical purposes", en);
        }

        [Fact]
        public void Docx_is_rendered_when_asked()
        {
            var result = Run(Data(), ReportTypes.CONSUMPTION_SUMMARY, ClassificationStandardType.EN50160_2010, docx: true);
            Assert.False(result.HasError);
            // A DOCX file is a zip package whose main text lives in word/document.xml; if that
            // entry were missing, GetEntry would return null and the test would fail.
            using (var zip = new System.IO.Compression.ZipArchive(new System.IO.MemoryStream(result.DOCX)))
            using (var reader = new System.IO.StreamReader(zip.GetEntry("word/document.xml").Open()))
                Assert.Contains("Substation 7", reader.ReadToEnd());
        }

        [Fact]
        public void En50160_x_dips_row_is_labelled_with_its_own_range()
        {
            var text = PdfText(Run(Data(), ReportTypes.VOLTAGE_EVENTS, ClassificationStandardType.EN50160_2010));
            Assert.Contains("Dips with supply in", text);
        }

        [Fact]
        public void En50160_appendix_of_a_site_above_1000_v_shows_the_85_115_figures()
        {
            var data = Data();
            // A voltage level of 11000 puts the site above 1000 V. The appendix must then show the
            // 85–115 figure (97.75) and not the 85–110 figure (91.25).
            data.SiteInfo.VoltageLevel = 11000;
            foreach (var d in data.SevenDayAssessments)
            {
                d.VRMS1_PCT_BETWEEN_85_110 = 91.25m;
                d.VRMS1_PCT_BETWEEN_85_115 = 97.75m;
            }
            var text = PdfText(Run(data, ReportTypes.SITE_ASSESSMENT, ClassificationStandardType.EN50160_2010));
            // A PDF shows text with "(string) Tj", so this search matches the value as it is drawn
            // on the page.
            Assert.Contains("(97.75) Tj", text);
            Assert.DoesNotContain("(91.25) Tj", text);
        }

        [Fact]
        public void Histogram_bins_run_one_width_past_both_ends_and_accumulate_to_100()
        {
            // With a range of 90 to 110, the bins run from 88 to 112 in 12 bins of width 2. The
            // value 89 falls into bin 0 (88–90, 25%), both 95s into bin 3 (94–96, 50%), and 110
            // into bin 11 (110–112, 25%). The cumulative value therefore reaches 100 at the last
            // bin.
            var bins = new ReportTask().CreateHistogramBinSource(2, 90, 110, new List<decimal> { 89, 95, 95, 110 });
            Assert.Equal(12, bins.Count);
            Assert.Equal(88m, bins[0].Left);
            Assert.Equal(25m, bins[0].YValue);
            Assert.Equal(50m, bins[3].YValue);
            Assert.Equal(25m, bins[11].YValue);
            Assert.Equal(100m, bins[11].YValueCumalative);
            Assert.All(bins, b => Assert.Equal(2, b.Series));
        }
    }
}
