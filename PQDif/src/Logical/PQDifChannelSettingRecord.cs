using PQDif.Exceptions;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;

using System;
using System.Collections.Generic;
using System.Text;

using TagTriggerTypeIDOptions = PQDif.Tag.PQDifTagOptions.AllOptions.TagTriggerTypeIDOptions;
using TagXDTransformerTypeIDOption = PQDif.Tag.PQDifTagOptions.AllOptions.TagXDTransformerTypeIDOption;

namespace PQDif.Logical
{
    /// <summary>
    /// This record is the collection of all channel settings.
    /// </summary>
    public class PQDifChannelSettingRecord : PQDifLogicalBase
    {
        #region Private Members

        /// <summary>
        /// This is the index into the list of <see cref="PQDifChannelDefinitionRecord"/>.  If there are N
        /// <see cref="PQDifChannelDefinitionRecord"/>, then this value should be between [0, N-1].
        /// </summary>
        private uint _tagChannelDefnIdx;

        /// <summary>
        /// This is the link PQDif requires to link the <see cref="TagChannelDefnIdx"/> to the actual related
        /// <see cref="PQDifChannelDefinitionRecord"/>.  In this way, the object has the option to directly use
        /// the index or the object and let the code manage the internal mapping.
        /// </summary>
        private PQDifChannelDefinitionRecord _tagChannelDefn;

        /// <summary>
        /// Scalar settings are nullable so that a tag absent from the file stays distinguishable
        /// from a stored zero or false. Encode passes the null values on to AddElement in the same
        /// way.
        /// </summary>
        private TagTriggerTypeIDOptions? _tagTriggerTypeID;
        private double? _tagFullScale;
        private double? _tagNoiseFloor;
        /// <summary>
        /// Vector settings hold whatever GetVectorArray returns for their tag and are written back
        /// by PQDifVectorElement.AddElement.
        /// </summary>
        private double[] _tagTriggerShapeParam;
        private TagXDTransformerTypeIDOption? _tagXDTransformerTypeID;
        private double? _tagXDSystemSideRatio;
        private double? _tagXDMonitorSideRatio;
        private double[] _tagXDFrequencyResponse;
        private double? _tagCalTimeSkew;
        private double? _tagCalOffset;
        private double? _tagCalRatio;
        private bool? _tagCalMustUseARCal;
        private double[] _tagCalApplied;
        private double[] _tagCalRecorded;
        private double? _tagTriggerHighHigh;
        private double? _tagTriggerHigh;
        private double? _tagTriggerLow;
        private double? _tagTriggerLowLow;
        private double? _tagTriggerDeadBand;
        private double? _tagTriggerRate;
        #endregion

