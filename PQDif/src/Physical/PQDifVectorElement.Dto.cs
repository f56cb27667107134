/*
 * Holds a vector element's values as boxed objects with an explicit Length. The encoder writes
 * exactly Length entries, and for CHAR1 and CHAR2 vectors it serializes the text that StringValue
 * rebuilds.
 */
using System;
using System.Text;

namespace PQDif.Physical
{
    public class PQDifVectorElement : PQDifElement
    {
        public int Length { get; set; }
        public object[] Values { get; set; } = Array.Empty<object>();

        public string StringValue
        {
            get
            {
                if (PhysicalType != PQDifPhysicalType.ID_PHYS_TYPE_CHAR1 && PhysicalType != PQDifPhysicalType.ID_PHYS_TYPE_CHAR2)
                    throw new Exception("Can only make string from PQDifVectorElment of physical type PQDifPhysicalType.CHAR1 or PQDifPhysicalType.CHAR2.");

                // Each of the first Length values is unboxed as a byte, so they must be stored as
                // boxed bytes. CHAR1 decodes them as ASCII and CHAR2 as UTF-16 little-endian.
                byte[] buffer = new byte[Length];

                for (int i = 0; i < Length; i++)
                    buffer[i] = (byte)Values[i]; // cast to byte works for CHAR1 and CHAR2

                Encoding encoding = PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR1 ? Encoding.ASCII : Encoding.Unicode;
                return encoding.GetString(buffer);
            }
        }

        public override string? ToString()
        {
            return $"{Name}: Length = {Length}, Vector Position = {BodyPosition}";
        }
    }
}
