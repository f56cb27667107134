/*
 * Groups harmonic trends by harmonic number under one period. GetOrCreate returns the trend for a
 * harmonic, creating it with this container's TrendPeriod on first use. TrendRecords exposes the
 * records of all harmonics together and cannot be replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PQDif.Logical;
namespace PQDif.Data
{

    public class PQDifTrendHarms : PQDifTrendBase<PQDifTrendHarmRecord>
    {
        public Dictionary<decimal, PQDifTrendHarm> TrendHarms = new Dictionary<decimal, PQDifTrendHarm>();

        public PQDifTrendHarms(TimeSpan trendPeriod) : base(trendPeriod) { }

        public override List<PQDifTrendHarmRecord> TrendRecords
        {
            get
            {
                // Builds a new list on each read from every harmonic's records, in dictionary
                // order, so changes to the returned list do not reach the per-harmonic lists.
                return TrendHarms.SelectMany((h) => { return h.Value.TrendRecords; }).ToList();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public PQDifTrendHarm GetOrCreate(decimal harmNo)
        {
            PQDifTrendHarm pqdifTrendHarm = null;
            if (TrendHarms.TryGetValue(harmNo, out pqdifTrendHarm) == false)
            {
                pqdifTrendHarm = new PQDifTrendHarm(TrendPeriod);
                TrendHarms.Add(harmNo, pqdifTrendHarm);
            }
            return pqdifTrendHarm;
        }

        /// <summary>
        /// Writes each harmonic number, then that harmonic's own dump at the same level.
        /// </summary>
        public override string ToStringVerbose(int level = 0)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var trendHarm in TrendHarms)
            {
                sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "Harmonic : {0}", trendHarm.Key));
                sb.Append(trendHarm.Value.ToStringVerbose(level));
            }

            return sb.ToString();
        }
    }

}
