using System;
using System.IO;

namespace Osprey.Common.DataContracts.DataTables
{
    /// <summary>
    /// This class maps the way the harmonics are stored in the database
    /// Typically this is a single BLOB and not 256 separate values
    ///
    /// This is marked as serializable so it can be used for the harmonics
    /// trends functionality.  The return object will have a property
    /// of this type Array, so it must be serializable
    ///
    /// </summary>
    [Serializable]
    public class HarmonicsAngles
    {
        public float[][] VAngles;
        public float[][] IAngles;

        public static HarmonicsAngles CreateFromBinary(byte[] data, HarmonicMask mask, bool hasCurrentData)
        {
            using (BinaryReader bis = new BinaryReader(new MemoryStream(data)))
            {
                return CreateFromBinary(bis, mask, hasCurrentData);
            }
        }

        public static HarmonicsAngles CreateFromBinary(BinaryReader reader, HarmonicMask mask, bool hasCurrentData)
        {
            // A null mask is treated as new HarmonicMask(true), which then stands for the mask
            // used to pick harmonics.
            mask = mask == null ? new HarmonicMask(true) : mask;
            var harm = new HarmonicsAngles();

            //Ensure final length of array is always 64 - jagged arrays default value is null
            // Otherwise code will fail trying to index array.
            int vhlMax = 64;

            // The stored block is laid out component-major: all 64 harmonics for component 0, then
            // all 64 for component 1, and so on, giving 4 x 64 floats = 1024 bytes per voltage
            // section.
            harm.VAngles = new float[vhlMax][];
            int valueLength = 4;
            for (int complexIndex = 0; complexIndex < valueLength; complexIndex++)
            {
                for (int harmIndex = 0; harmIndex < vhlMax; harmIndex++)
                {
                    // The value is read even for masked-out harmonics so the reader stays aligned
                    // with the block; skipping the read would shift every later value.
                    float val = reader.ReadSingle();
                    if (mask.EnableHarmonic[harmIndex])
                    {
                        // The inner array is created on the first component only; masked-out
                        // harmonics stay null, so callers must check for null before indexing.
                        if (complexIndex == 0)
                            harm.VAngles[harmIndex] = new float[valueLength];

                        harm.VAngles[harmIndex][complexIndex] = val;
                    }
                }
            }

            // Current angles follow the voltage section in the same layout, so the block is 2048
            // bytes when current data is present and 1024 without it.
            if (hasCurrentData)
            {
                harm.IAngles = new float[vhlMax][];
                for (int complexIndex = 0; complexIndex < valueLength; complexIndex++)
                {
                    for (int harmIndex = 0; harmIndex < vhlMax; harmIndex++)
                    {
                        float val = reader.ReadSingle();
                        if (mask.EnableHarmonic[harmIndex])
                        {
                            if (complexIndex == 0)
                                harm.IAngles[harmIndex] = new float[valueLength];

                            harm.IAngles[harmIndex][complexIndex] = val;
                        }
                    }
                }
            }
            return harm;
        }

        /// <summary>
        /// Write the harmonics header list
        /// </summary>
        /// <param name="streamWriterHarmonics"></param>
        public static void WriteCsvHeader(StreamWriter streamWriterHarmonics)
        {
            // Writes one column name per component, not per harmonic; the last name has no
            // trailing comma, so the caller ends the line itself.
            for (int i = 1; i <= 4; i++)
            {
                streamWriterHarmonics.Write("V_ANGLE_{0},", i);
            }
            for (int i = 1; i <= 4; i++)
            {
                streamWriterHarmonics.Write(i < 4 ? "I_ANGLE_{0}," : "I_ANGLE_{0}", i);
            }
        }
    }
}
