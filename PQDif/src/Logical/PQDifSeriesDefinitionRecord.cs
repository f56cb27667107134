/*
 * Converts one series definition collection, tagged TagOneSeriesDefn, into typed properties and
 * back again. Decode checks the collection's tag and reads each known tag into a new record. It
 * turns tag-lookup and tag-value exceptions into PQDifInvalidLogicalRecordException. Encode goes
 * the other way: it writes the properties, in a fixed order, as scalar and vector elements of a
 * new TagOneSeriesDefn collection. ToStringVerbose and ToString only format the current property
 * values for display. The properties are plain accessors over the fields, so the mapping between
 * tags and properties lives only in Decode and Encode.
 */
#region

using System;
using System.Collections.Generic;
using System.Text;
using PQDif.Exceptions;
using PQDif.Physical;
using PQDif.Tag;
using static PQDif.Tag.PQDifTagOptions;
using static PQDif.Tag.PQDifTagOptions.AllOptions;
using static PQDif.Tag.PQDifTags;
using PQDif.Util;

#endregion

namespace PQDif.Logical
{
    /// <summary>
    ///     Class that represents a PQDIF Series Definition Record.
    /// </summary>
    public class PQDifSeriesDefinitionRecord : PQDifLogicalBase
    {
        #region Fields

        /// <summary>
        /// Not nullable, unlike the hint fields. Decode reads it with the overload that takes no
        /// required flag, and Encode always writes it as an unsigned 32-bit value.
        /// </summary>
        private TagQuantityUnitsIDOption _tagQuantityUnitsID;
        /// <summary>
        /// For this and the other nullable fields, null means Decode found no such tag. Encode
        /// hands the null on to AddElement as it is.
        /// </summary>
        private uint? _tagQuantitySignificantDigitsID;
        private double? _tagQuantityResolutionID;
        private TagStorageMethodIDOptions _tagStorageMethodID;
        private string _tagValueTypeName;
        private TagHintGreekPrefixIDOption? _tagHintGreekPrefixID;
        private TagHintPreferredUnitsIDOption? _tagHintPreferredUnitsID;
        private TagHintDefaultDisplayIDOption? _tagHintDefaultDisplayID;
        private double? _tagProbInterval;
        private double? _tagProbPercentile;
        private double? _tagSeriesNominalQuantity;

        /// <summary>
        /// Defaults for a record built with the parameterless constructor. Decode always overwrites
        /// both GUIDs.
        /// </summary>
        private PQDifGuid _tagValueTypeID = TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL;
        private PQDifGuid _tagQuantityCharacteristicID = TagQuantityCharacteristicIDOptions.ID_QC_NONE;

        #endregion

        #region Constructors

        /// <summary>
        /// Used when building a record from scratch before calling Encode. Fields keep the defaults
        /// declared above.
        /// </summary>
        public PQDifSeriesDefinitionRecord()
        {
        }

        /// <summary>
        /// Gives the source record and collection to the base class. Decode creates every record
        /// through this constructor.
        /// </summary>
        public PQDifSeriesDefinitionRecord(PQDifRecord record, PQDifCollectionElement collection)
            : base(record, collection)
        {
        }

        #endregion

        #region Properties

        public PQDifGuid TagValueTypeID
        {
            get { return _tagValueTypeID; }
            set { _tagValueTypeID = value; }
        }

        public TagQuantityUnitsIDOption TagQuantityUnitsID
        {
            get { return _tagQuantityUnitsID; }
            set { _tagQuantityUnitsID = value; }
        }

        public PQDifGuid TagQuantityCharacteristicID
        {
            get { return _tagQuantityCharacteristicID; }
            set { _tagQuantityCharacteristicID = value; }
        }

        public uint? TagQuantitySignificantDigitsID
        {
            get { return _tagQuantitySignificantDigitsID; }
            set { _tagQuantitySignificantDigitsID = value; }
        }

        public double? TagQuantityResolutionID
        {
            get { return _tagQuantityResolutionID; }
            set { _tagQuantityResolutionID = value; }
        }

