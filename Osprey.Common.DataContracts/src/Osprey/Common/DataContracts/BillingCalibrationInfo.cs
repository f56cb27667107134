/*
 * Holds billing calibration settings, and ToByteArray packs them with BinaryWriter as an 8-byte
 * double step, a 4-byte int sample period and a 1-byte flag. That gives 13 bytes, in that order.
 */
using System;
using System.IO;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    public class BillingCalibrationInfo
    {
        public double Step;

        public int BillingCalibrationSamplePeriod;

        public bool DoBillingCalibration;
        public byte[] ToByteArray()
        {
            var ms = new MemoryStream();
            var memoryWriter = new BinaryWriter(ms);
            memoryWriter.Write(Step);
            memoryWriter.Write(BillingCalibrationSamplePeriod);
            memoryWriter.Write(DoBillingCalibration);
            return ms.ToArray();
        }
    }
}
