/*
 * Holds the start and end times of one outage.
 */
using System;

namespace Osprey.Common.DataContracts.FileFormats.Elvolio.EPQDIF.RecordTypes
{
    public class EPQDIFAuxSupplyOutageRecord
    {
        public DateTime EventStartDate;
        public DateTime EventEndDate;
    }
}
