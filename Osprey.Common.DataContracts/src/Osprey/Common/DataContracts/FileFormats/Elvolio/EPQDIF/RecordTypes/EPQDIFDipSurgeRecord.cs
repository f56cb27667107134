/*
 * Holds one event for a meter: its start time, plus three-entry nullable arrays of pre-event
 * voltage, depth, duration in milliseconds and phase angle change.
 */
using System;

namespace Osprey.Common.DataContracts.FileFormats.Elvolio.EPQDIF.RecordTypes
{
    public class EPQDIFDipSurgeRecord
    {
        public int MeterId;
        public DateTime EventStartDate;
        public double?[] VPre = new double?[3];
        public double?[] VDepth = new double?[3];
        public int?[] DurationMilliseconds = new int?[3];
        public double?[] PhaseAngleChange = new double?[3];
    }
}
