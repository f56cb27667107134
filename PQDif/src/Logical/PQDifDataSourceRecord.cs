/*
 * Converts a physical PQDIF data source record to and from an object model, and prints it for
 * inspection. Decode reads each tag from the record's collection into properties and decodes
 * nested custom source info and channel definitions. It also converts the effective time to UTC
 * through ConvertTZ, using the TimeZone property. Encode writes the properties back in a fixed tag
 * order under a TagRecDataSource collection. Monitor settings decoding relies on the same TimeZone
 * and ConvertTZ members to convert its own timestamps. In the shown code,
 * MonitorSettingsObservations is used only by ToStringVerbose.
 */
using PQDif.Exceptions;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;
using System;
using System.Collections.Generic;
using System.Text;

namespace PQDif.Logical;

/// <summary>
/// DataSource Record Class
/// </summary>
public class PQDifDataSourceRecord : PQDifLogicalBase
{
    #region Constructors

    /// <summary>
    /// Builds an empty record for encoding; properties start from their initializers, such as a
    /// measured data source type and a UTC time zone, and Record and Collection stay unset.
    /// </summary>
    public PQDifDataSourceRecord()
    {
    }

    /// <summary>
    /// Keeps the physical record and collection the object came from, through the base class.
    /// </summary>
    public PQDifDataSourceRecord(PQDifRecord record, PQDifCollectionElement collection)
        : base(record, collection)
    { }

    #endregion Constructors

    /// <summary>
    /// Decode the Record
    /// </summary>
    /// <param name="record"></param>
    /// <returns></returns>
    public static PQDifDataSourceRecord Decode(PQDifRecord record)
    {
        // Only the two tag exceptions at the end are caught and rewrapped; the ArgumentException
        // for a wrong record type, and any other exception such as an InvalidCastException from a
        // channel element that is not a collection, leave Decode unchanged.
        try
        {
            if (record.RecordType != PQDifRecordType.DataSource)
            {
                throw new ArgumentException("Not a DataSource record", "record");
            }

            // In the reads that follow, the second argument is true for exactly the tags whose
            // properties are documented as Mandatory (data source type, name, channel definitions,
            // effective time) and false for all the others.
            PQDifCollectionElement c = record.Collection;

            // The same collection is read through c and kept on the result as its Collection.
            PQDifDataSourceRecord result = new PQDifDataSourceRecord(record, record.Collection);

            // TagTimeZoneDS
            result.TagTimeZoneDS = c.GetStringValue(PQDifTags.AllTags.TagTimeZoneDS, false, null);

            // TagDataSourceTypeID
            result.TagDataSourceTypeID = PQDifTagOptions.GetGuid(c.GetScalarValue(PQDifTags.AllTags.TagDataSourceTypeID, true, Guid.Empty));

            // TagVendorID
            result.TagVendorID = PQDifTagOptions.GetGuid(c.GetScalarValue(PQDifTags.AllTags.TagVendorID, false, Guid.Empty));

            // TagEquipmentID
            result.TagEquipmentID = PQDifTagOptions.GetGuid(c.GetScalarValue(PQDifTags.AllTags.TagEquipmentID, false, Guid.Empty));

            // TagCustomSourceInfo
            PQDifCollectionElement tag = c.GetElement<PQDifCollectionElement>(PQDifTags.AllTags.TagCustomSourceInfo, false, null);
            // Custom source info is decoded only when the element exists; otherwise the property
            // stays null and Encode later skips it.
            if (tag != null)
            {
                result.TagCustomSourceInfo = PQDifCustomSourceInfoRecord.Decode(record, tag);
            }

            // TagSerialNumberDS
            result.TagSerialNumberDS = c.GetStringValue(PQDifTags.AllTags.TagSerialNumberDS, false, null);

            // TagVersionDS
            result.TagVersionDS = c.GetStringValue(PQDifTags.AllTags.TagVersionDS, false, null);

            // TagNameDS
            result.TagNameDS = c.GetStringValue(PQDifTags.AllTags.TagNameDS, true, null);

            // TagOwnerDS
            result.TagOwnerDS = c.GetStringValue(PQDifTags.AllTags.TagOwnerDS, false, null);

            // TagLocationDS
            result.TagLocationDS = c.GetStringValue(PQDifTags.AllTags.TagLocationDS, false, null);

            // TagChannelDefns
            PQDifCollectionElement g = c.GetElement<PQDifCollectionElement>(PQDifTags.AllTags.TagChannelDefns, true, null);
            // When the getter yields null the channel list simply stays empty; when the container
            // exists, it must contribute at least one channel definition.
            if (g != null)
            {
                // Elements whose tag is not TagOneChannelDefn are skipped, so a container holding
                // only other tags counts as empty below.
                foreach (PQDifElement e in g.Elements)
                {
                    // TagOneChannelDefn
                    if (e.ElementPQDifTag.Equals(PQDifTags.AllTags.TagOneChannelDefn))
                    {
                        // Each matching element is cast to a collection, decoded against the same
                        // physical record and appended, so the list keeps the container's order.
                        PQDifChannelDefinitionRecord channelDefn = PQDifChannelDefinitionRecord.Decode(record, (PQDifCollectionElement)e, true);
                        result.TagOneChannelDefn.Add(channelDefn);
                    }
                }

                // For example, a container with three elements, none tagged TagOneChannelDefn,
                // leaves Count at 0 and the whole record fails here.
                if (result.TagOneChannelDefn.Count == 0)
                {
                    throw new PQDifInvalidLogicalRecordException(record, g, PQDifTags.AllTags.TagOneChannelDefn, "No elements found in parent container.");
                }
            }

            // TagEffective
            result.TagEffective = result.ConvertTZ(c.GetScalarValue(PQDifTags.AllTags.TagEffective, true, default(DateTime)));

            // TagEffective, read just above, was converted with result.TimeZone, which Decode
            // never assigns, so it is still TimeZoneInfo.Utc at that point and the conversion is
            // from UTC to UTC.
            return result;
        }
        catch (PQDifTagNotFoundException tagNE)
        {
            // The replacement exception names the whole record collection as its container and
            // keeps the failing tag and message, so both tag exception kinds reach callers as
            // PQDifInvalidLogicalRecordException.
            throw new PQDifInvalidLogicalRecordException(record, record.Collection, tagNE.PQDifElementTag, tagNE.Message);
        }
        catch (PQDifInvalidTagValueException tagIVE)
        {
            throw new PQDifInvalidLogicalRecordException(record, record.Collection, tagIVE.PQDifElementTag, tagIVE.Message);
        }
    }

