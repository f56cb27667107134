/*
 * Holds the tag values of a PQDIF Observations logical record and converts between them and a
 * physical record's collection element. Decode reads scalars and vectors from the record's
 * collection, passes the timestamps through the data source's ConvertTZ, and turns each
 * one-channel-instance child into a PQDifChannelInstanceRecord. Tag lookup failures during
 * decoding are rethrown as PQDifInvalidLogicalRecordException. Encode builds the reverse element
 * list, nesting the channel instances in a channel-instances collection under the observation
 * record tag. ToStringVerbose and ToString render the same values for display, recursing into each
 * channel instance at deeper indentation.
 */
using System.Collections.Generic;
using System.Text;

using PQDif.Exceptions;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;

namespace PQDif.Logical
{
    /// <summary>
    /// Contents of an Observations logical record.
    /// </summary>
    public class PQDifObservationRecord : PQDifLogicalBase {

        private string _tagObservationName;
        /// <summary>
        /// Set to the current UTC time when the object is built, so a record created in code
        /// encodes that moment unless the caller overwrites it; Decode always replaces it with the
        /// value read from the file.
        /// </summary>
        private System.DateTime _tagTimeCreate = System.DateTime.UtcNow;
        /// <summary>
        /// Left at DateTime.MinValue until set, and Encode writes whatever value it holds.
        /// </summary>
        private System.DateTime _tagTimeStart;
        private PQDifTagOptions.AllOptions.TagTriggerMethodIDOption _tagTriggerMethodID;
        /// <summary>
        /// Null means the observation carries no trigger time; ToStringVerbose then prints an empty
        /// value.
        /// </summary>
        private System.DateTime? _tagTimeTriggered;
        private uint[] _tagChannelTriggerIdx;
        /// <summary>
        /// Filled only through its setter, since Decode does not assign it; ToStringVerbose is the
        /// only method here that reads it.
        /// </summary>
        private PQDifChannelInstanceRecord[] _tagChannelTrigger;
        /// <summary>
        /// Starts as an empty list so Decode can add channel instances directly; assigning null
        /// through the setter makes Encode and ToStringVerbose throw when they enumerate it.
        /// </summary>
        private List<PQDifChannelInstanceRecord> _tagOneChannelInst = new List<PQDifChannelInstanceRecord>();
        private uint? _tagObservationSerial;
        private uint? _tagObservationAggregationSerial;
        /// <summary>
        /// May be null; ToStringVerbose prints an empty value in that case instead of dereferencing
        /// it.
        /// </summary>
        private PQDifGuid _tagDisturbanceCategoryID;
        private uint? _tagCharactDisturbDirection;
        private uint? _tagCharactDisturbDirectionQuality;
        /// <summary>
        /// Not read from the top-level collection like the other scalars: Decode takes it from
        /// inside the channel-instances collection.
        /// </summary>
        private double? _tagCharactDuration;


        #region " Constructors "

        /// <summary>
        /// Creates a new instance of an Observations Record.
        /// </summary>
        public PQDifObservationRecord() { }

        /// <summary>
        /// Creates a new instance of an Observations Record.
        /// </summary>
        public PQDifObservationRecord(PQDifRecord record, PQDifCollectionElement collection) : base(record, collection) { }

        #endregion

        #region " Tags "

        /// <summary>
        /// Gets or sets Observation name.
        /// </summary>
        public string TagObservationName {
            get { return _tagObservationName; }
            set { _tagObservationName = value; }
        }

        /// <summary>
        /// Gets or sets Create time.
        /// </summary>
        public System.DateTime TagTimeCreate {
            get { return _tagTimeCreate; }
            set { _tagTimeCreate = value; }
        }

        /// <summary>
        /// Gets or sets Start time.
        /// </summary>
        public System.DateTime TagTimeStart {
            get { return _tagTimeStart; }
            set { _tagTimeStart = value; }
        }

        /// <summary>
        /// Gets or sets Trigger method ID.
        /// </summary>
        public PQDifTagOptions.AllOptions.TagTriggerMethodIDOption TagTriggerMethodID {
            get { return _tagTriggerMethodID; }
            set { _tagTriggerMethodID = value; }
        }

        /// <summary>
        /// Gets or sets Trigger time.
        /// </summary>
        public System.DateTime? TagTimeTriggered {
            get { return _tagTimeTriggered; }
            set { _tagTimeTriggered = value; }
        }

        /// <summary>
        /// Gets or sets List of channel indices in observations that triggered the observation.
        /// </summary>
        public uint[] TagChannelTriggerIdx {
            get { return _tagChannelTriggerIdx; }
            set { _tagChannelTriggerIdx = value; }
        }

