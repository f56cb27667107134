/*
 * Defines fixed PQDifGuid descriptors for instrument types, quantity types and disturbance
 * categories. Each group has an internal PopulateTags method that copies its descriptors into a
 * dictionary the caller passes in, keyed by each descriptor's own Guid. The descriptors are static
 * readonly fields built once by the PQDifGuid constructor, so every lookup hands back the same
 * shared instances. A caller passes one Dictionary<Guid, PQDifGuid> to the PopulateTags methods in
 * turn, building a table that turns a raw GUID back into a named tag. Because Dictionary.Add
 * throws on a repeated key, each group can be populated into a given dictionary only once, and no
 * two groups may share a GUID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using PQDif.Util;
using PQDif.Physical;

namespace PQDif.Tag
{
    /// <summary>
    /// <para>This file contains GUIDs of a number of tags that are defined to identify 
    /// different types of units, tag sets, instruments, disturbances, etc.
    /// Many of these tags are defined in different sources including
    /// PQDIF standards, IEEE standards, ANSI standards, ect.
    /// Each of these tags should have a name that starts with ID_TAG<name> where <name>
    /// indicates the type (unit, disturbance, etc.) of tag that it is.  If the tag is
    /// defined in one or more other standards, then it should also contain a name that
    /// starts with P1688_<name> or some other tag to indicate its official name, but
    /// in the PQDIF file we will use the ID_TAG<name> style.  The <name> of each tag
    /// indicates the tag’s official name in the referenced standard.  We
    /// </para><para>
    /// If a TAG guid is already defined in an old (deprecated) standard we should just copy them into 
    /// this file if they are returned or produced in a PQDIF file
    /// otherwise, they can be omitted from the document.  For example the ID_TAG_I1 may
    /// return in some PQDIF files.
    /// </para><para>
    /// If the 
    /// tag is defined in multiple sources, then list all of the tag aliases in the 
    /// comments.  The names in the comments should be case-insensitive.
    /// </para>
    /// </summary>
    /// 
    public static partial class PQDifTagOptions
    {
        public static partial class AllOptions
        {
            /// <summary>
            /// The suppression only silences the naming-style analyzer for the upper-case,
            /// underscore-separated field names; it has no runtime effect. Each field's name
            /// argument repeats the field name exactly, which is why the code names keep that
            /// style.
            /// </summary>
            [SuppressMessage("Style", "IDE1006:Naming Styles",
                Justification = "Naming matches correspond to existing naming conventions.")]
            public static class TagInstrumentTypeIDOptions
            {
                /// <summary>
                /// Adds the five instrument-type descriptors, each keyed by its own Guid property,
                /// so the key and the stored descriptor can never disagree. The dictionary is
                /// filled in place and nothing is returned. A null dictionary fails at the first
                /// Add. Calling this twice on the same dictionary throws ArgumentException at the
                /// first repeated key, and any entries added before the throw stay in place.
                /// </summary>
                internal static void PopulateTags(Dictionary<Guid, PQDifGuid> guids)
                {
                    // Reading a static readonly field guarantees the class's field initializers
                    // have already run, so a constructed descriptor is added here, never an unset
                    // field.
                    guids.Add(ID_INSTR_TYPE_SCOPE.Guid, ID_INSTR_TYPE_SCOPE);
                    guids.Add(ID_INSTR_TYPE_FR.Guid, ID_INSTR_TYPE_FR);
                    guids.Add(ID_INSTR_TYPE_PQM.Guid, ID_INSTR_TYPE_PQM);
                    guids.Add(ID_INSTR_TYPE_VR.Guid, ID_INSTR_TYPE_VR);
                    guids.Add(ID_INSTR_TYPE_SA.Guid, ID_INSTR_TYPE_SA);
                }



                /// <summary>
                /// Every instrument-type descriptor is a GUID-valued scalar: no element type,
                /// physical type GUID, and isArray false. The Guid is built from its uint, two
                /// ushort and eight byte fields. Changing any one of them changes the dictionary
                /// key, so a file carrying the old value would no longer resolve to this
                /// descriptor.
                /// </summary>
                public static readonly PQDifGuid ID_INSTR_TYPE_SCOPE = new(
                    guid: new Guid(3870627637, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_INSTR_TYPE_SCOPE",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "Scope");

                /// <summary>
                /// Built the same way as the descriptor above. Only the first Guid field
                /// (3870627638 instead of 3870627637) and the name and comment strings differ, so
                /// the two remain distinct keys.
                /// </summary>
                public static readonly PQDifGuid ID_INSTR_TYPE_FR = new(
                    guid: new Guid(3870627638, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_INSTR_TYPE_FR",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "Frequency recorder");

                public static readonly PQDifGuid ID_INSTR_TYPE_PQM = new(
                    guid: new Guid(3870627639, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_INSTR_TYPE_PQM",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "Power quality meter");

                /// <summary>
                /// This entry and the one above continue the same run, 3870627639 and 3870627640,
                /// with all trailing Guid fields unchanged.
                /// </summary>
                public static readonly PQDifGuid ID_INSTR_TYPE_VR = new(
                    guid: new Guid(3870627640, 63303, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_INSTR_TYPE_VR",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "Voltage recorder");

                /// <summary>
                /// Its first two Guid fields (3331385457, 63317) break the run used by the four
                /// entries above. A new instrument type therefore can't be assumed to take the next
                /// number in either sequence; its exact value must be entered as given.
                /// </summary>
                public static readonly PQDifGuid ID_INSTR_TYPE_SA = new(
                    guid: new Guid(3331385457, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_INSTR_TYPE_SA",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "SA");
            }

            /// <summary>
            /// The same naming-style suppression as for the instrument types, for the same reason.
            /// It only affects analyzer output.
            /// </summary>
            [SuppressMessage("Style", "IDE1006:Naming Styles",
                Justification = "Naming matches corresponds to existing naming conventions.")]
            public class TagQuantityTypeIDOptions
            {
                /// <summary>
                /// Registers all thirteen quantity-type descriptors, in the same order the fields
                /// are declared. The order has no effect on keyed lookup, but every public
                /// descriptor must appear here once. A field without a matching Add is unreachable
                /// by GUID, and a second Add of the same field throws ArgumentException.
                /// </summary>
                internal static void PopulateTags(Dictionary<Guid, PQDifGuid> guids)
                {
                    guids.Add(ID_QT_WAVEFORM.Guid, ID_QT_WAVEFORM);
                    guids.Add(ID_QT_VALUELOG.Guid, ID_QT_VALUELOG);
                    guids.Add(ID_QT_PHASOR.Guid, ID_QT_PHASOR);
                    guids.Add(ID_QT_RESPONSE.Guid, ID_QT_RESPONSE);
                    guids.Add(ID_QT_FLASH.Guid, ID_QT_FLASH);
                    guids.Add(ID_QT_HISTOGRAM.Guid, ID_QT_HISTOGRAM);
                    guids.Add(ID_QT_HISTOGRAM3D.Guid, ID_QT_HISTOGRAM3D);
                    guids.Add(ID_QT_CPF.Guid, ID_QT_CPF);
                    guids.Add(ID_QT_XY.Guid, ID_QT_XY);
                    guids.Add(ID_QT_MAGDUR.Guid, ID_QT_MAGDUR);
                    guids.Add(ID_QT_XYZ.Guid, ID_QT_XYZ);
                    guids.Add(ID_QT_MAGDURTIME.Guid, ID_QT_MAGDURTIME);
                    guids.Add(ID_QT_MAGDURCOUNT.Guid, ID_QT_MAGDURCOUNT);
                }



                /// <summary>
                /// The comment string names the series a quantity of this type is described with,
                /// here time and value. It is passed to the descriptor as plain text and is not
                /// parsed anywhere in this code.
                /// </summary>
                public static readonly PQDifGuid ID_QT_WAVEFORM = new(
                     guid: new Guid(1744220032, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                     name: "ID_QT_WAVEFORM",
                     elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                     physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                     isArray: false,
                     comment: "TIME, VAL / For point-on-wave measurements");

                /// <summary>
                /// Declaration order does not follow the Guid values: this field uses 1744220034
                /// while the phasor entry below uses 1744220033. Keys come only from each field's
                /// own value, never from its position.
                /// </summary>
                public static readonly PQDifGuid ID_QT_VALUELOG = new(
                    guid: new Guid(1744220034, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_VALUELOG",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "TIME, MIN, MAX, AVG, INST, VAL … / For time-based logged entries.");

                /// <summary>
                /// Like the other quantity types, this is a scalar GUID tag with no element type.
                /// Only the Guid, name and comment distinguish it.
                /// </summary>
                public static readonly PQDifGuid ID_QT_PHASOR = new(
                    guid: new Guid(1744220033, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_PHASOR",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "TIME, MIN, MAX, AVG, INST, VAL, PHASEANGLE … / For time-domain  measurements including magnitudes and (optionally) phase angle.");

                /// <summary>
                /// The first Guid field here is 1744220037, after the flash entry's 1744220035. The
                /// numbering is not contiguous in declaration order, so don't derive new values by
                /// counting fields.
                /// </summary>
                public static readonly PQDifGuid ID_QT_RESPONSE = new(
                    guid: new Guid(1744220037, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_RESPONSE",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "VAL (FREQUENCY), VAL, PHASEANGLE / For frequency-domain measurements including magnitude and (optionally) phase angle.");

                /// <summary>
                /// The comment lists several series beyond time and value. It is still descriptive
                /// text only, and the descriptor's physical type stays GUID.
                /// </summary>
                public static readonly PQDifGuid ID_QT_FLASH = new(
                    guid: new Guid(1744220035, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_FLASH",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "TIME, LAT, LON, VAL, POLARITY, ELLIPSE");

                /// <summary>
                /// Shares every Guid field except the first with the other quantity types. Here
                /// that first field is 1744220039, and the three-dimensional variant below uses
                /// 1744220040.
                /// </summary>
                public static readonly PQDifGuid ID_QT_HISTOGRAM = new(
                    guid: new Guid(1744220039, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_HISTOGRAM",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "BINLOW, BINHIGH, BINID, COUNT");

                /// <summary>
                /// The comment lists separate low and high bin bounds for two axes plus an
                /// identifier and a count. That is two more bound columns than the one-axis
                /// histogram above.
                /// </summary>
                public static readonly PQDifGuid ID_QT_HISTOGRAM3D = new(
                    guid: new Guid(1744220040, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_HISTOGRAM3D",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "XBINLOW, XBINHIGH, YBINLOW, YBINHIGH, BINID, COUNT");

                /// <summary>
                /// The comment's note about deprecated value types is part of the stored string.
                /// This code doesn't enforce it.
                /// </summary>
                public static readonly PQDifGuid ID_QT_CPF = new(
                    guid: new Guid(1744220041, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_CPF",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "PROB, VAL. (Note that the specific P1 value types have been deprecated.)");

                /// <summary>
                /// The two and three value variants (this one and the XYZ entry below) differ only
                /// in Guid, name and comment.
                /// </summary>
                public static readonly PQDifGuid ID_QT_XY = new(
                    guid: new Guid(1744220042, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_XY",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "VAL, VAL");

                /// <summary>
                /// The three MAG-prefixed entries share value and duration in their comments. The
                /// later two add time, and time plus count, and each has its own Guid, so they
                /// resolve as separate tags.
                /// </summary>
                public static readonly PQDifGuid ID_QT_MAGDUR = new(
                    guid: new Guid(1744220043, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_MAGDUR",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "VAL, DUR");

                public static readonly PQDifGuid ID_QT_XYZ = new(
                    guid: new Guid(1744220044, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_XYZ",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "VAL, VAL, VAL");

                /// <summary>
                /// The first Guid field is 1744220045, one below the count variant's 1744220046.
                /// Both must stay unique across every PopulateTags group that fills the same
                /// dictionary.
                /// </summary>
                public static readonly PQDifGuid ID_QT_MAGDURTIME = new(
                    guid: new Guid(1744220045, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_MAGDURTIME",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "TIME, VAL, DUR");

                /// <summary>
                /// The last quantity type declared. Its Add call is the final line of the
                /// registration method above, so the two lists end together.
                /// </summary>
                public static readonly PQDifGuid ID_QT_MAGDURCOUNT = new(
                    guid: new Guid(1744220046, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163),
                    name: "ID_QT_MAGDURCOUNT",
                    elementType: PQDifElementType.ID_ELEMENT_TYPE_NONE,
                    physicalType: PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                    isArray: false,
                    comment: "TIME, VAL, DUR, COUNT");
            }

            [SuppressMessage("Style", "IDE1006:Naming Styles",
                Justification = "Naming matches corresponds to existing naming conventions.")]
            public partial class TagDisturbanceCategoryIDOptions
            {
                /// <summary>
                /// Registers forty-one disturbance-category descriptors belonging to this partial
                /// class, with the same in-place, throw-on-duplicate behaviour as the other
                /// PopulateTags methods. Broad categories and their narrower forms, such as the
                /// transient, impulsive-transient and impulsive-nano entries, go in as unrelated
                /// flat keys. A lookup returns exactly the descriptor whose GUID was stored, with
                /// no relation between levels kept in the dictionary.
                /// </summary>
                internal static void PopulateTags(Dictionary<Guid, PQDifGuid> guids)
                {
                    // The NONE category is registered like any other, so a file that stores it
                    // resolves to a descriptor instead of missing from the table.
                    guids.Add(ID_DISTURB_1159_NONE.Guid, ID_DISTURB_1159_NONE);
                    guids.Add(ID_DISTURB_1159_TRANSIENT.Guid, ID_DISTURB_1159_TRANSIENT);
                    guids.Add(ID_DISTURB_1159_TRANSIENT_IMPULSIVE.Guid, ID_DISTURB_1159_TRANSIENT_IMPULSIVE);
                    guids.Add(ID_DISTURB_1159_TRANSIENT_IMPULSIVE_NANO.Guid, ID_DISTURB_1159_TRANSIENT_IMPULSIVE_NANO);
                    guids.Add(ID_DISTURB_1159_TRANSIENT_IMPULSIVE_MICRO.Guid, ID_DISTURB_1159_TRANSIENT_IMPULSIVE_MICRO);
                    guids.Add(ID_DISTURB_1159_TRANSIENT_IMPULSIVE_MILLI.Guid, ID_DISTURB_1159_TRANSIENT_IMPULSIVE_MILLI);
                    guids.Add(ID_DISTURB_1159_TRANSIENT_OSCILLATORY.Guid, ID_DISTURB_1159_TRANSIENT_OSCILLATORY);
                    guids.Add(ID_DISTURB_1159_TRANSIENT_OSCILLATORY_LOWFREQ.Guid, ID_DISTURB_1159_TRANSIENT_OSCILLATORY_LOWFREQ);
                    guids.Add(ID_DISTURB_1159_TRANSIENT_OSCILLATORY_MEDFREQ.Guid, ID_DISTURB_1159_TRANSIENT_OSCILLATORY_MEDFREQ);
                    guids.Add(ID_DISTURB_1159_TRANSIENT_OSCILLATORY_HIGHFREQ.Guid, ID_DISTURB_1159_TRANSIENT_OSCILLATORY_HIGHFREQ);
                    // From here the short-duration group adds its parent entry, then the three
                    // sub-groups, each with its own parent before its sag, swell or interrupt
                    // forms. Every entry is still a separate key.
                    guids.Add(ID_DISTURB_1159_SHORTDUR.Guid, ID_DISTURB_1159_SHORTDUR);
                    guids.Add(ID_DISTURB_1159_SHORTDUR_INSTANT.Guid, ID_DISTURB_1159_SHORTDUR_INSTANT);
                    guids.Add(ID_DISTURB_1159_SHORTDUR_INSTANT_SAG.Guid, ID_DISTURB_1159_SHORTDUR_INSTANT_SAG);
                    guids.Add(ID_DISTURB_1159_SHORTDUR_INSTANT_SWELL.Guid, ID_DISTURB_1159_SHORTDUR_INSTANT_SWELL);
                    guids.Add(ID_DISTURB_1159_SHORTDUR_MOMENT.Guid, ID_DISTURB_1159_SHORTDUR_MOMENT);
                    guids.Add(ID_DISTURB_1159_SHORTDUR_MOMENT_INTERRUPT.Guid, ID_DISTURB_1159_SHORTDUR_MOMENT_INTERRUPT);
                    guids.Add(ID_DISTURB_1159_SHORTDUR_MOMENT_SAG.Guid, ID_DISTURB_1159_SHORTDUR_MOMENT_SAG);
                    guids.Add(ID_DISTURB_1159_SHORTDUR_MOMENT_SWELL.Guid, ID_DISTURB_1159_SHORTDUR_MOMENT_SWELL);
                    guids.Add(ID_DISTURB_1159_SHORTDUR_TEMP.Guid, ID_DISTURB_1159_SHORTDUR_TEMP);
                    guids.Add(ID_DISTURB_1159_SHORTDUR_TEMP_INTERRUPT.Guid, ID_DISTURB_1159_SHORTDUR_TEMP_INTERRUPT);
                    guids.Add(ID_DISTURB_1159_SHORTDUR_TEMP_SAG.Guid, ID_DISTURB_1159_SHORTDUR_TEMP_SAG);
                    guids.Add(ID_DISTURB_1159_SHORTDUR_TEMP_SWELL.Guid, ID_DISTURB_1159_SHORTDUR_TEMP_SWELL);
                    guids.Add(ID_DISTURB_1159_LONGDUR.Guid, ID_DISTURB_1159_LONGDUR);
                    guids.Add(ID_DISTURB_1159_LONGDUR_INTERRUPT.Guid, ID_DISTURB_1159_LONGDUR_INTERRUPT);
                    guids.Add(ID_DISTURB_1159_LONGDUR_SAG.Guid, ID_DISTURB_1159_LONGDUR_SAG);
                    guids.Add(ID_DISTURB_1159_LONGDUR_SWELL.Guid, ID_DISTURB_1159_LONGDUR_SWELL);
                    guids.Add(ID_DISTURB_1159_IMBALANCE.Guid, ID_DISTURB_1159_IMBALANCE);
                    guids.Add(ID_DISTURB_1159_POWERFREQVARIATION.Guid, ID_DISTURB_1159_POWERFREQVARIATION);
                    guids.Add(ID_DISTURB_1159_VOLTAGEFLUCTUATION.Guid, ID_DISTURB_1159_VOLTAGEFLUCTUATION);
                    // The wave-distortion parent and its five narrower forms follow. As elsewhere,
                    // a file storing only the parent GUID resolves to the parent alone.
                    guids.Add(ID_DISTURB_1159_WAVEDISTORT.Guid, ID_DISTURB_1159_WAVEDISTORT);
                    guids.Add(ID_DISTURB_1159_WAVEDISTORT_DCOFFSET.Guid, ID_DISTURB_1159_WAVEDISTORT_DCOFFSET);
                    guids.Add(ID_DISTURB_1159_WAVEDISTORT_HARMONIC.Guid, ID_DISTURB_1159_WAVEDISTORT_HARMONIC);
                    guids.Add(ID_DISTURB_1159_WAVEDISTORT_INTERHARMONIC.Guid, ID_DISTURB_1159_WAVEDISTORT_INTERHARMONIC);
                    guids.Add(ID_DISTURB_1159_WAVEDISTORT_NOTCHING.Guid, ID_DISTURB_1159_WAVEDISTORT_NOTCHING);
                    guids.Add(ID_DISTURB_1159_WAVEDISTORT_NOISE.Guid, ID_DISTURB_1159_WAVEDISTORT_NOISE);
                    // These last six categories are registered after the wave-distortion group.
                    // Their position has no effect on lookup.
                    guids.Add(ID_DISTURB_1159_TIME_NO_SYNC.Guid, ID_DISTURB_1159_TIME_NO_SYNC);
                    guids.Add(ID_DISTURB_1159_MEMORY_FULL.Guid, ID_DISTURB_1159_MEMORY_FULL);
                    guids.Add(ID_DISTURB_1159_VOLTAGE_ANOMALY.Guid, ID_DISTURB_1159_VOLTAGE_ANOMALY);
                    guids.Add(ID_DISTURB_1159_INRUSH_CURRENT.Guid, ID_DISTURB_1159_INRUSH_CURRENT);
                    guids.Add(ID_DISTURB_1159_LOW_TO_HIGH_INPUT.Guid, ID_DISTURB_1159_LOW_TO_HIGH_INPUT);
                    // A disturbance-category field with no Add line in this method stays out of
                    // the table even though it is public. Adding a category therefore needs both
                    // the field and a line here.
                    guids.Add(ID_DISTURB_1159_HIGH_TO_LOW_INPUT.Guid, ID_DISTURB_1159_HIGH_TO_LOW_INPUT);
                }
            }
        }
    }


}
