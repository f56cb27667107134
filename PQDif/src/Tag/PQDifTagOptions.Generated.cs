using System;
using System.Linq;
using PQDif.Util;
using PQDif.Physical;

#pragma warning disable CS1591

namespace PQDif.Tag
{
    public static partial class PQDifTagOptions
    {
        public static partial class AllOptions
        {

            public partial class TagDisturbanceCategoryIDOptions
            {
				/// <summary>
				/// Every entry in this class has the same shape. The second argument repeats the
				/// field's identifier exactly, the element type is always ID_ELEMENT_TYPE_NONE, the
				/// physical type is always ID_PHYS_TYPE_GUID, and the last two arguments are false
				/// and null. Keep that shape when adding an entry. Keep the name string in step
				/// with the identifier, because the compiler does not check that they match.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_NONE = new PQDifGuid(new Guid(0x67F6AF8F, 0xF753, 0x11CF, 0x9D, 0x89, 0x00, 0x80, 0xC7, 0x2E, 0x70, 0xA3), "ID_DISTURB_1159_NONE", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "No IEEE 1159 definition applicable or desired", null);
				/// <summary>
				/// Entries whose first Guid field starts with 0x67F6AF share their last eight bytes
				/// with this one. Entries starting with 0xDD56EF share a different set of trailing
				/// bytes. Guid equality compares the whole value, so reusing a value from either
				/// group on a new entry would make two fields compare equal. All values in this
				/// class are currently distinct.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_TRANSIENT = new PQDifGuid(new Guid(0x67F6AF90, 0xF753, 0x11CF, 0x9D, 0x89, 0x00, 0x80, 0xC7, 0x2E, 0x70, 0xA3), "ID_DISTURB_1159_TRANSIENT", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Transient", null);
				/// <summary>
				/// Parent and child categories are linked only by the naming pattern (TRANSIENT,
				/// then TRANSIENT_IMPULSIVE, then TRANSIENT_IMPULSIVE_NANO) and by the description
				/// text. No field refers to another, so nothing here lets code walk from a subtype
				/// to its parent or list a parent's subtypes.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_TRANSIENT_IMPULSIVE = new PQDifGuid(new Guid(0xDD56EF60, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_TRANSIENT_IMPULSIVE", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Impulsive Transient", null);
				public static readonly PQDifGuid ID_DISTURB_1159_TRANSIENT_IMPULSIVE_NANO = new PQDifGuid(new Guid(0xDD56EF61, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_TRANSIENT_IMPULSIVE_NANO", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Impulsive Transient - nanosecond duration", null);
				/// <summary>
				/// The impulsive subtypes are split by duration into nanosecond, microsecond and
				/// millisecond entries. Each is a separate value, so code that wants any impulsive
				/// transient has to test the parent and all three subtypes.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_TRANSIENT_IMPULSIVE_MICRO = new PQDifGuid(new Guid(0xDD56EF63, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_TRANSIENT_IMPULSIVE_MICRO", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Impulsive Transient - microsecond duration", null);
				public static readonly PQDifGuid ID_DISTURB_1159_TRANSIENT_IMPULSIVE_MILLI = new PQDifGuid(new Guid(0xDD56EF64, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_TRANSIENT_IMPULSIVE_MILLI", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Impulsive Transient - millisecond duration", null);
				/// <summary>
				/// The oscillatory branch is split by frequency band in the next three entries:
				/// low, medium and high. It is the second child of TRANSIENT, beside the impulsive
				/// branch above.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_TRANSIENT_OSCILLATORY = new PQDifGuid(new Guid(0xDD56EF65, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_TRANSIENT_OSCILLATORY", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Oscillatory Transient", null);
				public static readonly PQDifGuid ID_DISTURB_1159_TRANSIENT_OSCILLATORY_LOWFREQ = new PQDifGuid(new Guid(0xDD56EF66, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_TRANSIENT_OSCILLATORY_LOWFREQ", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Oscillatory Transient - Low Frequency", null);
				public static readonly PQDifGuid ID_DISTURB_1159_TRANSIENT_OSCILLATORY_MEDFREQ = new PQDifGuid(new Guid(0xDD56EF67, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_TRANSIENT_OSCILLATORY_MEDFREQ", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Oscillatory Transient - Medium Frequency", null);
				public static readonly PQDifGuid ID_DISTURB_1159_TRANSIENT_OSCILLATORY_HIGHFREQ = new PQDifGuid(new Guid(0xDD56EF68, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_TRANSIENT_OSCILLATORY_HIGHFREQ", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Oscillatory Transient - High Frequency", null);
				/// <summary>
				/// The short-duration branch has three duration levels: instantaneous, momentary
				/// and temporary. Instantaneous has only sag and swell children. Momentary and
				/// temporary each add an interruption child, so this branch has twelve entries in
				/// all, counting the parent.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR = new PQDifGuid(new Guid(0x67F6AF91, 0xF753, 0x11CF, 0x9D, 0x89, 0x00, 0x80, 0xC7, 0x2E, 0x70, 0xA3), "ID_DISTURB_1159_SHORTDUR", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation", null);
				/// <summary>
				/// The duration-level entries such as this one are themselves usable categories,
				/// separate from the sag, swell and interruption entries that follow them. Here the
				/// hierarchy is three names deep: SHORTDUR, then SHORTDUR_INSTANT, then
				/// SHORTDUR_INSTANT_SAG.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR_INSTANT = new PQDifGuid(new Guid(0xDD56EF69, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_SHORTDUR_INSTANT", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation - Instantaneous duration", null);
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR_INSTANT_SAG = new PQDifGuid(new Guid(0xDD56EF6A, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_SHORTDUR_INSTANT_SAG", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation - Instantaneous Sag", null);
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR_INSTANT_SWELL = new PQDifGuid(new Guid(0xDD56EF6B, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_SHORTDUR_INSTANT_SWELL", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation - Instantaneous Swell", null);
				/// <summary>
				/// Momentary is the middle duration level. Its interruption, sag and swell children
				/// follow in that order, and the same order repeats under the temporary level.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR_MOMENT = new PQDifGuid(new Guid(0xDD56EF6C, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_SHORTDUR_MOMENT", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation - Momentary Duration", null);
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR_MOMENT_INTERRUPT = new PQDifGuid(new Guid(0xDD56EF6D, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_SHORTDUR_MOMENT_INTERRUPT", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation - Momentary Interruption", null);
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR_MOMENT_SAG = new PQDifGuid(new Guid(0xDD56EF6E, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_SHORTDUR_MOMENT_SAG", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation - Momentary Sag", null);
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR_MOMENT_SWELL = new PQDifGuid(new Guid(0xDD56EF6F, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_SHORTDUR_MOMENT_SWELL", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation - Momentary Swell", null);
				/// <summary>
				/// Temporary is the last short-duration level. Its three children complete the
				/// short-duration branch before the long-duration parent.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR_TEMP = new PQDifGuid(new Guid(0xDD56EF70, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_SHORTDUR_TEMP", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation - Temporary Duration", null);
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR_TEMP_INTERRUPT = new PQDifGuid(new Guid(0xDD56EF71, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_SHORTDUR_TEMP_INTERRUPT", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation - Temporary Interruption", null);
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR_TEMP_SAG = new PQDifGuid(new Guid(0xDD56EF72, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_SHORTDUR_TEMP_SAG", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation - Temporary Sag", null);
				public static readonly PQDifGuid ID_DISTURB_1159_SHORTDUR_TEMP_SWELL = new PQDifGuid(new Guid(0xDD56EF73, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_SHORTDUR_TEMP_SWELL", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Short Duration RMS Variation - Temporary Swell", null);
				/// <summary>
				/// Some hex bytes on this line are lowercase while neighbouring lines use
				/// uppercase. C# hex literals ignore case, so 0x9d and 0x9D give the same byte, and
				/// this Guid belongs to the same 0x67F6AF group as the entries before it.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_LONGDUR = new PQDifGuid(new Guid(0x67F6AF92, 0xF753, 0x11CF, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_DISTURB_1159_LONGDUR", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Long Duration RMS Variation", null);
				/// <summary>
				/// The long-duration branch has only three children and no duration levels between
				/// parent and child, unlike the short-duration branch.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_LONGDUR_INTERRUPT = new PQDifGuid(new Guid(0xDD56EF74, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_LONGDUR_INTERRUPT", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Long Duration RMS Variation - Interruption", null);
				/// <summary>
				/// The field name says SAG, and the next one says SWELL, while their descriptions
				/// say Undervoltage and Overvoltage. A search by identifier and a search by
				/// description text will not find the same words for these two entries.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_LONGDUR_SAG = new PQDifGuid(new Guid(0xDD56EF75, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_LONGDUR_SAG", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Long Duration RMS Variation - Undervoltage", null);
				public static readonly PQDifGuid ID_DISTURB_1159_LONGDUR_SWELL = new PQDifGuid(new Guid(0xDD56EF76, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_LONGDUR_SWELL", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Long Duration RMS Variation - Overvoltage", null);
				/// <summary>
				/// Imbalance, power-frequency variation and voltage fluctuation stand alone. No
				/// other entry extends their names, so each is matched only by its own value.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_IMBALANCE = new PQDifGuid(new Guid(0xDD56EF77, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_IMBALANCE", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Imbalance", null);
				public static readonly PQDifGuid ID_DISTURB_1159_POWERFREQVARIATION = new PQDifGuid(new Guid(0xDD56EF7E, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_POWERFREQVARIATION", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Power Frequency Variation", null);
				/// <summary>
				/// The description adds a parenthetical effect. Descriptions are plain strings
				/// passed through unchanged, so wording like this is free text and not a structured
				/// field.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_VOLTAGEFLUCTUATION = new PQDifGuid(new Guid(0x67F6AF93, 0xF753, 0x11CF, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_DISTURB_1159_VOLTAGEFLUCTUATION", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Voltage Fluctuation (causes light flicker)", null);
				/// <summary>
				/// Waveform distortion has five children. DC offset, harmonics and interharmonics
				/// use Guids from the 0xDD56EF group. Notching and noise use Guids from the
				/// 0x67F6AF group, like this parent. Mixed hex case on this line does not change
				/// the value.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_WAVEDISTORT = new PQDifGuid(new Guid(0x67F6AF94, 0xF753, 0x11CF, 0x9D, 0x89, 0x00, 0x80, 0xc7, 0x2E, 0x70, 0xA3), "ID_DISTURB_1159_WAVEDISTORT", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Waveform Distortion", null);
				/// <summary>
				/// This description does not begin with the standard's name, unlike the entries
				/// around it. Code that matches descriptions by that prefix would skip this entry,
				/// while matching by identifier or Guid is unaffected.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_WAVEDISTORT_DCOFFSET = new PQDifGuid(new Guid(0xDD56EF78, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_WAVEDISTORT_DCOFFSET", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "DC offset of voltage or current waveform", null);
				/// <summary>
				/// Harmonic and interharmonic are separate entries with adjacent Guids. Code that
				/// treats any harmonic content alike must check both values.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_WAVEDISTORT_HARMONIC = new PQDifGuid(new Guid(0xDD56EF79, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_WAVEDISTORT_HARMONIC", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Waveform Harmonics Present", null);
				public static readonly PQDifGuid ID_DISTURB_1159_WAVEDISTORT_INTERHARMONIC = new PQDifGuid(new Guid(0xDD56EF7A, 0x7EDD, 0x11D2, 0xB3, 0x0A, 0x00, 0x60, 0x97, 0x89, 0xD1, 0x93), "ID_DISTURB_1159_WAVEDISTORT_INTERHARMONIC", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Waveform Interharmonics Present", null);
				/// <summary>
				/// Notching and noise finish the distortion branch. Their Guids continue the
				/// 0x67F6AF run after the distortion parent instead of following the interharmonic
				/// entry above.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_WAVEDISTORT_NOTCHING = new PQDifGuid(new Guid(0x67F6AF95, 0xF753, 0x11CF, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_DISTURB_1159_WAVEDISTORT_NOTCHING", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Waveform Notching Present", null);
				public static readonly PQDifGuid ID_DISTURB_1159_WAVEDISTORT_NOISE = new PQDifGuid(new Guid(0x67F6AF96, 0xF753, 0x11CF, 0x9d, 0x89, 0x00, 0x80, 0xc7, 0x2e, 0x70, 0xa3), "ID_DISTURB_1159_WAVEDISTORT_NOISE", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 Waveform Noise Present", null);
				/// <summary>
				/// The last six entries do not share trailing bytes with either group above. Each
				/// has an unrelated Guid, and their descriptions mark them as extensions beyond the
				/// standard's categories. They still keep the 1159 prefix in their identifiers, so
				/// a name-prefix test groups them with the standard entries.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_TIME_NO_SYNC = new PQDifGuid(new Guid(0x59402026, 0x7a96, 0x44D3, 0xb1, 0x99, 0x66, 0x9b, 0x51, 0xa5, 0xd0, 0xf4), "ID_DISTURB_1159_TIME_NO_SYNC", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 EVVANIX Extention for Time Sync Failure", null);
				/// <summary>
				/// The threshold named in this description exists only as text. No numeric field
				/// carries it, so code that needs the limit cannot read it from this entry.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_MEMORY_FULL = new PQDifGuid(new Guid(0x08A90717, 0x6263, 0x4119, 0xae, 0xb6, 0x1e, 0x60, 0x2d, 0x17, 0xc8, 0x13), "ID_DISTURB_1159_MEMORY_FULL", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 EVVANIX Extention for Memory over 80 Pecent", null);
				public static readonly PQDifGuid ID_DISTURB_1159_VOLTAGE_ANOMALY = new PQDifGuid(new Guid(0x79678710, 0xb45e, 0x4936, 0x86, 0x6e, 0x9f, 0x5a, 0xb5, 0xd0, 0x47, 0x27), "ID_DISTURB_1159_VOLTAGE_ANOMALY", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 EVVANIX Extention for Voltage Anomaly", null);
				/// <summary>
				/// Like the other extension entries, this has no parent or child entries. It is
				/// matched only by its own value.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_INRUSH_CURRENT = new PQDifGuid(new Guid(0x0dec995f, 0x2f83, 0x4302, 0xbc, 0x62, 0x29, 0x67, 0x4c, 0x53, 0x0b, 0x87), "ID_DISTURB_1159_INRUSH_CURRENT", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 EVVANIX Extention for in-rush current events", null);
				/// <summary>
				/// This entry and the next form a pair, one for each direction of a digital input
				/// change. A consumer that cares about any input transition has to compare against
				/// both fields.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_LOW_TO_HIGH_INPUT = new PQDifGuid(new Guid(0x1cfe23bd, 0xac40, 0x416b, 0x84, 0xc9, 0x11, 0x64, 0x36, 0x8f, 0xdc, 0x0b), "ID_DISTURB_1159_LOW_TO_HIGH_INPUT", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 EVVANIX extention for digital input events from logic state off to on", null);
				/// <summary>
				/// This is the last field in the class. New entries added after it are initialized
				/// after it, because static field initializers run in the order they are written.
				/// </summary>
				public static readonly PQDifGuid ID_DISTURB_1159_HIGH_TO_LOW_INPUT = new PQDifGuid(new Guid(0x89f6b3cf, 0xe2f5, 0x4ac9, 0xa2, 0x42, 0xaf, 0xe5, 0x53, 0x5f, 0xba, 0x4e), "ID_DISTURB_1159_HIGH_TO_LOW_INPUT", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "IEEE 1159 EVVANIX extention for digital input events from logic state on to off", null);
            }
        }
    }
}

#pragma warning restore CS1591
