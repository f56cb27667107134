/*
 * Holds one timed sample: a time, a millisecond offset and three nullable RMS voltages.
 */
using System;

namespace Osprey.Common.DataContracts.FileFormats.Elvolio.EPQDIF.RecordTypes
{
    public class EPQDIFDipSurgeProfileRecord
    {
        public DateTime MeasurementDateTime;
        public int DeltaMilliseconds;
        public double?[] VRms = new double?[3];
    }
}
