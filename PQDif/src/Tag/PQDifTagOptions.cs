/*
 * Builds one lookup table from GUID to PQDifGuid descriptor and answers lookups against it. The
 * table is filled once, when the outer class is first initialized. At that point the Guids field
 * initializer calls PopulateGuids, which has each nested option set add its entries to one shared
 * dictionary. Each option set holds its descriptors as static readonly fields and copies them in
 * through an internal PopulateTags method. GetGuid then turns a raw Guid into the matching
 * descriptor, or null when no option set registered it.
 */
using System;
using System.Collections.Generic;
using PQDif.Physical;
using PQDif.Util;
namespace PQDif.Tag;

public static partial class PQDifTagOptions
{
    /// <summary>
    /// Returns null rather than throwing for an unknown GUID, so callers must check the result. A
    /// Guid equal to a registered one, such as the GUID of ID_DS_TYPE_MEASURE, returns that same
    /// field instance.
    /// </summary>
    public static PQDifGuid GetGuid(Guid guid)
    {
        PQDifGuid result = null;
        // On a miss TryGetValue writes the default, null, into result, and the method returns
        // that.
        Guids.TryGetValue(guid, out result);
        return result;
    }

    /// <summary>
    /// All option sets write into one dictionary, so GUIDs must be unique across sets, not just
    /// within one. Dictionary.Add throws ArgumentException on a repeated key. Because this runs
    /// from a static field initializer, that exception surfaces as a TypeInitializationException on
    /// first use of PQDifTagOptions. The order of the calls does not change lookup results.
    /// </summary>
    private static Dictionary<Guid, PQDifGuid> PopulateGuids()
    {
        Dictionary<Guid, PQDifGuid> result = new Dictionary<Guid, PQDifGuid>();
        // Reading a nested class's fields inside PopulateTags triggers that class's own static
        // initialization first, so its descriptors already exist when they are added.
        AllOptions.TagDataSourceTypeIDOptions.PopulateTags(result);
        AllOptions.TagVendorIDOptions.PopulateTags(result);
        AllOptions.TagEquipmentIDOptions.PopulateTags(result);
        AllOptions.TagInstrumentTypeIDOptions.PopulateTags(result);
        AllOptions.TagQuantityTypeIDOptions.PopulateTags(result);
        AllOptions.TagDisturbanceCategoryIDOptions.PopulateTags(result);
        AllOptions.TagValueTypeIDOptions.PopulateTags(result);
        AllOptions.TagQuantityCharacteristicIDOptions.PopulateTags(result);

        return result;
    }

    /// <summary>
    /// Built once by the static initialization of this class; GetGuid only reads it afterwards.
    /// </summary>
    public static readonly Dictionary<Guid, PQDifGuid> Guids = PopulateGuids();

    public static partial class AllOptions
    {
        /// <summary>
        /// Five descriptors whose GUIDs differ only in the last digit of the first group, 0 through
        /// 4. All five share the same element type, physical type and trailing constructor
        /// arguments.
        /// </summary>
        public static class TagDataSourceTypeIDOptions
        {
            /// <summary>
            /// The name argument repeats the field name, so a descriptor's name matches the
            /// identifier used to reach it in code.
            /// </summary>
            public static readonly PQDifGuid ID_DS_TYPE_MEASURE = new PQDifGuid(
                new Guid("E6B51730-F747-11CF-9D89-0080C72E70A3"),
                "ID_DS_TYPE_MEASURE",
                PQDifElementType.ID_ELEMENT_TYPE_NONE,
                PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                false, "", null);

            public static readonly PQDifGuid ID_DS_TYPE_MANUAL = new PQDifGuid(
                new Guid("E6B51731-F747-11CF-9D89-0080C72E70A3"),
                "ID_DS_TYPE_MANUAL",
                PQDifElementType.ID_ELEMENT_TYPE_NONE,
                PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                false, "", null);

            public static readonly PQDifGuid ID_DS_TYPE_SIMULATE = new PQDifGuid(
                new Guid("E6B51732-F747-11CF-9D89-0080C72E70A3"),
                "ID_DS_TYPE_SIMULATE",
                PQDifElementType.ID_ELEMENT_TYPE_NONE,
                PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                false, "", null);

            public static readonly PQDifGuid ID_DS_TYPE_BENCHMARK = new PQDifGuid(
                new Guid("E6B51733-F747-11CF-9D89-0080C72E70A3"),
                "ID_DS_TYPE_BENCHMARK",
                PQDifElementType.ID_ELEMENT_TYPE_NONE,
                PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                false, "", null);

