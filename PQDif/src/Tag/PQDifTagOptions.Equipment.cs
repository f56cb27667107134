/*
 * Holds a fixed table of equipment identifiers as static readonly PQDifGuid fields nested in the
 * partial PQDifTagOptions.AllOptions.TagEquipmentIDOptions classes, with no methods and no mutable
 * state. Each field pairs a System.Guid with a name string, an element type, a physical type, a
 * boolean flag and a description, and passes null last. Every entry here uses
 * ID_ELEMENT_TYPE_NONE, ID_PHYS_TYPE_GUID and false, so entries differ only in GUID, name and
 * description. Within this part the static initializers run in textual order. C# leaves the order
 * of parts of a partial class unspecified, so no field here should read one declared in another
 * part.
 */
using System;

using PQDifGuid = PQDif.Util.PQDifGuid;

using PQDif.Physical;


namespace PQDif.Tag
{
    public static partial class PQDifTagOptions
    {
        public static partial class AllOptions
        {
            // These tag definitions are formed from files on the ORG PQDif
            //  website from http://www.pqres.org/pqdif?catid=tags

            public static partial class TagEquipmentIDOptions
            {
                /// <summary>
                /// 2708059762u is above int.MaxValue (2147483647), so only the Guid(uint, ushort,
                /// ushort, byte × 8) constructor accepts it. C# would type the bare literal as uint
                /// anyway, so the suffix does not change which overload runs. The second argument
                /// repeats the field identifier, and unlike many entries below, the description is
                /// not blank.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_NONE = new PQDifGuid(
                    new Guid( 2708059762u, 27253, 16777, 167, 142, 116, 159, 249, 133, 78, 15 ), 
                    "ID_EQUIP_NONE",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Default Equipment", null );

                
                /// <summary>
                /// Every component fits the signed ranges (1375911172 ≤ 2147483647, and 9308 and
                /// 4565 ≤ 32767), so C# picks Guid(int, short, short, byte × 8) by identity
                /// conversion. For non-negative inputs that overload stores the same 128-bit value
                /// the unsigned one would. The last ten components match four other fields in this
                /// class, so only the first number tells them apart.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ACUMENTRICS_CONTROL = new PQDifGuid(
                    new Guid( 1375911172, 9308, 4565, 164, 179, 68, 69, 83, 84, 0, 0 ),
                    "ID_EQUIP_ACUMENTRICS_CONTROL",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2461505403u exceeds int.MaxValue, so the unsigned constructor is used. The
                /// remaining values (3074, 18278 and the eight bytes) fit ushort and byte by
                /// constant conversion, so no casts are written.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM4017 = new PQDifGuid(
                    new Guid( 2461505403u, 3074, 18278, 149, 207, 221, 55, 156, 174, 180, 23 ),
                    "ID_EQUIP_ADVANTECH_ADAM4017",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Advantech ADAM 4017", null );


                /// <summary>
                /// 805836062, 8983 and 17413 all fit the signed types, so this entry goes through
                /// the int/short overload. While the literals stay non-negative, switching
                /// overloads would not change the resulting identifier.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM4018 = new PQDifGuid(
                    new Guid( 805836062, 8983, 17413, 165, 158, 231, 179, 178, 6, 103, 169 ),
                    "ID_EQUIP_ADVANTECH_ADAM4018",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Advantech ADAM 4018", null );


                /// <summary>
                /// The element type, physical type and false flag are the same three values used by
                /// every field in this class. Adding an entry means copying those unchanged and
                /// supplying only a new GUID, name and description.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM4018M = new PQDifGuid(
                    new Guid( 974845959, 4935, 17912, 150, 106, 244, 129, 198, 174, 32, 142 ),
                    "ID_EQUIP_ADVANTECH_ADAM4018M",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Advantech ADAM 4018M", null );


                /// <summary>
                /// The description here is the empty literal rather than null. Null appears only in
                /// the seventh position, in this and every other entry.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM4050 = new PQDifGuid(
                    new Guid( 2450654829u, 60005, 18302, 191, 149, 228, 160, 6, 109, 37, 206 ),
                    "ID_EQUIP_ADVANTECH_ADAM4050",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2344239467u forces the unsigned overload. The 42988 in second position would
                /// also rule out the signed one on its own, since it exceeds short.MaxValue 32767.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM4052 = new PQDifGuid(
                    new Guid( 2344239467u, 42988, 17942, 139, 143, 89, 254, 215, 73, 50, 61 ),
                    "ID_EQUIP_ADVANTECH_ADAM4052",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Advantech ADAM 4052", null );


                /// <summary>
                /// Both 3693721663u (above 2147483647) and 48830 (above 32767) lie outside the
                /// signed ranges, so Guid(uint, ushort, ushort, …) is the only applicable
                /// constructor.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM4053 = new PQDifGuid(
                    new Guid( 3693721663u, 48830, 19699, 179, 251, 0, 220, 99, 98, 109, 217 ),
                    "ID_EQUIP_ADVANTECH_ADAM4053",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1694253766, 15504 and 17971 are all in signed range, so overload resolution
                /// prefers the int/short constructor. A typo pushing one past the signed limit
                /// would quietly switch to the unsigned overload; one past the unsigned limit
                /// (65535 for the middle two) fails to compile.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM4080 = new PQDifGuid(
                    new Guid( 1694253766, 15504, 17971, 153, 223, 44, 96, 88, 33, 75, 114 ),
                    "ID_EQUIP_ADVANTECH_ADAM4080",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 793126460u fits int, but the second component 37548 exceeds 32767, which alone
                /// excludes the signed constructor. The u suffix on the first value is not what
                /// selects the overload.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM5017 = new PQDifGuid(
                    new Guid( 793126460u, 37548, 18199, 138, 8, 166, 23, 125, 243, 246, 17 ),
                    "ID_EQUIP_ADVANTECH_ADAM5017",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// Each of the last eight components must stay within 0–255. A value such as 256 in
                /// any of those positions is a compile error, since neither Guid constructor
                /// accepts it without an explicit cast.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM5018 = new PQDifGuid(
                    new Guid( 3425514055u, 65125, 19894, 130, 6, 80, 10, 35, 21, 27, 178 ),
                    "ID_EQUIP_ADVANTECH_ADAM5018",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// This field passes an empty description like its neighbours in this group. It is
                /// distinguished from them only by its GUID and its name string.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM5050 = new PQDifGuid(
                    new Guid( 3377504995u, 31285, 17420, 134, 96, 99, 246, 17, 151, 37, 25 ),
                    "ID_EQUIP_ADVANTECH_ADAM5050",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// readonly fixes only the field's reference once the type initializer has run. It
                /// places no restriction on members of the PQDifGuid instance the field holds.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM5051 = new PQDifGuid(
                    new Guid( 3371770676u, 42651, 18518, 178, 83, 236, 36, 113, 209, 55, 214 ),
                    "ID_EQUIP_ADVANTECH_ADAM5051",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3911589374u is above int.MaxValue, so the first value alone forces the unsigned
                /// overload. 15684 and 18403 would fit short on their own.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM5052 = new PQDifGuid(
                    new Guid( 3911589374u, 15684, 18403, 172, 54, 59, 9, 127, 170, 140, 218 ),
                    "ID_EQUIP_ADVANTECH_ADAM5052",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1815590460u is within int range, but 59248 is not within short range, so the
                /// second component decides the overload here. Dropping the suffix would leave the
                /// chosen constructor the same.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ADVANTECH_ADAM5080 = new PQDifGuid(
                    new Guid( 1815590460u, 59248, 19333, 189, 50, 71, 57, 214, 235, 152, 70 ),
                    "ID_EQUIP_ADVANTECH_ADAM5080",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 62182661, 28270 and 17407 are all signed-range values, so this field is built
                /// through Guid(int, short, short, byte × 8). It carries a non-empty description.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ARBITER_1133A = new PQDifGuid(
                    new Guid( 62182661, 28270, 17407, 143, 165, 126, 64, 249, 37, 236, 192 ),
                    "ID_EQUIP_ARBITER_1133A",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Arbiter Systems 1133A Power Sentinel", null );


