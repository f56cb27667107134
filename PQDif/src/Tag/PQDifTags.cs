/*
 * Holds the standard PQDIF tag descriptors and a lookup table from guid to descriptor. Each
 * descriptor is a PQDifGuid built from a guid, a name, an element type, a physical type, a boolean
 * argument, a description and, for some tags, the type of an options class. The nested AllTags
 * class creates the descriptors as static readonly fields. PopulateTags copies them into a
 * guid-keyed dictionary that becomes PQDifTags.Tags, and GetTag reads from that table, returning
 * null for a guid it does not hold. The record signature is built outside AllTags and has no entry
 * in the table, so GetTag does not return it. The using static directives let the element and
 * physical type constants appear unqualified in every constructor call.
 */
using PQDif.Util;
using static PQDif.Physical.PQDifElementType;
using static PQDif.Physical.PQDifPhysicalType;

namespace PQDif.Tag;

/// <summary>
/// Main file which contains the definitions of the standard tags.
/// </summary>
public static class PQDifTags
{
    /// <summary>
    /// Returns a specific tag based on the provided guid.
    /// </summary>
    /// <param name="guid"></param>
    /// <returns></returns>
    public static PQDifGuid GetTag(Guid guid)
    {
        // Stays unassigned if the lookup misses. TryGetValue then sets it to the default for the
        // type, which is null for a reference type.
        PQDifGuid tag;
        // The boolean result is ignored on purpose. An unknown guid does not throw here; the miss
        // shows up as a null return.
        Tags.TryGetValue(guid, out tag);
        // The null-forgiving operator only silences the compiler. Callers still get null for any
        // guid not registered in Tags and must check for it before using the result.
        return tag!;
    }

    /// <summary>
    /// This is the record signature, kept apart from AllTags. Each record in a file starts with
    /// this guid, so readers compare against it directly rather than going through the tag table.
    /// </summary>
    public static readonly PQDifGuid GuidRecordSignaturePQDIF = new PQDifGuid(
        new Guid("{4A111440-E49F-11CF-9900-505144494600}"),
        "guidRecordSignaturePQDIF", ID_ELEMENT_TYPE_NONE, ID_PHYS_TYPE_GUID, true,
        "The first item in a PQDIF File (and in each record).");

    /// <summary>
    /// Built once, during static initialization of PQDifTags. The first access to it also triggers
    /// AllTags' own static initializer, so every tag field is already set when PopulateTags reads
    /// it.
    /// </summary>
    public static readonly Dictionary<Guid, PQDifGuid> Tags = AllTags.PopulateTags();

    /// <summary>
    /// Nested static class holding one field per standard tag. Its fields are initialized in
    /// textual order the first time AllTags is touched, which is before PopulateTags runs.
    /// </summary>
    public static class AllTags
    {
        /// <summary>
        /// Internal so only this assembly can build a fresh table. Outside code reaches the shared
        /// instance through PQDifTags.Tags.
        /// </summary>
        internal static Dictionary<Guid, PQDifGuid> PopulateTags()
        {
            // The collection initializer calls Add for each entry, and Add throws
            // ArgumentException on a duplicate key. Two tags sharing a guid would make the type
            // initializer fail and leave PQDifTags unusable. A new tag needs a unique guid and an
            // entry here to be found by GetTag.
            return new Dictionary<Guid, PQDifGuid>()
            {
                { TagContainer.Guid, TagContainer },
                { TagBlank.Guid, TagBlank },
                { TagRecDataSource.Guid, TagRecDataSource },
                { TagRecMonitorSettings.Guid, TagRecMonitorSettings },
                { TagRecObservation.Guid, TagRecObservation },
                { TagVersionInfo.Guid, TagVersionInfo },
                { TagFileName.Guid, TagFileName },
                { TagCreation.Guid, TagCreation },
                { TagLastSaved.Guid, TagLastSaved },
                { TagTimesSaved.Guid, TagTimesSaved },
                { TagLanguage.Guid, TagLanguage },
                { TagTitle.Guid, TagTitle },
                { TagSubject.Guid, TagSubject },
                { TagAuthor.Guid, TagAuthor },
                { TagKeywords.Guid, TagKeywords },
                { TagComments.Guid, TagComments },
                { TagLastSavedBy.Guid, TagLastSavedBy },
                { TagApplication.Guid, TagApplication },
                { TagSecurity.Guid, TagSecurity },
                { TagOwner.Guid, TagOwner },
                { TagCopyright.Guid, TagCopyright },
                { TagTrademarks.Guid, TagTrademarks },
                { TagNotes.Guid, TagNotes },
                { TagCompressionStyleID.Guid, TagCompressionStyleID },
                { TagCompressionAlgorithmID.Guid, TagCompressionAlgorithmID },
                { TagCompressionChecksum.Guid, TagCompressionChecksum },
                { TagName.Guid, TagName },
                { TagAddress1.Guid, TagAddress1 },
                { TagAddress2.Guid, TagAddress2 },
                { TagCity.Guid, TagCity },
                { TagState.Guid, TagState },
                { TagPostalCode.Guid, TagPostalCode },
                { TagCountry.Guid, TagCountry },
                { TagPhoneVoice.Guid, TagPhoneVoice },
                { TagPhoneFAX.Guid, TagPhoneFAX },
                { TagEMail.Guid, TagEMail },
                { TagDataSourceTypeID.Guid, TagDataSourceTypeID },
                { TagVendorID.Guid, TagVendorID },
                { TagEquipmentID.Guid, TagEquipmentID },
                { TagCustomSourceInfo.Guid, TagCustomSourceInfo },
                { TagSerialNumberDS.Guid, TagSerialNumberDS },
                { TagVersionDS.Guid, TagVersionDS },
                { TagNameDS.Guid, TagNameDS },
                { TagOwnerDS.Guid, TagOwnerDS },
                { TagLocationDS.Guid, TagLocationDS },
                { TagTimeZoneDS.Guid, TagTimeZoneDS },
                { TagCoordinatesDS.Guid, TagCoordinatesDS },
                { TagLatitude.Guid, TagLatitude },
                { TagLongitude.Guid, TagLongitude },
                { TagChannelDefns.Guid, TagChannelDefns },
                { TagInstrumentTypeID.Guid, TagInstrumentTypeID },
                { TagInstrumentModelName.Guid, TagInstrumentModelName },
                { TagInstrumentModelNumber.Guid, TagInstrumentModelNumber },
                { TagOneChannelDefn.Guid, TagOneChannelDefn },
                { TagChannelName.Guid, TagChannelName },
                { TagPhaseID.Guid, TagPhaseID },
                { TagOtherChannelIdentifier.Guid, TagOtherChannelIdentifier },
                { TagGroupName.Guid, TagGroupName },
                { TagQuantityTypeID.Guid, TagQuantityTypeID },
                { TagQuantityMeasuredID.Guid, TagQuantityMeasuredID },
                { TagPhysicalChannel.Guid, TagPhysicalChannel },
                { TagQuantityName.Guid, TagQuantityName },
                { TagPrimarySeriesIdx.Guid, TagPrimarySeriesIdx },
                { TagSeriesDefns.Guid, TagSeriesDefns },
                { TagOneSeriesDefn.Guid, TagOneSeriesDefn },
                { TagValueTypeID.Guid, TagValueTypeID },
                { TagQuantityUnitsID.Guid, TagQuantityUnitsID },
                { TagQuantityCharacteristicID.Guid, TagQuantityCharacteristicID },
                { TagQuantitySignificantDigitsID.Guid, TagQuantitySignificantDigitsID },
                { TagQuantityResolutionID.Guid, TagQuantityResolutionID },
                { TagStorageMethodID.Guid, TagStorageMethodID },
                { TagValueTypeName.Guid, TagValueTypeName },
                { TagHintGreekPrefixID.Guid, TagHintGreekPrefixID },
                { TagHintPreferredUnitsID.Guid, TagHintPreferredUnitsID },
                { TagHintDefaultDisplayID.Guid, TagHintDefaultDisplayID },
                { TagProbInterval.Guid, TagProbInterval },
                { TagProbPercentile.Guid, TagProbPercentile },
                { TagSeriesNominalQuantity.Guid, TagSeriesNominalQuantity },
                { TagEffective.Guid, TagEffective },
                { TagTimeInstalled.Guid, TagTimeInstalled },
                { TagTimeRemoved.Guid, TagTimeRemoved },
                { TagUseCalibration.Guid, TagUseCalibration },
                { TagUseTransducer.Guid, TagUseTransducer },
                { TagChannelSettingsArray.Guid, TagChannelSettingsArray },
                { TagNominalFrequency.Guid, TagNominalFrequency },
                { TagSettingPhysicalConnection.Guid, TagSettingPhysicalConnection },
                { TagOneChannelSetting.Guid, TagOneChannelSetting },
                { TagChannelDefnIdx.Guid, TagChannelDefnIdx },
                { TagTriggerTypeID.Guid, TagTriggerTypeID },
                { TagFullScale.Guid, TagFullScale },
                { TagNoiseFloor.Guid, TagNoiseFloor },
                { TagTriggerShapeParam.Guid, TagTriggerShapeParam },
                { TagXDTransformerTypeID.Guid, TagXDTransformerTypeID },
                { TagXDSystemSideRatio.Guid, TagXDSystemSideRatio },
                { TagXDMonitorSideRatio.Guid, TagXDMonitorSideRatio },
                { TagXDFrequencyResponse.Guid, TagXDFrequencyResponse },
                { TagCalTimeSkew.Guid, TagCalTimeSkew },
                { TagCalOffset.Guid, TagCalOffset },
                { TagCalRatio.Guid, TagCalRatio },
                { TagCalMustUseARCal.Guid, TagCalMustUseARCal },
                { TagCalApplied.Guid, TagCalApplied },
                { TagCalRecorded.Guid, TagCalRecorded },
                { TagTriggerHighHigh.Guid, TagTriggerHighHigh },
                { TagTriggerHigh.Guid, TagTriggerHigh },
                { TagTriggerLow.Guid, TagTriggerLow },
                { TagTriggerLowLow.Guid, TagTriggerLowLow },
                { TagTriggerDeadBand.Guid, TagTriggerDeadBand },
                { TagTriggerRate.Guid, TagTriggerRate },
                { TagObservationName.Guid, TagObservationName },
                { TagTimeCreate.Guid, TagTimeCreate },
                { TagTimeStart.Guid, TagTimeStart },
                { TagTriggerMethodID.Guid, TagTriggerMethodID },
                { TagTimeTriggered.Guid, TagTimeTriggered },
                { TagChannelTriggerIdx.Guid, TagChannelTriggerIdx },
                { TagObservationSerial.Guid, TagObservationSerial },
                { TagObservationAggregationSerial.Guid, TagObservationAggregationSerial },
                { TagDisturbanceCategoryID.Guid, TagDisturbanceCategoryID },
                { TagChannelInstances.Guid, TagChannelInstances },
                { TagCharactDisturbDirection.Guid, TagCharactDisturbDirection },
                { TagCharactDisturbDirectionQuality.Guid, TagCharactDisturbDirectionQuality },
                { TagOneChannelInst.Guid, TagOneChannelInst },
                { TagCharactDuration.Guid, TagCharactDuration },
                { TagSeriesInstances.Guid, TagSeriesInstances },
                { TagCharactMagnitude.Guid, TagCharactMagnitude },
                { TagCharactFrequency.Guid, TagCharactFrequency },
                { TagChanTriggerModuleInfo.Guid, TagChanTriggerModuleInfo },
                { TagChanTriggerModuleName.Guid, TagChanTriggerModuleName },
                { TagCrossTriggerDeviceName.Guid, TagCrossTriggerDeviceName },
                { TagCrossTriggerChanIdx.Guid, TagCrossTriggerChanIdx },
                { TagChanTriggerTypeID.Guid, TagChanTriggerTypeID },
                { TagChannelFrequency.Guid, TagChannelFrequency },
                { TagChannelGroupID.Guid, TagChannelGroupID },
                { TagOneSeriesInstance.Guid, TagOneSeriesInstance },
                { TagSeriesBaseQuantity.Guid, TagSeriesBaseQuantity },
                { TagSeriesScale.Guid, TagSeriesScale },
                { TagSeriesOffset.Guid, TagSeriesOffset },
                { TagSeriesShareChannelIdx.Guid, TagSeriesShareChannelIdx },
                { TagSeriesShareSeriesIdx.Guid, TagSeriesShareSeriesIdx },
                { TagSeriesValues.Guid, TagSeriesValues }
            };
        }

