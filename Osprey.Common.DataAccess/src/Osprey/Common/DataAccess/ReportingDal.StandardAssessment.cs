using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Reporting;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// The assessment of the report period against the selected standard (NRS 048-2:2007 or
    /// EN 50160:2010): one result per criterion the report tasks read, and the period's voltage
    /// dips, swells and interruptions classified into the standard's classes. No table holds the
    /// limits: they are the standards' published levels, kept here with the assessment.
    /// </summary>
    public partial class ReportingDal
    {
        private const string Comply = "Comply";
        private const string DoNotComply = "Do not comply";

        private const string EventSql =
            "SELECT e.MEASUREMENT_DATE_UTC, e.DURATION, e.EVENT_TYPE_ID, e.IS_UPPER_THRESHOLD, e.SEG_ID, e.MIN1, e.MIN2, e.MIN3, e.MAX1, e.MAX2, e.MAX3, " +
            "mo.MONITOR_DESCRIPTION, mg.MONITOR_GROUP_NAME FROM MDATA_EVENTS e " +
            "LEFT JOIN MONITORS mo ON mo.MONITOR_ID = e.MONITOR_ID LEFT JOIN MONITOR_GROUPS mg ON mg.MONITOR_GROUP_ID = mo.MONITOR_GROUP_ID " +
            "WHERE e.METER_POINT_ID = @METER_POINT_ID AND e.MEASUREMENT_DATE_UTC >= @PERIOD_START AND e.MEASUREMENT_DATE_UTC < @PERIOD_END " +
            "AND e.EVENT_TYPE_ID IN (1, 2, 14, 17) ORDER BY e.MEASUREMENT_DATE_UTC";

        /// <summary>The levels of one standard; voltages in % of the declared voltage.</summary>
        private sealed class StandardLimits
        {
            public decimal VoltageBand, Thd, Unbalance, Plt;
            public bool SupplyVoltageVariations;
            public Func<int, decimal?> Harmonic;
        }

        /// <summary>
        /// NRS 048-2:2007: voltage regulation ±10 % below 500 V and ±5 % from 500 V, THD 8 %,
        /// unbalance 2 %, Plt 0.8, individual harmonics as its compatibility table (up to the 50th).
        /// EN 50160:2010: supply voltage Un ±10 % for 95 % of the week and within -15 %/+10 %
        /// (-15 %/+15 % off interconnected networks) all the time, THD 8 %, unbalance 2 %, Plt 1,
        /// individual harmonics up to the 25th. Anything else has no criteria.
        /// </summary>
        private static StandardLimits Limits(ClassificationStandardType standard, double nominalVoltage)
        {
            switch (standard)
            {
                case ClassificationStandardType.NRS048_2007:
                    return new StandardLimits { VoltageBand = nominalVoltage < 500 ? 10 : 5, Thd = 8, Unbalance = 2, Plt = 0.8m, Harmonic = NrsHarmonic };
                case ClassificationStandardType.EN50160_2010:
                    return new StandardLimits { VoltageBand = 10, Thd = 8, Unbalance = 2, Plt = 1, Harmonic = EnHarmonic, SupplyVoltageVariations = true };
                default:
                    return null;
            }
        }

        private static decimal? EnHarmonic(int h)
        {
            switch (h)
            {
                case 2: return 2;
                case 3: return 5;
                case 4: return 1;
                case 5: return 6;
                case 7: return 5;
                case 9: return 1.5m;
                case 11: return 3.5m;
                case 13: return 3;
                case 15: case 21: return 0.5m;
                case 17: return 2;
                case 19: case 23: case 25: return 1.5m;
                default: return h >= 6 && h <= 24 && h % 2 == 0 ? 0.5m : (decimal?)null;
            }
        }

        private static decimal? NrsHarmonic(int h)
        {
            if (h < 2 || h > 50)
                return null;
            if (h % 2 == 0)
                return h == 2 ? 2 : h == 4 ? 1 : h <= 10 ? 0.5m : 0.2m;
            if (h % 3 == 0)
                return h == 3 ? 5 : h == 9 ? 1.5m : h == 15 ? 0.3m : 0.2m;
            switch (h)
            {
                case 5: return 6;
                case 7: return 5;
                case 11: return 3.5m;
                case 13: return 3;
                case 17: return 2;
                case 19: case 23: case 25: return 1.5m;
                default: return Math.Round(0.2m + 12.5m / h, 2);
            }
        }

        private static AssessmentResult Result(string name, string description, decimal criteria, decimal assessed, bool comply, IList<decimal> phases = null, int channel = 0)
        {
            return new AssessmentResult
            {
                ParameterName = name, CriteriaDescription = description, CriteriaValue = criteria, AssessedValue = assessed,
                Result = comply ? Comply : DoNotComply, ChannelNumber = channel,
                V1 = phases != null && phases.Count > 0 ? phases[0] : 0,
                V2 = phases != null && phases.Count > 1 ? phases[1] : 0,
                V3 = phases != null && phases.Count > 2 ? phases[2] : 0
            };
        }

        /// <summary>
        /// The period's valid ten-minute records against the standard: the worst phase decides
        /// (per-phase values in V1..V3; one phase on a single-phase meter point), the 95 % values
        /// against the levels, the highest ten-minute voltage against the upper level in volts,
        /// EN 50160's share of records with every phase inside each band, and each harmonic of each
        /// channel that has a level.
        /// </summary>
        private static List<AssessmentResult> ToAssessmentResults(ClassificationStandardType standard, MeterPoint meterPoint, double declared, List<TenMinuteRow> rows, List<TenMinuteHarmonicRow> harmonicRows)
        {
            var results = new List<AssessmentResult>();
            var limits = Limits(standard, meterPoint.VoltageLevel > 0 ? meterPoint.VoltageLevel : declared);
            if (limits == null)
                return results;

            var valid = Valid(rows);
            var phaseCount = meterPoint.GetTopology() == MeterPointTopologyEnum.SinglePhase ? 1 : 3;
            List<Stats> PerPhase(params Func<TenMinuteRow, decimal>[] phases) => phases.Take(phaseCount).Select(p => new Stats(valid.Select(p))).ToList();
            var pct = new Func<TenMinuteRow, decimal>[] { r => r.V_RMS_PCT_1, r => r.V_RMS_PCT_2, r => r.V_RMS_PCT_3 }.Take(phaseCount).ToList();

            var vrms = PerPhase(r => r.V_RMS_PCT_1, r => r.V_RMS_PCT_2, r => r.V_RMS_PCT_3);
            decimal high = 100 + limits.VoltageBand, low = 100 - limits.VoltageBand;
            var p95 = vrms.Select(s => s.P95).ToList();
            var p05 = vrms.Select(s => s.P05).ToList();
            results.Add(Result("VRMS_95", string.Format(CultureInfo.InvariantCulture, "95 % of ten-minute values <= {0} %", high), high, p95.Max(), p95.Max() <= high, p95));
            results.Add(Result("VRMS_05", string.Format(CultureInfo.InvariantCulture, "95 % of ten-minute values >= {0} %", low), low, p05.Min(), p05.Min() >= low, p05));

            var volts = PerPhase(r => r.V_RMS_1, r => r.V_RMS_2, r => r.V_RMS_3).Select(s => s.Max).ToList();
            var maxVolts = Math.Round((decimal)declared * high / 100, 2);
            results.Add(Result("VRMS_V_MAX", string.Format(CultureInfo.InvariantCulture, "Highest ten-minute value <= {0} V", maxVolts), maxVolts, volts.Max(), volts.Max() <= maxVolts, volts));

            if (limits.SupplyVoltageVariations)
            {
                foreach (var band in new[] { Tuple.Create("VRMS_90_110", 90m, 110m, 95m), Tuple.Create("VRMS_85_110", 85m, 110m, 100m), Tuple.Create("VRMS_85_115", 85m, 115m, 100m) })
                {
                    decimal Share(Func<TenMinuteRow, bool> inside) => valid.Count == 0 ? 0 : 100m * valid.Count(inside) / valid.Count;
                    var phases = pct.Select(p => Share(r => p(r) >= band.Item2 && p(r) <= band.Item3)).ToList();
                    var all = Share(r => pct.All(p => p(r) >= band.Item2 && p(r) <= band.Item3));
                    results.Add(Result(band.Item1, string.Format(CultureInfo.InvariantCulture, "{0} % of ten-minute values within {1} % - {2} %", band.Item4, band.Item2, band.Item3), band.Item4, all, all >= band.Item4, phases));
                }
            }

            var thd = PerPhase(r => r.V_THD_1, r => r.V_THD_2, r => r.V_THD_3).Select(s => s.P95).ToList();
            results.Add(Result("VTHD_95", string.Format(CultureInfo.InvariantCulture, "95 % of ten-minute THD values <= {0} %", limits.Thd), limits.Thd, thd.Max(), thd.Max() <= limits.Thd, thd));

            var unbalance = new Stats(valid.Select(r => r.V_UNBALANCE)).P95;
            results.Add(Result("VUNBALANCE_95", string.Format(CultureInfo.InvariantCulture, "95 % of ten-minute unbalance values <= {0} %", limits.Unbalance), limits.Unbalance, unbalance, unbalance <= limits.Unbalance));

            var plt = PerPhase(r => r.FLICKER_PLT_1, r => r.FLICKER_PLT_2, r => r.FLICKER_PLT_3).Select(s => s.P95).ToList();
            results.Add(Result("VFLICKERPLT_95", string.Format(CultureInfo.InvariantCulture, "95 % of Plt values <= {0}", limits.Plt), limits.Plt, plt.Max(), plt.Max() <= limits.Plt, plt));

            // The tasks read the harmonic order from CriteriaDescription.
            foreach (var harmonic in Harmonics(harmonicRows).Where(h => h.ChannelNumber <= phaseCount))
            {
                var level = limits.Harmonic(harmonic.HarmonicNumber);
                if (level.HasValue)
                    results.Add(Result("VHARM", harmonic.HarmonicNumber.ToString(CultureInfo.InvariantCulture), level.Value, harmonic.VHARM_95, harmonic.VHARM_95 <= level.Value, channel: harmonic.ChannelNumber));
            }
            return results;
        }

        /// <summary>
        /// The period's dips, swells and interruptions (event types 1, 2, 14 and 17), each with its
        /// residual voltage in % of its configuration's declared voltage (lowest phase of a dip,
        /// highest of a swell), the phases beyond 90 % / 110 %, and its class under the standard.
        /// </summary>
        private List<ReportClassifiedEvent> ReadClassifiedEvents(ClassificationStandardType standard, Tuple<int, DateTime, DateTime> period, IDictionary<int, double?> declaredBySegment, double declared)
        {
            return ExecuteReader(EventSql, period, ToPeriodParams, reader =>
            {
                var segment = reader.GetField<int?>("SEG_ID");
                var voltage = segment.HasValue && declaredBySegment.TryGetValue(segment.Value, out var d) && d > 0 ? d.GetValueOrDefault() : declared;
                var upper = reader.GetField<string>("IS_UPPER_THRESHOLD");
                var isSwell = upper == "1" || upper == "T";
                decimal? Percent(string column)
                {
                    var value = reader.GetField<double?>(column);
                    return value.HasValue && voltage > 0 ? NDec(100.0 * value.Value / voltage) : null;
                }
                var phases = isSwell ? new[] { Percent("MAX1"), Percent("MAX2"), Percent("MAX3") } : new[] { Percent("MIN1"), Percent("MIN2"), Percent("MIN3") };
                var known = phases.Where(p => p.HasValue).Select(p => p.Value).ToList();
                decimal? residual = known.Count == 0 ? (decimal?)null : isSwell ? known.Max() : known.Min();
                bool Affected(decimal? p) => p.HasValue && (isSwell ? p > 110 : p < 90);
                var duration = NDec(reader.GetField<double?>("DURATION"));
                var measured = Utc(reader.GetField<DateTime>("MEASUREMENT_DATE_UTC"));
                var local = measured.ToLocalTime();
                var eventClass = Classify(standard, residual, isSwell, duration ?? 0);
                return new ReportClassifiedEvent
                {
                    MeasuredDateUtc = measured,
                    DayofWeek = ((int)local.DayOfWeek + 6) % 7,
                    HourofDay = local.Hour,
                    Duration = duration,
                    ResidualVoltage = residual,
                    EventClassCode = eventClass.Item1,
                    EventClassName = eventClass.Item2,
                    Description = reader.GetField<string>("MONITOR_DESCRIPTION"),
                    EventTypeID = reader.GetField<int>("EVENT_TYPE_ID"),
                    DipChannel1 = Affected(phases[0]),
                    DipChannel2 = Affected(phases[1]),
                    DipChannel3 = Affected(phases[2]),
                    MonitorGroupName = reader.GetField<string>("MONITOR_GROUP_NAME")
                };
            });
        }

        /// <summary>
        /// The class of a listed dip, swell or interruption (MeterPointEventDal.ListEvents): its residual voltage in % of
        /// its configuration's declared voltage, classified as the report classifies it.
        /// </summary>
        internal static Tuple<string, string> Classify(ClassificationStandardType standard, double? residualVoltage, double? declaredVoltage, bool isSwell, double? duration)
        {
            return Classify(standard, residualVoltage.HasValue && declaredVoltage > 0 ? NDec(100.0 * residualVoltage.Value / declaredVoltage.Value) : null, isSwell, NDec(duration) ?? 0);
        }

        /// <summary>
        /// The class (code, name) of an event by its residual voltage (%) and duration (s). NRS 048-2:
        /// the dip windows Y, X1, X2, S, T, Z1, Z2 up to 3 s, swells up to 3 s, then over- and
        /// under-voltage and interruptions (below 10 %; sustained after 5 minutes). EN 50160: the
        /// dip cells A-D and X (below 5 %) and swell cells S (from 120 %) and T up to 60 s, then
        /// over- and under-voltage and interruptions (below 5 %; long after 3 minutes). Events
        /// between 90 % and 110 %, or without a residual voltage, are unclassified. An event
        /// without a duration counts in the shortest duration band.
        /// </summary>
        private static Tuple<string, string> Classify(ClassificationStandardType standard, decimal? residual, bool isSwell, decimal duration)
        {
            var unclassified = Tuple.Create((string)null, "Unclassified");
            if (!residual.HasValue || (isSwell ? residual <= 110 : residual >= 90))
                return unclassified;
            var r = residual.Value;
            switch (standard)
            {
                case ClassificationStandardType.NRS048_2007:
                    if (isSwell)
                        return duration <= 3 ? Tuple.Create("VOLTAGE_SWELL", "Swell") : Tuple.Create("OVER_VOLTAGE", "Over Voltage");
                    if (duration > 3)
                        return r >= 10 ? Tuple.Create("UNDER_VOLTAGE", "Under Voltage")
                            : duration <= 300 ? Tuple.Create("MOMENTARY_INTERRUPTION", "Momentary Interruption") : Tuple.Create("SUSTAINED_INTERRUPTION", "Sustained Interruption");
                    var window = duration <= 0.15m ? (r >= 70 ? "Y" : r >= 60 ? "X1" : r >= 40 ? "X2" : "T")
                        : duration <= 0.6m ? (r >= 80 ? "Y" : r >= 40 ? "S" : "T")
                        : (r >= 85 ? "Y" : r >= 70 ? "Z1" : "Z2");
                    return Tuple.Create("DIP_TYPE_" + window, window);
                case ClassificationStandardType.EN50160_2010:
                    string cell;
                    if (isSwell)
                    {
                        if (duration > 60)
                            return Tuple.Create("OVER_VOLTAGE", "Over Voltage");
                        cell = (r >= 120 ? "S" : "T") + (duration <= 0.5m ? 1 : duration <= 5 ? 2 : 3);
                    }
                    else
                    {
                        if (duration > 60)
                            return r >= 5 ? Tuple.Create("UNDER_VOLTAGE", "Under Voltage")
                                : duration <= 180 ? Tuple.Create("SHORT_INTERRUPTION", "Short Interruption") : Tuple.Create("LONG_INTERRUPTION", "Long Interruption");
                        cell = (r >= 80 ? "A" : r >= 70 ? "B" : r >= 40 ? "C" : r >= 5 ? "D" : "X")
                            + (duration <= 0.2m ? 1 : duration <= 0.5m ? 2 : duration <= 1 ? 3 : duration <= 5 ? 4 : 5);
                    }
                    return Tuple.Create("DIP_CELL_" + cell, cell);
                default:
                    return unclassified;
            }
        }
    }
}