                /// <summary>
                /// The last six bytes (68, 69, 83, 84, 0, 0) recur in several other entries with
                /// different leading components. When adding a value, the full eleven-part tuple,
                /// not the tail, must be unique.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_BMI_3100 = new PQDifGuid(
                    new Guid( 4055910272u, 20731, 4563, 172, 62, 68, 69, 83, 84, 0, 0 ),
                    "ID_EQUIP_BMI_3100",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// This starts a run whose GUIDs share 63303, 4559 and the bytes 157, 137, 0, 128,
                /// 199, 46, 112, 163. They differ only in the first value: 3870627607u here,
                /// 3870627608u in the next field, up to 3870627631u further down.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_BMI_7100 = new PQDifGuid(
                    new Guid( 3870627607u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_BMI_7100",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627608u is one more than the entry above. An off-by-one in this first
                /// component would give two fields System.Guid values that compare equal.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_BMI_8010 = new PQDifGuid(
                    new Guid( 3870627608u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_BMI_8010",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627609u continues the run. The shared 63303 exceeds short.MaxValue, so every
                /// member of this run needs the unsigned constructor regardless of its first value.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_BMI_8020 = new PQDifGuid(
                    new Guid( 3870627609u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_BMI_8020",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// Its tail bytes differ from the run around it, but this field still needs the
                /// unsigned overload because 3883735681u exceeds 2147483647. Its description is
                /// non-empty.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_BMI_8800 = new PQDifGuid(
                    new Guid( 3883735681u, 4661, 4565, 163, 144, 0, 16, 164, 146, 78, 204 ),
                    "ID_EQUIP_BMI_8800",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "BMI 8800", null );


                /// <summary>
                /// 3870627610u is the fourth consecutive value in the run. Run values further down
                /// are not declared in numeric order, so a duplicate check must compare first
                /// components across the whole class, not just adjacent lines.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_BMI_9010 = new PQDifGuid(
                    new Guid( 3870627610u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_BMI_9010",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// Of 3802505742u, 7799 and 20408, only the first is out of signed range. The
                /// description is passed unchanged as the sixth argument.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_CANDURA_EP600 = new PQDifGuid(
                    new Guid( 3802505742u, 7799, 20408, 159, 253, 239, 79, 192, 12, 41, 234 ),
                    "ID_EQUIP_CANDURA_EP600",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "CANDURA Instruments EnergyPro", null );


                /// <summary>
                /// 228401829, 11376 and 19222 all fit signed types, so the int/short overload is
                /// chosen. The name string in the second argument matches the field identifier
                /// character for character.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_CANDURA_PQPMU = new PQDifGuid(
                    new Guid( 228401829, 11376, 19222, 168, 16, 62, 94, 101, 162, 138, 244 ),
                    "ID_EQUIP_CANDURA_PQPMU",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false,
                    "CANDURA Instruments PQPMU", null );


                /// <summary>
                /// The unsigned constructor is the only match on two counts: 3091700621u exceeds
                /// int.MaxValue and 50817 exceeds short.MaxValue.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_CANDURA_PQPRO = new PQDifGuid(
                    new Guid( 3091700621u, 50817, 19034, 175, 236, 181, 170, 12, 107, 223, 14 ),
                    "ID_EQUIP_CANDURA_PQPRO",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "CANDURA Instruments PQPro", null );


                /// <summary>
                /// 1950056942, 10689 and 17620 stay within signed limits, so this entry uses the
                /// int/short constructor like the other unsuffixed first components in the class.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_CANDURA_PVII = new PQDifGuid(
                    new Guid( 1950056942, 10689, 17620, 173, 68, 98, 231, 196, 194, 59, 224 ),
                    "ID_EQUIP_CANDURA_PVII",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "CANDURA Instruments PVII", null );


                /// <summary>
                /// The first value, 3652892599u, alone rules out the signed overload. 31234 would
                /// still fit short.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_CB_PQ3000 = new PQDifGuid(
                    new Guid( 3652892599u, 31234, 17474, 149, 37, 139, 48, 50, 44, 241, 39 ),
                    "ID_EQUIP_CB_PQ3000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "LINAX PQ3000", null );


                /// <summary>
                /// 1048740864u fits int, but 33488 does not fit short (limit 32767), so the second
                /// component forces the unsigned constructor.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_CB_PQ5000 = new PQDifGuid(
                    new Guid( 1048740864u, 33488, 19285, 186, 159, 87, 87, 143, 154, 5, 98 ),
                    "ID_EQUIP_CB_PQ5000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "LINAX PQ5000", null );


