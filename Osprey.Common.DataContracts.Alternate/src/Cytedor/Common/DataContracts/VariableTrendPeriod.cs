/*
 * Wraps a single decimal trend period as a serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class VariableTrendPeriod
    {
        [DataMember]
        public decimal TrendPeriod { get; set; }
    }
}
