/*
 * Holds the records for one harmonic number in its own list; PQDifTrendHarms creates one per
 * harmonic, using the container's period.
 */
using System;
using System.Collections.Generic;
using PQDif.Logical;

namespace PQDif.Data
{
    public class PQDifTrendHarm : PQDifTrendBase<PQDifTrendHarmRecord>
    {
        private List<PQDifTrendHarmRecord> _trendRecords = new List<PQDifTrendHarmRecord>();

        internal PQDifTrendHarm() { }

        public PQDifTrendHarm(TimeSpan trendPeriod)
            : base(trendPeriod) { }

        public override List<PQDifTrendHarmRecord> TrendRecords
        {
            get
            {
                return _trendRecords;
            }
            set
            {
                _trendRecords = value;
            }
        }
    }

}
