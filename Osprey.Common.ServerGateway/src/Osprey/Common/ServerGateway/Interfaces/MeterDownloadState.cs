/*
 * Tracks where a meter stands in the download queue, from not queued through in progress.
 */
#region

#endregion

namespace Osprey.Common.ServerGateway.Interfaces
{
    public enum MeterDownloadState
    {
        NotQueued = 0,

        Queued = 1,

        InProgress = 2
    }
}
