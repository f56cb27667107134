/*
 * Builds a fixed table of vendor identifiers: each public static readonly field is a PQDifGuid
 * that pairs a 128-bit System.Guid with the field's own identifier as text and a readable label,
 * plus element-type, physical-type, boolean and null arguments that are the same for every entry.
 * The fields are created once, when the enclosing static class's static fields are first
 * initialized, and every reader of a field then gets that same instance. Nothing is computed or
 * looked up here; the only logic is how each Guid constructor call packs its literal parts into a
 * value.
 */
using PQDif.Util;
using System;

namespace PQDif.Tag
{
    public static partial class PQDifTagOptions
    {
        public static partial class AllOptions
        {
            public static partial class TagVendorIDOptions
            {
                // definitions of basic vendor identifiers for records and element
                public static readonly PQDifGuid ID_VENDOR_NONE = new PQDifGuid(new Guid(0xe6b51701, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_NONE", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Default Vendor", null);
                /// <summary>
                /// The first argument is a hex literal above int.MaxValue, so its type is uint, and
                /// with the ushort casts C# picks the Guid(uint, ushort, ushort, byte×8) overload;
                /// the parts map straight to the standard text form, here
                /// fa2847f5-27dc-4658-b12e-80b4c0dfef3d, with the first two of the eight bytes
                /// forming the fourth group.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_A_EBERLE = new PQDifGuid(new Guid(0xfa2847f5, (ushort)0x27dc, (ushort)0x4658, 0xb1, 0x2e, 0x80, 0xb4, 0xc0, 0xdf, 0xef, 0x3d), "ID_VENDOR_A_EBERLE", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "A. Eberle", null);
                /// <summary>
                /// The second argument repeats the field identifier as text; if the field is
                /// renamed, this string has to change with it, because the compiler does not check
                /// that the two agree.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_BMR = new PQDifGuid(new Guid(0x42e6bd66, (ushort)0xdcf7, (ushort)0x4f8b, 0xbc, 0xe8, 0xa5, 0xf9, 0x47, 0x8e, 0x48, 0x7c), "ID_VENDOR_BMR", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "BMR", null);
                /// <summary>
                /// The eight trailing arguments are plain bytes, written in the order they appear
                /// in the last two groups of the text form; a 0x00 among them, as here, is an
                /// ordinary byte value with no special handling.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_MIKRONIKA = new PQDifGuid(new Guid(0x44db8965, (ushort)0xf196, (ushort)0x4414, 0xa3, 0x71, 0x15, 0x83, 0x99, 0xc1, 0x00, 0x69), "ID_VENDOR_MIKRONIKA", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Mikronika", null);
                /// <summary>
                /// Apart from the Guid, the identifier text and the label, every entry in this
                /// class passes the same four arguments: element type NONE, physical type GUID,
                /// false and null, so a new entry should copy those four as they stand.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_ABB = new PQDifGuid(new Guid(0xe5815120, (ushort)0xf105, (ushort)0x4683, 0xa4, 0x14, 0x33, 0xd6, 0x6b, 0x33, 0xce, 0xf8), "ID_VENDOR_ABB", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "ASEA Brown Boveri", null);
                /// <summary>
                /// Its last three parts match those of an entry further down whose first part is
                /// 0x80c4a722; only the first 32 bits tell the two apart, so the first part is the
                /// value to check when adding a neighbour of either.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_ACTL = new PQDifGuid(new Guid(0x80c4a761, (ushort)0x2816, (ushort)0x11d4, 0x8a, 0xb4, 0x00, 0x40, 0x05, 0x69, 0x8d, 0x26), "ID_VENDOR_ACTL", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "", null);
                /// <summary>
                /// Here the first part 0x650F988F fits in int and the casts are to short, so the
                /// Guid(int, short, short, byte×8) overload is used; it lays out the same bits as
                /// the unsigned overload, giving 650f988f-378c-47b8-baed-cccb3f959ad7.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_ADVANTECH = new PQDifGuid(new Guid(0x650F988F, (short)0x378C, (short)0x47B8, 0xBA, 0xED, 0xCC, 0xCB, 0x3F, 0x95, 0x9A, 0xD7), "ID_VENDOR_ADVANTECH", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Advantech", null);
                /// <summary>
                /// The signed form only compiles while every cast constant fits its type: casting a
                /// second or third part of 0x8000 or more to short is a compile-time error, so such
                /// values need the uint and ushort form; the leading zero of 0x067F350B still
                /// prints, as 067f350b.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_ALPESTECHNOLOGIES = new PQDifGuid(new Guid(0x067F350B, (short)0x5C9E, (short)0x4537, 0xA0, 0x51, 0xB9, 0x52, 0xCE, 0x43, 0xD7, 0x6F), "ID_VENDOR_ALPESTECHNOLOGIES", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Alpes Technologies", null);
                /// <summary>
                /// Hex digit case in these literals has no effect: lower-case here and upper-case
                /// on other lines give equal numeric values, and a Guid's default text form prints
                /// lower-case either way.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_AMETEK = new PQDifGuid(new Guid(0x8d57862e, (ushort)0x4a7a, (ushort)0x4b1e, 0xb7, 0xe8, 0xf7, 0xc9, 0x00, 0x11, 0xef, 0x3f), "ID_VENDOR_AMETEK", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Ametek Power Instruments", null);
                public static readonly PQDifGuid ID_VENDOR_ARBITER = new PQDifGuid(new Guid(0x81bbfe63, (ushort)0xd3cd, (ushort)0x40fa, 0xb2, 0x4b, 0x33, 0x2b, 0xb2, 0xa2, 0x5b, 0xd4), "ID_VENDOR_ARBITER", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Arbiter Systems", null);
                /// <summary>
                /// Opens a run whose last three parts equal those of ID_VENDOR_NONE (0xf747,
                /// 0x11cf, then 9d 89 00 80 c7 2e 70 a3) and whose first part counts up from
                /// 0xe6b51701 on that entry; here it is 0xe6b51702.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_BMI = new PQDifGuid(new Guid(0xe6b51702, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_BMI", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Basic Measuring Instruments", null);
                /// <summary>
                /// Run value 0xe6b51703; the fields are ordered by identifier, not by this counter,
                /// so the run is spread through the list rather than kept together.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_BPA = new PQDifGuid(new Guid(0xe6b51703, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_BPA", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Bonneville Power Authority", null);
                public static readonly PQDifGuid ID_VENDOR_CAMILLEBAUER = new PQDifGuid(new Guid(0x87a75537, (ushort)0xdf9f, (ushort)0x45fe, 0x80, 0x96, 0x79, 0x78, 0x0a, 0x0c, 0x9c, 0xe1), "ID_VENDOR_CAMILLEBAUER", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Camille Bauer Metrawatt", null);
                /// <summary>
                /// Run value 0xe6b51704; only the last hex digit of the first part differs from the
                /// other run entries, so a copied line must have that digit changed or two fields
                /// end up holding equal Guids.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_CESI = new PQDifGuid(new Guid(0xe6b51704, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_CESI", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "", null);
                /// <summary>
                /// A first part of 0xB12B64C6 is above 0x7FFFFFFF, so it is uint and needs the
                /// ushort casts used here; the signed overload could not take it.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_CESINEL = new PQDifGuid(new Guid(0xB12B64C6, (ushort)0x1E0E, (ushort)0x4440, 0xB1, 0x01, 0xD5, 0xF5, 0x0F, 0xB9, 0x17, 0xCD), "ID_VENDOR_CESINEL", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "CESINEL", null);
                /// <summary>
                /// Run value 0xe6b51705; together with the next two lines (0x...06 and 0x...07)
                /// this is one of the few stretches where identifier order and counter order agree.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_COOPER = new PQDifGuid(new Guid(0xe6b51705, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_COOPER", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Cooper Power Systems", null);
                public static readonly PQDifGuid ID_VENDOR_DCG = new PQDifGuid(new Guid(0xe6b51706, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_DCG", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "", null);
                public static readonly PQDifGuid ID_VENDOR_DRANETZ = new PQDifGuid(new Guid(0xe6b51707, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_DRANETZ", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Dranettz Technologies", null);
                public static readonly PQDifGuid ID_VENDOR_EATON = new PQDifGuid(new Guid(0x9732dc7f, (ushort)0x449b, (ushort)0x4928, 0xae, 0x82, 0x41, 0xd0, 0x3b, 0x5b, 0x4a, 0x8d), "ID_VENDOR_EATON", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Eaton", null);
                public static readonly PQDifGuid ID_VENDOR_ECAMEC = new PQDifGuid(new Guid(0xF52E7577, (ushort)0xF281, (ushort)0x4D18, 0xB4, 0x0C, 0xE5, 0x16, 0xBA, 0xA2, 0x33, 0x62), "ID_VENDOR_ECAMEC", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Ecamec Tecnologia", null);
                /// <summary>
                /// Run value 0xe6b51708.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_EDF = new PQDifGuid(new Guid(0xe6b51708, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_EDF", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "?lectricit? de France", null);
                /// <summary>
                /// The first part 0x5AFAD18D fits in int, but with ushort parts only the unsigned
                /// overload applies, and the positive int constant converts implicitly to uint, so
                /// the value is the same as written.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_EDMI = new PQDifGuid(new Guid(0x5AFAD18D, (ushort)0xE143, (ushort)0x4032, 0x8A, 0x50, 0x33, 0x32, 0x41, 0x75, 0x4A, 0x84), "ID_VENDOR_EDMI", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "EDMI", null);
                public static readonly PQDifGuid ID_VENDOR_ELCOM = new PQDifGuid(new Guid(0xf7e9eb70, (ushort)0x6f1d, (ushort)0x11d6, 0x9c, 0xb3, 0x00, 0x20, 0xe0, 0x10, 0x45, 0x3b), "ID_VENDOR_ELCOM", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Elcom", null);
                public static readonly PQDifGuid ID_VENDOR_ELECTRO_INDUSTRIES = new PQDifGuid(new Guid(0x3F39084A, (ushort)0xA2BE, (ushort)0x4AA0, 0x9B, 0x06, 0x08, 0xCD, 0x27, 0x3D, 0x2B, 0x55), "ID_VENDOR_ELECTRO_INDUSTRIES", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Electro Industries", null);
                /// <summary>
                /// Run value 0xe6b5170a, ten in its last hex digit; it sits above the 0xe6b51709
                /// entry because the list goes by identifier, so scanning nearby lines is not
                /// enough to see which counter values are taken.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_ELECTROTEK = new PQDifGuid(new Guid(0xe6b5170a, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_ELECTROTEK", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Electrotek Concepts", null);
                /// <summary>
                /// Signed form as well: 0x3D01D792 fits in int and the shorts 0x3944 and 0x45D0 are
                /// both below 0x8000.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_ELSPEC = new PQDifGuid(new Guid(0x3D01D792, (short)0x3944, (short)0x45D0, 0xAC, 0x02, 0x12, 0x28, 0x6C, 0x31, 0x3B, 0x5A), "ID_VENDOR_ELSPEC", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Elspec", null);
                public static readonly PQDifGuid ID_VENDOR_EMAX = new PQDifGuid(new Guid(0x24B36513, (ushort)0x90B8, (ushort)0x4340, 0x92, 0x8A, 0x10, 0xF4, 0x90, 0x29, 0x01, 0xB9), "ID_VENDOR_EMAX", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "E-Max Instruments", null);
                /// <summary>
                /// Signed form again: 0x549F6A7F fits in int and the short-cast parts 0x5334 and
                /// 0x4C90 are below 0x8000, so this compiles and gives
                /// 549f6a7f-5334-4c90-9f77-a6cea7f30465.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_ENERNEX = new PQDifGuid(new Guid(0x549F6A7F, (short)0x5334, (short)0x4C90, 0x9F, 0x77, 0xA6, 0xCE, 0xA7, 0xF3, 0x04, 0x65), "ID_VENDOR_ENERNEX", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "EnerNex Corporation", null);
                public static readonly PQDifGuid ID_VENDOR_ENTSO_E = new PQDifGuid(new Guid(0x601954B3, (ushort)0xB517, (ushort)0x4641, 0x91, 0x54, 0x52, 0xE8, 0xD6, 0x8E, 0xC0, 0x5D), "ID_VENDOR_ENTSO_E", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "European Network of Transmission System Operators for Electricity", null);
                /// <summary>
                /// Run value 0xe6b51709, placed below the 0x...0a entry on an earlier line.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_EPRI = new PQDifGuid(new Guid(0xe6b51709, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_EPRI", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Electric Power Research Institute", null);
                /// <summary>
                /// Run value 0xe6b5170b.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_FLUKE = new PQDifGuid(new Guid(0xe6b5170b, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_FLUKE", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Fluke Instruments", null);
                /// <summary>
                /// Shares its last eight bytes (a4 b3 44 45 53 54 00 00) with the entry whose first
                /// part is 0x609acec0; the second and third parts differ as well, so the first
                /// three parts together keep the two apart.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_GE = new PQDifGuid(new Guid(0x5202bd00, (short)0x245c, (short)0x11d5, 0xa4, 0xb3, 0x44, 0x45, 0x53, 0x54, 0x00, 0x00), "ID_VENDOR_GE", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "General Electric US", null);
                public static readonly PQDifGuid ID_VENDOR_GMC = new PQDifGuid(new Guid(0xCD0FD6E6, (ushort)0xBCB9, (ushort)0x47AC, 0xBF, 0x65, 0x9F, 0x2E, 0x26, 0x1C, 0xA1, 0x05), "ID_VENDOR_GMC", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Gossen Metrawatt", null);
                public static readonly PQDifGuid ID_VENDOR_HIOKI = new PQDifGuid(new Guid(0x816C20DA, (ushort)0xED92, (ushort)0x4602, 0x9D, 0x4A, 0xCD, 0x71, 0x86, 0x64, 0x43, 0x51), "ID_VENDOR_HIOKI", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "HIOKI Corporation", null);
                /// <summary>
                /// Run value 0xe6b5170c.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_HYDROQUEBEC = new PQDifGuid(new Guid(0xe6b5170c, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_HYDROQUEBEC", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Hydro-Qu?bec", null);
                /// <summary>
                /// Run value 0xe6b5170d.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_IEEE = new PQDifGuid(new Guid(0xe6b5170d, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_IEEE", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE", null);
                /// <summary>
                /// Run value 0xe6b5170e.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_KREISSJOHNSON = new PQDifGuid(new Guid(0xe6b5170e, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_KREISSJOHNSON", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Kreiss-Johnson Technolgies", null);
                /// <summary>
                /// Signed form with 0x129C0835, 0x6870 and 0x4F2C, each within range for int and
                /// short respectively.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_LANDIS_GYR = new PQDifGuid(new Guid(0x129C0835, (short)0x6870, (short)0x4F2C, 0x9A, 0x66, 0x07, 0x91, 0xD1, 0x31, 0xA1, 0x84), "ID_VENDOR_LANDIS_GYR", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Landis+Gyr", null);
                /// <summary>
                /// Other half of the pair noted above: same last three parts as the entry with
                /// first part 0x80c4a761, differing only in the first part.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_LEM = new PQDifGuid(new Guid(0x80c4a722, (ushort)0x2816, (ushort)0x11d4, 0x8a, 0xb4, 0x00, 0x40, 0x05, 0x69, 0x8d, 0x26), "ID_VENDOR_LEM", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "LEM", null);
                public static readonly PQDifGuid ID_VENDOR_MEGGER = new PQDifGuid(new Guid(0x86B2A599, (ushort)0x1CB3, (ushort)0x4707, 0xBF, 0xE3, 0xC8, 0x6A, 0xF4, 0xE3, 0x1E, 0xF7), "ID_VENDOR_MEGGER", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Megger", null);
                public static readonly PQDifGuid ID_VENDOR_METONE = new PQDifGuid(new Guid(0xb5b5da61, (ushort)0xe2e1, (ushort)0x11d4, 0x82, 0xd9, 0x00, 0xe0, 0x98, 0x72, 0xa0, 0x94), "ID_VENDOR_METONE", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "", null);
                /// <summary>
                /// Run value 0xe6b5170f, the last step that changes only the final hex digit.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_METROSONIC = new PQDifGuid(new Guid(0xe6b5170f, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_METROSONIC", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Metrosonic", null);
                public static readonly PQDifGuid ID_VENDOR_METRUM = new PQDifGuid(new Guid(0xc527d1a4, (ushort)0xa227, (ushort)0x4af4, 0x99, 0x61, 0x63, 0x9b, 0x5e, 0x0e, 0x67, 0xe9), "ID_VENDOR_METRUM", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Metrum AB", null);
                public static readonly PQDifGuid ID_VENDOR_NEXANT = new PQDifGuid(new Guid(0x84c6047f, (ushort)0xf929, (ushort)0x4f43, 0xb6, 0x4e, 0x40, 0xd4, 0x06, 0xbf, 0x0d, 0xb9), "ID_VENDOR_NEXANT", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Nexant Inc", null);
                public static readonly PQDifGuid ID_VENDOR_ORL = new PQDifGuid(new Guid(0xf6cae1ef, (ushort)0xc947, (ushort)0x4f11, 0xa3, 0x89, 0xf7, 0x5c, 0x87, 0x09, 0x05, 0xbd), "ID_VENDOR_ORL", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Outram Research", null);
                /// <summary>
                /// Pairs with the entry whose first part is 0x5202bd00: the same eight trailing
                /// bytes, with second and third parts 0x993d and 0x11d4 here against 0x245c and
                /// 0x11d5 there.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_PMI = new PQDifGuid(new Guid(0x609acec0, (ushort)0x993d, (ushort)0x11d4, 0xa4, 0xb3, 0x44, 0x45, 0x53, 0x54, 0x00, 0x00), "ID_VENDOR_PMI", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Power Monitors", null);
                /// <summary>
                /// Run value 0xe6b51710: 0x0f + 1 carries into the next hex digit, giving 0x10, the
                /// sixteenth value counted from 0xe6b51701.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_PML = new PQDifGuid(new Guid(0xe6b51710, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_PML", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Power Measurement", null);
                /// <summary>
                /// Run value 0xe6b51711.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_PSI = new PQDifGuid(new Guid(0xe6b51711, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_PSI", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "PSI Solutions", null);
                /// <summary>
                /// Signed form: 0x4E354A9B fits in int, and 0x2AD0 and 0x463F fit in short.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_PSL = new PQDifGuid(new Guid(0x4E354A9B, (short)0x2AD0, (short)0x463F, 0x9C, 0x08, 0x52, 0xA8, 0xFF, 0x9D, 0x51, 0x49), "ID_VENDOR_PSL", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Power Standards Labs", null);
                /// <summary>
                /// Run value 0xe6b51712.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_PTI = new PQDifGuid(new Guid(0xe6b51712, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_PTI", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Powe Technologies", null);
                /// <summary>
                /// Run value 0xe6b51713.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_PUBLICDOMAIN = new PQDifGuid(new Guid(0xe6b51713, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_PUBLICDOMAIN", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Open Source or Public Domain", null);
                public static readonly PQDifGuid ID_VENDOR_QUALITROL = new PQDifGuid(new Guid(0x92b87689, (ushort)0xf1ad, (ushort)0x4088, 0xb8, 0x5b, 0x15, 0xda, 0x81, 0x96, 0x4b, 0x6f), "ID_VENDOR_QUALITROL", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Qualitrol", null);
                /// <summary>
                /// Run value 0xe6b51714.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_RPM = new PQDifGuid(new Guid(0xe6b51714, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_RPM", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Reliable Power Meters", null);
                /// <summary>
                /// Shares its last three parts (0x7fdb, 0x11d3, 9b 39 00 40 05 2c 2d 28) with the
                /// entry whose first part is 0xE2DA5082, one higher than 0xe2da5081 here.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_SATEC = new PQDifGuid(new Guid(0xe2da5081, (ushort)0x7fdb, (ushort)0x11d3, 0x9b, 0x39, 0x00, 0x40, 0x05, 0x2c, 0x2d, 0x28), "ID_VENDOR_SATEC", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "SATEC", null);
                public static readonly PQDifGuid ID_VENDOR_SCHNEIDER_ELECTRIC = new PQDifGuid(new Guid(0x2a8b3149, (ushort)0xef5c, (ushort)0x480e, 0xa9, 0x13, 0xbf, 0x30, 0x25, 0x57, 0x2a, 0xaa), "ID_VENDOR_SCHNEIDER_ELECTRIC", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Schneider Electric", null);
                public static readonly PQDifGuid ID_VENDOR_SEL = new PQDifGuid(new Guid(0x902096b3, (ushort)0x57e8, (ushort)0x4d57, 0x90, 0xba, 0xed, 0x4b, 0x63, 0xbd, 0x8a, 0x6d), "ID_VENDOR_SEL", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Schweitzer Engineering Labs", null);
                /// <summary>
                /// Signed form: 0x19E5093C fits in int, and the leading zero of (short)0x0A4B
                /// prints in the text form as 0a4b.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_SIEMENS = new PQDifGuid(new Guid(0x19E5093C, (short)0x0A4B, (short)0x4BE4, 0xBF, 0xE7, 0xF1, 0xFC, 0x98, 0xBE, 0x13, 0xBB), "ID_VENDOR_SIEMENS", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Siemens", null);
                /// <summary>
                /// 0xBABAF201 is above int range, so it is uint; the second part 0x02EA keeps its
                /// leading zero in the text form, as 02ea.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_SOCOMEC = new PQDifGuid(new Guid(0xBABAF201, (ushort)0x02EA, (ushort)0x4E11, 0x80, 0xA9, 0x45, 0x55, 0xEB, 0xF8, 0x41, 0x09), "ID_VENDOR_SOCOMEC", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Socomec", null);
                /// <summary>
                /// Run value 0xe6b51715.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_SQUAREDPOWERLOGIC = new PQDifGuid(new Guid(0xe6b51715, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_SQUAREDPOWERLOGIC", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Square D PowerLogic", null);
                public static readonly PQDifGuid ID_VENDOR_SST = new PQDifGuid(new Guid(0x987a7255, (ushort)0xcb3a, (ushort)0x418a, 0x84, 0xf8, 0x58, 0x84, 0x93, 0xc5, 0x5f, 0x23), "ID_VENDOR_SST", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "SoftSwitching Technologies", null);
                /// <summary>
                /// Run value 0xe6b51716, the highest in the run; each counter value from 0xe6b51701
                /// to 0xe6b51716 is used exactly once in this class.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_TELOG = new PQDifGuid(new Guid(0xe6b51716, (ushort)0xf747, (ushort)0x11cf, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_VENDOR_TELOG", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Telog Instruments", null);
                /// <summary>
                /// Its last six bytes 44 45 53 54 00 00 match the tail of two other entries, but
                /// the two bytes before them, ac 3e, differ from their a4 b3, so all three Guids
                /// are distinct.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_TRINERGI = new PQDifGuid(new Guid(0x0fd5a3a8, (ushort)0xd73a, (ushort)0x11d2, 0xac, 0x3e, 0x44, 0x45, 0x53, 0x54, 0x00, 0x00), "ID_VENDOR_TRINERGI", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Beving/Trinergi", null);
                public static readonly PQDifGuid ID_VENDOR_UNIPOWER = new PQDifGuid(new Guid(0xbea1af55, (ushort)0x4786, (ushort)0x73de, 0xd0, 0x41, 0x73, 0xbf, 0xc3, 0xf5, 0xa0, 0x3a), "ID_VENDOR_UNIPOWER", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Unipower AB", null);
                /// <summary>
                /// Upper-case counterpart of the entry with first part 0xe2da5081: values compare
                /// by number, so 0xE2DA5082 here is simply that value plus one, with every other
                /// part equal.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_WPT = new PQDifGuid(new Guid(0xE2DA5082, (ushort)0x7FDB, (ushort)0x11D3, 0x9B, 0x39, 0x00, 0x40, 0x05, 0x2C, 0x2D, 0x28), "ID_VENDOR_WPT", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Global Power Technolgies/World Powe Technolgies", null);
                /// <summary>
                /// As the last initializer, this runs after every entry above it, since static
                /// field initializers in one declaration execute in textual order; an initializer
                /// could use an earlier field, but reading a later one from it would see null.
                /// </summary>
                public static readonly PQDifGuid ID_VENDOR_JALTENIA = new PQDifGuid(new Guid(0xA83B0042, (ushort)0x8B21, (ushort)0x4DCB, 0x98, 0xEA, 0x1E, 0xA2, 0xEC, 0x85, 0x6E, 0x5F), "ID_VENDOR_JALTENIA", PQDif.Physical.PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDif.Physical.PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "JalteNia", null);
            }
        }
    }
}
