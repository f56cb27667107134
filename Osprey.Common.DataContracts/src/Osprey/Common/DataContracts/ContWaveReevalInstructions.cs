/*
 * Plain field holder: start and end times, a meter point name and id, optional upper and lower
 * limits with Hist variants, per-channel check flags and four start/stop durations.
 */
namespace Osprey.Common.DataContracts
{
    public class ContWaveReevalInstructions
    {
        public long StartTime;
        public long EndTime;
        public string MeterPointName;
        public int MeterPointId;
        public float? UpperLimit;
        public float? UpperLimitHist;
        public float? LowerLimit;
        public float? LowerLimitHist;
        public bool[] CheckChannel;

        public int PreStartDuration;
        public int PostStartDuration;
        public int PreStopDuration;
        public int PostStopDuration;        
    }
}