    /// <summary>
    /// Encode the Record
    /// </summary>
    /// <returns></returns>
    public PQDifCollectionElement Encode()
    {
        // Elements are appended in the same order Decode reads them, with the channel definitions
        // container placed just before TagEffective.
        List<PQDifElement> collection = new List<PQDifElement>();

        // TagTimeZoneDS
        PQDifVectorElement.AddElement(collection, PQDifTags.AllTags.TagTimeZoneDS, TagTimeZoneDS);

        // TagDataSourceTypeID
        PQDifScalarElement.AddElement(collection, PQDifTags.AllTags.TagDataSourceTypeID, PQDifPhysicalType.ID_PHYS_TYPE_GUID, TagDataSourceTypeID);

        // TagVendorID
        PQDifScalarElement.AddElement(collection, PQDifTags.AllTags.TagVendorID, PQDifPhysicalType.ID_PHYS_TYPE_GUID, TagVendorID);

        // TagEquipmentID
        PQDifScalarElement.AddElement(collection, PQDifTags.AllTags.TagEquipmentID, PQDifPhysicalType.ID_PHYS_TYPE_GUID, TagEquipmentID);

        // TagCustomSourceInfo
        if (TagCustomSourceInfo != null)
        {
            // Custom source info encodes itself to a complete collection element, which is added
            // as is.
            PQDifCollectionElement element = TagCustomSourceInfo.Encode();
            collection.Add(element);
        }

        // TagSerialNumberDS
        PQDifVectorElement.AddElement(collection, PQDifTags.AllTags.TagSerialNumberDS, TagSerialNumberDS);

        // TagVersionDS
        PQDifVectorElement.AddElement(collection, PQDifTags.AllTags.TagVersionDS, TagVersionDS);

        // TagNameDS
        PQDifVectorElement.AddElement(collection, PQDifTags.AllTags.TagNameDS, TagNameDS);

        // TagOwnerDS
        PQDifVectorElement.AddElement(collection, PQDifTags.AllTags.TagOwnerDS, TagOwnerDS);

        // TagLocationDS
        PQDifVectorElement.AddElement(collection, PQDifTags.AllTags.TagLocationDS, TagLocationDS);

        // TagChannelDefns
        List<PQDifElement> channelDefn = new List<PQDifElement>();
        // Channel definitions are encoded in list order; an empty list still yields an empty
        // TagChannelDefns container, which Decode rejects when reading it back, so keep at least
        // one definition before encoding.
        foreach (PQDifChannelDefinitionRecord ChannelDefn in TagOneChannelDefn)
        {
            // TagOneChannelDefn

            channelDefn.Add(ChannelDefn.Encode());
        }

        PQDifCollectionElement channelDefns = new PQDifCollectionElement(PQDifTags.AllTags.TagChannelDefns.Guid, channelDefn);
        collection.Add(channelDefns);

        // TagEffective
        PQDifScalarElement.AddElement(collection, PQDifTags.AllTags.TagEffective, PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF, TagEffective);

        // Returns a new collection tagged TagRecDataSource; the object keeps no reference to it.
        return new PQDifCollectionElement(PQDifTags.AllTags.TagRecDataSource.Guid, collection);
    }

