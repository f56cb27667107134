/*
 * Decodes a block of 32-bit float harmonic phase angles into per-harmonic arrays of four values,
 * first for voltage and then, if asked, for current. A mask decides which of 64 harmonics are
 * present in the stream. Disabled harmonics read no bytes and stay null in the result, and
 * WriteCsvHeader names the four voltage and four current angle columns.
 */
using System;
using System.IO;
using Osprey.Common.DataContracts.Extensions;

namespace Osprey.Common.DataContracts.DataTables
{
    [Serializable]
    public class HarmonicsAngles
    {
        /// <summary>
        /// Indexed by harmonic (0 to 63) and then by field (0 to 3); entries for masked-out
        /// harmonics are null.
        /// </summary>
        public float[][] VAngles;
        /// <summary>
        /// Same layout as VAngles; stays null when no current data was read.
        /// </summary>
        public float[][] IAngles;

        public static HarmonicsAngles CreateFromBinary(byte[] data, HarmonicMask mask, bool hasCurrentData)
        {
            // The reader, and with it the memory stream, is disposed once parsing returns.
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                return CreateFromBinary(reader, mask, hasCurrentData);
            }
        }

        public static HarmonicsAngles CreateFromBinary(BinaryReader reader, HarmonicMask mask, bool hasCurrentData)
        {
            // Without a mask, one is built with HarmonicMask(true), and its EnableHarmonic flags
            // are used exactly as a supplied mask's would be.
            if (mask == null)
            {
                mask = new HarmonicMask(true);
            }
            var angles = new HarmonicsAngles();
            angles.VAngles = new float[64][];
            // Stream order is field-major: every enabled harmonic's field 0, then every one's
            // field 1, and so on. With only harmonics 1 and 3 enabled, the voltage block is eight
            // floats: V[1][0], V[3][0], V[1][1], V[3][1], up to V[3][3].
            for (var fieldIdx = 0; fieldIdx < 4; fieldIdx++)
            {
                for (var harmIdx = 0; harmIdx < 64; harmIdx++)
                {
                    if (!mask.EnableHarmonic[harmIdx])
                    {
                        continue;
                    }
                    // Each inner array is created on the first field pass so that later passes can
                    // fill it; this relies on the mask giving the same answer on every pass.
                    if (fieldIdx == 0)
                    {
                        angles.VAngles[harmIdx] = new float[4];
                    }
                    angles.VAngles[harmIdx][fieldIdx] = reader.ReadSingle();
                }
            }
            // The current block follows the voltage block with the same mask and order, so this
            // flag has to match what the stream holds.
            if (hasCurrentData)
            {
                angles.IAngles = new float[64][];
                for (var fieldIdx = 0; fieldIdx < 4; fieldIdx++)
                {
                    for (var harmIdx = 0; harmIdx < 64; harmIdx++)
                    {
                        if (!mask.EnableHarmonic[harmIdx])
                        {
                            continue;
                        }
                        if (fieldIdx == 0)
                        {
                            angles.IAngles[harmIdx] = new float[4];
                        }
                        angles.IAngles[harmIdx][fieldIdx] = reader.ReadSingle();
                    }
                }
            }
            return angles;
        }

        /// <summary>
        /// Writes no newline; every header but the last current one ends in a comma.
        /// </summary>
        public static void WriteCsvHeader(StreamWriter streamWriterHarmonics)
        {
            // Column numbers are 1-based while the field indices above are 0-based, giving
            // V_ANGLE_1 to V_ANGLE_4 and then I_ANGLE_1 to I_ANGLE_4.
            for (var fieldIdx = 1; fieldIdx <= 4; fieldIdx++)
            {
                streamWriterHarmonics.Write("V_ANGLE_{0},", fieldIdx);
            }
            for (var fieldIdx = 1; fieldIdx <= 4; fieldIdx++)
            {
                streamWriterHarmonics.Write(fieldIdx < 4 ? "I_ANGLE_{0}," : "I_ANGLE_{0}", fieldIdx);
            }
        }
    }
}