        /// <summary>
        /// A placeholder element. It lets a collection keep its slot count, and therefore the
        /// meaning of its indexes, when an entry is left empty.
        /// </summary>
        public static readonly PQDifGuid TagBlank = new PQDifGuid(
            new Guid("{89738618-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagBlank", ID_ELEMENT_TYPE_NONE,
            ID_PHYS_TYPE_GUID, false,
            "Used to leave space in a collection.");

        /// <summary>
        /// The container is a collection. It carries no physical value of its own, and that pairing
        /// of collection element with no physical type holds for every collection tag below.
        /// </summary>
        public static readonly PQDifGuid TagContainer = new PQDifGuid(
            new Guid("{89738606-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagContainer", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "Record-level tag which identifies the container record (always  the first one in the file, and there must be only one per file).");

        /// <summary>
        /// Record-level collection, like tagContainer. tagChannelDefnIdx in a settings record
        /// points into the tagChannelDefns of the matching data source record, so reordering the
        /// channel definitions here changes what those indexes mean.
        /// </summary>
        public static readonly PQDifGuid TagRecDataSource = new PQDifGuid(
            new Guid("{89738619-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagRecDataSource", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "Record-level tag which identifies a data source (an instrument, etc.).");

        /// <summary>
        /// A record-level collection. Its boolean argument is false, while tagContainer,
        /// tagRecDataSource and tagRecObservation pass true. Per-channel entries inside it refer
        /// back to data source channels by position, not by name.
        /// </summary>
        public static readonly PQDifGuid TagRecMonitorSettings = new PQDifGuid(
            new Guid("{B48D858C-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagRecMonitorSettings", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, false,
            "Record-level tag which identifies a set of configuration parameters.");

        /// <summary>
        /// A record-level collection. tagChannelTriggerIdx and tagSeriesShareChannelIdx index into
        /// the tagChannelInstances collection inside this same record, so those positions are local
        /// to one observation record and are not shared across records.
        /// </summary>
        public static readonly PQDifGuid TagRecObservation = new PQDifGuid(
            new Guid("{8973861A-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagRecObservation", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "Record-level tag which identifies an observation -- an event, measurement, etc.");

        /// <summary>
        /// A vector of four unsigned 32-bit numbers. Readers use it to decide whether the file's
        /// format version is compatible with their own.
        /// </summary>
        public static readonly PQDifGuid TagVersionInfo = new PQDifGuid(
            new Guid("{89738607-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagVersionInfo", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_UNS_INTEGER4, true,
            "Specifies the format version for read/write compatibility. The four required numbers in the vector are described below.");

        /// <summary>
        /// Text tags in this table pair ID_ELEMENT_TYPE_VECTOR with ID_PHYS_TYPE_CHAR1, so a string
        /// is read as a vector of characters and its length is the vector count. This one passes
        /// true for the boolean argument.
        /// </summary>
        public static readonly PQDifGuid TagFileName = new PQDifGuid(
            new Guid("{89738608-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagFileName", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, true,
            "Original name of the file.");

        /// <summary>
        /// A scalar of ID_PHYS_TYPE_TIMESTAMPPQDIF with the boolean argument true. tagLastSaved
        /// uses the same physical type, so both decode through the same timestamp path.
        /// </summary>
        public static readonly PQDifGuid TagCreation = new PQDifGuid(
            new Guid("{89738609-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagCreation", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_TIMESTAMPPQDIF, true,
            "Date/time when the file was created.");

        /// <summary>
        /// Same physical type as tagCreation, with the boolean argument false. A file may carry a
        /// creation time without any last-saved time.
        /// </summary>
        public static readonly PQDifGuid TagLastSaved = new PQDifGuid(
            new Guid("{8973860A-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagLastSaved", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_TIMESTAMPPQDIF, false,
            "Date/time when the file was last saved.");

        /// <summary>
        /// An unsigned 32-bit scalar, matching the unsigned numbers described for tagVersionInfo.
        /// The count therefore cannot be negative, and it ranges from 0 up to 4294967295.
        /// </summary>
        public static readonly PQDifGuid TagTimesSaved = new PQDifGuid(
            new Guid("{8973860B-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagTimesSaved", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "The number of times the file has been saved/modified.");

        /// <summary>
        /// Free text stored as a CHAR1 vector, not as an enumerated ID. No options class is passed,
        /// so nothing in this table limits which language names may appear.
        /// </summary>
        public static readonly PQDifGuid TagLanguage = new PQDifGuid(
            new Guid("{8973860C-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagLanguage", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "The language (English, etc.) of the file.");

        /// <summary>
        /// One of a run of free-text CHAR1 vectors, from tagTitle through tagNotes. All of them
        /// pass false for the boolean argument and carry no options class.
        /// </summary>
        public static readonly PQDifGuid TagTitle = new PQDifGuid(
            new Guid("{8973860D-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagTitle", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary title.");

        /// <summary>
        /// Free text with the same vector and CHAR1 shape as tagTitle. It is found by guid only
        /// because it also has an entry in PopulateTags.
        /// </summary>
        public static readonly PQDifGuid TagSubject = new PQDifGuid(
            new Guid("{8973860E-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagSubject", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary subject string");

        /// <summary>
        /// A CHAR1 vector holding a person's or organization's name as text. Nothing here ties it
        /// to tagLastSavedBy, so the two can differ.
        /// </summary>
        public static readonly PQDifGuid TagAuthor = new PQDifGuid(
            new Guid("{8973860F-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagAuthor", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Individual/company who caused the file to be written");

        /// <summary>
        /// One CHAR1 vector, so all keywords arrive together as a single character sequence rather
        /// than as separate elements.
        /// </summary>
        public static readonly PQDifGuid TagKeywords = new PQDifGuid(
            new Guid("{89738610-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagKeywords", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Keywords for assisting searches");

        /// <summary>
        /// Free-text comment vector. Like its neighbours it passes false for the boolean argument,
        /// so a file may leave it out.
        /// </summary>
        public static readonly PQDifGuid TagComments = new PQDifGuid(
            new Guid("{89738611-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagComments", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary comments");

        /// <summary>
        /// Text naming the last writer. It is separate from tagAuthor, and tagLastSaved holds the
        /// matching time.
        /// </summary>
        public static readonly PQDifGuid TagLastSavedBy = new PQDifGuid(
            new Guid("{89738612-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagLastSavedBy", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Individual/company who last wrote to file");

        /// <summary>
        /// The creating application's name as a CHAR1 vector. Its position in the tag sequence
        /// differs from its neighbours, but table lookups go by guid and ignore declaration order.
        /// </summary>
        public static readonly PQDifGuid TagApplication = new PQDifGuid(
            new Guid("{89738623-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagApplication", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Creating application");

        /// <summary>
        /// Security descriptor information kept as plain CHAR1 text. The table gives it no
        /// structured physical type.
        /// </summary>
        public static readonly PQDifGuid TagSecurity = new PQDifGuid(
            new Guid("{89738613-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagSecurity", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Security descriptor information");

        public static readonly PQDifGuid TagOwner = new PQDifGuid(
            new Guid("{89738614-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagOwner", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Owner of file contents (This and some of the following fields are for copyright and trademark information)");

        public static readonly PQDifGuid TagCopyright = new PQDifGuid(
            new Guid("{89738615-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagCopyright", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Copyright notice");

        /// <summary>
        /// Trademark notice text with the same vector and CHAR1 shape as tagCopyright.
        /// </summary>
        public static readonly PQDifGuid TagTrademarks = new PQDifGuid(
            new Guid("{89738616-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagTrademarks", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Trademark notice");

        /// <summary>
        /// The content is RTF formatted text carried in a CHAR1 vector. A reader that shows it as
        /// plain text will show the RTF control words as well.
        /// </summary>
        public static readonly PQDifGuid TagNotes = new PQDifGuid(
            new Guid("{89738617-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagNotes", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "RTF formatted notes associated with this file (This corresponds to the IEEE COMTRADE .HDR file, for example).");

        /// <summary>
        /// The trailing typeof argument names the options class that lists the allowed values for
        /// this scalar. Tags without options either omit the argument or pass null.
        /// </summary>
        public static readonly PQDifGuid TagCompressionStyleID = new PQDifGuid(
            new Guid("{8973861B-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagCompressionStyleID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Specified how the compression is applied to the file.", typeof(PQDifTagOptions.AllOptions.TagCompressionStyleIDOption));

        /// <summary>
        /// Meaningful only together with the compression style. It is expected when the style turns
        /// compression on.
        /// </summary>
        public static readonly PQDifGuid TagCompressionAlgorithmID = new PQDifGuid(
            new Guid("{8973861C-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagCompressionAlgorithmID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Required if tagCompressionStyleID specifies that compression is turned on.", typeof(PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption));

        /// <summary>
        /// Applies only to the whole-file compression style.
        /// </summary>
        public static readonly PQDifGuid TagCompressionChecksum = new PQDifGuid(
            new Guid("{8973861D-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagCompressionChecksum", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "If compression style is _TOTALFILE, this is the checksum for the entire file. This feature has been deprecated under 1.5.");

        /// <summary>
        /// tagName through tagEMail share one description and the same scalar
        /// ID_PHYS_TYPE_UNS_INTEGER4 shape. Per tagCustomSourceInfo's description, inside that
        /// collection these contact tags apply to the vendor.
        /// </summary>
        public static readonly PQDifGuid TagName = new PQDifGuid(
            new Guid("{B48D85A2-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagName", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "General contact information (all optional)");

        /// <summary>
        /// The explicit null here matches the tags that leave the options argument out.
        /// </summary>
        public static readonly PQDifGuid TagAddress1 = new PQDifGuid(
            new Guid("{B48D85A3-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagAddress1", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "General contact information (all optional)", null);

        /// <summary>
        /// The second line of the contact group. It uses the same shape as tagAddress1 but leaves
        /// the options argument out.
        /// </summary>
        public static readonly PQDifGuid TagAddress2 = new PQDifGuid(
            new Guid("{B48D85A4-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagAddress2", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "General contact information (all optional)");

        /// <summary>
        /// A contact group member with the same element and physical type as tagName, and the
        /// boolean argument false.
        /// </summary>
        public static readonly PQDifGuid TagCity = new PQDifGuid(
            new Guid("{B48D85A5-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagCity", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "General contact information (all optional)");

        /// <summary>
        /// A contact group member. Its name is tagState, and it is unrelated to any state kept by
        /// the code in this file.
        /// </summary>
        public static readonly PQDifGuid TagState = new PQDifGuid(
            new Guid("{B48D85A6-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagState", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "General contact information (all optional)");

        /// <summary>
        /// A contact group member with the same scalar unsigned shape as the others in the group.
        /// </summary>
        public static readonly PQDifGuid TagPostalCode = new PQDifGuid(
            new Guid("{B48D85A7-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagPostalCode", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "General contact information (all optional)");

        /// <summary>
        /// A contact group member. It passes no options class, so the table does not restrict its
        /// values.
        /// </summary>
        public static readonly PQDifGuid TagCountry = new PQDifGuid(
            new Guid("{B48D85A8-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagCountry", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "General contact information (all optional)");

        /// <summary>
        /// A contact group member for a voice phone number. The table gives it the same scalar
        /// unsigned shape as the rest of the group.
        /// </summary>
        public static readonly PQDifGuid TagPhoneVoice = new PQDifGuid(
            new Guid("{B48D85A9-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagPhoneVoice", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "General contact information (all optional)");

        /// <summary>
        /// A contact group member, declared and registered like tagPhoneVoice. Its guid comes from
        /// a different run than its neighbours, which lookups do not care about.
        /// </summary>
        public static readonly PQDifGuid TagPhoneFAX = new PQDifGuid(
            new Guid("{3D786F80-F76E-11CF-9D89-0080C72E70A3}"),
            "tagPhoneFAX", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "General contact information (all optional)");

        /// <summary>
        /// The last tag of the contact group, with the same shape as the others.
        /// </summary>
        public static readonly PQDifGuid TagEMail = new PQDifGuid(
            new Guid("{3D786F81-F76E-11CF-9D89-0080C72E70A3}"),
            "tagEMail", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "General contact information (all optional)");

        /// <summary>
        /// A scalar guid, with the boolean argument true. Custom guids are allowed, so code
        /// handling this value must accept guids that have no known name. The explicit null options
        /// argument means no options class is attached.
        /// </summary>
        public static readonly PQDifGuid TagDataSourceTypeID = new PQDifGuid(
            new Guid("{B48D8581-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagDataSourceTypeID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_GUID, true,
            "Since this ID is a GUID, you can generate a custom ID if a standard ID is not defined.", null);

        /// <summary>
        /// A scalar guid like tagDataSourceTypeID, with the boolean argument false. The same
        /// description applies, so custom vendor guids may appear.
        /// </summary>
        public static readonly PQDifGuid TagVendorID = new PQDifGuid(
            new Guid("{B48D8582-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagVendorID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_GUID, false,
            "Since this ID is a GUID, you can generate a custom ID if a standard ID is not defined.", null);

        /// <summary>
        /// A scalar guid for the equipment. The boolean argument is false and no options class is
        /// attached, so the set of values is open.
        /// </summary>
        public static readonly PQDifGuid TagEquipmentID = new PQDifGuid(
            new Guid("{B48D8583-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagEquipmentID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_GUID, false,
            "Since this ID is a GUID, you can generate a custom ID if a standard ID is not defined.", null);

        /// <summary>
        /// A collection with no physical type. Per its description, the name, contact and telephone
        /// tags nested in it apply to the vendor, so the same tag guid can mean different things
        /// depending on the parent collection.
        /// </summary>
        public static readonly PQDifGuid TagCustomSourceInfo = new PQDifGuid(
            new Guid("{B48D8584-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagCustomSourceInfo", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, false,
            "This collection can include the standard name, address & telephone number tags -- these apply to the vendor -- as well as tags about the instrument itself.", null);

        /// <summary>
        /// The data source's serial number as free text. It is stored as characters, so it may hold
        /// letters as well as digits.
        /// </summary>
        public static readonly PQDifGuid TagSerialNumberDS = new PQDifGuid(
            new Guid("{B48D8585-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagSerialNumberDS", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary string to hold data souce (instrument) serial number");

        /// <summary>
        /// Version text for the data source, passed with an explicit null options argument. It
        /// behaves the same as the tags that leave that argument out.
        /// </summary>
        public static readonly PQDifGuid TagVersionDS = new PQDifGuid(
            new Guid("{B48D8586-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagVersionDS", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary string to hold data souce (instrument) version number (if applicable)", null);

        /// <summary>
        /// Unlike the other data source text tags, this one passes true for the boolean argument.
        /// </summary>
        public static readonly PQDifGuid TagNameDS = new PQDifGuid(
            new Guid("{B48D8587-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagNameDS", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, true,
            "Arbitrary string to hold the name of the data souce (instrument)");

        /// <summary>
        /// Owner name text for the data source. It is a separate tag from the file-level tagOwner.
        /// </summary>
        public static readonly PQDifGuid TagOwnerDS = new PQDifGuid(
            new Guid("{B48D8588-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagOwnerDS", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary string to hold data souce (instrument) owner name");

        /// <summary>
        /// Location text for the data source. Geographic position is carried separately by
        /// tagLatitude and tagLongitude.
        /// </summary>
        public static readonly PQDifGuid TagLocationDS = new PQDifGuid(
            new Guid("{B48D8589-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagLocationDS", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary string to hold data souce (instrument) location information");

        /// <summary>
        /// A time zone abbreviation kept as CHAR1 text, not as a numeric offset. Relating it to the
        /// timestamp tags is left to the caller.
        /// </summary>
        public static readonly PQDifGuid TagTimeZoneDS = new PQDifGuid(
            new Guid("{B48D858A-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagTimeZoneDS", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "EST, CST, etc.");

        /// <summary>
        /// An ID_PHYS_TYPE_UNS_INTEGER4 vector. The REAL8 degree values are carried separately by
        /// tagLatitude and tagLongitude.
        /// </summary>
        public static readonly PQDifGuid TagCoordinatesDS = new PQDifGuid(
            new Guid("{B48D858B-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagCoordinatesDS", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Longitude/latitude");

        /// <summary>
        /// Count must equal the number of channel definitions. Each entry is itself a collection
        /// tagged tagOneChannelDefn, so indexes into it, such as tagChannelDefnIdx, are positions
        /// in this list.
        /// </summary>
        public static readonly PQDifGuid TagChannelDefns = new PQDifGuid(
            new Guid("{B48D858D-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagChannelDefns", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "The tagChannelDefns collection must be a collection where the count = the number of channel definitions. Each entry must be another collection, each having the tagOneChannelDefn tag.");

        /// <summary>
        /// Real8 vector measured in degrees, from -90 to +90, with north positive.
        /// </summary>
        public static readonly PQDifGuid TagLatitude = new PQDifGuid(
            new Guid("{5217B688-0F0B-44B6-AA27-EB874168CDB6}"),
            "tagLatitude", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_REAL8, true,
            "Geographic coordinate that specifies the north/south position of a point on the Earth's surface. Latitude should be stored as angular measurement ranging from 0° at the Equator to +90° at the North Pole and to -90° at the South Pole.", null);

        /// <summary>
        /// Real8 vector measured in degrees, from -180 to +180, with east positive.
        /// </summary>
        public static readonly PQDifGuid TagLongitude = new PQDifGuid(
            new Guid("{A9307899-5A94-465C-8BEA-CEA07FE4EA65}"),
            "tagLongitude", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_REAL8, true,
            "Geographic coordinate that specifies the east/west position of a point on the Earth's surface. Longitude should be stored as angular measurement ranging from 0° at the Prime Meridian to +180° eastward and -180° westward.", null);

        /// <summary>
        /// A scalar guid with no options class, so this table does not list the allowed instrument
        /// types.
        /// </summary>
        public static readonly PQDifGuid TagInstrumentTypeID = new PQDifGuid(
            new Guid("{3D786F82-F76E-11CF-9D89-0080C72E70A3}"),
            "tagInstrumentTypeID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_GUID, false,
            "The type of instrument.");

        /// <summary>
        /// Model name as free text, independent of tagInstrumentModelNumber.
        /// </summary>
        public static readonly PQDifGuid TagInstrumentModelName = new PQDifGuid(
            new Guid("{3D786F83-F76E-11CF-9D89-0080C72E70A3}"),
            "tagInstrumentModelName", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary string");

        /// <summary>
        /// Model number kept as text, so values with letters or leading zeros survive unchanged.
        /// </summary>
        public static readonly PQDifGuid TagInstrumentModelNumber = new PQDifGuid(
            new Guid("{3D786F84-F76E-11CF-9D89-0080C72E70A3}"),
            "tagInstrumentModelNumber", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary string");

        /// <summary>
        /// The tag each entry of tagChannelDefns carries. An entry's zero-based position in that
        /// collection is the number tagChannelDefnIdx uses, so the first definition is index 0.
        /// </summary>
        public static readonly PQDifGuid TagOneChannelDefn = new PQDifGuid(
            new Guid("{B48D858E-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagOneChannelDefn", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "Must have one or more channel definitions");

        /// <summary>
        /// A free-text channel label. It has no role in indexing, which goes by position.
        /// </summary>
        public static readonly PQDifGuid TagChannelName = new PQDifGuid(
            new Guid("{B48D8590-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagChannelName", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary string");

        /// <summary>
        /// An unsigned scalar whose allowed values come from TagPhaseIDOption. The boolean argument
        /// is true.
        /// </summary>
        public static readonly PQDifGuid TagPhaseID = new PQDifGuid(
            new Guid("{B48D8591-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagPhaseID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, true,
            "Phase identifier", typeof(PQDifTagOptions.AllOptions.TagPhaseIDOption));

        /// <summary>
        /// Extra free-text identifier for the channel, alongside tagChannelName.
        /// </summary>
        public static readonly PQDifGuid TagOtherChannelIdentifier = new PQDifGuid(
            new Guid("{B48D8593-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagOtherChannelIdentifier", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary string");

        /// <summary>
        /// Repeated entries are ordered from broadest to narrowest. Code that rewrites a channel
        /// definition has to keep that sequence: for example, a bus name first and a feeder name
        /// second.
        /// </summary>
        public static readonly PQDifGuid TagGroupName = new PQDifGuid(
            new Guid("{B48D8594-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagGroupName", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "This tag can be repeated if there are multiple groupings. The first one should be the highest-level group (example: a bus), and the next one should be a lower group (example: a feeder).");

        /// <summary>
        /// The value is a guid rather than a small integer, so the allowed values come from the
        /// referenced options class.
        /// </summary>
        public static readonly PQDifGuid TagQuantityTypeID = new PQDifGuid(
            new Guid("{B48D8592-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagQuantityTypeID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_GUID, true,
            "The high-level description of the type of quantity which is being captured by this channel. In order to guarantee reader compatibility, the following series value types (in order) should be used (ID_SERIES_VALUE_TYPE_VAL, etc.).", typeof(PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions));

        /// <summary>
        /// An unsigned scalar with its own options class. The description says units usually but
        /// not always follow from it, so do not derive tagQuantityUnitsID from this value.
        /// </summary>
        public static readonly PQDifGuid TagQuantityMeasuredID = new PQDifGuid(
            new Guid("{C690E872-F755-11CF-9D89-0080C72E70A3}"),
            "tagQuantityMeasuredID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, true,
            "Identifies the physical quantity under measurement -- Voltage, Current, Power, etc. In general, there is a one-to-one correspondence between this and the units of the series, but not always.", typeof(PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption));

        /// <summary>
        /// The instrument's own channel number. It is independent of the definition's position in
        /// tagChannelDefns, so the two numbers need not match.
        /// </summary>
        public static readonly PQDifGuid TagPhysicalChannel = new PQDifGuid(
            new Guid("{89738622-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagPhysicalChannel", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "The instrument physical channel that this channel definition is associated with.");

        /// <summary>
        /// Free text that adds to the quantity IDs. It does not replace them.
        /// </summary>
        public static readonly PQDifGuid TagQuantityName = new PQDifGuid(
            new Guid("{B48D8595-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagQuantityName", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Additional quantity information.");

        /// <summary>
        /// A zero-based position in tagSeriesDefns. It must be less than that collection's count.
        /// </summary>
        public static readonly PQDifGuid TagPrimarySeriesIdx = new PQDifGuid(
            new Guid("{B48D8596-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagPrimarySeriesIdx", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Identifies the series which will be the primary. Index into the tagSeriesDefns collection.");

        /// <summary>
        /// Same rule as tagChannelDefns: count equals the number of series, and each entry is a
        /// tagOneSeriesDefn collection.
        /// </summary>
        public static readonly PQDifGuid TagSeriesDefns = new PQDifGuid(
            new Guid("{B48D8598-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagSeriesDefns", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "The tagSeriesDefns collection must be a collection where the count = the number of series definitions. Each entry must be another collection, each having the tagOneSeriesDefn tag.");

        /// <summary>
        /// The tag each entry of tagSeriesDefns carries. Series instances match definitions by
        /// position, so definition k describes the k-th entry of each tagSeriesInstances.
        /// </summary>
        public static readonly PQDifGuid TagOneSeriesDefn = new PQDifGuid(
            new Guid("{B48D859A-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagOneSeriesDefn", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "One of these collections per series.");

        /// <summary>
        /// A scalar guid with no options class attached, so the allowed guids are not listed in
        /// this table. tagValueTypeName can give a readable name alongside it.
        /// </summary>
        public static readonly PQDifGuid TagValueTypeID = new PQDifGuid(
            new Guid("{B48D859C-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagValueTypeID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_GUID, true,
            "This specifies the meaning of the series data.");

        /// <summary>
        /// An unsigned scalar limited by TagQuantityUnitsIDOption. Per its description, the series
        /// values it describes are expected to be REAL4 or REAL8.
        /// </summary>
        public static readonly PQDifGuid TagQuantityUnitsID = new PQDifGuid(
            new Guid("{B48D859B-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagQuantityUnitsID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, true,
            "This specifies the units of the data in this series. The expected physical type for the tagSeriesValues vector is REAL4 or REAL8 (except as noted).", typeof(PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption));

        /// <summary>
        /// A scalar guid refining the series meaning. No options class is attached here.
        /// </summary>
        public static readonly PQDifGuid TagQuantityCharacteristicID = new PQDifGuid(
            new Guid("{3D786F9E-F76E-11CF-9D89-0080C72E70A3}"),
            "tagQuantityCharacteristicID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_GUID, true,
            "This specifies additional detail about the meaning of the series data.");

        /// <summary>
        /// An unsigned integer count of digits. Despite the ID in its name, no options class is
        /// passed.
        /// </summary>
        public static readonly PQDifGuid TagQuantitySignificantDigitsID = new PQDifGuid(
            new Guid("{A112F421-B111-11D2-9B37-0040052C2D28}"),
            "tagQuantitySignificantDigitsID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Defines the number of significant digits in the data represented by this series.");

        /// <summary>
        /// A REAL8 step between adjacent values of the scaled quantity. For example, a resolution
        /// of 0.1 means neighbouring values such as 12.3 and 12.4 cannot be told apart more finely.
        /// </summary>
        public static readonly PQDifGuid TagQuantityResolutionID = new PQDifGuid(
            new Guid("{FB228EE0-FC8D-11D2-B49A-006008B37183}"),
            "tagQuantityResolutionID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Contains a double indicating the scaled distance between two values of the quantity represented by this series (e.g. scaled A/D resolution)");

        /// <summary>
        /// Values are bit masks that may be OR-ed together. Test them with a bitwise AND, not with
        /// equality.
        /// </summary>
        public static readonly PQDifGuid TagStorageMethodID = new PQDifGuid(
            new Guid("{B48D85A1-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagStorageMethodID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, true,
            "The legal values for this entry are masks, since they are OR-able.", typeof(PQDifTagOptions.AllOptions.TagStorageMethodIDOptions));

        /// <summary>
        /// A free-text companion to tagValueTypeID. It holds a name only, not the guid.
        /// </summary>
        public static readonly PQDifGuid TagValueTypeName = new PQDifGuid(
            new Guid("{B48D859D-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagValueTypeName", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Arbitrary string");

        /// <summary>
        /// The first of three hint tags. Each carries its own options class and passes false for
        /// the boolean argument.
        /// </summary>
        public static readonly PQDifGuid TagHintGreekPrefixID = new PQDifGuid(
            new Guid("{B48D859E-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagHintGreekPrefixID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Greek letter prefix for the measurement unit.", typeof(PQDifTagOptions.AllOptions.TagHintGreekPrefixIDOption));

        /// <summary>
        /// An unsigned hint value whose allowed values come from TagHintPreferredUnitsIDOption.
        /// </summary>
        public static readonly PQDifGuid TagHintPreferredUnitsID = new PQDifGuid(
            new Guid("{B48D859F-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagHintPreferredUnitsID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Preferred unit ID.", typeof(PQDifTagOptions.AllOptions.TagHintPreferredUnitsIDOption));

        /// <summary>
        /// An unsigned hint value whose allowed values come from TagHintDefaultDisplayIDOption.
        /// </summary>
        public static readonly PQDifGuid TagHintDefaultDisplayID = new PQDifGuid(
            new Guid("{B48D85A0-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagHintDefaultDisplayID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Default display ID.", typeof(PQDifTagOptions.AllOptions.TagHintDefaultDisplayIDOption));

        /// <summary>
        /// REAL8 seconds, which must be greater than zero. For example, 600 describes a ten-minute
        /// interval, while 0 or a negative value is out of range.
        /// </summary>
        public static readonly PQDifGuid TagProbInterval = new PQDifGuid(
            new Guid("{2747D441-2BD0-11D2-AE42-0060083A2628}"),
            "tagProbInterval", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "For a probability series definition, this specifies its time interval (in seconds; >0).", null);

        /// <summary>
        /// REAL8 percent, within 0 to 100. For example, 95 selects the 95th percentile.
        /// </summary>
        public static readonly PQDifGuid TagProbPercentile = new PQDifGuid(
            new Guid("{2747D440-2BD0-11D2-AE42-0060083A2628}"),
            "tagProbPercentile", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "For a probability series definition, this specifies its probability percentile (in percent; 0-100).", null);

        /// <summary>
        /// A default normalizing base. Per its description, display code may use this or an
        /// instance's tagSeriesBaseQuantity. With a base of 120 and a value of 108, 108/120 gives
        /// 0.9 per unit, which is 90 percent.
        /// </summary>
        public static readonly PQDifGuid TagSeriesNominalQuantity = new PQDifGuid(
            new Guid("{0FA118C8-CB4A-11D2-B30B-FE25CB9A1760}"),
            "tagSeriesNominalQuantity", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Contains the default nominal base voltage or any or any other necessary normalizing quantity.  Display programs may use this value or the tagSeriesBaseQuantity in the series instance for displaying data in percent or per unit.",
            null);

        /// <summary>
        /// A timestamp scalar with the boolean argument true, giving when the settings start to
        /// apply.
        /// </summary>
        public static readonly PQDifGuid TagEffective = new PQDifGuid(
            new Guid("{62F28183-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagEffective", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_TIMESTAMPPQDIF, true,
            "The time that these settings become effective.", null);

        /// <summary>
        /// An installation timestamp with the boolean argument true. Together with tagTimeRemoved
        /// it bounds a period.
        /// </summary>
        public static readonly PQDifGuid TagTimeInstalled = new PQDifGuid(
            new Guid("{3D786F85-F76E-11CF-9D89-0080C72E70A3}"),
            "tagTimeInstalled", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_TIMESTAMPPQDIF, true,
            "");

        /// <summary>
        /// A removal timestamp with the boolean argument false, so an open-ended installation
        /// simply leaves it out.
        /// </summary>
        public static readonly PQDifGuid TagTimeRemoved = new PQDifGuid(
            new Guid("{3D786F86-F76E-11CF-9D89-0080C72E70A3}"),
            "tagTimeRemoved", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_TIMESTAMPPQDIF, false,
            "");

        /// <summary>
        /// A BOOLEAN4 scalar. When it is true, the calibration values such as tagCalOffset and
        /// tagCalRatio must be applied before the series data is used.
        /// </summary>
        public static readonly PQDifGuid TagUseCalibration = new PQDifGuid(
            new Guid("{62F28180-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagUseCalibration", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_BOOLEAN4, true,
            "If TRUE, the calibration adjustments *must* be applied to the series data before using. Otherwise the data is for informative use only.", null);

        /// <summary>
        /// A BOOLEAN4 scalar that does for the transducer tags (tagXD...) what tagUseCalibration
        /// does for the calibration tags.
        /// </summary>
        public static readonly PQDifGuid TagUseTransducer = new PQDifGuid(
            new Guid("{62F28181-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagUseTransducer", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_BOOLEAN4, true,
            "If TRUE, the transducer adjustments *must* be applied to the series data before using. Otherwise the data is for informative use only.", null);

        /// <summary>
        /// A collection with no physical type. Its entries are tagOneChannelSetting collections.
        /// </summary>
        public static readonly PQDifGuid TagChannelSettingsArray = new PQDifGuid(
            new Guid("{62F28182-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagChannelSettingsArray", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "Channel specific monitor settings stuff", null);

        /// <summary>
        /// REAL8 in hertz, for example 50 or 60. It is a plain number with no options class.
        /// </summary>
        public static readonly PQDifGuid TagNominalFrequency = new PQDifGuid(
            new Guid("{0FA118C3-CB4A-11D2-B30B-FE25CB9A1760}"),
            "tagNominalFrequency", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Nominal power system frequency for this instrument in Hertz", null);

        /// <summary>
        /// An unsigned scalar whose values come from TagSettingPhysicalConnectionOption.
        /// </summary>
        public static readonly PQDifGuid TagSettingPhysicalConnection = new PQDifGuid(
            new Guid("{9F256EE0-803B-11D3-B92F-0050DA2B1F4D}"),
            "tagSettingPhysicalConnection", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Identifies the physical connection of the instrumentation or insturment transducers.", typeof(PQDifTagOptions.AllOptions.TagSettingPhysicalConnectionOption));

        /// <summary>
        /// An entry of tagChannelSettingsArray. It reaches its channel through tagChannelDefnIdx
        /// rather than through its own position.
        /// </summary>
        public static readonly PQDifGuid TagOneChannelSetting = new PQDifGuid(
            new Guid("{3D786F9A-F76E-11CF-9D89-0080C72E70A3}"),
            "tagOneChannelSetting", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "One of these collections per channel.");

        /// <summary>
        /// A position in the tagChannelDefns collection of the matching data source record, not of
        /// the settings record itself.
        /// </summary>
        public static readonly PQDifGuid TagChannelDefnIdx = new PQDifGuid(
            new Guid("{B48D858F-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagChannelDefnIdx", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, true,
            "The channel definition which these settings apply to. Index into tagChannelDefns collection of the matching data source record.");

        /// <summary>
        /// An unsigned ID, limited by TagTriggerTypeIDOptions, that decides which trigger fields
        /// are in use: high high, high, low, low low, deadband and rate.
        /// </summary>
        public static readonly PQDifGuid TagTriggerTypeID = new PQDifGuid(
            new Guid("{62F28184-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagTriggerTypeID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Integer ID representing which trigger fields are used.", typeof(PQDifTagOptions.AllOptions.TagTriggerTypeIDOptions));

        /// <summary>
        /// A REAL8 full-scale range for the channel. No options class or unit tag is attached to it
        /// here.
        /// </summary>
        public static readonly PQDifGuid TagFullScale = new PQDifGuid(
            new Guid("{3D786F87-F76E-11CF-9D89-0080C72E70A3}"),
            "tagFullScale", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Full scale range for this instrument channel");

        /// <summary>
        /// A REAL8 noise floor for the channel, declared like tagFullScale.
        /// </summary>
        public static readonly PQDifGuid TagNoiseFloor = new PQDifGuid(
            new Guid("{3D786F89-F76E-11CF-9D89-0080C72E70A3}"),
            "tagNoiseFloor", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Noise floor for this instrument channel");

        /// <summary>
        /// A REAL8 vector, so any number of shape parameters may be given. Their meaning depends on
        /// the triggering algorithm.
        /// </summary>
        public static readonly PQDifGuid TagTriggerShapeParam = new PQDifGuid(
            new Guid("{62F28188-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagTriggerShapeParam", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_REAL8, false,
            "Parameters for shape based triggering algorithms for this channel");

        /// <summary>
        /// An unsigned ID limited by TagXDTransformerTypeIDOption, selecting the transformer kind.
        /// </summary>
        public static readonly PQDifGuid TagXDTransformerTypeID = new PQDifGuid(
            new Guid("{62F28189-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagXDTransformerTypeID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "PT or CT", typeof(PQDifTagOptions.AllOptions.TagXDTransformerTypeIDOption));

        /// <summary>
        /// The numerator of the transducer ratio, over tagXDMonitorSideRatio. For example, 14400
        /// over 120 gives a ratio of 120.
        /// </summary>
        public static readonly PQDifGuid TagXDSystemSideRatio = new PQDifGuid(
            new Guid("{62F2818A-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagXDSystemSideRatio", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "System side part of ratio");

        /// <summary>
        /// The denominator of the transducer ratio. It pairs with tagXDSystemSideRatio.
        /// </summary>
        public static readonly PQDifGuid TagXDMonitorSideRatio = new PQDifGuid(
            new Guid("{62F2818B-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagXDMonitorSideRatio", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Monitor side part of ratio");

        /// <summary>
        /// A REAL8 vector describing the transducer's frequency response.
        /// </summary>
        public static readonly PQDifGuid TagXDFrequencyResponse = new PQDifGuid(
            new Guid("{62F2818C-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagXDFrequencyResponse", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_REAL8, false,
            "Transducer frequency response");

        /// <summary>
        /// A REAL8 time skew for the channel, one of the calibration values gated by
        /// tagUseCalibration.
        /// </summary>
        public static readonly PQDifGuid TagCalTimeSkew = new PQDifGuid(
            new Guid("{62F2818D-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagCalTimeSkew", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Chanel time skew");

        /// <summary>
        /// A REAL8 DC offset error for the channel.
        /// </summary>
        public static readonly PQDifGuid TagCalOffset = new PQDifGuid(
            new Guid("{62F2818E-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagCalOffset", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Channel DC offset error");

        /// <summary>
        /// A REAL8 ratio error for the channel.
        /// </summary>
        public static readonly PQDifGuid TagCalRatio = new PQDifGuid(
            new Guid("{62F2818F-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagCalRatio", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Channel ratio error");

        /// <summary>
        /// A BOOLEAN4 flag. When it is true, the tagCalApplied and tagCalRecorded vectors are used
        /// to correct the data.
        /// </summary>
        public static readonly PQDifGuid TagCalMustUseARCal = new PQDifGuid(
            new Guid("{62F28190-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagCalMustUseARCal", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_BOOLEAN4, false,
            "Flag indicating that the applied/recordedt calibration arrays must be used to correct data.");

        /// <summary>
        /// A REAL8 vector of applied signals. It is read together with tagCalRecorded.
        /// </summary>
        public static readonly PQDifGuid TagCalApplied = new PQDifGuid(
            new Guid("{62F28191-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagCalApplied", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_REAL8, false,
            "Array of applied signals for this channel");

        /// <summary>
        /// A REAL8 vector of recorded values for the signals in tagCalApplied.
        /// </summary>
        public static readonly PQDifGuid TagCalRecorded = new PQDifGuid(
            new Guid("{62F28192-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagCalRecorded", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_REAL8, false,
            "Array of recorded actual values for the applied signal");

        /// <summary>
        /// A REAL8 threshold. It is used only when tagTriggerTypeID selects it.
        /// </summary>
        public static readonly PQDifGuid TagTriggerHighHigh = new PQDifGuid(
            new Guid("{5B12F431-FF54-11D3-B968-0050DA2B1F4D}"),
            "tagTriggerHighHigh", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "High High trigger for this channel");

        /// <summary>
        /// A REAL8 high threshold, in the same family as tagTriggerHighHigh.
        /// </summary>
        public static readonly PQDifGuid TagTriggerHigh = new PQDifGuid(
            new Guid("{62F28186-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagTriggerHigh", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "High trigger for this channel");

        /// <summary>
        /// A REAL8 low threshold. Its guid sits next to tagTriggerHigh, but lookups do not depend
        /// on that.
        /// </summary>
        public static readonly PQDifGuid TagTriggerLow = new PQDifGuid(
            new Guid("{62F28185-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagTriggerLow", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Low trigger for this channel");

        /// <summary>
        /// A REAL8 low low threshold.
        /// </summary>
        public static readonly PQDifGuid TagTriggerLowLow = new PQDifGuid(
            new Guid("{5B12F430-FF54-11D3-B968-0050DA2B1F4D}"),
            "tagTriggerLowLow", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Low Low trigger for this channel");

        /// <summary>
        /// A REAL8 deadband value for triggering.
        /// </summary>
        public static readonly PQDifGuid TagTriggerDeadBand = new PQDifGuid(
            new Guid("{5B12F432-FF54-11D3-B968-0050DA2B1F4D}"),
            "tagTriggerDeadBand", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Deadband trigger for this channel");

        /// <summary>
        /// A REAL8 rate-of-change threshold.
        /// </summary>
        public static readonly PQDifGuid TagTriggerRate = new PQDifGuid(
            new Guid("{62F28187-F9C4-11CF-9D89-0080C72E70A3}"),
            "tagTriggerRate", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Rate of change trigger for this channel");

        /// <summary>
        /// Name text for the observation, with the boolean argument true.
        /// </summary>
        public static readonly PQDifGuid TagObservationName = new PQDifGuid(
            new Guid("{3D786F8A-F76E-11CF-9D89-0080C72E70A3}"),
            "tagObservationName", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, true,
            "Name of the observation", null);

        /// <summary>
        /// The creation timestamp of an observation record. It is separate from tagTimeStart.
        /// </summary>
        public static readonly PQDifGuid TagTimeCreate = new PQDifGuid(
            new Guid("{3D786F8B-F76E-11CF-9D89-0080C72E70A3}"),
            "tagTimeCreate", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_TIMESTAMPPQDIF, true,
            "Time this observation was created", null);

        /// <summary>
        /// A timestamp with the boolean argument true. It is a separate value from tagTimeCreate,
        /// so the two need not be equal.
        /// </summary>
        public static readonly PQDifGuid TagTimeStart = new PQDifGuid(
            new Guid("{3D786F8C-F76E-11CF-9D89-0080C72E70A3}"),
            "tagTimeStart", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_TIMESTAMPPQDIF, true,
            "The start time of the observation -- the zero point where the .", null);

        /// <summary>
        /// An unsigned ID limited by TagTriggerMethodIDOption. When the method is channel-based,
        /// tagChannelTriggerIdx identifies the channels.
        /// </summary>
        public static readonly PQDifGuid TagTriggerMethodID = new PQDifGuid(
            new Guid("{3D786F8D-F76E-11CF-9D89-0080C72E70A3}"),
            "tagTriggerMethodID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, true,
            "Type of trigger which caused the observation.", typeof(PQDifTagOptions.AllOptions.TagTriggerMethodIDOption));

        /// <summary>
        /// A trigger timestamp with the boolean argument false, for observations that were not
        /// triggered.
        /// </summary>
        public static readonly PQDifGuid TagTimeTriggered = new PQDifGuid(
            new Guid("{3D786F8E-F76E-11CF-9D89-0080C72E70A3}"),
            "tagTimeTriggered", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_TIMESTAMPPQDIF, false,
            "Tme this observation was triggered if appropriate", null);

        /// <summary>
        /// A vector, because more than one channel may have triggered. Each value is a position in
        /// this record's tagChannelInstances.
        /// </summary>
        public static readonly PQDifGuid TagChannelTriggerIdx = new PQDifGuid(
            new Guid("{3D786F8F-F76E-11CF-9D89-0080C72E70A3}"),
            "tagChannelTriggerIdx", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Index into tagChannelInstances collection within this record. This specifies which channel(s) initiated the observation.", null);

        /// <summary>
        /// An unsigned serial number for the observation.
        /// </summary>
        public static readonly PQDifGuid TagObservationSerial = new PQDifGuid(
            new Guid("{3D786F90-F76E-11CF-9D89-0080C72E70A3}"),
            "tagObservationSerial", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "The serial number of the observation (if generated by an instrument, for example).");

        /// <summary>
        /// An unsigned serial number used to correlate observations across records.
        /// </summary>
        public static readonly PQDifGuid TagObservationAggregationSerial = new PQDifGuid(
            new Guid("{89738621-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagObservationAggregationSerial", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Serial number -- of specific cycle, for example -- that can be used to correlate observations.");

        /// <summary>
        /// A scalar guid whose values come from TagDisturbanceCategoryIDOptions.
        /// </summary>
        public static readonly PQDifGuid TagDisturbanceCategoryID = new PQDifGuid(
            new Guid("{B48D8597-F5F5-11CF-9D89-0080C72E70A3}"),
            "tagDisturbanceCategoryID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_GUID, false,
            "Currently uses the IEEE 1159 disturbance categories, but others could be used as well.", typeof(PQDifTagOptions.AllOptions.TagDisturbanceCategoryIDOptions));

        /// <summary>
        /// A collection whose count may differ from the number of channel definitions. Entries are
        /// tagOneChannelInst collections.
        /// </summary>
        public static readonly PQDifGuid TagChannelInstances = new PQDifGuid(
            new Guid("{3D786F91-F76E-11CF-9D89-0080C72E70A3}"),
            "tagChannelInstances", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "This collection contains a set of channel instances. It is not required to contain the same number of channels as there are channel instances. This can be determined on an observation-by-observation basis.");

        /// <summary>
        /// 0 means unknown, 1 means load side and 2 means source side.
        /// </summary>
        public static readonly PQDifGuid TagCharactDisturbDirection = new PQDifGuid(
            new Guid("{0FA118C0-CB4A-11D2-B30B-FE25CB9A1760}"),
            "tagCharactDisturbDirection", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Direction of disturbance represented by the data in this observation.  Value of 0 means don't know, 1 means originated from load side, 2 means originated from source side.", null);

        /// <summary>
        /// Confidence from 0 to 100.
        /// </summary>
        public static readonly PQDifGuid TagCharactDisturbDirectionQuality = new PQDifGuid(
            new Guid("{0FA118C1-CB4A-11D2-B30B-FE25CB9A1760}"),
            "tagCharactDisturbDirectionQuality", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Quality of the direction result given in another tag.  Range is from 0 (no confidence), to 100 (darn sure).",
            null);

        /// <summary>
        /// An entry of tagChannelInstances. Its zero-based position is the number used by
        /// tagChannelTriggerIdx and tagSeriesShareChannelIdx.
        /// </summary>
        public static readonly PQDifGuid TagOneChannelInst = new PQDifGuid(
            new Guid("{3D786F92-F76E-11CF-9D89-0080C72E70A3}"),
            "tagOneChannelInst", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "One of these collections per channel instance.");

        /// <summary>
        /// REAL8 seconds. For example, 0.5 describes a half-second disturbance.
        /// </summary>
        public static readonly PQDifGuid TagCharactDuration = new PQDifGuid(
            new Guid("{2747D444-2BD0-11D2-AE42-0060083A2628}"),
            "tagCharactDuration", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Simple characterization value: duration of disturbance (seconds)");

        /// <summary>
        /// Its count must equal the number of series defined for the referenced channel definition.
        /// Series instances are matched to definitions by position.
        /// </summary>
        public static readonly PQDifGuid TagSeriesInstances = new PQDifGuid(
            new Guid("{3D786F93-F76E-11CF-9D89-0080C72E70A3}"),
            "tagSeriesInstances", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "This collection must contain the exact number of series which were defined for the specified channel definition.");

        /// <summary>
        /// REAL8 percent of nominal. For example, 80 means the magnitude fell to 80 percent of
        /// nominal.
        /// </summary>
        public static readonly PQDifGuid TagCharactMagnitude = new PQDifGuid(
            new Guid("{2747D443-2BD0-11D2-AE42-0060083A2628}"),
            "tagCharactMagnitude", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Simple characterization value: magnitude of disturbance (percent: 100%=nominal)");

        /// <summary>
        /// A REAL8 frequency in hertz.
        /// </summary>
        public static readonly PQDifGuid TagCharactFrequency = new PQDifGuid(
            new Guid("{2747D445-2BD0-11D2-AE42-0060083A2628}"),
            "tagCharactFrequency", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Simple characterization value: frequency (Hertz)");

        /// <summary>
        /// An unsigned 32-bit value with module-specific meaning. The table attaches no options
        /// class to it.
        /// </summary>
        public static readonly PQDifGuid TagChanTriggerModuleInfo = new PQDifGuid(
            new Guid("{0FA118C7-CB4A-11D2-B30B-FE25CB9A1760}"),
            "tagChanTriggerModuleInfo", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Contains a 32 bit integer that represents module spefic information related to the trigger reason.", null);

        /// <summary>
        /// Name text for the module, algorithm or rule that caused the channel to be recorded.
        /// </summary>
        public static readonly PQDifGuid TagChanTriggerModuleName = new PQDifGuid(
            new Guid("{0FA118C6-CB4A-11D2-B30B-FE25CB9A1760}"),
            "tagChanTriggerModuleName", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Contains the name of a device specific code or hardware module, algorithm or rule not necessarily channel based that caused this channel to be recorded",
            null);

        /// <summary>
        /// Name text for the other device in a cross trigger.
        /// </summary>
        public static readonly PQDifGuid TagCrossTriggerDeviceName = new PQDifGuid(
            new Guid("{0FA118C5-CB4A-11D2-B30B-FE25CB9A1760}"),
            "tagCrossTriggerDeviceName", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_CHAR1, false,
            "Contains the name of the device involved in an external cross trigger scenario.",
            null);

        /// <summary>
        /// Holds a channel definition index, unlike tagChannelTriggerIdx, which indexes channel
        /// instances.
        /// </summary>
        public static readonly PQDifGuid TagCrossTriggerChanIdx = new PQDifGuid(
            new Guid("{0FA118C4-CB4A-11D2-B30B-FE25CB9A1760}"),
            "tagCrossTriggerChanIdx", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Contains the channel definition index of the channel that triggered in a cross trigger scenrio.",
            null);

        /// <summary>
        /// An unsigned ID limited by TagChanTriggerTypeIDOption.
        /// </summary>
        public static readonly PQDifGuid TagChanTriggerTypeID = new PQDifGuid(
            new Guid("{0FA118C2-CB4A-11D2-B30B-FE25CB9A1760}"),
            "tagChanTriggerTypeID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Integer ID representing the trigger type for this channel instance.  Used only with type ID_QT_VALUELOG wit a trigger method of channel.", typeof(PQDifTagOptions.AllOptions.TagChanTriggerTypeIDOption));

        /// <summary>
        /// REAL8 hertz. When it is absent, the channel is frequency-independent unless the quantity
        /// characteristic says otherwise.
        /// </summary>
        public static readonly PQDifGuid TagChannelFrequency = new PQDifGuid(
            new Guid("{2747D442-2BD0-11D2-AE42-0060083A2628}"),
            "tagChannelFrequency", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "For a channel which contains multiple instances to represent a sparse log of time-stamped frequency-domain information, this specifies the frequency for which this channel instance applies (in Hertz).  If not present, the channel characteristics are frequency independent unless further specified by the quantity characteristic.");

        /// <summary>
        /// Stored as a signed 16-bit integer, unlike the unsigned 32-bit indexes elsewhere. The
        /// index selects a harmonic or interharmonic group.
        /// </summary>
        public static readonly PQDifGuid TagChannelGroupID = new PQDifGuid(
            new Guid("{F90DE218-E67B-4CF1-A295-B021A2D46767}"),
            "tagChannelGroupID", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_INTEGER2, false,
            "For a channel which contains multiple instances to represent a sparse log of time-stamped frequency-domain information, this specifies the frequency for which this channel instance applies (in Index).  The index referes to a harmonic or interharmonic group index.");

        /// <summary>
        /// An entry of tagSeriesInstances. Entry k matches series definition k.
        /// </summary>
        public static readonly PQDifGuid TagOneSeriesInstance = new PQDifGuid(
            new Guid("{3D786F94-F76E-11CF-9D89-0080C72E70A3}"),
            "tagOneSeriesInstance", ID_ELEMENT_TYPE_COLLECTION,
            ID_PHYS_TYPE_NONE, true,
            "One of these collections per series instance.");

        /// <summary>
        /// A per-instance normalizing base. For example, a base of 230 with a value of 253 gives
        /// 110 percent.
        /// </summary>
        public static readonly PQDifGuid TagSeriesBaseQuantity = new PQDifGuid(
            new Guid("{3D786F95-F76E-11CF-9D89-0080C72E70A3}"),
            "tagSeriesBaseQuantity", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_REAL8, false,
            "Contains the nominal base voltage, or any other necessary normalizing quantity.");

        /// <summary>
        /// The physical type is ANY because it must match tagSeriesValues. When absent, the scale
        /// is taken as 1. For example, a stored 2 with scale 0.5 reads as 1.0.
        /// </summary>
        public static readonly PQDifGuid TagSeriesScale = new PQDifGuid(
            new Guid("{3D786F96-F76E-11CF-9D89-0080C72E70A3}"),
            "tagSeriesScale", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_ANY, false,
            "If not present, assumed to be 1. The physical type should match that of tagSeriesValues.");

        /// <summary>
        /// When absent, the offset is taken as 0. With the increment storage method it is the
        /// starting value, so offset 10 with increments 1, 1, 1 gives 10, 11, 12, 13.
        /// </summary>
        public static readonly PQDifGuid TagSeriesOffset = new PQDifGuid(
            new Guid("{3D786F97-F76E-11CF-9D89-0080C72E70A3}"),
            "tagSeriesOffset", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_ANY, false,
            "If not present, assumed to be 0. Generally used as a starting point when the ID_SERIES_METHOD_INCREMENT storage method is used. The physical type should match that of tagSeriesValues.");

        /// <summary>
        /// A position in tagChannelInstances. It names the channel whose series is reused instead
        /// of storing values again.
        /// </summary>
        public static readonly PQDifGuid TagSeriesShareChannelIdx = new PQDifGuid(
            new Guid("{8973861F-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagSeriesShareChannelIdx", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Identifies the channel which owns the series to be shared. An index into the tagChannelInstances collection.");

        /// <summary>
        /// Must appear together with tagSeriesShareChannelIdx. Together the pair locate the
        /// tagSeriesValues vector to reuse.
        /// </summary>
        public static readonly PQDifGuid TagSeriesShareSeriesIdx = new PQDifGuid(
            new Guid("{89738620-F1C3-11CF-9D89-0080C72E70A3}"),
            "tagSeriesShareSeriesIdx", ID_ELEMENT_TYPE_SCALAR,
            ID_PHYS_TYPE_UNS_INTEGER4, false,
            "Identifies the series to be shared. An index into the tagSeriesInstances collection. The tagSeriesValues vector from this series is used. This must be present if tagSeriesShareChannelIdx is used.");

        /// <summary>
        /// Marked required, yet a shared series may omit it when both share indexes are present.
        /// Its physical type is ANY, so scale and offset must use the same type.
        /// </summary>
        public static readonly PQDifGuid TagSeriesValues = new PQDifGuid(
            new Guid("{3D786F99-F76E-11CF-9D89-0080C72E70A3}"),
            "tagSeriesValues", ID_ELEMENT_TYPE_VECTOR,
            ID_PHYS_TYPE_ANY, true,
            "Contains the actual data points of the series. Required unless the data series is shared, in which case both tagSeriesShareChannelIdx and tagSeriesShareSeriesIdx should be present.");
    }
}
