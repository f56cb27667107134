/*
 * Holds per-phase accumulated power, squared-voltage and squared-current sums, and
 * GetBillingReading converts them into energy totals using the given scale factors.
 */
using System;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    public class BillingInfo
    {
        public long[] PowerAccumulated;

        public ulong[] V2Accumulated;

        public ulong[] I2Accumulated;

        public long SampleCount;

        public DateTime Timestamp;

        /// <summary>
        /// Returns null when no scale factors are given. Uses the first three entries of each
        /// array. VAh sums each phase's scale factor times sqrt(V²)·sqrt(I²), and Wh sums each
        /// factor times the accumulated power; both sums are divided by 1.8e8. VARh is then
        /// sqrt(VAh² − Wh²), which is NaN whenever |Wh| exceeds VAh.
        /// </summary>
        public BillingReading GetBillingReading(ScaleFactors sf)
        {
            if (sf == null)
            {
                return null;
            }

            var retVal = new BillingReading();
            retVal.Timestamp = Timestamp;

            double va = 0;
            for (int i = 0; i < 3; ++i)
            {
                va += sf.PowerScaleFactors[i] * Math.Sqrt(V2Accumulated[i]) * Math.Sqrt(I2Accumulated[i]);
            }

            retVal.VAh = va / 1.8e8;

            double w = 0;
            for (int i = 0; i < 3; ++i)
            {
                w += sf.PowerScaleFactors[i] * PowerAccumulated[i];
            }

            retVal.Wh = w / 1.8e8;

            retVal.VARh = Math.Sqrt(retVal.VAh * retVal.VAh - retVal.Wh * retVal.Wh);

            return retVal;
        }
    }
}