        public TagStorageMethodIDOptions TagStorageMethodID
        {
            get { return _tagStorageMethodID; }
            set { _tagStorageMethodID = value; }
        }

        public string TagValueTypeName
        {
            get { return _tagValueTypeName; }
            set { _tagValueTypeName = value; }
        }

        public TagHintGreekPrefixIDOption? TagHintGreekPrefixID
        {
            get { return _tagHintGreekPrefixID; }
            set { _tagHintGreekPrefixID = value; }
        }

        public TagHintPreferredUnitsIDOption? TagHintPreferredUnitsID
        {
            get { return _tagHintPreferredUnitsID; }
            set { _tagHintPreferredUnitsID = value; }
        }

        public TagHintDefaultDisplayIDOption? TagHintDefaultDisplayID
        {
            get { return _tagHintDefaultDisplayID; }
            set { _tagHintDefaultDisplayID = value; }
        }

        public double? TagProbInterval
        {
            get { return _tagProbInterval; }
            set { _tagProbInterval = value; }
        }

        public double? TagProbPercentile
        {
            get { return _tagProbPercentile; }
            set { _tagProbPercentile = value; }
        }

        public double? TagSeriesNominalQuantity
        {
            get { return _tagSeriesNominalQuantity; }
            set { _tagSeriesNominalQuantity = value; }
        }

        #endregion

        #region Factory

        /// <summary>
        /// The required flag reaches only the TagValueTypeID and TagQuantityCharacteristicID
        /// lookups. TagQuantityUnitsID and TagStorageMethodID use the overload without the flag.
        /// Every other tag is read with false, so a missing optional tag gives null instead of an
        /// error.
        /// </summary>
        public static PQDifSeriesDefinitionRecord Decode(PQDifRecord record, PQDifCollectionElement collection,
            bool required = true)
        {
            try
            {
                // Checked before any tag is read. The ArgumentException thrown here is not one of
                // the two exception types caught below, so it reaches the caller unwrapped.
                if (!collection.ElementPQDifTag.Equals(PQDifTags.AllTags.TagOneSeriesDefn))
                {
                    throw new ArgumentException("Not a TagOneSeriesDefn record", nameof(collection));
                }

                // GetGuid turns the raw System.Guid read from the collection into a PQDifGuid.
                // Units are read as a uint and cast straight to the enum.
                var seriesDefinitionRecord = new PQDifSeriesDefinitionRecord(record, collection)
                                             {
                                                 TagValueTypeID = PQDifTagOptions
                                                     .GetGuid(
                                                     collection.GetScalarValue<Guid>(PQDifTags.AllTags.TagValueTypeID,
                                                     required)),
                                                 TagQuantityUnitsID =
                                                     (TagQuantityUnitsIDOption)collection.GetScalarValue<uint>(
                                                     PQDifTags.AllTags.TagQuantityUnitsID),
                                                 TagQuantityCharacteristicID = PQDifTagOptions
                                                     .GetGuid(
                                                     collection.GetScalarValue<Guid>(
                                                     PQDifTags.AllTags.TagQuantityCharacteristicID,
                                                     required))
                                             };

                seriesDefinitionRecord.TagQuantitySignificantDigitsID =
                    collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagQuantitySignificantDigitsID, false);
                seriesDefinitionRecord.TagQuantityResolutionID =
                    collection.GetScalarValue<double?>(PQDifTags.AllTags.TagQuantityResolutionID, false);
                // A C# cast from uint to an enum does not check the value. A number with no named
                // member still becomes an enum value, and ToString then prints it as a number.
                seriesDefinitionRecord.TagStorageMethodID =
                    (TagStorageMethodIDOptions)collection.GetScalarValue<uint>(PQDifTags.AllTags.TagStorageMethodID);
                // Read as a string value, not a scalar, and optional. Encode writes it back as a
                // vector element.
                seriesDefinitionRecord.TagValueTypeName =
                    collection.GetStringValue(PQDifTags.AllTags.TagValueTypeName, false);
                // The hint tags are read as uint? so that a missing tag stays null. For example,
                // an absent tag gives null, while a stored 3 gives (TagHintGreekPrefixIDOption)3.
                // The next two hints follow the same pattern.
                var tagHintGreekPrefixID =
                    collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagHintGreekPrefixID, false);
                seriesDefinitionRecord.TagHintGreekPrefixID = tagHintGreekPrefixID == null
                    ? new TagHintGreekPrefixIDOption?()
                    : (TagHintGreekPrefixIDOption)tagHintGreekPrefixID.Value;

