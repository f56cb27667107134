/*
 * Holds counts and per-key Statistics for a trend: Rms maps a name to one Statistics, while Harm
 * and IHarm map a name to an array of them.
 */
using System.Collections.Generic;

namespace Osprey.Common.DataContracts
{
    public class TrendStatistics
    {
    	public int NumRms;
		public int NumHarms;
		public int NumFlagged;
        public int NumExpected;

		public Dictionary<string, Statistics> Rms { get; set; }
        public Dictionary<string, Statistics[]> Harm { get; set; }
        public Dictionary<string, Statistics[]> IHarm { get; set; }

        /// <summary>
        /// Each entry holds Max, Min, Avg and the five float values P01 to P99.
        /// </summary>
        public class Statistics
        {
            public float Max { get; set; }
            public float Min { get; set; }
            public float Avg { get; set; }
            public float P01 { get; set; }
            public float P05 { get; set; }
            public float P50 { get; set; }
            public float P95 { get; set; }
            public float P99 { get; set; }
        }
    }
}