        #region Public Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public PQDifChannelSettingRecord() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PQDifChannelSettingRecord" /> class.
        /// </summary>
        /// <param name="record">The record that this channel setting is derived from.</param>
        /// <param name="collection">The related collection.</param>
        public PQDifChannelSettingRecord(PQDifRecord record, PQDifCollectionElement collection)
            : base(record, collection)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="TagChannelDefnIdx"/>.  NOTE: This is the index mapping to the channel list.  Not the way
        /// to easy map into the channnel data.  This index will need to be mapped to a <see cref="PQDifChannelDefinitionRecord"/>.
        /// That will be accomplished by the mapping process where the integer values in the channel setting are replaced with
        /// the actual object in the <see cref="PQDIF"/> class.
        /// </summary>
        /// <value>The tag channel definition index.</value>
        public uint TagChannelDefnIdx
        {
            // Decode fills this from the one required tag. Without that tag, Decode throws instead
            // of leaving the index at zero.
            get { return _tagChannelDefnIdx; }
            // The value is stored without any range check against the number of channel
            // definitions. Setting it does not change TagChannelDefn.
            set { _tagChannelDefnIdx = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagChannelDefn"/>.  This is mapped from the <see cref="TagChannelDefnIdx"/>.
        /// </summary>
        /// <value>The tag channel defn.</value>
        public PQDifChannelDefinitionRecord TagChannelDefn
        {
            get { return _tagChannelDefn; }
            // Setting the object does not update TagChannelDefnIdx, and only the index is written
            // by Encode.
            set { _tagChannelDefn = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagTriggerTypeID"/>.
        /// </summary>
        /// <value>The tag trigger type ID.</value>
        public TagTriggerTypeIDOptions? TagTriggerTypeID
        {
            get { return _tagTriggerTypeID; }
            // Decode converts the stored uint into this enum without checking it against the
            // defined options, so this property can hold a number that has no name.
            set { _tagTriggerTypeID = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagFullScale"/>.
        /// </summary>
        /// <value>The tag full scale.</value>
        public double? TagFullScale
        {
            get { return _tagFullScale; }
            set { _tagFullScale = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagNoiseFloor"/>.
        /// </summary>
        /// <value>The tag noise floor.</value>
        public double? TagNoiseFloor
        {
            get { return _tagNoiseFloor; }
            set { _tagNoiseFloor = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagTriggerShapeParam"/>.
        /// </summary>
        /// <value>The tag trigger shape parameter.</value>
        public double[] TagTriggerShapeParam
        {
            get { return _tagTriggerShapeParam; }
            // The array is stored by reference, not copied. Later changes by the caller show up
            // here, in Encode and in ToStringVerbose.
            set { _tagTriggerShapeParam = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagXDTransformerTypeID"/>.
        /// </summary>
        /// <value>The tag xd transformer type ID.</value>
        public TagXDTransformerTypeIDOption? TagXDTransformerTypeID
        {
            get { return _tagXDTransformerTypeID; }
            set { _tagXDTransformerTypeID = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagXDSystemSideRatio"/>.
        /// </summary>
        /// <value>The tag xd system side ratio.</value>
        public double? TagXDSystemSideRatio
        {
            get { return _tagXDSystemSideRatio; }
            set { _tagXDSystemSideRatio = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagXDMonitorSideRatio"/>.
        /// </summary>
        /// <value>The tag xd monitor side ratio.</value>
        public double? TagXDMonitorSideRatio
        {
            get { return _tagXDMonitorSideRatio; }
            set { _tagXDMonitorSideRatio = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagXDFrequencyResponse"/>.
        /// </summary>
        /// <value>The tag xd frequency response.</value>
        public double[] TagXDFrequencyResponse
        {
            get { return _tagXDFrequencyResponse; }
            // The array is stored by reference, like the other vector settings.
            set { _tagXDFrequencyResponse = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagCalTimeSkew"/>.
        /// </summary>
        /// <value>The tag cal time skew.</value>
        public double? TagCalTimeSkew
        {
            get { return _tagCalTimeSkew; }
            set { _tagCalTimeSkew = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagCalOffset"/>.
        /// </summary>
        /// <value>The tag cal offset.</value>
        public double? TagCalOffset
        {
            get { return _tagCalOffset; }
            set { _tagCalOffset = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagCalRatio"/>.
        /// </summary>
        /// <value>The tag cal ratio.</value>
        public double? TagCalRatio
        {
            get { return _tagCalRatio; }
            set { _tagCalRatio = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagCalMustUseARCal"/>.
        /// </summary>
        /// <value>The tag cal must use aRCal.</value>
        public bool? TagCalMustUseARCal
        {
            get { return _tagCalMustUseARCal; }
            // The value is held as bool? so that an absent tag stays null instead of becoming
            // false.
            set { _tagCalMustUseARCal = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagCalApplied"/>.
        /// </summary>
        /// <value>The tag cal applied.</value>
        public double[] TagCalApplied
        {
            get { return _tagCalApplied; }
            set { _tagCalApplied = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagCalRecorded"/>.
        /// </summary>
        /// <value>The tag cal recorded.</value>
        public double[] TagCalRecorded
        {
            get { return _tagCalRecorded; }
            set { _tagCalRecorded = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagTriggerHighHigh"/>.
        /// </summary>
        /// <value>The high high trigger.</value>
        public double? TagTriggerHighHigh
        {
            get { return _tagTriggerHighHigh; }
            set { _tagTriggerHighHigh = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagTriggerHigh"/>.
        /// </summary>
        /// <value>The tag trigger high.</value>
        public double? TagTriggerHigh
        {
            get { return _tagTriggerHigh; }
            set { _tagTriggerHigh = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagTriggerLow"/>.
        /// </summary>
        /// <value>The tag trigger low.</value>
        public double? TagTriggerLow
        {
            get { return _tagTriggerLow; }
            set { _tagTriggerLow = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagTriggerLowLow"/>.
        /// </summary>
        /// <value>The tag trigger low low.</value>
        public double? TagTriggerLowLow
        {
            get { return _tagTriggerLowLow; }
            set { _tagTriggerLowLow = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagTriggerDeadBand"/>.
        /// </summary>
        /// <value>The tag trigger dead band.</value>
        public double? TagTriggerDeadBand
        {
            get { return _tagTriggerDeadBand; }
            set { _tagTriggerDeadBand = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TagTriggerRate"/>.
        /// </summary>
        /// <value>The tag trigger rate.</value>
        public double? TagTriggerRate
        {
            get { return _tagTriggerRate; }
            set { _tagTriggerRate = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Decodes the specifed record and collection into a <see cref="PQDifChannelSettingRecord"/>.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <param name="collection">The collection.</param>
        /// <returns><see cref="PQDifChannelSettingRecord"/>.</returns>
        /// <exception cref="PQDifInvalidLogicalRecordException">
        /// A required tag is missing or a tag value is invalid.
        /// </exception>
        public static PQDifChannelSettingRecord Decode(PQDifRecord record, PQDifCollectionElement collection)
        {
            try
            {
                // This check runs inside the try, but ArgumentException is not caught below, so a
                // wrong collection reaches the caller as ArgumentException rather than
                // PQDifInvalidLogicalRecordException.
                if (!collection.ElementPQDifTag.Equals(PQDifTags.AllTags.TagOneChannelSetting))
                {
                    throw new ArgumentException("Not a TagOneChannelSetting record", "collection");
                }

                // The trigger and transformer IDs are read as plain uint? because Encode stores
                // them as ID_PHYS_TYPE_UNS_INTEGER4. The enum conversion happens afterwards so
                // that an absent tag stays null.
                uint? triggerTypeID = collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagTriggerTypeID, false);
                uint? transformerTypeID = collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagXDTransformerTypeID, false);

                // Only TagChannelDefnIdx is read as required. Every other tag is optional, and a
                // missing scalar comes back as null rather than zero. TagChannelDefn is left unset
                // here, so the index must be mapped to a definition before that property holds
                // anything.
                PQDifChannelSettingRecord channelSetting = new PQDifChannelSettingRecord(record, collection)
                {
                    TagChannelDefnIdx = collection.GetScalarValue<uint>(PQDifTags.AllTags.TagChannelDefnIdx, true),

                    TagTriggerTypeID = triggerTypeID == null ? null : (TagTriggerTypeIDOptions?)triggerTypeID,
                    TagFullScale = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagFullScale, false),
                    TagNoiseFloor = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagNoiseFloor, false),
                    TagTriggerShapeParam = collection.GetVectorArray<double>(PQDifTags.AllTags.TagTriggerShapeParam, false),
                    TagXDTransformerTypeID = transformerTypeID == null ? null : (TagXDTransformerTypeIDOption?)transformerTypeID,

                    TagXDSystemSideRatio = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagXDSystemSideRatio, false),
                    TagXDMonitorSideRatio = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagXDMonitorSideRatio, false),
                    TagXDFrequencyResponse = collection.GetVectorArray<double>(PQDifTags.AllTags.TagXDFrequencyResponse, false),
                    TagCalTimeSkew = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagCalTimeSkew, false),
                    TagCalOffset = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagCalOffset, false),
                    TagCalRatio = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagCalRatio, false),
                    TagCalMustUseARCal = collection.GetScalarValue<bool?>(PQDifTags.AllTags.TagCalMustUseARCal, false),
                    TagCalApplied = collection.GetVectorArray<double>(PQDifTags.AllTags.TagCalApplied, false),
                    TagCalRecorded = collection.GetVectorArray<double>(PQDifTags.AllTags.TagCalRecorded, false),
                    TagTriggerHighHigh = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagTriggerHighHigh, false),
                    TagTriggerHigh = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagTriggerHigh, false),
                    TagTriggerLow = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagTriggerLow, false),
                    TagTriggerLowLow = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagTriggerLowLow, false),
                    TagTriggerDeadBand = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagTriggerDeadBand, false),
                    TagTriggerRate = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagTriggerRate, false),
                };

                return channelSetting;
            }
            catch (PQDifTagNotFoundException ex)
            {
                // A missing required tag is rethrown as a logical record error that carries the
                // record, the collection and the offending tag, so callers handle one exception
                // type for bad channel settings.
                throw new PQDifInvalidLogicalRecordException(record, collection, ex.PQDifElementTag, ex.Message);
            }
            catch (PQDifInvalidTagValueException ex)
            {
                // A tag whose stored value cannot be read as the requested type is reported in the
                // same way as a missing one. Exceptions of any other type pass through unchanged.
                throw new PQDifInvalidLogicalRecordException(record, collection, ex.PQDifElementTag, ex.Message);
            }
        }

        /// <summary>
        /// Converts the reference object into a <see cref="PQDifCollectionElement"/>.
        /// </summary>
        /// <returns><see cref="PQDifCollectionElement"/>.</returns>
        public PQDifCollectionElement Encode()
        {
            List<PQDifElement> elements = new List<PQDifElement>();

            // TagChannelDefn is never written. Only this index reaches the file, so a definition
            // assigned through TagChannelDefn is lost on Encode unless TagChannelDefnIdx is kept
            // in step with it.
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagChannelDefnIdx, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagChannelDefnIdx);
            // The enum is converted back to the uint it was read from. A trigger ID outside the
            // named options therefore round-trips through Decode and Encode with its number
            // unchanged. A null property passes null.
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagTriggerTypeID, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagTriggerTypeID == null ? null : (uint?)TagTriggerTypeID);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagFullScale, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagFullScale);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagNoiseFloor, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagNoiseFloor);
            // The vector properties are passed as the same array instances the caller holds.
            // Element order in the list follows this sequence of calls, and Decode depends on the
            // tags, not on this order.
            PQDifVectorElement.AddElement<double>(elements, PQDifTags.AllTags.TagTriggerShapeParam, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagTriggerShapeParam);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagXDTransformerTypeID, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagXDTransformerTypeID == null ? null : (uint?)TagXDTransformerTypeID);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagXDSystemSideRatio, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagXDSystemSideRatio);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagXDMonitorSideRatio, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagXDMonitorSideRatio);
            PQDifVectorElement.AddElement<double>(elements, PQDifTags.AllTags.TagXDFrequencyResponse, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagXDFrequencyResponse);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagCalTimeSkew, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagCalTimeSkew);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagCalOffset, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagCalOffset);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagCalRatio, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagCalRatio);
            // The bool? goes out as ID_PHYS_TYPE_BOOLEAN4, which matches the bool? read in Decode.
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagCalMustUseARCal, PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN4, TagCalMustUseARCal);
            PQDifVectorElement.AddElement<double>(elements, PQDifTags.AllTags.TagCalApplied, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagCalApplied);
            PQDifVectorElement.AddElement<double>(elements, PQDifTags.AllTags.TagCalRecorded, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagCalRecorded);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagTriggerHighHigh, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagTriggerHighHigh);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagTriggerHigh, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagTriggerHigh);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagTriggerLow, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagTriggerLow);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagTriggerLowLow, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagTriggerLowLow);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagTriggerDeadBand, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagTriggerDeadBand);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagTriggerRate, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagTriggerRate);

            // The collection is tagged TagOneChannelSetting, the same tag Decode checks first.
            // This is what lets Decode read back the result of Encode.
            PQDifCollectionElement collectionElement = new PQDifCollectionElement(
                PQDifTags.AllTags.TagOneChannelSetting.Guid, elements);

            return collectionElement;
        }

        /// <summary>
        /// Converts the reference object to a string, allowing for more verbose information.  This can be important
        /// for debugging and/or possibly tracing code issues.
        /// </summary>
        /// <param name="level">The level (used for determining the indentation level).</param>
        /// <returns>Verbose string about the object.</returns>
        public override string ToStringVerbose(int level = 0)
        {
            StringBuilder sb = new StringBuilder();

            // The level argument must be a valid key for MinusIndents, which supplies the indent
            // for each line. The labels are padded so that the colons line up, so any new line
            // should keep the same width.
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagChannelDefnIdx      : {0}", this.TagChannelDefnIdx));
            // This formats the mapped definition through its own ToString. When no definition has
            // been mapped, the field is empty.
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagChannelDefn         : {0}", this.TagChannelDefn));
            // ToString on an empty nullable gives an empty string, so an absent trigger type
            // prints as blank, the same way the explicit null check on the transformer line does.
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagTriggerTypeID       : {0}", this.TagTriggerTypeID.ToString()));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagFullScale           : {0}", this.TagFullScale));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagNoiseFloor          : {0}", this.TagNoiseFloor));
            // Vector settings are printed as comma-separated values through GetCSV instead of the
            // array's type name.
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagTriggerShapeParam   : {0}", PQDifVectorElement.GetCSV(this.TagTriggerShapeParam)));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagXDTransformerTypeID : {0}", this.TagXDTransformerTypeID == null ? "" : this.TagXDTransformerTypeID.ToString()));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagXDSystemSideRatio   : {0}", this.TagXDSystemSideRatio));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagXDMonitorSideRatio  : {0}", this.TagXDMonitorSideRatio));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagXDFrequencyResponse : {0}", PQDifVectorElement.GetCSV(this.TagXDFrequencyResponse)));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagCalTimeSkew         : {0}", this.TagCalTimeSkew));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagCalOffset           : {0}", this.TagCalOffset));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagCalRatio            : {0}", this.TagCalRatio));
            // A null bool? or double? formats as an empty string, so an absent tag shows as a
            // blank value.
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagCalMustUseARCal     : {0}", this.TagCalMustUseARCal));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagCalApplied          : {0}", PQDifVectorElement.GetCSV(this.TagCalApplied)));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagCalRecorded         : {0}", PQDifVectorElement.GetCSV(this.TagCalRecorded)));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagTriggerHighHigh     : {0}", this.TagTriggerHighHigh));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagTriggerHigh         : {0}", this.TagTriggerHigh));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagTriggerLow          : {0}", this.TagTriggerLow));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagTriggerLowLow       : {0}", this.TagTriggerLowLow));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagTriggerDeadBand     : {0}", this.TagTriggerDeadBand));
            sb.AppendLine(string.Format(MinusIndents[level] + @"TagTriggerRate         : {0}", this.TagTriggerRate));

            return sb.ToString();
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            // The short form shows only the definition index. The mapped definition object and all
            // other settings appear only in ToStringVerbose.
            return string.Format(@"ChannelSettingRecord: {0} (Channel Def idx)", this.TagChannelDefnIdx);
        }
        #endregion
    }
}
