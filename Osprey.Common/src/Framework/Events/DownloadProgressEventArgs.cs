/*
 * Event data reporting how many bytes a download expects and has received.
 */
using System;

namespace Osprey.Common.Framework.Events
{
    public class DownloadProgressEventArgs : EventArgs
    {
        public int TotalBytesToDownload { get; set; }

        public int TotalBytesReceived { get; set; }
    }
}