    #region Data

    /// <summary>
    /// Mandatory
    /// Represents the data source type [Measure, Calculated, Simulated, etc.]
    /// </summary>
    public PQDifGuid TagDataSourceTypeID { get; set; } = PQDifTagOptions.AllOptions.TagDataSourceTypeIDOptions.ID_DS_TYPE_MEASURE;

    /// <summary>
    /// Optional
    /// This tag represents a unique identifier for the manufacturer of the
    /// measurement equipment.
    /// </summary>
    public PQDifGuid TagVendorID { get; set; } = PQDifTagOptions.AllOptions.TagVendorIDOptions.ID_VENDOR_JALTENIA;

    /// <summary>
    /// Optional
    /// Identifies the firmware functionality used to capture the data.
    /// </summary>
    public PQDifGuid TagEquipmentID
    {
        get { return _tagEquipmentID; }
        set { _tagEquipmentID = value; }
    }
    private PQDifGuid _tagEquipmentID;

    /// <summary>
    /// Optional
    /// </summary>
    public PQDifCustomSourceInfoRecord TagCustomSourceInfo
    {
        get { return _tagCustomSourceInfo; }
        set { _tagCustomSourceInfo = value; }
    }
    private PQDifCustomSourceInfoRecord _tagCustomSourceInfo;

    /// <summary>
    /// Optional
    /// </summary>
    public string TagSerialNumberDS
    {
        get { return _tagSerialNumberDS; }
        set { _tagSerialNumberDS = value; }
    }
    private string _tagSerialNumberDS;

    /// <summary>
    /// Optional
    /// </summary>
    public string TagVersionDS
    {
        get { return _tagVersionDS; }
        set { _tagVersionDS = value; }
    }
    private string _tagVersionDS;

    /// <summary>
    /// Mandatory
    /// </summary>
    public string TagNameDS
    {
        get { return _tagNameDS; }
        set { _tagNameDS = value; }
    }
    /// <summary>
    /// A non-null default means a new record has a value for the mandatory name tag; Decode
    /// overwrites it.
    /// </summary>
    private string _tagNameDS = "Meterpoint A";

    /// <summary>
    /// Optional
    /// </summary>
    public string TagOwnerDS
    {
        get { return _tagOwnerDS; }
        set { _tagOwnerDS = value; }
    }
    private string _tagOwnerDS;

    /// <summary>
    /// Optional
    /// </summary>
    public string TagLocationDS
    {
        get { return _tagLocationDS; }
        set { _tagLocationDS = value; }
    }
    private string _tagLocationDS;

    /// <summary>
    /// Optional
    /// </summary>
    public string TagTimeZoneDS
    {
        get { return _tagTimeZoneDS; }
        set { _tagTimeZoneDS = value; }
    }
    /// <summary>
    /// Stored and encoded as text only; nothing here uses it to set TimeZone.
    /// </summary>
    private string _tagTimeZoneDS = "UTC";

    /// <summary>
    /// Time zone used to convert the record's timestamps to UTC
    /// </summary>
    public TimeZoneInfo TimeZone
    {
        get { return _timeZone; }
        set { _timeZone = value; }
    }
    /// <summary>
    /// Starts as UTC, which makes ConvertTZ leave clock times unchanged until a caller assigns
    /// another zone.
    /// </summary>
    private TimeZoneInfo _timeZone = TimeZoneInfo.Utc;

    /// <summary>
    /// Null passes through as null, and a value is converted by the non-nullable overload; monitor
    /// settings decoding relies on this to keep an absent removal time null.
    /// </summary>
    public DateTime? ConvertTZ(DateTime? dateTime)
    {
        if (dateTime.HasValue)
        {
            return ConvertTZ(dateTime.Value);
        }
        return null;
    }

    /// <summary>
    /// Treats the value as a clock time in TimeZone and returns the matching UTC time; for example,
    /// with a fixed +02:00 zone, 12:00 becomes 10:00. TimeZoneInfo.ConvertTime throws
    /// ArgumentException when the value's Kind disagrees with TimeZone, such as a Utc-kind value
    /// with a non-UTC zone.
    /// </summary>
    public DateTime ConvertTZ(DateTime dateTime)
    {
        return TimeZoneInfo.ConvertTime(dateTime, TimeZone, TimeZoneInfo.Utc);
    }

