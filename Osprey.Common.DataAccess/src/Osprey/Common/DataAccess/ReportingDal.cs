using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// The data of the assessment reports (Osprey.Light.Reports): a meter point's ten-minute rows and harmonic rows of
    /// the report period, their statistics over the whole period and per seven days (maximum,
    /// average, minimum, 99/95/5/1 % values as the nearest-rank percentile), the share of valid,
    /// flagged (IEC_CONF_FLAG) and missing ten-minute records, the consumption rows and summary, the
    /// metering configurations with their periods, the declared-voltage and instrument changes
    /// between them, and the site. Without any ten-minute row in the period there is no data (null).
    /// </summary>
    [Export(typeof(IReportingDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ReportingDal : DalBase<IOspreySqlProvider>, IReportingDal
    {
        private static readonly TimeSpan TenMinutes = TimeSpan.FromMinutes(10);

        private const string TenMinuteSql =
            "SELECT MEASUREMENT_DATE_UTC, IEC_CONF_FLAG, SEG_ID, V_RMS_PCT_1, V_RMS_PCT_2, V_RMS_PCT_3, V_RMS_1, V_RMS_2, V_RMS_3, V_UNBALANCE, " +
            "V_THD_1, V_THD_2, V_THD_3, FLICKER_PST_1, FLICKER_PST_2, FLICKER_PST_3, FLICKER_PLT_1, FLICKER_PLT_2, FLICKER_PLT_3, " +
            "P_TOTAL, Q_TOTAL, S_TOTAL, P_FACTOR_TOTAL, I_UNBALANCE, I_THD_1, I_THD_2, I_THD_3 FROM MDATA_10M " +
            "WHERE METER_POINT_ID = @METER_POINT_ID AND MEASUREMENT_DATE_UTC >= @PERIOD_START AND MEASUREMENT_DATE_UTC < @PERIOD_END ORDER BY MEASUREMENT_DATE_UTC";

        private const string HarmonicSql =
            "SELECT h.MEASUREMENT_DATE_UTC, t.IEC_CONF_FLAG, h.HARM_NUMBER, h.V_HARM_PCT_FUND_1, h.V_HARM_PCT_FUND_2, h.V_HARM_PCT_FUND_3 FROM MDATA_HARM_10M h " +
            "LEFT JOIN MDATA_10M t ON t.METER_POINT_ID = h.METER_POINT_ID AND t.TIMESTAMP_UTC = h.TIMESTAMP_UTC " +
            "WHERE h.METER_POINT_ID = @METER_POINT_ID AND h.MEASUREMENT_DATE_UTC >= @PERIOD_START AND h.MEASUREMENT_DATE_UTC < @PERIOD_END " +
            "ORDER BY h.MEASUREMENT_DATE_UTC, h.HARM_NUMBER";

        private const string SegmentSql =
            "SELECT s.SEG_ID, s.METER_SERIAL_NUMBER, s.INSERT_TIME_UTC, mc.METERING_CONFIG_ID, mc.INSTRUMENT_CONFIG_KEY, mc.DECLARED_VOLTAGE, mc.CT_RATIO_1 FROM SEGMENTS s " +
            "LEFT JOIN METERING_CONFIG mc ON mc.INSTRUMENT_CONFIG_KEY = s.INSTRUMENT_CONFIG_KEY AND mc.METER_POINT_ID = s.METER_POINT_ID " +
            "WHERE s.METER_POINT_ID = @METER_POINT_ID ORDER BY s.INSERT_TIME_UTC";

        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        public IEnumerable<ReportType> GetReportTypes()
        {
            return ExecuteReader(SqlProvider.GetReportTypes(), reader => new ReportType
            {
                Id = reader.GetField<int>("REPORT_TYPE_ID"),
                Name = reader.GetField<string>("REPORT_TYPE_NAME")
            });
        }

        public AssessmentReportData GetAssessmentReportData(ReportCriteria criteria)
        {
            var meterPoint = criteria.MeterPoint;
            // SpecifyKind only relabels the dates as UTC without converting them, so the criteria
            // dates must already be UTC.
            var period = Tuple.Create(meterPoint.Id, DateTime.SpecifyKind(criteria.DateFrom, DateTimeKind.Utc), DateTime.SpecifyKind(criteria.DateTo, DateTimeKind.Utc));
            var segmentOfRow = new List<int?>();
            // SEG_ID is collected in the same callback that maps the row, so segmentOfRow[i]
            // always belongs to rows[i]; the configuration loop below depends on that index match.
            var rows = ExecuteReader(TenMinuteSql, period, ToPeriodParams, reader =>
            {
                segmentOfRow.Add(reader.GetField<int?>("SEG_ID"));
                return ToTenMinuteRow(reader);
            });
            // No ten-minute row in the period means no report. rows[0] below relies on this check.
            if (rows.Count == 0)
                return null;

            // Harmonic rows with no matching ten-minute row get a null IEC_CONF_FLAG, which Flag
            // maps to 0. They therefore count as valid.
            var harmonicRows = ExecuteReader(HarmonicSql, period, ToPeriodParams, reader => new TenMinuteHarmonicRow
            {
                MEASUREMENT_DATE_UTC = Utc(reader.GetField<DateTime>("MEASUREMENT_DATE_UTC")),
                IEC_CONF_FLAG = Flag(reader.GetField<string>("IEC_CONF_FLAG")),
                HARM_NUMBER = (int)reader.GetField<double>("HARM_NUMBER"),
                V_HARM_PCT_FUND_1 = Dec(reader.GetField<double?>("V_HARM_PCT_FUND_1")),
                V_HARM_PCT_FUND_2 = Dec(reader.GetField<double?>("V_HARM_PCT_FUND_2")),
                V_HARM_PCT_FUND_3 = Dec(reader.GetField<double?>("V_HARM_PCT_FUND_3"))
            });

            // Each segment row is joined to its metering configuration. ToDictionary throws if the
            // same SEG_ID comes back twice.
            var segments = ExecuteReader(SegmentSql, meterPoint.Id, id => new[] { DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, id) }, reader => new
            {
                Id = reader.GetField<int>("SEG_ID"),
                Serial = reader.GetField<string>("METER_SERIAL_NUMBER"),
                ConfigKey = reader.GetField<string>("INSTRUMENT_CONFIG_KEY"),
                DeclaredVoltage = reader.GetField<double?>("DECLARED_VOLTAGE"),
                HasCurrent = reader.GetField<double?>("CT_RATIO_1").HasValue
            }).ToDictionary(s => s.Id);

            // The configurations (and instruments) in the order the period's rows used them.
            var configs = new List<ReportMeteringConfig>();
            var serials = new List<Tuple<string, DateTime>>();
            for (var i = 0; i < rows.Count; i++)
            {
                // A row with no SEG_ID, or one whose segment is not in the dictionary, gets a null
                // segment, so it falls into a configuration with a null key and a declared voltage
                // of 0.
                var segment = segmentOfRow[i].HasValue && segments.TryGetValue(segmentOfRow[i].Value, out var s) ? s : null;
                var key = segment?.ConfigKey;
                // A new configuration starts whenever the key differs from the previous row's key,
                // null included, so returning to an earlier key adds a second entry. For example,
                // keys A, A, B, A give three configurations.
                if (configs.Count == 0 || configs.Last().MeteringConfigKey != key)
                    configs.Add(new ReportMeteringConfig { MeteringConfigKey = key, DeclaredVoltage = (float)(segment?.DeclaredVoltage ?? 0), FirstDateUtc = rows[i].MEASUREMENT_DATE_UTC, HasCurrent = segment?.HasCurrent ?? false });
                configs.Last().LastDateUtc = rows[i].MEASUREMENT_DATE_UTC;
                // Rows without a serial do not break a run, so an instrument change is recorded
                // only between two different non-null serials. The recorded date is the first row
                // of the new serial.
                if (segment?.Serial != null && (serials.Count == 0 || serials.Last().Item1 != segment.Serial))
                    serials.Add(Tuple.Create(segment.Serial, rows[i].MEASUREMENT_DATE_UTC));
            }

            // This is the last positive declared voltage in row order. It is 0 when no
            // configuration has one.
            var declared = configs.Select(c => (double)c.DeclaredVoltage).LastOrDefault(v => v > 0);
            var weeks = new List<SevenDayAssessment>();
            // Weeks run in 7-day steps from the period start, each covering [start, start + 7
            // days).
            for (var start = period.Item2; start < period.Item3; start = start.AddDays(7))
            {
                var end = start.AddDays(7);
                // A trailing part-week shorter than seven days is not assessed. For example, a
                // 20-day period gives two weeks and leaves the last 6 days out.
                if (end > period.Item3)
                    break;
                var week = rows.Where(r => r.MEASUREMENT_DATE_UTC >= start && r.MEASUREMENT_DATE_UTC < end).ToList();
                // A week without any ten-minute row is skipped rather than reported as all zeros.
                if (week.Count == 0)
                    continue;
                weeks.Add(ToSevenDayAssessment(start, week, harmonicRows.Where(h => h.MEASUREMENT_DATE_UTC >= start && h.MEASUREMENT_DATE_UTC < end).ToList(), Expected(start, end)));
            }

            // Consumption keeps every row, flagged ones included; the statistics use only the
            // valid ones.
            var consumption = rows.Select(r => new ConsumptionRow
            {
                MEASUREMENT_DATE_UTC = r.MEASUREMENT_DATE_UTC, IEC_CONF_FLAG = r.IEC_CONF_FLAG, P_TOTAL = r.P_TOTAL, Q_TOTAL = r.Q_TOTAL,
                S_TOTAL = r.S_TOTAL, P_FACTOR_TOTAL = r.P_FACTOR_TOTAL, I_UNBALANCE = r.I_UNBALANCE
            }).ToList();

            return new AssessmentReportData
            {
                SiteInfo = new SiteInformation
                {
                    SerialNumber = serials.Select(s => s.Item1).LastOrDefault(),
                    DeclaredVoltage = declared,
                    VoltageLevel = meterPoint.VoltageLevel,
                    MeasurementDateUTC = rows[0].MEASUREMENT_DATE_UTC,
                    Topology = meterPoint.GetTopology(),
                    MeterTypeIds = serials.Select(s => (int)MeterHelper.GetMeterTypeFromSerialNumber(s.Item1)).Distinct().ToList()
                },
                TenMinuteRows = rows,
                TenMinuteHarmonicRows = harmonicRows,
                ConsumptionRows = consumption,
                ConsumptionSummary = ToConsumptionSummary(consumption),
                SevenDayAssessments = weeks,
                ReportAssessment = ToReportAssessment(rows, harmonicRows),
                DataAvailabilityAssessment = ToAvailability(rows, Expected(period.Item2, period.Item3)),
                AssessmentResults = ToAssessmentResults(criteria.ClassificationStandardType, meterPoint, declared, rows, harmonicRows),
                ClassifiedEvents = ReadClassifiedEvents(criteria.ClassificationStandardType, period, segments.ToDictionary(p => p.Key, p => p.Value.DeclaredVoltage), declared),
                MeteringConfigs = configs,
                DeclaredVoltageChangedRows = configs.Zip(configs.Skip(1), (a, b) => new { a, b }).Where(p => p.a.DeclaredVoltage != p.b.DeclaredVoltage)
                    .Select(p => new DeclaredVoltageChangedRow { OldDeclaredVoltage = p.a.DeclaredVoltage, NewDeclaredVoltage = p.b.DeclaredVoltage, ChangedDate = p.b.FirstDateUtc }).ToList(),
                InstrumentChangedRows = serials.Zip(serials.Skip(1), (a, b) => new InstrumentChangedRow { OldSerialNumber = a.Item1, NewSerialNumber = b.Item1, ChangedDate = b.Item2 }).ToList()
            };
        }

        #region Statistics

        /// <summary>
        /// Counts the whole ten-minute slots in the range, and is never negative. A 7-day week
        /// gives 10080 / 10 = 1008, and 25 minutes gives 2.
        /// </summary>
        private static double Expected(DateTime from, DateTime to) => Math.Max(0, Math.Floor((to - from).TotalMinutes / TenMinutes.TotalMinutes));

        /// <summary>Nearest-rank percentile of the values (p in percent).</summary>
        private static decimal Percentile(IList<decimal> sorted, double p)
        {
            if (sorted.Count == 0)
                return 0;
            // Example: with 10 sorted values, p = 95 gives rank ceil(9.5) = 10, the largest value.
            // p = 5 gives rank ceil(0.5) = 1, the smallest.
            var rank = (int)Math.Ceiling(p / 100.0 * sorted.Count);
            // The rank is clamped to 1..Count, so p = 0 returns the first value and p = 100
            // returns the last.
            return sorted[Math.Min(sorted.Count, Math.Max(1, rank)) - 1];
        }

        private sealed class Stats
        {
            public decimal Max, Min, Avg, P99, P95, P05, P01;

            public Stats(IEnumerable<decimal> values)
            {
                var sorted = values.OrderBy(v => v).ToList();
                // With no values, every statistic stays 0.
                if (sorted.Count == 0)
                    return;
                Max = sorted.Last();
                Min = sorted.First();
                Avg = sorted.Average();
                P99 = Percentile(sorted, 99);
                P95 = Percentile(sorted, 95);
                P05 = Percentile(sorted, 5);
                P01 = Percentile(sorted, 1);
            }
        }

        /// <summary>Only the records not flagged by the IEC aggregation count in the assessments.</summary>
        private static List<TenMinuteRow> Valid(IEnumerable<TenMinuteRow> rows) => rows.Where(r => r.IEC_CONF_FLAG == 0).ToList();

        /// <summary>
        /// The three phases are pooled into one series, so n rows give 3n values and the
        /// percentiles are taken across all phases together.
        /// </summary>
        private static IEnumerable<decimal> Phases(IEnumerable<TenMinuteRow> rows, Func<TenMinuteRow, decimal> a, Func<TenMinuteRow, decimal> b, Func<TenMinuteRow, decimal> c)
        {
            return rows.SelectMany(r => new[] { a(r), b(r), c(r) });
        }

        private static decimal PercentWithin(IList<TenMinuteRow> rows, Func<TenMinuteRow, decimal> phase, decimal low, decimal high)
        {
            // Bounds are inclusive. Example: 3 of 4 rows at 90..110 gives 75.
            return rows.Count == 0 ? 0 : 100m * rows.Count(r => phase(r) >= low && phase(r) <= high) / rows.Count;
        }

        private static IList<VoltageHarmonicAssessment> Harmonics(IEnumerable<TenMinuteHarmonicRow> rows)
        {
            var valid = rows.Where(h => h.IEC_CONF_FLAG == 0).ToList();
            var result = new List<VoltageHarmonicAssessment>();
            foreach (var harmonic in valid.GroupBy(h => h.HARM_NUMBER).OrderBy(g => g.Key))
            {
                var channels = new Func<TenMinuteHarmonicRow, decimal>[] { h => h.V_HARM_PCT_FUND_1, h => h.V_HARM_PCT_FUND_2, h => h.V_HARM_PCT_FUND_3 };
                for (var channel = 0; channel < channels.Length; channel++)
                {
                    var stats = new Stats(harmonic.Select(channels[channel]));
                    result.Add(new VoltageHarmonicAssessment { HarmonicNumber = harmonic.Key, ChannelNumber = channel + 1, VHARM_MAX = stats.Max, VHARM_99 = stats.P99, VHARM_95 = stats.P95, VHARM_AVG = stats.Avg });
                }
            }
            return result;
        }

        private static SevenDayAssessment ToSevenDayAssessment(DateTime start, List<TenMinuteRow> rows, List<TenMinuteHarmonicRow> harmonics, double expected)
        {
            var valid = Valid(rows);
            var vrms = new Stats(Phases(valid, r => r.V_RMS_PCT_1, r => r.V_RMS_PCT_2, r => r.V_RMS_PCT_3));
            var unbalance = new Stats(valid.Select(r => r.V_UNBALANCE));
            var thd = new Stats(Phases(valid, r => r.V_THD_1, r => r.V_THD_2, r => r.V_THD_3));
            var plt = new Stats(Phases(valid, r => r.FLICKER_PLT_1, r => r.FLICKER_PLT_2, r => r.FLICKER_PLT_3));
            return new SevenDayAssessment
            {
                AssessmentDateUtc = start,
                VRMS_MAX = vrms.Max, VRMS_MIN = vrms.Min, VRMS_AVG = vrms.Avg, VRMS_99 = vrms.P99, VRMS_95 = vrms.P95, VRMS_05 = vrms.P05, VRMS_01 = vrms.P01,
                VRMS_VMAX = valid.Count == 0 ? 0 : Phases(valid, r => r.V_RMS_1, r => r.V_RMS_2, r => r.V_RMS_3).Max(),
                VUNBALANCE_MAX = unbalance.Max, VUNBALANCE_AVG = unbalance.Avg, VUNBALANCE_99 = unbalance.P99, VUNBALANCE_95 = unbalance.P95,
                VTHD_MAX = thd.Max, VTHD_AVG = thd.Avg, VTHD_99 = thd.P99, VTHD_95 = thd.P95,
                VFLICKERPLT_MAX = plt.Max, VFLICKERPLT_AVG = plt.Avg, VFLICKERPLT_99 = plt.P99, VFLICKERPLT_95 = plt.P95,
                VHARM = Harmonics(harmonics),
                MissingDataAvailability = expected <= 0 ? 0 : (decimal)Math.Max(0, 100.0 * (expected - rows.Count) / expected),
                VRMS1_PCT_BETWEEN_90_110 = PercentWithin(valid, r => r.V_RMS_PCT_1, 90, 110),
                VRMS2_PCT_BETWEEN_90_110 = PercentWithin(valid, r => r.V_RMS_PCT_2, 90, 110),
                VRMS3_PCT_BETWEEN_90_110 = PercentWithin(valid, r => r.V_RMS_PCT_3, 90, 110),
                VRMS1_PCT_BETWEEN_85_110 = PercentWithin(valid, r => r.V_RMS_PCT_1, 85, 110),
                VRMS2_PCT_BETWEEN_85_110 = PercentWithin(valid, r => r.V_RMS_PCT_2, 85, 110),
                VRMS3_PCT_BETWEEN_85_110 = PercentWithin(valid, r => r.V_RMS_PCT_3, 85, 110),
                VRMS1_PCT_BETWEEN_85_115 = PercentWithin(valid, r => r.V_RMS_PCT_1, 85, 115),
                VRMS2_PCT_BETWEEN_85_115 = PercentWithin(valid, r => r.V_RMS_PCT_2, 85, 115),
                VRMS3_PCT_BETWEEN_85_115 = PercentWithin(valid, r => r.V_RMS_PCT_3, 85, 115)
            };
        }

        private static ReportAssessment ToReportAssessment(List<TenMinuteRow> rows, List<TenMinuteHarmonicRow> harmonics)
        {
            var valid = Valid(rows);
            var vrms = new Stats(Phases(valid, r => r.V_RMS_PCT_1, r => r.V_RMS_PCT_2, r => r.V_RMS_PCT_3));
            var unbalance = new Stats(valid.Select(r => r.V_UNBALANCE));
            var thd = new Stats(Phases(valid, r => r.V_THD_1, r => r.V_THD_2, r => r.V_THD_3));
            var plt = new Stats(Phases(valid, r => r.FLICKER_PLT_1, r => r.FLICKER_PLT_2, r => r.FLICKER_PLT_3));
            decimal AllWithin(decimal low, decimal high) =>
                valid.Count == 0 ? 0 : 100m * valid.Count(r => new[] { r.V_RMS_PCT_1, r.V_RMS_PCT_2, r.V_RMS_PCT_3 }.All(v => v >= low && v <= high)) / valid.Count;
            return new ReportAssessment
            {
                VRMS_V_MAX = valid.Count == 0 ? 0 : Phases(valid, r => r.V_RMS_1, r => r.V_RMS_2, r => r.V_RMS_3).Max(),
                VRMS_MAX = vrms.Max, VRMS_MIN = vrms.Min, VRMS_AVG = vrms.Avg, VRMS_99 = vrms.P99, VRMS_95 = vrms.P95, VRMS_05 = vrms.P05, VRMS_01 = vrms.P01,
                VUNBALANCE_MAX = unbalance.Max, VUNBALANCE_AVG = unbalance.Avg, VUNBALANCE_99 = unbalance.P99, VUNBALANCE_95 = unbalance.P95,
                VTHD_MAX = thd.Max, VTHD_AVG = thd.Avg, VTHD_99 = thd.P99, VTHD_95 = thd.P95,
                VFLICKERPLT_MAX = plt.Max, VFLICKERPLT_AVG = plt.Avg, VFLICKERPLT_99 = plt.P99, VFLICKERPLT_95 = plt.P95,
                VHARM = Harmonics(harmonics),
                VRMS_90_110 = AllWithin(90, 110),
                VRMS_85_110 = AllWithin(85, 110),
                VRMS_85_115 = AllWithin(85, 115)
            };
        }

        private static DataAvailabilityAssessment ToAvailability(List<TenMinuteRow> rows, double expected)
        {
            // valid + flagged always equals the row count. missing is clamped at 0, so with more
            // rows than slots the three percentages can add up to more than 100.
            double valid = rows.Count(r => r.IEC_CONF_FLAG == 0), flagged = rows.Count - valid, missing = Math.Max(0, expected - rows.Count);
            double Percent(double n) => expected <= 0 ? 0 : 100.0 * n / expected;
            return new DataAvailabilityAssessment
            {
                ExpectedRecords = expected, ValidRecords = valid, FlaggedRecords = flagged, MissingRecords = missing,
                PercentageValid = Percent(valid), PercentageFlagged = Percent(flagged), PercentageMissing = Percent(missing)
            };
        }

        /// <summary>
        /// Energy is the sum of the ten-minute powers times ten minutes (in hours); the maximum demand
        /// is the record of the highest apparent power.
        /// </summary>
        private static ConsumptionSummary ToConsumptionSummary(List<ConsumptionRow> rows)
        {
            // One ten-minute record is 1/6 hour. Example: six records of 60 kW give 360 × 1/6 = 60
            // kWh.
            var hours = (decimal)TenMinutes.TotalHours;
            var withPower = rows.Where(r => r.S_TOTAL.HasValue).ToList();
            // The ordering is stable and rows come in time order, so a tie in apparent power picks
            // the earliest record.
            var peak = withPower.OrderByDescending(r => r.S_TOTAL).FirstOrDefault();
            // Null values are skipped. With no value at all the average is 0.
            decimal Average(Func<ConsumptionRow, decimal?> value) => rows.Select(value).Where(v => v.HasValue).Select(v => v.Value).DefaultIfEmpty().Average();
            return new ConsumptionSummary
            {
                TotalActiveEnergy = rows.Sum(r => r.P_TOTAL ?? 0) * hours,
                TotalApparantEnergy = rows.Sum(r => r.S_TOTAL ?? 0) * hours,
                AverageActivePower = Average(r => r.P_TOTAL),
                AverageReactivePower = Average(r => r.Q_TOTAL),
                AverageApparantPower = Average(r => r.S_TOTAL),
                AveragePF = Average(r => r.P_FACTOR_TOTAL),
                AverageIUnbalance = Average(r => r.I_UNBALANCE),
                MaxDemandDateUtc = peak?.MEASUREMENT_DATE_UTC ?? default(DateTime),
                MaxDemandP = peak?.P_TOTAL ?? 0,
                MaxDemandQ = peak?.Q_TOTAL ?? 0,
                MaxDemandS = peak?.S_TOTAL ?? 0,
                MaxDemandPF = peak?.P_FACTOR_TOTAL ?? 0,
                MaxDemandIUnbalance = peak?.I_UNBALANCE ?? 0
            };
        }

        #endregion

        #region Mapping

        private static IEnumerable<DbParameterMapping> ToPeriodParams(Tuple<int, DateTime, DateTime> period)
        {
            return new[]
            {
                DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, period.Item1),
                DbParameterMapping.Create("PERIOD_START", DbType.DateTime, period.Item2),
                DbParameterMapping.Create("PERIOD_END", DbType.DateTime, period.Item3)
            };
        }

        private static DateTime Utc(DateTime value) => DateTime.SpecifyKind(value, DateTimeKind.Utc);

        /// <summary>
        /// Null, NaN and infinity become 0, so missing voltage quantities enter the statistics as
        /// 0. A finite value outside decimal's range throws OverflowException.
        /// </summary>
        private static decimal Dec(double? value) => value.HasValue && !double.IsNaN(value.Value) && !double.IsInfinity(value.Value) ? (decimal)value.Value : 0m;

        /// <summary>
        /// The same as Dec, but keeps the power columns null so that sums and averages can skip
        /// them.
        /// </summary>
        private static decimal? NDec(double? value) => value.HasValue && !double.IsNaN(value.Value) && !double.IsInfinity(value.Value) ? (decimal?)value.Value : null;

        /// <summary>IEC_CONF_FLAG 'T' marks a record flagged by the IEC aggregation (1), anything else 0.</summary>
        private static int Flag(string value) => value == "T" ? 1 : 0;

        private static TenMinuteRow ToTenMinuteRow(IDataReader reader)
        {
            decimal D(string column) => Dec(reader.GetField<double?>(column));
            decimal? N(string column) => NDec(reader.GetField<double?>(column));
            return new TenMinuteRow
            {
                MEASUREMENT_DATE_UTC = Utc(reader.GetField<DateTime>("MEASUREMENT_DATE_UTC")),
                IEC_CONF_FLAG = Flag(reader.GetField<string>("IEC_CONF_FLAG")),
                V_RMS_PCT_1 = D("V_RMS_PCT_1"), V_RMS_PCT_2 = D("V_RMS_PCT_2"), V_RMS_PCT_3 = D("V_RMS_PCT_3"),
                V_RMS_1 = D("V_RMS_1"), V_RMS_2 = D("V_RMS_2"), V_RMS_3 = D("V_RMS_3"),
                V_UNBALANCE = D("V_UNBALANCE"),
                V_THD_1 = D("V_THD_1"), V_THD_2 = D("V_THD_2"), V_THD_3 = D("V_THD_3"),
                FLICKER_PST_1 = D("FLICKER_PST_1"), FLICKER_PST_2 = D("FLICKER_PST_2"), FLICKER_PST_3 = D("FLICKER_PST_3"),
                FLICKER_PLT_1 = D("FLICKER_PLT_1"), FLICKER_PLT_2 = D("FLICKER_PLT_2"), FLICKER_PLT_3 = D("FLICKER_PLT_3"),
                P_TOTAL = N("P_TOTAL"), Q_TOTAL = N("Q_TOTAL"), S_TOTAL = N("S_TOTAL"), P_FACTOR_TOTAL = N("P_FACTOR_TOTAL"), I_UNBALANCE = N("I_UNBALANCE"),
                I_THD_1 = D("I_THD_1"), I_THD_2 = D("I_THD_2"), I_THD_3 = D("I_THD_3")
            };
        }

        #endregion
    }
}
