/*
 * Declares the contract for a meter client: read-write state about one meter (identity, type,
 * highwater marks, download state and control flags) that callers set and read, plus Close;
 * DBSerialNumber alone is read-only.
 */
using System;
using Osprey.Common.DataContracts;

namespace Osprey.Common.ServerGateway.Interfaces
{
    public interface IMeterClient
    {
        byte[] Buffer { get; set; }
        int Id { get; set; }
        int ServiceProviderId { get; set; }
        MeterTypeEnum Type { get; set; }
        HighwaterMarks HighWater { get; set; }
        MeterDownloadState DownloadState { get; set; }
        bool MoreDataAvailable { get; set; }
        bool Terminate { get; set; }
        bool RetainInEventQueueOnScheduledDownload { get; set; }
        int SerialNumberVal { get; set; }
        string DBSerialNumber { get; }

        void Close();
        string ToString();
        
    }
}