                var tagHintPreferredUnitsID =
                    collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagHintPreferredUnitsID, false);
                seriesDefinitionRecord.TagHintPreferredUnitsID = tagHintPreferredUnitsID == null
                    ? new TagHintPreferredUnitsIDOption?()
                    : (TagHintPreferredUnitsIDOption)tagHintPreferredUnitsID.Value;

                var tagHintDefaultDisplayID =
                    collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagHintDefaultDisplayID, false);
                seriesDefinitionRecord.TagHintDefaultDisplayID = tagHintDefaultDisplayID == null
                    ? new TagHintDefaultDisplayIDOption?()
                    : (TagHintDefaultDisplayIDOption)tagHintDefaultDisplayID.Value;
                // The probability and nominal-quantity values are optional doubles, stored
                // directly with no conversion.
                seriesDefinitionRecord.TagProbInterval =
                    collection.GetScalarValue<double?>(PQDifTags.AllTags.TagProbInterval, false);
                seriesDefinitionRecord.TagProbPercentile =
                    collection.GetScalarValue<double?>(PQDifTags.AllTags.TagProbPercentile, false);
                seriesDefinitionRecord.TagSeriesNominalQuantity =
                    collection.GetScalarValue<double?>(PQDifTags.AllTags.TagSeriesNominalQuantity, false);

                return seriesDefinitionRecord;
            }
            catch (PQDifTagNotFoundException tnfEx)
            {
                // Wraps the failure with the record, the collection and the tag that failed.
                // Callers therefore see one logical-record exception type whether a tag was
                // missing or held a bad value.
                throw new PQDifInvalidLogicalRecordException(record, collection, tnfEx.PQDifElementTag, tnfEx.Message);
            }
            catch (PQDifInvalidTagValueException itvEx)
            {
                throw new PQDifInvalidLogicalRecordException(record, collection, itvEx.PQDifElementTag, itvEx.Message);
            }
        }

        /// <summary>
        /// Builds the element list in the same order Decode reads the tags, then wraps it in a
        /// TagOneSeriesDefn collection. The record's source collection is not reused.
        /// </summary>
        public PQDifCollectionElement Encode()
        {
            var list = new List<PQDifElement>();

            // The two GUID properties go in as ID_PHYS_TYPE_GUID. The unit and storage enums are
            // cast to uint and written as ID_PHYS_TYPE_UNS_INTEGER4, the width Decode reads them
            // back with.
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagValueTypeID,
                PQDifPhysicalType.ID_PHYS_TYPE_GUID, TagValueTypeID);
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagQuantityUnitsID,
                PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, (uint)TagQuantityUnitsID);
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagQuantityCharacteristicID,
                PQDifPhysicalType.ID_PHYS_TYPE_GUID, TagQuantityCharacteristicID);
            // Nullable values are passed through unchanged, so a null here reaches AddElement as
            // null.
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagQuantitySignificantDigitsID,
                PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagQuantitySignificantDigitsID);
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagQuantityResolutionID,
                PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagQuantityResolutionID);
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagStorageMethodID,
                PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, (uint)TagStorageMethodID);

            // The only element written with PQDifVectorElement, because the name is a string
            // rather than a scalar.
            PQDifVectorElement.AddElement(list, PQDifTags.AllTags.TagValueTypeName, TagValueTypeName);

            // The nullable enum is converted to uint? so that null stays null and a set value
            // becomes its number. For example, a hint equal to (TagHintGreekPrefixIDOption)3 is
            // written as 3u.
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagHintGreekPrefixID,
                PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4,
                TagHintGreekPrefixID == null ? (uint?)null : (uint)TagHintGreekPrefixID);
            // Same null-preserving conversion as the Greek prefix hint.
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagHintPreferredUnitsID,
                PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4,
                TagHintPreferredUnitsID == null
                    ? (uint?)null
                    : (uint)TagHintPreferredUnitsID);
            // Same null-preserving conversion for the default display hint.
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagHintDefaultDisplayID,
                PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4,
                TagHintDefaultDisplayID == null
                    ? (uint?)null
                    : (uint)TagHintDefaultDisplayID);

            // The three optional doubles are written as ID_PHYS_TYPE_REAL8, matching the double?
            // reads in Decode.
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagProbInterval,
                PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagProbInterval);
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagProbPercentile,
                PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagProbPercentile);
            PQDifScalarElement.AddElement(list, PQDifTags.AllTags.TagSeriesNominalQuantity,
                PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagSeriesNominalQuantity);

            // The collection tag is the same one Decode checks for, so an encoded record passes
            // that guard when decoded.
            return new PQDifCollectionElement(PQDifTags.AllTags.TagOneSeriesDefn.Guid, list);
        }

        #endregion

        /// <summary>
        /// Writes one padded "name : value" line per property, each prefixed by
        /// MinusIndents[level]. The level argument must therefore be a valid index into that array.
        /// </summary>
        public override string ToStringVerbose(int level = 0)
        {
            var sb = new StringBuilder();
            // The GUID properties have public setters and can be null, so they print as empty
            // rather than their Name.
            sb.AppendLine(string.Format(MinusIndents[level] + "TagValueTypeID                 : {0}",
                TagValueTypeID == null ? string.Empty : TagValueTypeID.Name));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagQuantityUnitsID             : {0}", TagQuantityUnitsID));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagQuantityCharacteristicID    : {0}",
                TagQuantityCharacteristicID == null
                    ? string.Empty
                    : TagQuantityCharacteristicID.Name));
            // A null nullable value formats as an empty string through string.Format, so these
            // lines need no explicit check.
            sb.AppendLine(string.Format(MinusIndents[level] + "TagQuantitySignificantDigitsID : {0}",
                TagQuantitySignificantDigitsID));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagQuantityResolutionID        : {0}",
                TagQuantityResolutionID));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagStorageMethodID             : {0}", TagStorageMethodID));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagValueTypeName               : {0}", TagValueTypeName));
            // Explicit null checks give the same empty output as the nullable doubles above, and
            // call ToString on the enum only when a value is present.
            sb.AppendLine(string.Format(MinusIndents[level] + "TagHintGreekPrefixID           : {0}",
                TagHintGreekPrefixID == null ? string.Empty : TagHintGreekPrefixID.ToString()));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagHintPreferredUnitsID        : {0}",
                TagHintPreferredUnitsID == null ? string.Empty : TagHintPreferredUnitsID.ToString()));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagHintDefaultDisplayID        : {0}",
                TagHintDefaultDisplayID == null ? string.Empty : TagHintDefaultDisplayID.ToString()));

            // The doubles use default formatting, so the output depends on the current culture.
            sb.AppendLine(string.Format(MinusIndents[level] + "TagProbInterval                : {0}", TagProbInterval));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagProbPercentile              : {0}", TagProbPercentile));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagSeriesNominalQuantity       : {0}",
                TagSeriesNominalQuantity));

            return sb.ToString();
        }

        /// <summary>
        /// Builds a compact label from the value type, characteristic and units. It strips the
        /// ID_SERIES_VALUE_TYPE_, ID_QC_ and ID_QU_ prefixes from their ToString text and
        /// lower-cases the units. Unlike ToStringVerbose, it calls ToString on both GUID properties
        /// without a null check, so both must be set when it is called.
        /// </summary>
        public override string ToString()
        {
            return
                $"SeriesDefinitionRecord: {TagValueTypeID.ToString().Replace("ID_SERIES_VALUE_TYPE_", string.Empty)}_{TagQuantityCharacteristicID.ToString().Replace("ID_QC_", string.Empty)} ({TagQuantityUnitsID.ToString().Replace("ID_QU_", string.Empty).ToLower()})";
        }
    }
}