        /// <summary>
        /// Gets or sets List of channels that triggered the observation.
        /// </summary>
        public PQDifChannelInstanceRecord[] TagChannelTrigger {
            get { return _tagChannelTrigger; }
            set { _tagChannelTrigger = value; }
        }


        /// <summary>
        /// Gets or sets Array of observation instances.
        /// </summary>
        public List<PQDifChannelInstanceRecord> TagOneChannelInst {
            get { return _tagOneChannelInst; }
            set { _tagOneChannelInst = value; }
        }


        /// <summary>
        /// Gets or sets Serial number of an observation within a parent observation.
        /// </summary>
        public uint? TagObservationSerial {
            get { return _tagObservationSerial; }
            set { _tagObservationSerial = value; }
        }

        /// <summary>
        /// Gets or sets Aggregation serial number of observations.
        /// </summary>
        public uint? TagObservationAggregationSerial {
            get { return _tagObservationAggregationSerial; }
            set { _tagObservationAggregationSerial = value; }
        }

        /// <summary>
        /// Gets or sets the GUID that indicates a disturbance category.
        /// </summary>
        public PQDifGuid TagDisturbanceCategoryID {
            get { return _tagDisturbanceCategoryID; }
            set { _tagDisturbanceCategoryID = value; }
        }

        /// <summary>
        /// Gets or sets Characteristic of the disturbance direction.
        /// </summary>
        public uint? TagCharactDisturbDirection {
            get { return _tagCharactDisturbDirection; }
            set { _tagCharactDisturbDirection = value; }
        }

        /// <summary>
        /// Gets or sets Disturbance direction quality.
        /// </summary>
        public uint? TagCharactDisturbDirectionQuality {
            get { return _tagCharactDisturbDirectionQuality; }
            set { _tagCharactDisturbDirectionQuality = value; }
        }
        /// <summary>
        /// Gets or sets Duration of the disturbance or target observation. If a disturbance category is specified,
        /// then this is the characteristic duration of the category.
        /// Seconds.
        /// Actual Physical type is double.
        /// </summary>
        public double? TagCharactDuration {
            get { return _tagCharactDuration; }
            set { _tagCharactDuration = value; }
        }
        #endregion

        #region " Methods "

