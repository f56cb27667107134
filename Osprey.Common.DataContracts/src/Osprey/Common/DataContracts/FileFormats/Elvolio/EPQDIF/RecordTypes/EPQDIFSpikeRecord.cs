/*
 * Holds one event start time and three nullable peak voltages.
 */
using System;

namespace Osprey.Common.DataContracts.FileFormats.Elvolio.EPQDIF.RecordTypes
{
    public class EPQDIFSpikeRecord
    {
        public DateTime EventStartDate;
        public double?[] VPeak = new double?[3];
    }
}
