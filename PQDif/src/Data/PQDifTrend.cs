/*
 * Concrete trend that keeps its records in its own list. Its parameterless constructor is
 * internal, so code outside the assembly must supply a period, while indexing and timestamp
 * tracking come from the base class.
 */
using System;
using System.Collections.Generic;

namespace PQDif.Data
{
    public class PQDifTrend : PQDifTrendBase<PQDifTrendRecord>
    {
        private List<PQDifTrendRecord> _trendRecords = new List<PQDifTrendRecord>();

        internal PQDifTrend() { }

        public PQDifTrend(TimeSpan trendPeriod)
            : base(trendPeriod) { }

        public override List<PQDifTrendRecord> TrendRecords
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
