using System;

namespace PQDif.Physical
{
    /// <summary>
    /// Element kinds; the numeric value is written as a single byte in each element header, so
    /// values must fit in 0..255.
    /// </summary>
    public enum PQDifElementType
    {
        ID_ELEMENT_TYPE_NONE = 0,
        ID_ELEMENT_TYPE_COLLECTION = 1,
        ID_ELEMENT_TYPE_SCALAR = 2,
        ID_ELEMENT_TYPE_VECTOR = 3
    }

    /// <summary>
    /// Physical storage types; each value is cast to a byte in the element header, so the numbers
    /// must stay below 256.
    /// </summary>
    public enum PQDifPhysicalType
    {
        ID_PHYS_TYPE_BOOLEAN1 = 1,
        ID_PHYS_TYPE_BOOLEAN2 = 2,
        ID_PHYS_TYPE_BOOLEAN4 = 3,
        ID_PHYS_TYPE_CHAR1 = 10,
        ID_PHYS_TYPE_CHAR2 = 11,
        ID_PHYS_TYPE_INTEGER1 = 20,
        ID_PHYS_TYPE_INTEGER2 = 21,
        ID_PHYS_TYPE_INTEGER4 = 22,
        ID_PHYS_TYPE_UNS_INTEGER1 = 30,
        ID_PHYS_TYPE_UNS_INTEGER2 = 31,
        ID_PHYS_TYPE_UNS_INTEGER4 = 32,
        ID_PHYS_TYPE_REAL4 = 40,
        ID_PHYS_TYPE_REAL8 = 41,
        ID_PHYS_TYPE_COMPLEX8 = 42,
        ID_PHYS_TYPE_COMPLEX16 = 43,
        ID_PHYS_TYPE_TIMESTAMPPQDIF = 50,
        ID_PHYS_TYPE_GUID = 60,
        ID_PHYS_TYPE_NONE = 200,
        ID_PHYS_TYPE_ANY = 201
    }

#if PQDIF_DTO_VERSION // other version of PQDifElement.cs; only the enums above are built
    /// <summary>
    /// Base of the element tree; the encoder reads ElementType to pick the concrete subclass and
    /// casts to it.
    /// </summary>
    public abstract class PQDifElement
    {
        public PQDifElementType ElementType { get; set; }
        public PQDifPhysicalType PhysicalType { get; set; }
        public Guid ElementTag { get; set; }
        /// <summary>
        /// Overwritten by the encoder with the offset of this element's header within the record
        /// data.
        /// </summary>
        public int BodyPosition { get; set; }
        public Guid PQDifRecordSignature { get; set; }
        public PQDifRecordType PQDifRecordType { get; set; }
        public string? Name { get; set; } // user friendly name
    }
#endif
}