                /// <summary>
                /// 3870627612u appears above 3870627611u in the next field. Within this group the
                /// fields follow their identifiers alphabetically, not their GUID values.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_COOPER_VFLICKER = new PQDifGuid(
                    new Guid( 3870627612u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_COOPER_VFLICKER",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627611u sits between 3870627610u and 3870627612u in the run, which is why it
                /// is lower than the value declared just above it.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_COOPER_VHARM = new PQDifGuid(
                    new Guid( 3870627611u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_COOPER_VHARM",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627613u continues the shared-tail run. Like the other run members, the
                /// description is empty.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_DCG_EMTP = new PQDifGuid(
                    new Guid( 3870627613u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_DCG_EMTP",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// At 3870627614u, the 63303 in second position exceeds 32767, so this value could
                /// not use the signed constructor even if the first component fit.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_DRANETZ_656 = new PQDifGuid(
                    new Guid( 3870627614u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_DRANETZ_656",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627615u is one above the previous field. Adjacent run entries are easy to
                /// transpose, and transposing would silently swap which Guid each name carries.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_DRANETZ_658 = new PQDifGuid(
                    new Guid( 3870627615u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_DRANETZ_658",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627616u is the last value before the run resumes in a later group. There,
                /// 3870627617u through 3870627624u are spread across several fields.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_DRANETZ_8000 = new PQDifGuid(
                    new Guid( 3870627616u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_DRANETZ_8000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// Only the first component, 4097313376u, exceeds signed range; 28445 and 4566 fit
                /// short. The trailing bytes (0, 32, 224, 16, 69, 59) appear in no other entry
                /// here.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ELCOM_BK550 = new PQDifGuid(
                    new Guid( 4097313376u, 28445, 4566, 156, 179, 0, 32, 224, 16, 69, 59 ),
                    "ID_EQUIP_ELCOM_BK550",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "ELCOM_BK550", null );


                /// <summary>
                /// 396704689u fits int, but 55691 exceeds 32767, so the unsigned constructor is
                /// required. The description is non-empty.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ELSPEC_PQSCADA = new PQDifGuid(
                    new Guid( 396704689u, 55691, 18610, 149, 116, 111, 179, 251, 190, 129, 226 ),
                    "ID_EQUIP_ELSPEC_PQSCADA",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false,
                    "Export from PQSCADA software", null );


                /// <summary>
                /// The same three labelled values appear in the same positions in every entry of
                /// this class, so the trailing labels below describe those arguments everywhere.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_EMAX_DIRECTOR = new PQDifGuid(
                    new Guid( 3870691753u, 5740, 17850, 128, 49, 4, 46, 229, 200, 153, 78 ),
                    "ID_EQUIP_EMAX_DIRECTOR",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,                                          // ElementType
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,                                            // KeyPhysicaltype
                    false,                                                                          // UseValues
                    "Exported from E-Max Director Software", null  );


                /// <summary>
                /// 3544693350u shares its last nine components (4564 and eight bytes) with another
                /// field further down. The two differ only in their first two values.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_DSS = new PQDifGuid(
                    new Guid( 3544693350u, 58188, 4564, 130, 217, 0, 224, 152, 114, 160, 148 ),
                    "ID_EQUIP_ETK_DSS",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Electrotek DSS", null );


                /// <summary>
                /// 3870627624u is the highest run value used within this alphabetical group. The
                /// other run members of the group use 3870627617u to 3870627623u.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_HARMONI = new PQDifGuid(
                    new Guid( 3870627624u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_ETK_HARMONI",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false,                                                  
                    "", null );


                /// <summary>
                /// 3308160096u exceeds int.MaxValue, so the unsigned overload is used. 22708 and
                /// 20250 would fit short by themselves.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_NODECENTER = new PQDifGuid(
                    new Guid( 3308160096u, 22708, 20250, 132, 105, 105, 202, 63, 239, 159, 241 ),
                    "ID_EQUIP_ETK_NODECENTER",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// Fields in this group are in alphabetical order, so their first components run
                /// 3870627624u, 3870627619u, 3870627618u, 3870627623u and so on, rather than
                /// counting up.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_PASS = new PQDifGuid(
                    new Guid( 3870627619u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_ETK_PASS",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false,                                                 
                    "", null );


                /// <summary>
                /// 3870627618u. The compiler does not check that the name string agrees with the
                /// identifier, so renaming one requires editing the other by hand.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_PQDIFEDITOR = new PQDifGuid(
                    new Guid( 3870627618u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_ETK_PQDIFEDITOR",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3646748535u and 33797 both exceed signed limits. Unlike the run around it, this
                /// field's GUID follows no shared tail, and its description is non-empty.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_PQDIFFRACTOR = new PQDifGuid(
                    new Guid( 3646748535u, 33797, 20325, 165, 168, 4, 22, 131, 243, 61, 16 ),
                    "ID_EQUIP_ETK_PQDIFFRACTOR",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "PQDiffractor", null );


                /// <summary>
                /// 3870627623u belongs to the shared-tail run. It is the second-highest run value
                /// used in this alphabetical group.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_PQVIEW = new PQDifGuid(
                    new Guid( 3870627623u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_ETK_PQVIEW",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// The group sharing 9308, 4565 and the tail 164, 179, 68, 69, 83, 84, 0, 0 uses
                /// 1375911169, 1375911171, 1375911172, 1375911173 and this field's 1375911174.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_PQWEB = new PQDifGuid(
                    new Guid( 1375911174, 9308, 4565, 164, 179, 68, 69, 83, 84, 0, 0 ),
                    "ID_EQUIP_ETK_PQWEB",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false,
                    "", null );


                /// <summary>
                /// 3870627620u. Moving this declaration would not change its value; field order
                /// affects only initialization order, and none of these initializers read another
                /// field.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_SUPERHARM = new PQDifGuid(
                    new Guid( 3870627620u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_ETK_SUPERHARM",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627621u is one above the entry before it. The ten trailing components are
                /// copied unchanged across the run.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_SUPERTRAN = new PQDifGuid(
                    new Guid( 3870627621u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_ETK_SUPERTRAN",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627617u is the lowest first component used in this alphabetical group,
                /// although the field sits near the group's end.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_TESTPROGRAM = new PQDifGuid(
                    new Guid( 3870627617u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_ETK_TESTPROGRAM",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1375911173 fits int, and 9308 and 4565 are within short range, so this member of
                /// its five-field group uses the signed constructor.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_TEXTPQDIF = new PQDifGuid(
                    new Guid( 1375911173, 9308, 4565, 164, 179, 68, 69, 83, 84, 0, 0 ),
                    "ID_EQUIP_ETK_TEXTPQDIF",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627622u ends this group's share of the run. As for every run member, the
                /// description is blank.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ETK_TOP = new PQDifGuid(
                    new Guid( 3870627622u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_ETK_TOP",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2160371554u starts another shared-tail family. 10262, 4564 and the bytes 138,
                /// 180, 0, 64, 5, 105, 141, 38 recur in several fields further down, which differ
                /// only in the first value.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_EWON_4000 = new PQDifGuid(
                    new Guid( 2160371554u, 10262, 4564, 138, 180, 0, 64, 5, 105, 141, 38 ),
                    "ID_EQUIP_EWON_4000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627625u resumes the first run after the intervening identifiers. 63303 still
                /// forces the unsigned constructor.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_FLUKE_CUR = new PQDifGuid(
                    new Guid( 3870627625u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_FLUKE_CUR",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627626u is one above the field before it, with the same ten trailing
                /// components.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_FLUKE_F41 = new PQDifGuid(
                    new Guid( 3870627626u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_FLUKE_F41",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1375911169 is the lowest value in its five-member group. Every component fits
                /// signed ranges, so the int/short overload builds it.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_GE_KV = new PQDifGuid(
                    new Guid( 1375911169, 9308, 4565, 164, 179, 68, 69, 83, 84, 0, 0 ),
                    "ID_EQUIP_GE_KV",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false,     
                    "GE kV Energy Meter", null );


                /// <summary>
                /// 1375911171 follows 1375911169 from the field above and keeps the identical ten
                /// trailing components. The description is non-empty.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_GE_KV2 = new PQDifGuid(
                    new Guid( 1375911171, 9308, 4565, 164, 179, 68, 69, 83, 84, 0, 0 ),
                    "ID_EQUIP_GE_KV2",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "GE kV2 Energy Meter", null );


                /// <summary>
                /// 2122713072u is below int.MaxValue, but 49084 is above short.MaxValue, so the
                /// unsigned constructor is still required.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_GPT_61000 = new PQDifGuid(
                    new Guid( 2122713072u, 49084, 17623, 142, 11, 68, 218, 219, 104, 40, 113 ),        
                    "ID_EQUIP_GPT_61000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Dranetz DataNode 61000", null );


                /// <summary>
                /// With 215481307u and 43750, it is the second value, not the first, that rules out
                /// the signed overload.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_GPT_ES210 = new PQDifGuid(
                    new Guid( 215481307u, 43750, 19701, 177, 122, 90, 253, 193, 26, 73, 32 ),
                    "ID_EQUIP_GPT_ES210",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Dranetz DataNode Energy Series 210", null );


                /// <summary>
                /// 3631695905u and 44309 are both outside the signed ranges. The description is
                /// non-empty.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_GPT_ES230 = new PQDifGuid(
                    new Guid( 3631695905u, 44309, 16807, 177, 250, 94, 2, 87, 251, 203, 138 ),      
                    "ID_EQUIP_GPT_ES230",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Dranetz DataNode Energy Series 230", null );


                /// <summary>
                /// 3870627627u belongs to the shared run. It sits apart from its numeric neighbours
                /// because the fields follow their names.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_IEEE_COMTRADE = new PQDifGuid(
                    new Guid( 3870627627u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_IEEE_COMTRADE",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1899810296, 4055 and 17425 all fit signed types, so the int/short constructor is
                /// chosen. The description string is passed through exactly as written.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LANDIS_GYR_MAXCOM = new PQDifGuid(
                    new Guid( 1899810296, 4055, 17425, 185, 159, 76, 25, 224, 95, 174, 41 ),
                    "ID_EQUIP_LANDIS_GYR_MAXCOM",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Export from Landid+Gyr Maxcom Software", null );


                /// <summary>
                /// 1199491899u is below int.MaxValue, but 37247 exceeds 32767, so the unsigned
                /// overload applies.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_ANALYST1Q = new PQDifGuid(
                    new Guid( 1199491899u, 37247, 18709, 175, 153, 166, 194, 154, 193, 135, 100 ),
                    "ID_EQUIP_LEM_ANALYST1Q",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2558053547u exceeds 2147483647 by itself, and 43074 would also exceed short
                /// range.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_ANALYST2050 = new PQDifGuid(
                    new Guid( 2558053547u, 43074, 19628, 149, 15, 109, 71, 33, 91, 255, 223 ),
                    "ID_EQUIP_LEM_ANALYST2050",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 824471970u fits int, but 46470 does not fit short, so the second component
                /// selects the unsigned constructor.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_ANALYST2060 = new PQDifGuid(
                    new Guid( 824471970u, 46470, 18716, 133, 90, 202, 5, 69, 154, 126, 32 ),
                    "ID_EQUIP_LEM_ANALYST2060",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3580349297u and 48320 both lie outside signed limits, leaving only the unsigned
                /// constructor applicable.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_ANALYST3Q = new PQDifGuid(
                    new Guid( 3580349297u, 48320, 16878, 142, 140, 53, 133, 21, 83, 246, 85 ),
                    "ID_EQUIP_LEM_ANALYST3Q",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2802725553u exceeds int range. 12058 and 17731 fit short, but the first value
                /// already excludes the signed overload.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_BEN5000 = new PQDifGuid(
                    new Guid( 2802725553u, 12058, 17731, 166, 132, 120, 164, 181, 190, 52, 187 ),
                    "ID_EQUIP_LEM_BEN5000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 94683573, 26241 and 18406 fit signed types, making this one of the entries built
                /// by Guid(int, short, short, byte × 8).
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_BEN6000 = new PQDifGuid(
                    new Guid( 94683573, 26241, 18406, 159, 100, 141, 161, 37, 219, 236, 50 ),
                    "ID_EQUIP_LEM_BEN6000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// Of 3832119765u and 28813, only the first value is out of signed range.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_EWAVE = new PQDifGuid(
                    new Guid( 3832119765u, 28813, 18466, 151, 170, 253, 182, 247, 59, 58, 242 ),
                    "ID_EQUIP_LEM_EWAVE",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 64840 is close to the ushort maximum of 65535. A second component above 65535
                /// would not compile with either constructor.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_EWON4000 = new PQDifGuid(
                    new Guid( 3569387868u, 64840, 18817, 153, 124, 158, 112, 216, 14, 251, 6 ),
                    "ID_EQUIP_LEM_EWON4000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// Two of the three leading values, 3562507617u and 57131, exceed signed range;
                /// 16920 fits short.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_MBX300 = new PQDifGuid(
                    new Guid( 3562507617u, 57131, 16920, 167, 177, 94, 241, 169, 187, 133, 250 ),
                    "ID_EQUIP_LEM_MBX300",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 524081787, 11489 and 16432 fit signed ranges, so the signed constructor is used.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_MBX601 = new PQDifGuid(
                    new Guid( 524081787, 11489, 16432, 163, 144, 227, 212, 156, 86, 21, 210 ),
                    "ID_EQUIP_LEM_MBX601",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1242920790, 16714 and 17019 also fit signed types, giving another
                /// signed-overload entry.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_MBX602 = new PQDifGuid(
                    new Guid( 1242920790, 16714, 17019, 153, 50, 85, 118, 14, 213, 247, 7 ),
                    "ID_EQUIP_LEM_MBX602",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 4155795323u is near the uint maximum of 4294967295. A first component above that
                /// would not compile.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_MBX603 = new PQDifGuid(
                    new Guid( 4155795323u, 45687, 17845, 170, 174, 95, 179, 147, 65, 179, 144 ),
                    "ID_EQUIP_LEM_MBX603",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1073758822u fits int, but 43384 does not fit short, so the second value selects
                /// the unsigned overload.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_MBX686 = new PQDifGuid(
                    new Guid( 1073758822u, 43384, 18833, 158, 214, 193, 205, 115, 15, 91, 245 ),
                    "ID_EQUIP_LEM_MBX686",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 471119226u fits int, but 47653 exceeds 32767 and forces the unsigned
                /// constructor.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_MBX800 = new PQDifGuid(
                    new Guid( 471119226u, 47653, 18427, 136, 250, 95, 229, 206, 201, 158, 106 ),
                    "ID_EQUIP_LEM_MBX800",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2219439801u exceeds int.MaxValue. 4340 and 16551 are small, so the first value
                /// alone decides the overload.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_MIDGET200 = new PQDifGuid(
                    new Guid( 2219439801u, 4340, 16551, 161, 195, 190, 51, 142, 185, 116, 34 ),
                    "ID_EQUIP_LEM_MIDGET200",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2601385373u and 54505 are both outside the signed ranges.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_PERMA701 = new PQDifGuid(
                    new Guid( 2601385373u, 54505, 16797, 186, 16, 193, 206, 230, 207, 143, 147 ),
                    "ID_EQUIP_LEM_PERMA701",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2136826540u is just below int.MaxValue 2147483647, but 40875 exceeds 32767, so
                /// the unsigned constructor is still used.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_PERMA702 = new PQDifGuid(
                    new Guid( 2136826540u, 40875, 16399, 181, 26, 240, 243, 148, 31, 181, 170 ),
                    "ID_EQUIP_LEM_PERMA702",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// With 3630164636u, 5333 and 17899, the first value alone forces the unsigned
                /// overload.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_PERMA705 = new PQDifGuid(
                    new Guid( 3630164636u, 5333, 17899, 131, 31, 224, 57, 115, 9, 43, 216 ),
                    "ID_EQUIP_LEM_PERMA705",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 383171580, 2906 and 19696 fit signed ranges, so the signed constructor builds
                /// this value.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_PERMA706 = new PQDifGuid(
                    new Guid( 383171580, 2906, 19696, 129, 207, 72, 163, 16, 94, 255, 79 ),
                    "ID_EQUIP_LEM_PERMA706",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1368968889, 19278 and 17308 also fit signed ranges, so the int/short overload
                /// applies.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_QWAVELIGHT = new PQDifGuid(
                    new Guid( 1368968889, 19278, 17308, 161, 192, 33, 140, 150, 61, 106, 156 ),
                    "ID_EQUIP_LEM_QWAVELIGHT",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3761770066u and 49669 both exceed signed limits.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_QWAVEMICRO = new PQDifGuid(
                    new Guid( 3761770066u, 49669, 17312, 159, 244, 118, 251, 214, 118, 95, 55 ),
                    "ID_EQUIP_LEM_QWAVEMICRO",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 375329885u fits int, but 37059 just exceeds 32767, so the second component
                /// requires the unsigned overload.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_QWAVENOMAD = new PQDifGuid(
                    new Guid( 375329885u, 37059, 17809, 149, 154, 51, 177, 1, 212, 191, 139 ),
                    "ID_EQUIP_LEM_QWAVENOMAD",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 604094280u fits int, but 40370 exceeds short range. This GUID does not belong to
                /// the 2160371554u family, even where a later identifier reads similarly.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_QWAVEPOWER_DISTRIBUTION = new PQDifGuid(
                    new Guid( 604094280u, 40370, 18156, 172, 222, 93, 237, 222, 37, 229, 78 ),
                    "ID_EQUIP_LEM_QWAVEPOWER_DISTRIBUTION",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3561107179u and 45517 both exceed the signed ranges.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_QWAVEPOWER_TRANSPORT = new PQDifGuid(
                    new Guid( 3561107179u, 45517, 19369, 167, 200, 93, 20, 29, 244, 5, 24 ),
                    "ID_EQUIP_LEM_QWAVEPOWER_TRANSPORT",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1801493033, 19044 and 19740 fit signed types, so the int/short overload applies.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_QWAVEPREMIUM = new PQDifGuid(
                    new Guid( 1801493033, 19044, 19740, 166, 227, 202, 239, 148, 250, 86, 160 ),
                    "ID_EQUIP_LEM_QWAVEPREMIUM",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1738811949u fits int, but 47153 does not fit short, so the unsigned constructor
                /// is selected.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_QWAVETWIN = new PQDifGuid(
                    new Guid( 1738811949u, 47153, 16930, 128, 94, 213, 253, 235, 221, 58, 70 ),
                    "ID_EQUIP_LEM_QWAVETWIN",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1167820308, 26404 and 18683 are all signed-range values.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_TOPAS1000 = new PQDifGuid(
                    new Guid( 1167820308, 26404, 18683, 181, 212, 241, 73, 237, 12, 98, 245 ),
                    "ID_EQUIP_LEM_TOPAS1000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2064728203u fits int, but 40236 exceeds 32767, so the unsigned overload is used.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_TOPAS1019 = new PQDifGuid(
                    new Guid( 2064728203u, 40236, 16508, 132, 165, 137, 68, 2, 24, 220, 248 ),
                    "ID_EQUIP_LEM_TOPAS1019",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3521050493u and 39183 are both beyond signed limits.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_TOPAS1020 = new PQDifGuid(
                    new Guid( 3521050493u, 39183, 18510, 161, 102, 247, 146, 17, 112, 166, 75 ),
                    "ID_EQUIP_LEM_TOPAS1020",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// With 3553369570u, 28267 and 19310, only the first value is out of signed range.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_TOPAS1040 = new PQDifGuid(
                    new Guid( 3553369570u, 28267, 19310, 173, 144, 16, 214, 88, 95, 143, 162 ),
                    "ID_EQUIP_LEM_TOPAS1040",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// With 2621851706u, 21534 and 19814, the first value alone rules out the signed
                /// constructor.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_LEM_TOPASLT = new PQDifGuid(
                    new Guid( 2621851706u, 21534, 19814, 156, 16, 249, 67, 171, 252, 52, 138 ),
                    "ID_EQUIP_LEM_TOPASLT",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 4089421985u and 60295 are out of signed range. The last six bytes match the 68,
                /// 69, 83, 84, 0, 0 tail noted earlier, but the leading components differ, so the
                /// value stays distinct.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_MEDCAL = new PQDifGuid(
                    new Guid( 4089421985u, 60295, 4562, 172, 62, 68, 69, 83, 84, 0, 0 ),
                    "ID_EQUIP_MEDCAL",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Medcal", null );


                /// <summary>
                /// 3048594018u shares 4564 and eight bytes with the field whose first value is
                /// 3544693350u. Only the first two components, here 3048594018u and 58081, keep
                /// them apart.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_METONE_ELT15 = new PQDifGuid(
                    new Guid( 3048594018u, 58081, 4564, 130, 217, 0, 224, 152, 114, 160, 148 ),
                    "ID_EQUIP_METONE_ELT15",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627629u belongs to the shared run. 3870627628u goes to a field declared
                /// later, following name order.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_METROSONIC_M1 = new PQDifGuid(
                    new Guid( 3870627629u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_METROSONIC_M1",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );

                /// <summary>
                /// 1649089861u fits int, but 42502 exceeds 32767, so the unsigned overload is used.
                /// The description is non-empty.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_AP300 = new PQDifGuid(
                    new Guid( 1649089861u, 42502, 19190, 166, 226, 197, 11, 96, 95, 247, 238 ),
                    "ID_EQUIP_ORL_AP300",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false,
                    "Ranger Hybrid Power And Process Logger", null );


                /// <summary>
                /// 3206590627u is paired with a second component of only 176. The first value alone
                /// selects the unsigned constructor, and small values remain valid ushort
                /// arguments.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_OTHER = new PQDifGuid(
                    new Guid( 3206590627u, 176, 20272, 139, 64, 182, 164, 206, 80, 169, 61 ),
                    "ID_EQUIP_ORL_OTHER",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Data Logger", null );


                /// <summary>
                /// 28439741u fits int easily, yet 34098 exceeds 32767, so the unsigned constructor
                /// applies.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_PM1000 = new PQDifGuid(
                    new Guid( 28439741u, 34098, 19091, 150, 153, 139, 9, 167, 5, 1, 207 ),
                    "ID_EQUIP_ORL_PM1000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Power Master 1000, Single Phase Power Quality Monitor", null );


                /// <summary>
                /// 585957004u fits int, but 49447 does not fit short.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_PM1200 = new PQDifGuid(
                    new Guid( 585957004u, 49447, 17243, 153, 67, 222, 213, 17, 164, 102, 141 ),
                    "ID_EQUIP_ORL_PM1200",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Power Master 1200, Single Phase Power Quality Monitor", null );


                /// <summary>
                /// 1654486449, 5688 and 19100 fit signed ranges, so the signed overload is chosen.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_PM2000 = new PQDifGuid(
                    new Guid( 1654486449, 5688, 19100, 157, 219, 241, 214, 194, 76, 51, 203 ),
                    "ID_EQUIP_ORL_PM2000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Power Master 2000, 0-200A Meter Socket Logger", null );


                /// <summary>
                /// 3455924787u and 55477 are both beyond signed limits.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_PM2200 = new PQDifGuid(
                    new Guid( 3455924787u, 55477, 17112, 168, 79, 25, 62, 109, 187, 85, 69 ),
                    "ID_EQUIP_ORL_PM2200",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Power Master 2200, Split Phase Power Quality Monitor", null );


                /// <summary>
                /// With 3094164978u, 28027 and 19006, only the first value is above int.MaxValue.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_PM3000 = new PQDifGuid(
                    new Guid( 3094164978u, 28027, 19006, 176, 119, 16, 134, 184, 224, 174, 25 ),
                    "ID_EQUIP_ORL_PM3000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Power Master 3000, 3-Phase Power Quality Monitor", null );


                /// <summary>
                /// 1461324992, 31135 and 19787 all fit signed types. 31135 is 1632 below the 32767
                /// limit; a larger value would switch the overload but not the Guid.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_PM3006 = new PQDifGuid(
                    new Guid( 1461324992, 31135, 19787, 182, 16, 46, 215, 128, 52, 217, 194 ),
                    "ID_EQUIP_ORL_PM3006",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Power Master 3006, 6-Channel Current Monitor", null );


                /// <summary>
                /// With 2579530792u, 21696 and 18809, only the first value exceeds signed range.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_PM4000 = new PQDifGuid(
                    new Guid( 2579530792u, 21696, 18809, 138, 12, 42, 39, 52, 233, 137, 234 ),
                    "ID_EQUIP_ORL_PM4000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Power Master 4000, 3-Phase Power Quality Analyser", null );


                /// <summary>
                /// 914316325u fits int, but 40850 exceeds 32767, so the unsigned overload is used.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_PM6000 = new PQDifGuid(
                    new Guid( 914316325u, 40850, 20208, 146, 232, 136, 173, 162, 205, 68, 210 ),
                    "ID_EQUIP_ORL_PM6000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Power Master 6000, 3-Phase Power Quality Analyser", null );


                /// <summary>
                /// With 2214905264u, 13515 and 18248, the first value alone forces the unsigned
                /// overload.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_PM7000 = new PQDifGuid(
                    new Guid( 2214905264u, 13515, 18248, 172, 194, 128, 90, 73, 1, 207, 193 ),
                    "ID_EQUIP_ORL_PM7000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Power Master 7000, 3-Phase, Sub-cycle Power Quality Analyser", null );


                /// <summary>
                /// 3493488577u and 45104 exceed signed limits.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_RANGER_II = new PQDifGuid(
                    new Guid( 3493488577u, 45104, 19223, 181, 250, 33, 239, 250, 155, 143, 67 ),
                    "ID_EQUIP_ORL_RANGER_II",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger II", null );


                /// <summary>
                /// 2146051101u is just under int.MaxValue, yet 40896 exceeds short range, so the
                /// unsigned constructor is used.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_RANGER_III = new PQDifGuid(
                    new Guid( 2146051101u, 40896, 19955, 162, 174, 35, 91, 241, 17, 101, 6 ),
                    "ID_EQUIP_ORL_RANGER_III",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger III", null );


                /// <summary>
                /// With 3078248666u, 24174 and 16619, only the first value is out of signed range.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_RANGER_IV = new PQDifGuid(
                    new Guid( 3078248666u, 24174, 16619, 179, 36, 197, 207, 183, 232, 251, 160 ),
                    "ID_EQUIP_ORL_RANGER_IV",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger IV", null );


                /// <summary>
                /// 2879635639u and 45891 are both above the signed limits.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_RANGERHA5000 = new PQDifGuid(
                    new Guid( 2879635639u, 45891, 16773, 160, 202, 214, 92, 207, 210, 48, 17 ),
                    "ID_EQUIP_ORL_RANGERHA5000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false,
                    "Ranger Harmonics Analyser", null );


                /// <summary>
                /// 2453426248u and 61295 exceed signed ranges.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_RANGERMETERSOCKET = new PQDifGuid(
                    new Guid( 2453426248u, 61295, 16974, 186, 230, 63, 11, 109, 162, 168, 185 ),
                    "ID_EQUIP_ORL_RANGERMETERSOCKET",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Meter Socket Logger", null );


                /// <summary>
                /// 1195638100, 10861 and 20279 fit signed types, so the int/short overload is
                /// chosen.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_RANGERRR1250 = new PQDifGuid(
                    new Guid( 1195638100, 10861, 20279, 174, 210, 94, 58, 96, 229, 221, 153 ),
                    "ID_EQUIP_ORL_RANGERRR1250",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Harmonics Power Logger", null );


                /// <summary>
                /// With 2963135489u, 17555 and 17213, the first value decides the overload.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ORL_RANGERSCOUT = new PQDifGuid(
                    new Guid( 2963135489u, 17555, 17213, 149, 10, 80, 171, 185, 122, 72, 127 ),
                    "ID_EQUIP_ORL_RANGERSCOUT",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Ranger Scout", null );


                /// <summary>
                /// 1620758209u fits int, but 39229 exceeds 32767. The tail 164, 179, 68, 69, 83,
                /// 84, 0, 0 equals that of the 1375911169 group, but 39229 and 4564 differ from its
                /// 9308 and 4565.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_PMI_SCANNER = new PQDifGuid(
                    new Guid( 1620758209u, 39229, 4564, 164, 179, 68, 69, 83, 84, 0, 0 ),
                    "ID_EQUIP_PMI_SCANNER",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// This starts a seven-field group sharing 7616, 4560 and the bytes 157, 137, 0,
                /// 128, 199, 46, 112, 163. Those bytes match the 3870627607u run, but 7616 and 4560
                /// differ from its 63303 and 4559, so the two families cannot collide.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_PML_3710 = new PQDifGuid(
                    new Guid( 139929296, 7616, 4560, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_PML_3710",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 139929297 is one above the previous field. Every value in this group fits the
                /// signed constructor.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_PML_3720 = new PQDifGuid(
                    new Guid( 139929297, 7616, 4560, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_PML_3720",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 139929298 continues the group with the same ten trailing components.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_PML_3800 = new PQDifGuid(
                    new Guid( 139929298, 7616, 4560, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_PML_3800",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 139929299 is followed by 139929300 in the next field. Here the numeric order and
                /// the declaration order still agree.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_PML_7300 = new PQDifGuid(
                    new Guid( 139929299, 7616, 4560, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_PML_7300",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 139929300. From here the two orders part: 139929301 belongs to the last field of
                /// the group and 139929302 to the one before it, since the fields follow name
                /// order.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_PML_7700 = new PQDifGuid(
                    new Guid( 139929300, 7616, 4560, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_PML_7700",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 139929302 is the highest value in the group, even though this field is not
                /// declared last.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_PML_LOGSERVER = new PQDifGuid(
                    new Guid( 139929302, 7616, 4560, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_PML_LOGSERVER",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 139929301 is lower than the value in the field above because the two are placed
                /// by name, not by number.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_PML_VIP = new PQDifGuid(
                    new Guid( 139929301, 7616, 4560, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_PML_VIP",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 112180163, 13737 and 18496 fit signed types. The description is non-empty.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_PQUBE = new PQDifGuid(
                    new Guid( 112180163, 13737, 18496, 150, 249, 59, 100, 56, 27, 222, 81 ),
                    "ID_EQUIP_PQUBE",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "PQube", null );


                /// <summary>
                /// 3870627628u fills the value skipped earlier in the shared run, between
                /// 3870627627u and 3870627629u.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_PUBLIC_ATP = new PQDifGuid(
                    new Guid( 3870627628u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_PUBLIC_ATP",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2160371556u continues the family begun at 2160371554u. No field in this class
                /// uses 2160371555u.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_QUALIMETRE = new PQDifGuid(
                    new Guid( 2160371556u, 10262, 4564, 138, 180, 0, 64, 5, 105, 141, 38 ),
                    "ID_EQUIP_QUALIMETRE",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2160371498u. The members of this family declared below use values from
                /// 2160371491u to 2160371499u, with gaps and in name order rather than numeric
                /// order.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_QWAVE_LIGHT = new PQDifGuid(
                    new Guid( 2160371498u, 10262, 4564, 138, 180, 0, 64, 5, 105, 141, 38 ),
                    "ID_EQUIP_QWAVE_LIGHT",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2160371495u exceeds int.MaxValue, and 10262 and 4564 fit short, so the first
                /// value alone requires the unsigned overload.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_QWAVE_MICRO = new PQDifGuid(
                    new Guid( 2160371495u, 10262, 4564, 138, 180, 0, 64, 5, 105, 141, 38 ),
                    "ID_EQUIP_QWAVE_MICRO",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2160371499u is the highest of the lower cluster in this family, 55 below
                /// 2160371554u.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_QWAVE_NOMAD = new PQDifGuid(
                    new Guid( 2160371499u, 10262, 4564, 138, 180, 0, 64, 5, 105, 141, 38 ),
                    "ID_EQUIP_QWAVE_NOMAD",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2160371491u is the lowest value in this family.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_QWAVE_POWER_DISTRIBUTION = new PQDifGuid(
                    new Guid( 2160371491u, 10262, 4564, 138, 180, 0, 64, 5, 105, 141, 38 ),
                    "ID_EQUIP_QWAVE_POWER_DISTRIBUTION",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2160371493u. The values 2160371492u and 2160371494u are not used by these
                /// fields.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_QWAVE_POWER_TRANSMISSION = new PQDifGuid(
                    new Guid( 2160371493u, 10262, 4564, 138, 180, 0, 64, 5, 105, 141, 38 ),
                    "ID_EQUIP_QWAVE_POWER_TRANSMISSION",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2160371497u; the next field takes 2160371496u, one lower.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_QWAVE_PREMIUM = new PQDifGuid(
                    new Guid( 2160371497u, 10262, 4564, 138, 180, 0, 64, 5, 105, 141, 38 ),
                    "ID_EQUIP_QWAVE_PREMIUM",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2160371496u belongs to the last member of this family declared here.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_QWAVE_TWIN = new PQDifGuid(
                    new Guid( 2160371496u, 10262, 4564, 138, 180, 0, 64, 5, 105, 141, 38 ),
                    "ID_EQUIP_QWAVE_TWIN",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3870627630u belongs to the shared run, one below the value of the last run
                /// member further down.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_SQD_SMS = new PQDifGuid(
                    new Guid( 3870627630u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_SQD_SMS",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// With 2443313974u, 3770 and 18309, only the first value exceeds signed range. The
                /// description is non-empty.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_SST_IGRID = new PQDifGuid(
                    new Guid( 2443313974u, 3770, 18309, 153, 251, 214, 212, 84, 9, 156, 142 ),
                    "ID_EQUIP_SST_IGRID",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "I-Grid PQDIF Data Export", null );


                /// <summary>
                /// 3870627631u is the highest first component in the shared run.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_TELOG_M1 = new PQDifGuid(
                    new Guid( 3870627631u, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163 ),
                    "ID_EQUIP_TELOG_M1",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 265659306u fits int, but 55098 exceeds 32767. The tail bytes match the 68, 69,
                /// 83, 84, 0, 0 tail seen earlier, with different leading values.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_TRINERGI_PQM = new PQDifGuid(
                    new Guid( 265659306u, 55098, 4562, 172, 62, 68, 69, 83, 84, 0, 0 ),
                    "ID_EQUIP_TRINERGI_PQM",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Trinergi PQM", null );


                /// <summary>
                /// 1965584862, 1411 and 19780 fit signed types, so the int/short overload builds
                /// this value.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_WPT_5510 = new PQDifGuid(
                    new Guid( 1965584862, 1411, 19780, 169, 174, 197, 250, 220, 1, 68, 172 ),
                    "ID_EQUIP_WPT_5510",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 192074377, 30277 and 16568 fit signed types. 30277 is 2490 below the short
                /// limit.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_WPT_5520 = new PQDifGuid(
                    new Guid( 192074377, 30277, 16568, 148, 110, 195, 206, 79, 27, 205, 55 ),
                    "ID_EQUIP_WPT_5520",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3805958275u pairs with 3805958276u two fields below. Both share 32731, 4563 and
                /// the trailing bytes, differing by one in the first value.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_WPT_5530 = new PQDifGuid(
                    new Guid( 3805958275u, 32731, 4563, 155, 57, 0, 64, 5, 44, 45, 40 ),
                    "ID_EQUIP_WPT_5530",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 2408114846u, 4103 and 17769: no component of this GUID matches the corresponding
                /// component of the pair on either side.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_WPT_5530T = new PQDifGuid(
                    new Guid( 2408114846u, 4103, 17769, 171, 71, 117, 111, 41, 42, 35, 237 ),
                    "ID_EQUIP_WPT_5530T",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 3805958276u is one above the value two fields up, with the same remaining
                /// components.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_WPT_5540 = new PQDifGuid(
                    new Guid( 3805958276u, 32731, 4563, 155, 57, 0, 64, 5, 44, 45, 40 ),
                    "ID_EQUIP_WPT_5540",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 1608106239, 17458 and 16821 fit signed types, so the int/short overload applies.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_WPT_5560 = new PQDifGuid(
                    new Guid( 1608106239, 17458, 16821, 154, 158, 154, 50, 186, 44, 240, 5 ),
                    "ID_EQUIP_WPT_5560",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 677500362, 9132 and 19025 fit signed types.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_WPT_5590 = new PQDifGuid(
                    new Guid( 677500362, 9132, 19025, 165, 160, 73, 141, 166, 29, 38, 221 ),
                    "ID_EQUIP_WPT_5590",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 148470433, 5913 and 4566 fit signed types. The tail 164, 179, 68, 69, 83, 84, 0,
                /// 0 also appears in the five-member group and one other field, with different
                /// leading values.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_WPT_DRANVIEW = new PQDifGuid(
                    new Guid( 148470433, 5913, 4566, 164, 179, 68, 69, 83, 84, 0, 0 ),
                    "ID_EQUIP_WPT_DRANVIEW",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "", null );


                /// <summary>
                /// 932800133u fits int, but 32788 is 21 above the short limit 32767, so the
                /// unsigned constructor is needed.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_BMR_PLA44 = new PQDifGuid(
                    new Guid( 932800133u, 32788, 20281, 139, 193, 34, 226, 95, 65, 35, 14 ),
                    "ID_EQUIP_BMR_PLA44",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "BMR PLA44 Power Quality Analyzer", null );


                /// <summary>
                /// 3797176447u and 51107 exceed signed limits.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_BMR_PLA34 = new PQDifGuid(
                    new Guid( 3797176447u, 51107, 20458, 154, 168, 27, 160, 14, 5, 145, 143 ),
                    "ID_EQUIP_BMR_PLA34",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "BMR PLA34 Power Quality Analyzer", null );


                /// <summary>
                /// 2646246633u and 63111 exceed signed limits. The description is non-empty.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_BMR_PLA404 = new PQDifGuid(
                    new Guid( 2646246633u, 63111, 18974, 132, 196, 31, 21, 63, 176, 58, 118 ),
                    "ID_EQUIP_BMR_PLA404",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "BMR PLA404", null );


                /// <summary>
                /// 1477076047, 7711 and 18795 fit signed types.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_BMR_PLA33 = new PQDifGuid(
                    new Guid( 1477076047, 7711, 18795, 138, 18, 131, 93, 205, 147, 41, 86 ),
                    "ID_EQUIP_BMR_PLA33",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "BMR PLA33 Measuring Instrument", null );


                /// <summary>
                /// 3498062764u and 61759 exceed signed limits.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ALGODUE_PQM_4000 = new PQDifGuid(
                    new Guid( 3498062764u, 61759, 19653, 139, 213, 11, 251, 40, 38, 125, 95 ),
                    "ID_EQUIP_ALGODUE_PQM_4000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Algodue 4000", null );


                /// <summary>
                /// 1402323804, 14802 and 19434 fit signed types, so the signed overload is chosen.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ALGODUE_PQM_4000_RGW = new PQDifGuid(
                    new Guid( 1402323804, 14802, 19434, 177, 147, 47, 132, 239, 69, 157, 164 ),
                    "ID_EQUIP_ALGODUE_PQM_4000_RGW",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Algodue 4000 RGW", null );


                /// <summary>
                /// With 3889791799u, 18623 and 17533, only the first value is out of signed range.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ALGODUE_PQM_3000 = new PQDifGuid(
                    new Guid( 3889791799u, 18623, 17533, 166, 218, 67, 73, 213, 253, 189, 40 ),
                    "ID_EQUIP_ALGODUE_PQM_3000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Algodue 3000", null );


                /// <summary>
                /// 608760874, 25530 and 17927 fit signed types.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_ALGODUE_PQM_3000_RGW = new PQDifGuid(
                    new Guid( 608760874, 25530, 17927, 174, 129, 33, 66, 129, 245, 19, 113 ),
                    "ID_EQUIP_ALGODUE_PQM_3000_RGW",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Algodue 3000 RGW", null );


                /// <summary>
                /// 4228977074u and 54698 exceed signed limits. 4228977074 is 65990221 below the
                /// uint maximum 4294967295.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_AMETEK_JEMSTAR_II = new PQDifGuid(
                    new Guid( 4228977074u, 54698, 17123, 177, 119, 218, 135, 232, 103, 254, 5 ),
                    "ID_EQUIP_AMETEK_JEMSTAR_II",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "AMETEK JEMSTAR II Meter", null );


                /// <summary>
                /// With 2972786230u, 13786 and 18589, only the first value exceeds signed range.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_AMETEK_TR_3000 = new PQDifGuid(
                    new Guid( 2972786230u, 13786, 18589, 157, 151, 102, 72, 117, 42, 182, 0 ),
                    "ID_EQUIP_AMETEK_TR_3000",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "AMETEK TR-3000 Digital Fault Recorder", null );


                /// <summary>
                /// 281663944u fits int, but 41522 exceeds 32767. The identifier mixes upper and
                /// lower case, and the name string copies it exactly.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_EDMI_Mk6E = new PQDifGuid(
                    new Guid( 281663944u, 41522, 18629, 176, 112, 165, 142, 94, 95, 143, 237 ),
                    "ID_EQUIP_EDMI_Mk6E",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "EDMI MK6E Power Quality Revenue Meter", null );


                /// <summary>
                /// 2259595766u and 48270 exceed signed limits. The name string again keeps the
                /// identifier's mixed case.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_EDMI_Mk11 = new PQDifGuid(
                    new Guid( 2259595766u, 48270, 18193, 129, 152, 169, 5, 10, 158, 120, 102 ),
                    "ID_EQUIP_EDMI_Mk11",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "EDMI MK11 Power Quality Revenue Meter", null );


                /// <summary>
                /// 1704846185u fits int, but 61032 exceeds 32767, so the unsigned constructor is
                /// used.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_SOCOMEC_DIRIS_Q800 = new PQDifGuid(
                    new Guid( 1704846185u, 61032, 17345, 189, 238, 181, 154, 224, 77, 126, 214 ),
                    "ID_EQUIP_SOCOMEC_DIRIS_Q800",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "SOCOMEC DIRIS Q800 Network Analyser", null );


                /// <summary>
                /// 271192571u fits int, but 46963 exceeds 32767.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_MIKRONIKA_SO52 = new PQDifGuid(
                    new Guid( 271192571u, 46963, 18402, 179, 107, 214, 199, 217, 52, 134, 121 ),
                    "ID_EQUIP_MIKRONIKA_SO52",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Mikronika SO52", null );


                /// <summary>
                /// 4260270268u exceeds int.MaxValue, while 20269 and 26569 fit short.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_UNIPOWER_UP2210 = new PQDifGuid( 
                    new Guid( 4260270268u, 20269, 26569, 98, 106, 102, 128, 125, 221, 215, 196 ),
                    "ID_EQUIP_UNIPOWER_UP2210",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Unipower UP2210", null );


                /// <summary>
                /// With 2241229336u, 22754 and 18555, the first value alone selects the unsigned
                /// constructor.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_UNIPOWER_UNILYZER901902 = new PQDifGuid(
                    new Guid( 2241229336u, 22754, 18555, 146, 192, 111, 187, 61, 157, 91, 222 ),
                    "ID_EQUIP_UNIPOWER_UNILYZER901902",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Unipower Unilyzer 901/902", null );


                /// <summary>
                /// 2416765129u and 48937 exceed signed limits.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_UNIPOWER_UNILYZER900 = new PQDifGuid(
                    new Guid( 2416765129u, 48937, 18642, 176, 107, 225, 184, 71, 158, 106, 2 ),
                    "ID_EQUIP_UNIPOWER_UNILYZER900",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Unipower Unilyzer 900", null );


                /// <summary>
                /// 1897236835u fits int, but 46877 exceeds 32767. The field after the block comment
                /// below uses 3879651153u, which is above int.MaxValue.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_UNIPOWER_UNILYZER900C = new PQDifGuid(
                    new Guid( 1897236835u, 46877, 19704, 136, 254, 181, 88, 248, 209, 113, 110 ),
                    "ID_EQUIP_UNIPOWER_UNILYZER900C",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Unilyzer 900C", null );


                /*!!! VECTO Equipment */

                public static readonly PQDifGuid ID_EQUIP_VECTO = new PQDifGuid(
                    new Guid( 3879651153u, 19744, 19543, 139, 118, 221, 142, 233, 227, 146, 190 ),
                    "ID_EQUIP_VECTO",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "VectoGraph", null );


                /// <summary>
                /// 3705633350u, 8577 and 19900. This field and the one after the block comment
                /// above pass the same arguments apart from GUID, name and description.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_PROVO = new PQDifGuid(
                    new Guid( 3705633350u, 8577, 19900, 170, 72, 204, 115, 189, 196, 64, 111 ),
                    "ID_EQUIP_PROVO",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "ProvoGraph", null );


                /// <summary>
                /// With 3892838119u, 5650 and 18050, only the first value exceeds signed range.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_IMPEDO = new PQDifGuid(
                    new Guid( 3892838119u, 5650, 18050, 181, 240, 57, 125, 232, 124, 209, 67 ),
                    "ID_EQUIP_IMPEDO",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "ImpedoGraph", null );


                /// <summary>
                /// 965290381, 22675 and 17407 fit signed types, so the int/short overload is
                /// chosen.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_IMPEDODUO = new PQDifGuid(
                    new Guid( 965290381, 22675, 17407, 189, 116, 144, 205, 20, 197, 209, 73 ),
                    "ID_EQUIP_IMPEDODUO",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "Impedo Duo", null );


                /// <summary>
                /// With 3134661852u, 29146 and 17700, only the first value exceeds signed range.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_VECTOII = new PQDifGuid(
                    new Guid( 3134661852u, 29146, 17700, 187, 255, 117, 18, 6, 254, 189, 71 ),
                    "ID_EQUIP_VECTOII",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "VECTO II", null );


                /// <summary>
                /// Unlike the entries above, this Guid is parsed from a string during type
                /// initialization. Guid(string) accepts the braced 8-4-4-4-12 hexadecimal form. A
                /// malformed string throws FormatException, which surfaces as
                /// TypeInitializationException when the class is initialized.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_VECTOIII = new PQDifGuid(
                    new Guid( "{5E471127-BD20-42FB-A13A-4056DBA68196}" ),
                    "ID_EQUIP_VECTOIII",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "VECTO III", null );


                /// <summary>
                /// This Guid is also parsed from a string. Parsing ignores the case of hex digits,
                /// so the upper-case text gives the same value as its lower-case form.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_TRANSIENTREC = new PQDifGuid(
                    new Guid( "{7F98C0E2-1D7A-4B60-A28F-81AA9C7FDF32}" ),
                    "ID_EQUIP_TRANSIENTREC",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "VECTO Transient Recorder", null );


                /// <summary>
                /// This Guid is parsed from a string like the two fields above. The braced form
                /// needs exactly 8-4-4-4-12 digits, so the leading zeros in the first group cannot
                /// be dropped.
                /// </summary>
                public static readonly PQDifGuid ID_EQUIP_VECTONODE = new PQDifGuid(
                    new Guid( "{002393DC-2B3F-44AC-BE5B-1773C641DEEC}" ),
                    "ID_EQUIP_VECTONODE",
                    PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    false, 
                    "VECTO Node", null );
            }
        }
    }
}
