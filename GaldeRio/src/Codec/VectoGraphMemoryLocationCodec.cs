using System;
using GaldeRio.RecordTypes;

namespace GaldeRio.Codec
{
    /// <summary>
    /// Encoder/decoder for memory location data.
    /// A memory section will be decoded into multiple memory locations.
    /// </summary>
    public static class VectoGraphMemoryLocationCodec
    {
        /// <summary>
        /// Decodes the virtual record that this memory location represents.
        /// </summary>
        /// <returns>Virtual Record.</returns>
        /// <param name="location">Encoded memory location.</param>
        /// <param name="configuration">Configuration.</param>
        public static VectoGraphVirtualRecorder DecodeVR(UInt16 location, VectoGraphConfiguration configuration)
        {
            // Bits 12 to 14 carry the slot id, so it is always 0 to 7, matching the eight VR
            // slots; bit 15 is excluded by the mask. Example: 0xB123 gives slot 3.
            int vr = (location >> 12) & 0x7;
            return configuration.GetVirtualRecorderFromSlotId(vr);
        }

        /// <summary>
        /// Decodes the start of record indicator from a memory location.
        /// </summary>
        /// <returns><c>true</c>, if this memory location indicates the start of record, <c>false</c> otherwise.</returns>
        /// <param name="location">Encoded memory location.</param>
        public static bool DecodeIsRecordStart(UInt16 location)
        {
            // Only bit 15 survives the shift of a 16-bit value, so the result is 0 or 1. Example:
            // 0x8000 is a start, 0x7FFF is not.
            return (location >> 15) > 0;
        }

        /// <summary>
        /// Decodes the location as a byte offset from the start of the memory section.
        /// </summary>
        /// <returns>Memory location.</returns>
        /// <param name="location">Encoded memory location.</param>
        public static int DecodeValue(UInt16 location)
        {
            // The low 12 bits give an offset from 0 to 4095, independent of the slot and start
            // bits. Example: 0xB123 gives 0x123 = 291.
            return location & 0x0FFF;
        }
    }
}