            public static readonly PQDifGuid ID_DS_TYPE_DEBUG = new PQDifGuid(
                new Guid("E6B51734-F747-11CF-9D89-0080C72E70A3"),
                "ID_DS_TYPE_DEBUG",
                PQDifElementType.ID_ELEMENT_TYPE_NONE,
                PQDifPhysicalType.ID_PHYS_TYPE_GUID,
                false, "", null);

            /// <summary>
            /// Adds each descriptor declared above, keyed by that field's own Guid property, so a
            /// key always matches the descriptor it maps to. A field added to this class without a
            /// line here is never found by GetGuid.
            /// </summary>
            internal static void PopulateTags(Dictionary<Guid, PQDifGuid> guids)
            {
                guids.Add(ID_DS_TYPE_MEASURE.Guid, ID_DS_TYPE_MEASURE);
                guids.Add(ID_DS_TYPE_MANUAL.Guid, ID_DS_TYPE_MANUAL);
                guids.Add(ID_DS_TYPE_SIMULATE.Guid, ID_DS_TYPE_SIMULATE);
                guids.Add(ID_DS_TYPE_BENCHMARK.Guid, ID_DS_TYPE_BENCHMARK);
                guids.Add(ID_DS_TYPE_DEBUG.Guid, ID_DS_TYPE_DEBUG);
            }
        }

