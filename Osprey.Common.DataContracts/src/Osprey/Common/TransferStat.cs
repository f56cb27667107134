/*
 * Plain record of one transfer: its byte count, transfer and RPC timings, overhead time and
 * resulting speed.
 */
using static Osprey.Common.OspreyLogManager;

namespace Osprey.Common
{
    public class TransferStat
    {
        public int TransferredBytes;

        public double TransferMilliseconds;

        public int RpcMilliseconds;

        public int OverheadMilliseconds;
        public double TransferSpeed;
    }
}
