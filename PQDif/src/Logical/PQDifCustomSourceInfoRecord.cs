/*
 * Converts between a custom source info collection element and three typed fields: an instrument
 * type ID plus model name and number. Decode checks the collection's tag and then reads each
 * field, passing an empty Guid or null string as the default. It turns tag-lookup and tag-value
 * exceptions into PQDifInvalidLogicalRecordException, which carries the record and collection.
 * Encode rebuilds the element list, and the two string methods print the fields, with a null type
 * ID shown as empty.
 */
using PQDif.Exceptions;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;
using System;
using System.Collections.Generic;
using System.Text;

namespace PQDif.Logical
{
    public class PQDifCustomSourceInfoRecord : PQDifLogicalBase
    {
        private PQDifGuid _tagInstrumentTypeID;
        private string _tagInstrumentModelName;
        private string _tagInstrumentModelNumber;

        public PQDifCustomSourceInfoRecord() : base() { }

        public PQDifCustomSourceInfoRecord(PQDifRecord record, PQDifCollectionElement collection)
                                : base(record, collection) { }        

        public PQDifGuid TagInstrumentTypeID
        {
            get { return _tagInstrumentTypeID; }
            set { _tagInstrumentTypeID = value; }
        }

        /// <summary>
        /// Manufacturer's model name
        /// </summary>
        public string TagInstrumentModelName
        {
            get { return _tagInstrumentModelName; }
            set { _tagInstrumentModelName = value; }
        }

        /// <summary>
        /// Manufacturer's model number
        /// </summary>
        public string TagInstrumentModelNumber
        {
            get { return _tagInstrumentModelNumber; }
            set { _tagInstrumentModelNumber = value; }
        }

        public static PQDifCustomSourceInfoRecord Decode(PQDifRecord record, PQDifCollectionElement collection)
        {
            try
            {

                // Any other tag is rejected before a field is read; ArgumentException is not
                // caught below, so it leaves unwrapped.
                if (!collection.ElementPQDifTag.Equals(PQDifTags.AllTags.TagCustomSourceInfo))
                {
                    throw new ArgumentException("Not a TagCustomSourceInfo record", "collection");
                }


                return new PQDifCustomSourceInfoRecord(record, collection)
                {
                    TagInstrumentTypeID = 
                       PQDifTagOptions.GetGuid(collection.GetScalarValue<Guid>(PQDifTags.AllTags.TagInstrumentTypeID, false, new System.Guid())),
                    TagInstrumentModelName = collection.GetStringValue(PQDifTags.AllTags.TagInstrumentModelName, false, default(string)),
                    TagInstrumentModelNumber = collection.GetStringValue(PQDifTags.AllTags.TagInstrumentModelNumber, false, default(string)),
                };
            }

            catch (PQDifTagNotFoundException e)
            {
                // Both handlers rethrow the same way, keeping the inner exception's element tag
                // and message so the failing field can be identified.
                throw new PQDifInvalidLogicalRecordException(record, collection, e.PQDifElementTag, e.Message);
            }
            catch (PQDifInvalidTagValueException e)
            {
                throw new PQDifInvalidLogicalRecordException(record, collection, e.PQDifElementTag, e.Message);
            }

        }

        public PQDifCollectionElement Encode()
        {
            List<PQDifElement> ret = new List<PQDifElement>();

            // The type ID is written as a scalar of GUID physical type, while the two strings are
            // written as vector elements, in this order.
            PQDifScalarElement.AddElement(ret, PQDifTags.AllTags.TagInstrumentTypeID, PQDifPhysicalType.ID_PHYS_TYPE_GUID, this.TagInstrumentTypeID);
            PQDifVectorElement.AddElement(ret, PQDifTags.AllTags.TagInstrumentModelName, this.TagInstrumentModelName);
            PQDifVectorElement.AddElement(ret, PQDifTags.AllTags.TagInstrumentModelNumber, this.TagInstrumentModelNumber);

            // The collection is created under the TagCustomSourceInfo Guid, the tag Decode
            // requires.
            return new PQDifCollectionElement(PQDifTags.AllTags.TagCustomSourceInfo.Guid, ret);
        }

        public override string ToStringVerbose(int level = 0)
        {
            StringBuilder ret = new StringBuilder();

            // The level argument indexes MinusIndents, so it must fall within that array's bounds.
            ret.AppendLine(String.Format(MinusIndents[level] + "TagInstrumentTypeID      : {0}", TagInstrumentTypeID == null ? "" : TagInstrumentTypeID.Name));
            ret.AppendLine(String.Format(MinusIndents[level] + "TagInstrumentModelName   : {0}", TagInstrumentModelName));
            ret.AppendLine(String.Format(MinusIndents[level] + "TagInstrumentModelNumber : {0}", TagInstrumentModelNumber));
            return ret.ToString();
        }

        public override string ToString()
        {
            // String.Format prints null model strings as empty text.
            return String.Format("CustomSourceInfo {0} {1} {2}", TagInstrumentTypeID == null ? "" : TagInstrumentTypeID.Name, TagInstrumentModelName, TagInstrumentModelNumber);
        }
    }
}