        public static partial class TagVendorIDOptions
        {
            /// <summary>
            /// Same pattern for the vendor set: one Add per descriptor, keyed by its own Guid. A
            /// descriptor missing from this list cannot be found through GetGuid. Listing one
            /// twice, or one whose GUID another set already uses, makes the table build throw.
            /// </summary>
            internal static void PopulateTags(Dictionary<Guid, PQDifGuid> guids)
            {
                // The none entry is registered like any other, so looking up its GUID returns a
                // descriptor rather than the null that GetGuid gives for an unknown GUID.
                guids.Add(ID_VENDOR_NONE.Guid, ID_VENDOR_NONE);
                guids.Add(ID_VENDOR_A_EBERLE.Guid, ID_VENDOR_A_EBERLE);
                guids.Add(ID_VENDOR_BMR.Guid, ID_VENDOR_BMR);
                guids.Add(ID_VENDOR_MIKRONIKA.Guid, ID_VENDOR_MIKRONIKA);
                guids.Add(ID_VENDOR_ABB.Guid, ID_VENDOR_ABB);
                guids.Add(ID_VENDOR_ACTL.Guid, ID_VENDOR_ACTL);
                guids.Add(ID_VENDOR_ADVANTECH.Guid, ID_VENDOR_ADVANTECH);
                guids.Add(ID_VENDOR_ALPESTECHNOLOGIES.Guid, ID_VENDOR_ALPESTECHNOLOGIES);
                guids.Add(ID_VENDOR_AMETEK.Guid, ID_VENDOR_AMETEK);
                guids.Add(ID_VENDOR_ARBITER.Guid, ID_VENDOR_ARBITER);
                guids.Add(ID_VENDOR_BMI.Guid, ID_VENDOR_BMI);
                guids.Add(ID_VENDOR_BPA.Guid, ID_VENDOR_BPA);
                guids.Add(ID_VENDOR_CAMILLEBAUER.Guid, ID_VENDOR_CAMILLEBAUER);
                guids.Add(ID_VENDOR_CESI.Guid, ID_VENDOR_CESI);
                guids.Add(ID_VENDOR_CESINEL.Guid, ID_VENDOR_CESINEL);
                guids.Add(ID_VENDOR_COOPER.Guid, ID_VENDOR_COOPER);
                guids.Add(ID_VENDOR_DCG.Guid, ID_VENDOR_DCG);
                guids.Add(ID_VENDOR_DRANETZ.Guid, ID_VENDOR_DRANETZ);
                guids.Add(ID_VENDOR_EATON.Guid, ID_VENDOR_EATON);
                guids.Add(ID_VENDOR_ECAMEC.Guid, ID_VENDOR_ECAMEC);
                guids.Add(ID_VENDOR_EDF.Guid, ID_VENDOR_EDF);
                guids.Add(ID_VENDOR_EDMI.Guid, ID_VENDOR_EDMI);
                guids.Add(ID_VENDOR_ELCOM.Guid, ID_VENDOR_ELCOM);
                guids.Add(ID_VENDOR_ELECTRO_INDUSTRIES.Guid, ID_VENDOR_ELECTRO_INDUSTRIES);
                guids.Add(ID_VENDOR_ELECTROTEK.Guid, ID_VENDOR_ELECTROTEK);
                guids.Add(ID_VENDOR_ELSPEC.Guid, ID_VENDOR_ELSPEC);
                guids.Add(ID_VENDOR_EMAX.Guid, ID_VENDOR_EMAX);
                guids.Add(ID_VENDOR_ENERNEX.Guid, ID_VENDOR_ENERNEX);
                guids.Add(ID_VENDOR_ENTSO_E.Guid, ID_VENDOR_ENTSO_E);
                guids.Add(ID_VENDOR_EPRI.Guid, ID_VENDOR_EPRI);
                guids.Add(ID_VENDOR_FLUKE.Guid, ID_VENDOR_FLUKE);
                guids.Add(ID_VENDOR_GE.Guid, ID_VENDOR_GE);
                guids.Add(ID_VENDOR_GMC.Guid, ID_VENDOR_GMC);
                guids.Add(ID_VENDOR_HIOKI.Guid, ID_VENDOR_HIOKI);
                guids.Add(ID_VENDOR_HYDROQUEBEC.Guid, ID_VENDOR_HYDROQUEBEC);
                guids.Add(ID_VENDOR_IEEE.Guid, ID_VENDOR_IEEE);
                guids.Add(ID_VENDOR_KREISSJOHNSON.Guid, ID_VENDOR_KREISSJOHNSON);
                guids.Add(ID_VENDOR_LANDIS_GYR.Guid, ID_VENDOR_LANDIS_GYR);
                guids.Add(ID_VENDOR_LEM.Guid, ID_VENDOR_LEM);
                guids.Add(ID_VENDOR_MEGGER.Guid, ID_VENDOR_MEGGER);
                guids.Add(ID_VENDOR_METONE.Guid, ID_VENDOR_METONE);
                guids.Add(ID_VENDOR_METROSONIC.Guid, ID_VENDOR_METROSONIC);
                guids.Add(ID_VENDOR_METRUM.Guid, ID_VENDOR_METRUM);
                guids.Add(ID_VENDOR_NEXANT.Guid, ID_VENDOR_NEXANT);
                guids.Add(ID_VENDOR_ORL.Guid, ID_VENDOR_ORL);
                guids.Add(ID_VENDOR_PMI.Guid, ID_VENDOR_PMI);
                guids.Add(ID_VENDOR_PML.Guid, ID_VENDOR_PML);
                guids.Add(ID_VENDOR_PSI.Guid, ID_VENDOR_PSI);
                guids.Add(ID_VENDOR_PSL.Guid, ID_VENDOR_PSL);
                guids.Add(ID_VENDOR_PTI.Guid, ID_VENDOR_PTI);
                guids.Add(ID_VENDOR_PUBLICDOMAIN.Guid, ID_VENDOR_PUBLICDOMAIN);
                guids.Add(ID_VENDOR_QUALITROL.Guid, ID_VENDOR_QUALITROL);
                guids.Add(ID_VENDOR_RPM.Guid, ID_VENDOR_RPM);
                guids.Add(ID_VENDOR_SATEC.Guid, ID_VENDOR_SATEC);
                guids.Add(ID_VENDOR_SCHNEIDER_ELECTRIC.Guid, ID_VENDOR_SCHNEIDER_ELECTRIC);
                guids.Add(ID_VENDOR_SEL.Guid, ID_VENDOR_SEL);
                guids.Add(ID_VENDOR_SIEMENS.Guid, ID_VENDOR_SIEMENS);
                guids.Add(ID_VENDOR_SOCOMEC.Guid, ID_VENDOR_SOCOMEC);
                guids.Add(ID_VENDOR_SQUAREDPOWERLOGIC.Guid, ID_VENDOR_SQUAREDPOWERLOGIC);
                guids.Add(ID_VENDOR_SST.Guid, ID_VENDOR_SST);
                guids.Add(ID_VENDOR_TELOG.Guid, ID_VENDOR_TELOG);
                guids.Add(ID_VENDOR_TRINERGI.Guid, ID_VENDOR_TRINERGI);
                guids.Add(ID_VENDOR_UNIPOWER.Guid, ID_VENDOR_UNIPOWER);
                guids.Add(ID_VENDOR_WPT.Guid, ID_VENDOR_WPT);
                guids.Add(ID_VENDOR_JALTENIA.Guid, ID_VENDOR_JALTENIA);
            }
        }
    }
}
