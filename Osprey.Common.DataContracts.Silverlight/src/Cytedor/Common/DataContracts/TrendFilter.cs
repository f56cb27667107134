/*
 * Serializable filter holding a trend period and parallel section start and length arrays.
 * IncludedFields lacks DataMember, so data contract serialization skips it, and TotalLen starts at
 * -1.
 */
using System.Runtime.Serialization;
using System;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class TrendFilter
    {
        [DataMember]
        public int TrendPeriod;
        public string[] IncludedFields;
        [DataMember]
        public int[] SectionStart;

        [DataMember]
        public int[] SectionLength;

        public int TotalLen = -1;

        public TrendFilter()
        {
        }
    }
}
