/*
 * Represents one series instance of a PQDIF channel, meaning its scaling tags plus either its own
 * values or indices to a series it shares. Decode reads these tags from a TagOneSeriesInstance
 * collection and rejects any collection that has neither form or mixes the two. Encode writes the
 * same tags back into a new collection. Decode leaves the definition, shared channel and shared
 * series references unset, so only their public setters fill them. The resolved type and values
 * defer to the shared series whenever one is set.
 */
using Osprey.Common.DataContracts;
using PQDif.Exceptions;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PQDif.Logical
{
    /// <summary>
    /// Repeating record that contains a channel's values and scaling
    /// parameters.
    /// </summary>
    public class PQDifSeriesInstanceRecord : PQDifLogicalBase
    {
        #region [ Members ]

        // Fields
        private PQDifSeriesDefinitionRecord _tagOneSeriesDefn;
        /// <summary>
        /// Nullable tag fields hold null when the tag was not found, and Encode passes that null
        /// straight on to AddElement.
        /// </summary>
        private double? _tagSeriesBaseQuantity;
        private PQDifScalarElement _tagSeriesScale;
        private PQDifScalarElement _tagSeriesOffset;
        /// <summary>
        /// Each index field pairs with a reference field below it: the index is what is decoded and
        /// encoded, and the reference is only stored through its setter.
        /// </summary>
        private uint? _tagSeriesShareChannelIdx;
        private PQDifChannelInstanceRecord _tagSeriesShareChannel;
        private uint? _tagSeriesShareSeriesIdx;
        private PQDifSeriesInstanceRecord _tagSeriesShareSeries;
        private PQDifVectorElement _tagSeriesValues;
        /// <summary>
        /// These backing fields are read only while no shared series is set; otherwise the
        /// properties below answer from the shared series.
        /// </summary>
        private PQDifPhysicalType _resolvedPhysicalType;
        private List<Object> _resolvedValues;

        #endregion

        #region [ Constructors ]
        /// <summary>
        /// Leaves every tag and resolved field at its default; nothing here calls Decode or fills
        /// the collection.
        /// </summary>
        public PQDifSeriesInstanceRecord()
        {

        }

        /// <summary>
        /// Hands the enclosing record and the source collection to the base class, which Decode
        /// relies on when it builds a record.
        /// </summary>
        public PQDifSeriesInstanceRecord(PQDifRecord record, PQDifCollectionElement collection)
            : base(record, collection)
        {
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Gets or sets the value of the <c>TagOneSeriesDefn</c> tag.
        /// </summary>
        public PQDifSeriesDefinitionRecord TagOneSeriesDefn
        {
            get { return _tagOneSeriesDefn; }
            set { _tagOneSeriesDefn = value; }
        }

        /// <summary>
        /// Gets or sets the value of the <c>TagSeriesBaseQuantity</c> tag.
        /// </summary>
        public double? TagSeriesBaseQuantity
        {
            get { return _tagSeriesBaseQuantity; }
            set { _tagSeriesBaseQuantity = value; }
        }

        /// <summary>
        /// Gets or sets the value of the <c>TagSeriesScale</c> tag.
        /// </summary>
        public PQDifScalarElement TagSeriesScale
        {
            get { return _tagSeriesScale; }
            set { _tagSeriesScale = value; }
        }

        /// <summary>
        /// Gets or sets the value of the <c>TagSeriesOffset</c> tag.
        /// </summary>
        public PQDifScalarElement TagSeriesOffset
        {
            get { return _tagSeriesOffset; }
            set { _tagSeriesOffset = value; }
        }

        /// <summary>
        /// Gets or sets the value of the <c>TagSeriesShareChannelIdx</c> tag.
        /// </summary>
        public uint? TagSeriesShareChannelIdx
        {
            get { return _tagSeriesShareChannelIdx; }
            set { _tagSeriesShareChannelIdx = value; }
        }

        /// <summary>
        /// Gets or sets the value of the <c>TagSeriesShareChannel</c> tag.
        /// </summary>
        public PQDifChannelInstanceRecord TagSeriesShareChannel
        {
            get { return _tagSeriesShareChannel; }
            set { _tagSeriesShareChannel = value; }
        }

        /// <summary>
        /// Gets or sets the value of the <c>TagSeriesShareSeriesIdx</c> tag.
        /// </summary>
        public uint? TagSeriesShareSeriesIdx
        {
            get { return _tagSeriesShareSeriesIdx; }
            set { _tagSeriesShareSeriesIdx = value; }
        }

        /// <summary>
        /// Gets or sets the value of the <c>TagSeriesShareSeries</c> tag.
        /// </summary>
        public PQDifSeriesInstanceRecord TagSeriesShareSeries
        {
            get { return _tagSeriesShareSeries; }
            set { _tagSeriesShareSeries = value; }
        }

        /// <summary>
        /// Gets or sets the value of the <c>TagSeriesValues</c> tag.
        /// </summary>
        public PQDifVectorElement TagSeriesValues
        {
            get { return _tagSeriesValues; }
            set { _tagSeriesValues = value; }
        }

        public PQDifPhysicalType ResolvedPhysicalType { get
            {
                // Follows the share link, so a chain of shared series yields the type of the last
                // series in the chain that has no share of its own.
                if (TagSeriesShareSeries != null)
                    return TagSeriesShareSeries.ResolvedPhysicalType;
                return _resolvedPhysicalType;
            } set
            {
                // The setter always writes this record's own field, so a value set while a shared
                // series is present stays hidden until that link is cleared.
                _resolvedPhysicalType = value;
            } }

        public List<Object> ResolvedValues { get
            {
                // Returns the shared series's list object itself, so a change made through this
                // property also changes what the shared series reports.
                if (TagSeriesShareSeries != null)
                    return TagSeriesShareSeries.ResolvedValues;
                return _resolvedValues;
            } set
            {
                _resolvedValues = value;
            } }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Decodes a <c>TagOneSeriesInstance</c> record.
        /// </summary>
        /// <param name="record">The record that contains the <c>TagOneSeriesInstance</c> record.</param>
        /// <param name="collection">The <c>TagOneSeriesInstance</c> record.</param>
        /// <returns>The <c>PQDifSeriesInstanceRecord</c> resulting from decoding the <c>TagOneSeriesInstance</c> <c>collection</c>.</returns>
        public static PQDifSeriesInstanceRecord Decode(PQDifRecord record, PQDifCollectionElement collection)
        {
            try
            {
                // The tag is checked before anything is read, and this ArgumentException is not
                // one of the caught types, so it reaches the caller unchanged.
                if (!collection.ElementPQDifTag.Equals(PQDifTags.AllTags.TagOneSeriesInstance))
                    throw new ArgumentException("Not a TagOneSeriesInstance record", "collection");

                PQDifSeriesInstanceRecord series = new PQDifSeriesInstanceRecord(record, collection);

                // Scalar tags come back as plain values, while scale, offset and values stay
                // element objects, which lets Encode add them back unchanged.
                series.TagSeriesBaseQuantity = collection.GetScalarValue<double?>(PQDifTags.AllTags.TagSeriesBaseQuantity);
                series.TagSeriesScale = collection.GetElement<PQDifScalarElement>(PQDifTags.AllTags.TagSeriesScale);
                series.TagSeriesOffset = collection.GetElement<PQDifScalarElement>(PQDifTags.AllTags.TagSeriesOffset);
                series.TagSeriesShareChannelIdx = collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagSeriesShareChannelIdx);
                series.TagSeriesShareSeriesIdx = collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagSeriesShareSeriesIdx);

                series.TagSeriesValues = collection.GetElement<PQDifVectorElement>(PQDifTags.AllTags.TagSeriesValues);

                // Rejects a record that has no values and lacks either share index; for example,
                // values absent, channel index 3 and series index null throws here.
                if (series.TagSeriesValues == null && (series.TagSeriesShareChannelIdx == null || series.TagSeriesShareSeriesIdx == null))
                    throw new PQDifInvalidLogicalRecordException(record, collection, PQDifTags.AllTags.TagSeriesValues,
                        string.Format("Either tag {0} should be specified or both {1} and {2}.",
                        PQDifTags.AllTags.TagSeriesValues.Name, PQDifTags.AllTags.TagSeriesShareChannelIdx.Name, PQDifTags.AllTags.TagSeriesShareSeriesIdx.Name));
                // Rejects a record that has values together with any share index, so the only
                // accepted forms are values alone, or both indices without values.
                if (series.TagSeriesValues != null && (series.TagSeriesShareChannelIdx != null || series.TagSeriesShareSeriesIdx != null))
                    throw new PQDifInvalidLogicalRecordException(record, collection, PQDifTags.AllTags.TagSeriesValues,
                        string.Format("Either tag {0} should be specified or both {1} and {2}.",
                        PQDifTags.AllTags.TagSeriesValues.Name, PQDifTags.AllTags.TagSeriesShareChannelIdx.Name, PQDifTags.AllTags.TagSeriesShareSeriesIdx.Name));
                return series;
            }
            catch (PQDifTagNotFoundException e)
            {
                // Both lookup and value failures are rewrapped with the record, the collection and
                // the failing tag, so callers of Decode only see invalid-logical-record errors
                // from tag problems.
                throw new PQDifInvalidLogicalRecordException(record, collection, e.PQDifElementTag, e.Message);
            }
            catch (PQDifInvalidTagValueException e)
            {
                throw new PQDifInvalidLogicalRecordException(record, collection, e.PQDifElementTag, e.Message);
            }
        }

        /// <summary>
        /// Encodes a <c>PQDifSeriesInstanceRecord</c> to a <c>PQDifCollectionElement</c>.
        /// </summary>
        /// <returns>The <c>PQDifCollectionElement</c> resulting from encoding the <c>PQDifSeriesInstanceRecord</c>.</returns>
        public PQDifCollectionElement Encode()
        {
            // Elements are added in the same order as Decode reads them: base quantity, scale,
            // offset, the two indices, then values.
            List<PQDifElement> elements = new List<PQDifElement>();

            // The base quantity is written as an 8-byte real and both indices as unsigned 4-byte
            // integers, matching the double and uint types Decode requests.
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagSeriesBaseQuantity, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagSeriesBaseQuantity);
            PQDifElement.AddElement(elements, TagSeriesScale);
            PQDifElement.AddElement(elements, TagSeriesOffset);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagSeriesShareChannelIdx, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagSeriesShareChannelIdx);
            PQDifScalarElement.AddElement(elements, PQDifTags.AllTags.TagSeriesShareSeriesIdx, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagSeriesShareSeriesIdx);
            // The values-or-indices rule that Decode enforces is not checked here, so the output
            // follows whatever the properties currently hold.
            PQDifElement.AddElement(elements, TagSeriesValues);

            // The new collection is tagged with the TagOneSeriesInstance guid, the same tag that
            // Decode requires on its input.
            return new PQDifCollectionElement(PQDifTags.AllTags.TagOneSeriesInstance.Guid, elements);
        }

        /// <summary>
        /// Builds one labelled line per field, indented by MinusIndents at the given level; the
        /// labels are padded so the colons line up.
        /// </summary>
        public override string ToStringVerbose(int level = 0)
        {
            StringBuilder str = new StringBuilder();

            str.AppendLine($"{MinusIndents[level]}TagOneSeriesDefn         : {TagOneSeriesDefn}");
            str.AppendLine($"{MinusIndents[level]}TagSeriesBaseQuantity    : {TagSeriesBaseQuantity}");
            // Scale and offset print an empty string when the element is absent, instead of
            // dereferencing a null element.
            str.AppendLine($"{MinusIndents[level]}TagSeriesScale           : {(TagSeriesScale != null ? TagSeriesScale.Value.ToString() : "")}");
            str.AppendLine($"{MinusIndents[level]}TagSeriesOffset          : {(TagSeriesOffset != null ? TagSeriesOffset.Value.ToString() : "")}");
            str.AppendLine($"{MinusIndents[level]}TagSeriesShareChannelIdx : {TagSeriesShareChannelIdx}");
            str.AppendLine($"{MinusIndents[level]}TagSeriesShareChannel    : {TagSeriesShareChannel}");
            str.AppendLine($"{MinusIndents[level]}TagSeriesShareSeriesIdx  : {TagSeriesShareSeriesIdx}");
            str.AppendLine($"{MinusIndents[level]}TagSeriesShareSeries     : {TagSeriesShareSeries}");
            // When there is no values element, null is passed to GetCSV rather than a Values list.
            str.AppendLine($"{MinusIndents[level]}TagSeriesValues          : {PQDifVectorElement.GetCSV<object>(TagSeriesValues == null ? null : TagSeriesValues.Values)}");
            str.AppendLine($"{MinusIndents[level]}ResolvedPhysicalType     : {ResolvedPhysicalType.ToString()}");
            // Goes through the ResolvedValues property, so a shared series's values are printed
            // for a record that borrows them.
            str.AppendLine($"{MinusIndents[level]}ResolvedValues           : {PQDifVectorElement.GetCSV<object>(ResolvedValues)}");

            return str.ToString();
        }


        /// <summary>
        /// Gets the <c>String</c> representation of the <c>PQDifSeriesInstanceRecord</c>.
        /// </summary>
        /// <returns>The <c>String</c> representation of the <c>PQDifSeriesInstanceRecord</c>.</returns>
        public override string ToString()
        {
            // Reuses the definition's text with the record kind swapped, so a string containing
            // "SeriesDefinitionRecord" reads "SeriesInstanceRecord". The base text is used when no
            // definition is set.
            if (TagOneSeriesDefn != null)
                return TagOneSeriesDefn.ToString().Replace("SeriesDefinitionRecord", "SeriesInstanceRecord");
            return base.ToString();
        }
        #endregion
    }
}