        /// <summary>
        /// Decodes a physical record into a logical record.
        /// </summary>
        /// <param name="record">A physical record from a PQDIF file.</param>
        public static PQDifObservationRecord Decode(PQDifRecord record, PQDifDataSourceRecord dataSource) {
            // Only tag-not-found and invalid-tag-value errors are caught and rewrapped; the
            // ArgumentException for a wrong record type and any cast failures propagate unchanged.
            try {
                //Only process Observations records.
                if (record.RecordType != PQDifRecordType.Observations) {
                    throw new System.ArgumentException("Not a Observations record", "record");
                }

                PQDifCollectionElement element = record.Collection;
                // The base class receives both the physical record and its top-level collection,
                // which is the same element the lookups below read from.
                PQDifObservationRecord observationRecord = new PQDifObservationRecord(record, record.Collection);

                //Use the helper functions within PQDifCollectionElement to easily get the values from the record.
                observationRecord.TagObservationName = element.GetStringValue(PQDifTags.AllTags.TagObservationName, false, null);
                // Both creation and start times go through dataSource.ConvertTZ, so a null
                // dataSource raises a NullReferenceException here before any channel is decoded.
                observationRecord.TagTimeCreate = dataSource.ConvertTZ(element.GetScalarValue<System.DateTime>(PQDifTags.AllTags.TagTimeCreate, true, default(System.DateTime)));
                observationRecord.TagTimeStart = dataSource.ConvertTZ(element.GetScalarValue<System.DateTime>(PQDifTags.AllTags.TagTimeStart, true, default(System.DateTime)));
                // The stored uint is cast straight to the enum, so a number with no named member
                // is kept as a numeric enum value and ToStringVerbose prints it as a number.
                observationRecord.TagTriggerMethodID = (PQDifTagOptions.AllOptions.TagTriggerMethodIDOption)element.GetScalarValue<uint>(PQDifTags.AllTags.TagTriggerMethodID, true, default(uint));
                observationRecord.TagTimeTriggered = dataSource.ConvertTZ(element.GetScalarValue<System.DateTime?>(PQDifTags.AllTags.TagTimeTriggered, false, null));
                observationRecord.TagChannelTriggerIdx = element.GetVectorArray<uint>(PQDifTags.AllTags.TagChannelTriggerIdx, false, null);
                observationRecord.TagObservationSerial = element.GetScalarValue<uint?>(PQDifTags.AllTags.TagObservationSerial, false, null);
                observationRecord.TagObservationAggregationSerial = element.GetScalarValue<uint?>(PQDifTags.AllTags.TagObservationAggregationSerial, false, null);
                // A missing disturbance category falls back to Guid.Empty, and that value is still
                // passed to PQDifTagOptions.GetGuid to produce the PQDifGuid.
                observationRecord.TagDisturbanceCategoryID = PQDifTagOptions.GetGuid(element.GetScalarValue<System.Guid>(PQDifTags.AllTags.TagDisturbanceCategoryID, false, System.Guid.Empty));

                //Retrieve child elements, which are other collections.
                PQDifCollectionElement tagChannelInstances = element.GetElement<PQDifCollectionElement>(PQDifTags.AllTags.TagChannelInstances, true, null);
                // When no channel-instances collection is returned, the record is returned with an
                // empty channel instance list and no duration.
                if (tagChannelInstances != null) {
                    foreach (PQDifElement childElement in tagChannelInstances.Elements) {
                        // Children are matched by tag; a child whose tag is neither
                        // one-channel-instance nor characteristic duration is skipped silently.
                        if (childElement.ElementPQDifTag.Equals(PQDifTags.AllTags.TagOneChannelInst)) {
                            // Each instance is decoded with the outer physical record and its own
                            // child collection; the cast throws InvalidCastException if a child
                            // with this tag is not a collection element.
                            PQDifChannelInstanceRecord channelInstRecord = PQDifChannelInstanceRecord.Decode(record, (PQDifCollectionElement)childElement);
                            observationRecord.TagOneChannelInst.Add(channelInstRecord);
                        } else if (childElement.ElementPQDifTag.Equals(PQDifTags.AllTags.TagCharactDuration)) {
                            // If several duration elements appear, each assignment replaces the
                            // previous one, so the last one wins.
                            observationRecord.TagCharactDuration = ((PQDifScalarElement)childElement).GetValue<double>();
                        }
                    }

                    // A channel-instances collection that exists but holds no one-channel-instance
                    // children, for example one holding only a duration, is rejected.
                    if (observationRecord.TagOneChannelInst.Count == 0) {
                        //Throw an exception if we don't find any valid child elements.
                        throw new PQDifInvalidLogicalRecordException(record, tagChannelInstances, PQDifTags.AllTags.TagOneChannelInst, "No elements found in parent container.");
                    }
                }

                observationRecord.TagCharactDisturbDirection = element.GetScalarValue<uint?>(PQDifTags.AllTags.TagCharactDisturbDirection, false, null);
                observationRecord.TagCharactDisturbDirectionQuality = element.GetScalarValue<uint?>(PQDifTags.AllTags.TagCharactDisturbDirectionQuality, false, null);

                return observationRecord;
            } catch (PQDif.Exceptions.PQDifTagNotFoundException pnfe) {
                // The rewrapped exception names the record, its top-level collection and the tag
                // that failed, so callers see which tag made the record invalid.
                throw new PQDifInvalidLogicalRecordException(record, record.Collection, pnfe.PQDifElementTag, pnfe.Message);
            } catch (PQDif.Exceptions.PQDifInvalidTagValueException pitve) {
                throw new PQDifInvalidLogicalRecordException(record, record.Collection, pitve.PQDifElementTag, pitve.Message);
            }
        }

