/*
 * Defines a fixed set of series value-type identifiers as static PQDifGuid fields, plus one
 * internal routine that copies all of them into a caller-supplied dictionary keyed by Guid. Each
 * field is built once, during type initialization, from a Guid, a name string equal to the field
 * name, element type NONE, a physical type, a false flag, a description string matching its
 * summary, and a null final argument. PopulateTags lists the fields in declaration order and adds
 * each one. After that, the dictionary can be looked up by Guid to get the named entry. The field
 * references cannot be reassigned after type initialization, and the class keeps no other state.
 */
using System;
using System.Collections.Generic;
using PQDif.Physical;
using System.Xml.Serialization;
using PQDif.Util;

namespace PQDif.Tag
{
    public static partial class PQDifTagOptions
    {
        public static partial class AllOptions
        {
            /// <summary>
            /// Holds 36 entries. Every entry except ID_SERIES_VALUE_TYPE_STATUS passes
            /// ID_PHYS_TYPE_GUID as its physical type; STATUS passes ID_PHYS_TYPE_BOOLEAN4. The
            /// first Guid component differs between every pair of entries, so the 36 keys are
            /// distinct. PROB and INTERVAL write that component as an int literal without the u
            /// suffix. This selects the Guid(int, short, short, byte...) overload. Both values are
            /// below int.MaxValue (1734593649, for example), so the stored bits match what the uint
            /// overload would produce. Adding an entry needs two steps: declare a field here, and
            /// also list it in PopulateTags.
            /// </summary>
            public class TagValueTypeIDOptions
            {
                /// <summary>
                /// The rms average of a series of values.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_RMS = new PQDifGuid(new Guid(2880088628u, 28168, 18862, 181, 34, 24, 140, 223, 106, 89, 76), "ID_SERIES_VALUE_TYPE_RMS", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "The rms average of a series of values.", null);
                /// <summary>
                /// This should be the default value type for a measurement -- a value.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_VAL = new PQDifGuid(new Guid(1744220055u, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_VAL", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "This should be the default value type for a measurement -- a value.", null);
                /// <summary>
                /// Time
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_TIME = new PQDifGuid(new Guid(3331385442u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_TIME", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Time", null);
                /// <summary>
                /// Minimum
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_MIN = new PQDifGuid(new Guid(1744220056u, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_MIN", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Minimum", null);
                /// <summary>
                /// Maximum
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_MAX = new PQDifGuid(new Guid(1744220057u, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_MAX", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Maximum", null);
                /// <summary>
                /// Average
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_AVG = new PQDifGuid(new Guid(1744220058u, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_AVG", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Average", null);
                /// <summary>
                /// Instantaneous. (depricated - use VAL instead)
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_INST = new PQDifGuid(new Guid(1744220059u, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_INST", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Instantaneous. (depricated - use VAL instead)", null);
                /// <summary>
                /// Phase angle (used for a _VAL series or when it applies to all).
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_PHASEANGLE = new PQDifGuid(new Guid(1031303069u, 63342, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_PHASEANGLE", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Phase angle (used for a _VAL series or when it applies to all).", null);
                /// <summary>
                /// Phase angle which corresponds to a _MIN series (completing a complex pair).
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_PHASEANGLE_MIN = new PQDifGuid(new Guid(3698729792u, 15446, 4562, 174, 68, 0, 96, 8, 58, 38, 40), "ID_SERIES_VALUE_TYPE_PHASEANGLE_MIN", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Phase angle which corresponds to a _MIN series (completing a complex pair).", null);
                /// <summary>
                /// Phase angle which corresponds to a _MAX series.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_PHASEANGLE_MAX = new PQDifGuid(new Guid(3698729793u, 15446, 4562, 174, 68, 0, 96, 8, 58, 38, 40), "ID_SERIES_VALUE_TYPE_PHASEANGLE_MAX", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Phase angle which corresponds to a _MAX series.", null);
                /// <summary>
                /// Phase angle which corresponds to an _AVG series.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG = new PQDifGuid(new Guid(3698729794u, 15446, 4562, 174, 68, 0, 96, 8, 58, 38, 40), "ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Phase angle which corresponds to an _AVG series.", null);
                /// <summary>
                /// Area under the signal, usually an rms voltage, current or other quantity.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_AREA = new PQDifGuid(new Guid(3347209440u, 35534, 4563, 185, 47, 0, 80, 218, 43, 31, 77), "ID_SERIES_VALUE_TYPE_AREA", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Area under the signal, usually an rms voltage, current or other quantity.", null);
                /// <summary>
                /// Latitude
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_LATITUDE = new PQDifGuid(new Guid(3331385444u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_LATITUDE", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Latitude", null);
                /// <summary>
                /// Duration
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_DURATION = new PQDifGuid(new Guid(3331385443u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_DURATION", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Duration", null);
                /// <summary>
                /// Longitude
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_LONGITUDE = new PQDifGuid(new Guid(3331385445u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_LONGITUDE", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Longitude", null);
                /// <summary>
                /// Polarity
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_POLARITY = new PQDifGuid(new Guid(3331385446u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_POLARITY", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Polarity", null);
                /// <summary>
                /// Ellipse (for lightning flash density)
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_ELLIPSE = new PQDifGuid(new Guid(3331385447u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_ELLIPSE", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Ellipse (for lightning flash density)", null);
                /// <summary>
                /// BINID
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_BINID = new PQDifGuid(new Guid(3331385449u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_BINID", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "BINID", null);
                /// <summary>
                /// BINHIGH
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_BINHIGH = new PQDifGuid(new Guid(3331385450u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_BINHIGH", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "BINHIGH", null);
                /// <summary>
                /// BINLOW
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_BINLOW = new PQDifGuid(new Guid(3331385451u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_BINLOW", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "BINLOW", null);
                /// <summary>
                /// XBINHIGH
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_XBINHIGH = new PQDifGuid(new Guid(3331385452u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_XBINHIGH", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "XBINHIGH", null);
                /// <summary>
                /// XBINLOW
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_XBINLOW = new PQDifGuid(new Guid(3331385453u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_XBINLOW", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "XBINLOW", null);
                /// <summary>
                /// YBINHIGH
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_YBINHIGH = new PQDifGuid(new Guid(3331385454u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_YBINHIGH", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "YBINHIGH", null);
                /// <summary>
                /// YBINLOW
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_YBINLOW = new PQDifGuid(new Guid(3331385455u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_YBINLOW", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "YBINLOW", null);
                /// <summary>
                /// COUNT
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_COUNT = new PQDifGuid(new Guid(3331385456u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_COUNT", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "COUNT", null);
                /// <summary>
                /// TRANSITION
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_TRANSITION = new PQDifGuid(new Guid(1399439968u, 49991, 4562, 146, 63, 0, 16, 75, 43, 132, 177), "ID_SERIES_VALUE_TYPE_TRANSITION", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "TRANSITION", null);
                /// <summary>
                /// Cumulative probability in percent.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_PROB = new PQDifGuid(new Guid(1734593649, 6102, 4564, 159, 28, 0, 32, 120, 224, 183, 35), "ID_SERIES_VALUE_TYPE_PROB", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Cumulative probability in percent.", null);
                /// <summary>
                /// Interval data
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_INTERVAL = new PQDifGuid(new Guid(1927817792, 13164, 4565, 164, 179, 68, 69, 83, 84, 0, 0), "ID_SERIES_VALUE_TYPE_INTERVAL", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Interval data", null);
                /// <summary>
                /// Status Data
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_STATUS = new PQDifGuid(new Guid(3089849474u, 21959, 4565, 164, 179, 68, 69, 83, 84, 0, 0), "ID_SERIES_VALUE_TYPE_STATUS", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN4, false, "Status Data", null);
                /// <summary>
                /// Probability: 1%. This has been deprecated under 1.5 and should not be used.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_P1 = new PQDifGuid(new Guid(1744220060u, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_P1", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Probability: 1%. This has been deprecated under 1.5 and should not be used.", null);
                /// <summary>
                /// Probability: 5%. This has been deprecated under 1.5 and should not be used.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_P5 = new PQDifGuid(new Guid(1744220061u, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_P5", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Probability: 5%. This has been deprecated under 1.5 and should not be used.", null);
                /// <summary>
                /// Probability: 10%. This has been deprecated under 1.5 and should not be used.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_P10 = new PQDifGuid(new Guid(1744220062u, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_P10", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Probability: 10%. This has been deprecated under 1.5 and should not be used.", null);
                /// <summary>
                /// Probability: 90%. This has been deprecated under 1.5 and should not be used.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_P90 = new PQDifGuid(new Guid(1744220063u, 63315, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_P90", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Probability: 90%. This has been deprecated under 1.5 and should not be used.", null);
                /// <summary>
                /// Probability: 95%. This has been deprecated under 1.5 and should not be used.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_P95 = new PQDifGuid(new Guid(3331385440u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_P95", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Probability: 95%. This has been deprecated under 1.5 and should not be used.", null);
                /// <summary>
                /// Probability: 99%. This has been deprecated under 1.5 and should not be used.
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_P99 = new PQDifGuid(new Guid(3331385441u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_P99", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Probability: 99%. This has been deprecated under 1.5 and should not be used.", null);
                /// <summary>
                /// Frequency. This has been deprecated under 1.5 and should not be used. (It is now a characteristic instead of a value type.)
                /// </summary>
                public static readonly PQDifGuid ID_SERIES_VALUE_TYPE_FREQUENCY = new PQDifGuid(new Guid(3331385448u, 63317, 4559, 157, 137, 0, 128, 199, 46, 112, 163), "ID_SERIES_VALUE_TYPE_FREQUENCY", PQDifElementType.ID_ELEMENT_TYPE_NONE, PQDifPhysicalType.ID_PHYS_TYPE_GUID, false, "Frequency. This has been deprecated under 1.5 and should not be used. (It is now a characteristic instead of a value type.)", null);

                /// <summary>
                /// Adds every entry of this class to guids, keyed by each entry's Guid property.
                /// Dictionary.Add throws ArgumentException when a key is already present. So
                /// calling this twice on the same dictionary fails at the first clash, as does
                /// calling it after another routine has added one of these Guids. Entries added
                /// before that point stay in the dictionary. A null dictionary throws
                /// NullReferenceException at the first Add, because the list below is never empty.
                /// The caller owns the dictionary, and nothing here keeps a reference to it after
                /// returning.
                /// </summary>
                internal static void PopulateTags(Dictionary<Guid, PQDifGuid> guids)
                {
                    // Builds a local array of the static fields rather than discovering them by
                    // reflection, so a new field is registered only if it is also listed here.
                    // Static field initializers complete before these fields are first read, so
                    // every element is already assigned when the array is built. The order follows
                    // declaration order. It matters only when a duplicate key makes Add throw,
                    // because it decides which entries were already added. The array is rebuilt on
                    // every call and discarded when the method returns.
                    PQDifGuid[] tags =
                    {
                        ID_SERIES_VALUE_TYPE_RMS,
                        ID_SERIES_VALUE_TYPE_VAL,
                        ID_SERIES_VALUE_TYPE_TIME,
                        ID_SERIES_VALUE_TYPE_MIN,
                        ID_SERIES_VALUE_TYPE_MAX,
                        ID_SERIES_VALUE_TYPE_AVG,
                        ID_SERIES_VALUE_TYPE_INST,
                        ID_SERIES_VALUE_TYPE_PHASEANGLE,
                        ID_SERIES_VALUE_TYPE_PHASEANGLE_MIN,
                        ID_SERIES_VALUE_TYPE_PHASEANGLE_MAX,
                        ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG,
                        ID_SERIES_VALUE_TYPE_AREA,
                        ID_SERIES_VALUE_TYPE_LATITUDE,
                        ID_SERIES_VALUE_TYPE_DURATION,
                        ID_SERIES_VALUE_TYPE_LONGITUDE,
                        ID_SERIES_VALUE_TYPE_POLARITY,
                        ID_SERIES_VALUE_TYPE_ELLIPSE,
                        ID_SERIES_VALUE_TYPE_BINID,
                        ID_SERIES_VALUE_TYPE_BINHIGH,
                        ID_SERIES_VALUE_TYPE_BINLOW,
                        ID_SERIES_VALUE_TYPE_XBINHIGH,
                        ID_SERIES_VALUE_TYPE_XBINLOW,
                        ID_SERIES_VALUE_TYPE_YBINHIGH,
                        ID_SERIES_VALUE_TYPE_YBINLOW,
                        ID_SERIES_VALUE_TYPE_COUNT,
                        ID_SERIES_VALUE_TYPE_TRANSITION,
                        ID_SERIES_VALUE_TYPE_PROB,
                        ID_SERIES_VALUE_TYPE_INTERVAL,
                        ID_SERIES_VALUE_TYPE_STATUS,
                        ID_SERIES_VALUE_TYPE_P1,
                        ID_SERIES_VALUE_TYPE_P5,
                        ID_SERIES_VALUE_TYPE_P10,
                        ID_SERIES_VALUE_TYPE_P90,
                        ID_SERIES_VALUE_TYPE_P95,
                        ID_SERIES_VALUE_TYPE_P99,
                        ID_SERIES_VALUE_TYPE_FREQUENCY
                    };
                    // Iterates the 36 entries in array order, one Add per entry, with no filtering
                    // or checks of its own. For example, suppose guids already holds the key of
                    // ID_SERIES_VALUE_TYPE_MIN. The loop adds RMS, VAL and TIME, then throws on
                    // MIN, the fourth element. That leaves three new keys in the dictionary and
                    // the remaining 33 entries, MIN included, unadded. An empty dictionary passed
                    // in ends with exactly 36 keys, since no two entries share a key.
                    foreach (PQDifGuid tag in tags)
                    {
                        // Uses Add rather than the indexer, so an existing key is never silently
                        // overwritten. The earlier mapping is kept, and an ArgumentException stops
                        // the loop instead. The stored value is the same field value read from the
                        // array, so a lookup by a key returns the entry that carries that key.
                        guids.Add(tag.Guid, tag);
                    }
                }
            }
        }
    }
}