    /// <summary>
    /// Optional
    /// Null if empty
    /// </summary>
    public uint[] TagCoordinatesDS
    {
        get { return _tagCoordinatesDS; }
        set { _tagCoordinatesDS = value; }
    }
    /// <summary>
    /// When not null, the array must hold at least two values, since ToStringVerbose prints
    /// elements 0 and 1.
    /// </summary>
    private uint[] _tagCoordinatesDS = null;

    /// <summary>
    /// Mandatory
    /// There is only one TagOneChannelDefn inside a TagChannelDefns array container
    /// </summary>
    public List<PQDifChannelDefinitionRecord> TagOneChannelDefn
    {
        get { return _tagOneChannelDefn; }
        set { _tagOneChannelDefn = value; }
    }
    /// <summary>
    /// Decode appends to this list, while the setter replaces the whole list reference.
    /// </summary>
    private List<PQDifChannelDefinitionRecord> _tagOneChannelDefn = new List<PQDifChannelDefinitionRecord>();

    /// <summary>
    /// Mandatory
    /// </summary>
    public DateTime TagEffective
    {
        get { return _tagEffective; }
        set { _tagEffective = value; }
    }
    /// <summary>
    /// Defaults to a fixed UTC-kind time, so a new record always has a mandatory effective time to
    /// encode.
    /// </summary>
    private DateTime _tagEffective = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Mandatory
    /// </summary>
    public List<PQDifMonitorSettingsObservations> MonitorSettingsObservations
    {
        get { return _monitorSettingsObservations; }
    }
    /// <summary>
    /// Has no setter; entries are added through the returned list, which ToStringVerbose prints by
    /// index.
    /// </summary>
    private List<PQDifMonitorSettingsObservations> _monitorSettingsObservations = new List<PQDifMonitorSettingsObservations>();

    #endregion Data

    #region Display Methods

    public override string ToString()
    {
        return string.Format("DataSource: {0}", TagNameDS);
    }

    /// <summary>
    /// level selects a prefix from the base class indentation tables, and children print at level +
    /// 1 and level + 2; this method's own lookups need level of 17 or less, before counting deeper
    /// nesting inside child records.
    /// </summary>
    public override string ToStringVerbose(int level = 0)
    {
        StringBuilder sb = new StringBuilder();

        // Mandatory
        sb.AppendLine(string.Format(MinusIndents[level] + "TagDataSourceTypeID       : {0}", TagDataSourceTypeID));

        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagVendorID               : {0}", TagVendorID));

        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagEquipmentID            : {0}", TagEquipmentID));

        // Optional
        sb.AppendLine(PlusIndents[level] + "TagCustomSourceInfo");
        if (TagCustomSourceInfo != null)
        {
            sb.Append(TagCustomSourceInfo.ToStringVerbose(level + 1));
        }

        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagSerialNumberDS         : {0}", TagSerialNumberDS));

        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagVersionDS              : {0}", TagVersionDS));

        // Mandatory
        sb.AppendLine(string.Format(MinusIndents[level] + "TagNameDS                 : {0}", TagNameDS));

        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagOwnerDS                : {0}", TagOwnerDS));

        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagLocationDS             : {0}", TagLocationDS));

        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagTimeZoneDS             : {0}", TagTimeZoneDS));

        sb.AppendLine(string.Format(MinusIndents[level] + "TimeZone                  : {0}", TimeZone));

        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagCoordinatesDS          : {0}", TagCoordinatesDS == null ? "" : string.Format("[{0},{1}]", TagCoordinatesDS[0], TagCoordinatesDS[1])));

        // Mandatory
        sb.AppendLine(PlusIndents[level] + "TagOneChannelDefn");
        // Each channel gets a numbered header one level deeper and its fields two levels deeper;
        // at level 0 the header has four spaces before "+ " and the fields start with eight.
        for (int i = 0; i < TagOneChannelDefn.Count; i++)
        {
            sb.AppendLine(string.Format(PlusIndents[level + 1] + "TagOneChannelDefn[{0}]", i));
            sb.Append(TagOneChannelDefn[i].ToStringVerbose(level + 2));
        }

        // Mandatory
        sb.AppendLine(string.Format(MinusIndents[level] + "TagEffective              : {0}", TagEffective.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));

        // Mandatory
        sb.AppendLine(PlusIndents[level] + "MonitorSettingsObservations");
        // Observation groups follow the same numbered header and deeper content layout as the
        // channels.
        for (int i = 0; i < MonitorSettingsObservations.Count; i++)
        {
            sb.AppendLine(string.Format(PlusIndents[level + 1] + "MonitorSettingsObservations[{0}]", i));
            sb.Append(MonitorSettingsObservations[i].ToStringVerbose(level + 2));
        }

        return sb.ToString();
    }

    #endregion Display Methods
}