        /// <summary>
        /// Encodes a logical record into a physical record.
        /// </summary>
        public PQDifCollectionElement Encode() {
            // Elements are appended in the same tag order that Decode reads them.
            List<PQDifElement> elements = new List<PQDifElement>();

            PQDifVectorElement.AddElement(elements, PQDifTags.AllTags.TagObservationName, TagObservationName);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagTimeCreate, PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF, TagTimeCreate);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagTimeStart, PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF, TagTimeStart);
            // The enum is cast back to its uint value, so a trigger method read as an unnamed
            // number is written out unchanged.
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagTriggerMethodID, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, (uint)TagTriggerMethodID);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagTimeTriggered, PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF, TagTimeTriggered);
            PQDifVectorElement.AddElement<uint>(elements, PQDifTags.AllTags.TagChannelTriggerIdx, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagChannelTriggerIdx);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagObservationSerial, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagObservationSerial);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagObservationAggregationSerial, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagObservationAggregationSerial);
            // The PQDifGuid is passed as the value with a GUID physical type.
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagDisturbanceCategoryID, PQDifPhysicalType.ID_PHYS_TYPE_GUID, TagDisturbanceCategoryID);

            // Each channel instance encodes itself into its own collection element, kept in list
            // order.
            List<PQDifElement> channelInst = new List<PQDifElement>();
            foreach (PQDifChannelInstanceRecord t in TagOneChannelInst) {
                channelInst.Add(t.Encode());
            }

            // The channel-instances collection is written even when the list is empty; a record
            // encoded that way fails Decode's check for at least one channel instance.
            PQDifCollectionElement collection = new PQDifCollectionElement(PQDifTags.AllTags.TagChannelInstances.Guid, channelInst);
            elements.Add(collection);

            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagCharactDisturbDirection, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagCharactDisturbDirection);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagCharactDisturbDirectionQuality, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagCharactDisturbDirectionQuality);

            // The whole element list is wrapped in a collection tagged as an observation record,
            // the counterpart of record.Collection in Decode.
            return new PQDifCollectionElement(PQDifTags.AllTags.TagRecObservation.Guid, elements);
        }

        /// <summary>
        /// Returns a string representation of this class' contents.
        /// </summary>
        public override string ToStringVerbose(int level = 0) {
            // Each line is prefixed from MinusIndents or PlusIndents indexed by level; channel
            // instances are printed at level + 2, so both arrays must have entries up to that
            // depth.
            StringBuilder sb = new StringBuilder();

            // Labels are padded to the same width so the colons line up in the output.
            sb.AppendLine(string.Format(MinusIndents[level] + "TagObservationName                : {0}", TagObservationName));
            // The "ffffff" format gives six fractional-second digits, so sub-second timestamps are
            // printed to the microsecond.
            sb.AppendLine(string.Format(MinusIndents[level] + "TagTimeCreate                     : {0}", TagTimeCreate.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagTimeStart                      : {0}", TagTimeStart.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagTriggerMethodID                : {0}", TagTriggerMethodID.ToString()));
            // Only the triggered time is nullable, so it alone needs the HasValue check before
            // formatting.
            sb.AppendLine(string.Format(MinusIndents[level] + "TagTimeTriggered                  : {0}", TagTimeTriggered.HasValue ? TagTimeTriggered.Value.ToString("yyyy-MM-dd HH:mm:ss.ffffff") : ""));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagChannelTriggerIdx              : {0}", PQDifVectorElement.GetCSV(TagChannelTriggerIdx)));
            // The trigger channel array is printed as a comma-separated list through GetCSV, like
            // the trigger index array.
            sb.AppendLine(string.Format(MinusIndents[level] + "TagChannelTrigger                 : {0}", PQDifVectorElement.GetCSV(TagChannelTrigger)));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagObservationSerial              : {0}", TagObservationSerial));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagObservationAggregationSerial   : {0}", TagObservationAggregationSerial));
            // The name of the disturbance category is shown instead of its GUID, with an empty
            // value when it is null.
            sb.AppendLine(string.Format(MinusIndents[level] + "TagDisturbanceCategoryID          : {0}", TagDisturbanceCategoryID == null ? "" : TagDisturbanceCategoryID.Name));

            sb.AppendLine(PlusIndents[level] + "TagOneChannelInst");
            // Each instance gets a numbered header such as "TagOneChannelInst[0]" at level + 1,
            // followed by its own verbose text indented one level further.
            for (int i = 0; i < TagOneChannelInst.Count; i++) {
                sb.AppendLine(string.Format(PlusIndents[level + 1] + "TagOneChannelInst[{0}]", i));
                sb.Append(TagOneChannelInst[i].ToStringVerbose(level + 2));
            }

            sb.AppendLine(string.Format(MinusIndents[level] + "TagCharactDisturbDirection        : {0}", TagCharactDisturbDirection));
            sb.AppendLine(string.Format(MinusIndents[level] + "TagCharactDisturbDirectionQuality : {0}", TagCharactDisturbDirectionQuality));
            // Nullable values with no value print as empty text through string.Format.
            sb.AppendLine(string.Format(MinusIndents[level] + "TagCharactDuration                : {0}", TagCharactDuration));

            return sb.ToString();
        }

        /// <summary>
        /// Returns a string representation of this class.
        /// </summary>
        public override string ToString() {
            // A one-line summary of the name and creation time, such as "ObservationRecord: 'X' @
            // " followed by the time to the microsecond; a null name gives empty quotes.
            return string.Format("ObservationRecord: '{0}' @ {1}", TagObservationName, TagTimeCreate.ToString("yyyy-MM-dd HH:mm:ss.ffffff"));
        }

        #endregion
    }
}
