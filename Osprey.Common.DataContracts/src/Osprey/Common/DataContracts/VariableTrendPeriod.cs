using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Used by GroupUpdateModemQualityThresholdsToMeterPoints, this class instructs the Receiver service to set a MeterPoint's
    /// TrendPeriod to the default value if its current value is equal to TrendPeriod.  This class is used, instead of just a list of
    /// of decimal, to overcome a limitation in BinaryFormatter, which would broadcast all values as type decimal, even the default.
    /// This resulted in true TrendPeriods dropping values < 1.
    /// </summary>
    [Serializable]
    [DataContract]
    public class VariableTrendPeriod
    {
        /// <summary>
        /// Wrapping the value in a class keeps it typed as decimal when serialized, so fractions
        /// below 1 survive the trip.
        /// </summary>
        [DataMember]
        public decimal TrendPeriod { get; set; }
    }
}
