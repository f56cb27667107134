using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Text;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Light.Providers;
using Osprey.Light.Reports;
using Osprey.Light.Reports.Interfaces;
using Xunit;

namespace Osprey.Tests.Dal
{
    /// <summary>
    /// Reports from Firebird data: a week of ten-minute and harmonic rows of a 400 V meter point
    /// (230 V declared; phase 3 THD at 9 % in every tenth record) with a dip, a swell and an
    /// interruption, read by the real ReportingDal.
    /// </summary>
    [Collection("Firebird")]
    public class ReportingTests
    {
        private static readonly FbOspreySqlProvider Sql = new FbOspreySqlProvider();
        /// <summary>
        /// The week of data starts here. Criteria run to From + 7 days, covering all 1008 rows.
        /// </summary>
        private static readonly DateTime From = new DateTime(2022, 5, 2, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// xUnit builds a new instance for every test. The static _point and the lock make Week
        /// insert the data only once per run.
        /// </summary>
        private static readonly object Gate = new object();
        private static MeterPoint _point;
        private readonly FirebirdFixture _db;

        public ReportingTests(FirebirdFixture db)
        {
            _db = db;
            lock (Gate)
                _point = _point ?? Week();
        }

        private MeterPoint Week()
        {
            var meterId = new MetersDal { SqlProvider = Sql }.AddIfNotExistMeterDirect(new Meter { SerialNumber = "Duo000004242", Password = "pw", ServiceProviderId = 0 });
            var points = new MeterPointsDal { SqlProvider = Sql };
            var mpId = points.CreateMeterPoint(new MeterPoint { Name = "Report site", Description = "d", TopologyId = 1, VoltageLevel = 400, MeterId = meterId, SupplyFrequency = SupplyFrequenciesEnum.Hertz50 });
            _db.Execute($"INSERT INTO SEGMENTS (SEG_ID, METER_ID, METER_SEGMENT_ID, METER_POINT_ID, METER_SERIAL_NUMBER, INSTRUMENT_CONFIG_KEY) VALUES (9301, {meterId}, 1, {mpId}, 'Duo000004242', 'RPT-KEY')");
            _db.Execute($"INSERT INTO METERING_CONFIG (INSTRUMENT_CONFIG_KEY, METER_POINT_ID, DECLARED_VOLTAGE, CT_RATIO_1) VALUES ('RPT-KEY', {mpId}, 230, 1)");
            var ts = DuoData.ConvertTimestamp(From);
            // 1008 rows = 7 days × 144 ten-minute records. v runs 97..103 % of the 230 V declared,
            // so V_RMS is 2.3 × v, about 223 to 237 V. t and d advance together with i. Phase 3
            // THD is 9 when i is a multiple of 10, else 2.1. Every row also has a fifth-harmonic
            // row at 2.4–2.6 %.
            _db.Execute("EXECUTE BLOCK AS DECLARE i INTEGER = 0; DECLARE v DOUBLE PRECISION; DECLARE t BIGINT; DECLARE d TIMESTAMP; BEGIN " +
                        "WHILE (i < 1008) DO BEGIN v = 100 + 3 * SIN(i / 20.0); t = " + ts + " + i * CAST(600000000 AS BIGINT); d = DATEADD(i * 10 MINUTE TO TIMESTAMP '2022-05-02 00:00:00'); " +
                        "INSERT INTO MDATA_10M (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_ID, METER_POINT_ID, SEG_ID, IEC_CONF_FLAG, V_RMS_PCT_1, V_RMS_PCT_2, V_RMS_PCT_3, V_RMS_1, V_RMS_2, V_RMS_3, " +
                        "V_UNBALANCE, V_THD_1, V_THD_2, V_THD_3, FLICKER_PST_1, FLICKER_PST_2, FLICKER_PST_3, FLICKER_PLT_1, FLICKER_PLT_2, FLICKER_PLT_3, P_TOTAL, Q_TOTAL, S_TOTAL, P_FACTOR_TOTAL, I_UNBALANCE, I_THD_1, I_THD_2, I_THD_3) " +
                        $"VALUES (:t, :d, {meterId}, {mpId}, 9301, 'F', :v, :v - 1, :v + 1, 2.3 * :v, 2.3 * (:v - 1), 2.3 * (:v + 1), 0.8, 2, 2.2, IIF(MOD(:i, 10) = 0, 9, 2.1), 0.4, 0.5, 0.45, 0.3, 0.35, 0.32, 11000 + :v, 3000, 12000 + :v, 0.92, 3, 4, 5, 4.5); " +
                        $"INSERT INTO MDATA_HARM_10M (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_POINT_ID, SEG_ID, HARM_NUMBER, V_HARM_PCT_FUND_1, V_HARM_PCT_FUND_2, V_HARM_PCT_FUND_3) VALUES (:t, :d, {mpId}, 9301, 5, 2.5, 2.4, 2.6); " +
                        "i = i + 1; END END");
            // Inserts one event `hours` after From. `values` fills MIN1..MIN3 and MAX1..MAX3, in
            // volts against the 230 V declared. The duration is written with the invariant culture
            // so the SQL always gets a decimal point.
            void Event(int hours, int monitor, int type, string upper, double duration, string values)
            {
                var at = From.AddHours(hours);
                _db.Execute("INSERT INTO MDATA_EVENTS (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_ID, METER_POINT_ID, SEG_ID, EVENT_TYPE_ID, MONITOR_ID, IS_UPPER_THRESHOLD, DURATION, MIN1, MIN2, MIN3, MAX1, MAX2, MAX3) " +
                            $"VALUES ({DuoData.ConvertTimestamp(at)}, '{at:yyyy-MM-dd HH:mm:ss}', {meterId}, {mpId}, 9301, {type}, {monitor}, '{upper}', {duration.ToString(System.Globalization.CultureInfo.InvariantCulture)}, {values})");
            }
            Event(5, 1, 1, "F", 0.1, "115, 215, 220, 231, 232, 233");       // 50 % for 0.1 s on phase 1
            Event(30, 2, 2, "T", 1, "229, 230, 231, 287.5, 240, 240");     // 125 % for 1 s on phase 1
            Event(50, 3, 14, "F", 400, "2.3, 2.3, 2.3, 230, 230, 230");    // 1 % for 400 s
            return points.GetMeterPoint(mpId);
        }

        private static ReportCriteria Criteria(ClassificationStandardType standard, ReportTypes type = ReportTypes.SITE_ASSESSMENT) => new ReportCriteria
        {
            MeterPoint = _point, ClassificationStandardType = standard, ReportType = new ReportType { Id = (int)type, Name = type.ToString() },
            DateFrom = From, DateTo = From.AddDays(7)
        };

        [Theory]
        [InlineData(ClassificationStandardType.NRS048_2007)]
        [InlineData(ClassificationStandardType.EN50160_2010)]
        public void EveryReportTypeRendersFromTheDatabase(ClassificationStandardType standard)
        {
            // Composed the way the server's ReportService resolves the task, over the real DALs.
            var container = new CompositionContainer(new AssemblyCatalog(typeof(IReportTask).Assembly));
            // The report task imports these two DALs. They are supplied here, over the same
            // database as the rest.
            container.ComposeExportedValue<IReportingDal>(new ReportingDal { SqlProvider = Sql });
            container.ComposeExportedValue<IOspreyConfigDal>(new OspreyConfigDal { SqlProvider = Sql, MonitorsDal = new MonitorsDal { SqlProvider = Sql } });

            // Every report type is rendered for each standard, and none may report an error or a
            // lack of data.
            foreach (ReportTypes type in Enum.GetValues(typeof(ReportTypes)))
            {
                var result = container.GetExportedValue<IReportTask>().ExecuteWithCriteria(Criteria(standard, type));
                Assert.False(result.HasError || result.NoData || result.NotEnoughData, type + " failed");
                // Code page 28591 maps each byte to one character, so the PDF's bytes can be
                // searched as text.
                var text = Encoding.GetEncoding(28591).GetString(result.PDF);
                Assert.StartsWith("%PDF", text);
                // The 9 % THD on phase 3 makes this report fail the THD check.
                if (type == ReportTypes.VOLTAGE_THD)
                    Assert.Contains("Do not comply", text);
            }
        }

        [Fact]
        public void ResultsAndEventClassesFollowTheSelectedStandard()
        {
            var dal = new ReportingDal { SqlProvider = Sql };
            var nrs = dal.GetAssessmentReportData(Criteria(ClassificationStandardType.NRS048_2007));
            var en = dal.GetAssessmentReportData(Criteria(ClassificationStandardType.EN50160_2010));
            AssessmentResult Nrs(string name) => nrs.AssessmentResults.Single(a => a.ParameterName == name);
            AssessmentResult En(string name) => en.AssessmentResults.Single(a => a.ParameterName == name);

            // 253 V is 110 % of the declared 230 V.
            Assert.Equal(new[] { 110m, 90m, 253m, 0.8m }, new[] { Nrs("VRMS_95"), Nrs("VRMS_05"), Nrs("VRMS_V_MAX"), Nrs("VFLICKERPLT_95") }.Select(a => a.CriteriaValue));
            Assert.All(new[] { Nrs("VRMS_95"), Nrs("VRMS_05"), Nrs("VUNBALANCE_95"), Nrs("VFLICKERPLT_95"), En("VRMS_90_110") }, a => Assert.Equal("Comply", a.Result));
            // The worst phase decides: phase 3 is at 9 % THD in a tenth of the records.
            Assert.All(new[] { Nrs("VTHD_95"), En("VTHD_95") }, a => { Assert.Equal("Do not comply", a.Result); Assert.Equal(9m, a.AssessedValue); Assert.Equal(2.2m, a.V2); });
            Assert.Equal(1m, En("VFLICKERPLT_95").CriteriaValue);
            // The ten-minute values average 100 % of declared, as v swings ±3 around 100.
            Assert.Equal(100m, En("VRMS_85_110").AssessedValue);
            Assert.DoesNotContain(nrs.AssessmentResults, a => a.ParameterName == "VRMS_85_115");
            var fifth = en.AssessmentResults.Where(a => a.ParameterName == "VHARM").ToList();
            Assert.Equal(new[] { 1, 2, 3 }, fifth.Select(a => a.ChannelNumber));
            Assert.All(fifth, a => { Assert.Equal("5", a.CriteriaDescription); Assert.Equal(6m, a.CriteriaValue); });

            Assert.Equal(new[] { "DIP_TYPE_X2", "VOLTAGE_SWELL", "SUSTAINED_INTERRUPTION" }, nrs.ClassifiedEvents.Select(e => e.EventClassCode));
            Assert.Equal(new[] { "DIP_CELL_C1", "DIP_CELL_S2", "LONG_INTERRUPTION" }, en.ClassifiedEvents.Select(e => e.EventClassCode));
            var dip = en.ClassifiedEvents[0];
            Assert.Equal(50m, dip.ResidualVoltage);
            Assert.Equal(new[] { true, false, false }, new[] { dip.DipChannel1, dip.DipChannel2, dip.DipChannel3 });
            Assert.Equal(125m, en.ClassifiedEvents[1].ResidualVoltage);
            Assert.Equal("Long Interruption", en.ClassifiedEvents[2].EventClassName);

            // With no standard there is nothing to assess, and every event is left unclassified.
            var other = dal.GetAssessmentReportData(Criteria(ClassificationStandardType.Unclassified));
            Assert.Empty(other.AssessmentResults);
            Assert.All(other.ClassifiedEvents, e => Assert.Equal("Unclassified", e.EventClassName));
        }

        [Fact]
        public void ReportTypesAreTheOnesTheClientOffers()
        {
            var types = new ReportingDal { SqlProvider = Sql }.GetReportTypes().ToList();
            Assert.Equal(Enum.GetValues(typeof(ReportTypes)).Cast<int>(), types.Select(t => t.Id));
            Assert.Equal("Consumption Summary", types.Single(t => t.Id == (int)ReportTypes.CONSUMPTION_SUMMARY).Name);
        }
    }
}
