/*
 * Converts a physical monitor settings record to and from an object model and prints it. Decode
 * needs the already decoded data source record: each timestamp it reads is converted from that
 * data source's TimeZone to UTC through its ConvertTZ. Encode writes the stored values back
 * without converting them. Channel settings are decoded from their array container into a list and
 * encoded back into one. The physical connection option is read and written as an unsigned
 * integer.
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
/// Monitor Settings Class
/// </summary>
public class PQDifMonitorSettingsRecord : PQDifLogicalBase
{
    #region Constructors

    /// <summary>
    /// Properties start at their type defaults, so an unset TagEffective is DateTime.MinValue and
    /// the channel settings list is empty.
    /// </summary>
    public PQDifMonitorSettingsRecord()
    {
    }

    public PQDifMonitorSettingsRecord(PQDifRecord record, PQDifCollectionElement collection)
        : base(record, collection)
    { }

    #endregion Constructors

    /// <summary>
    /// Decode the Record
    /// </summary>
    /// <param name="record"></param>
    /// <param name="dataSource"></param>
    /// <returns></returns>
    public static PQDifMonitorSettingsRecord Decode(PQDifRecord record, PQDifDataSourceRecord dataSource)
    {
        // dataSource is dereferenced for the first timestamp, so it must not be null; it is used
        // only for conversion and is not stored on the result.
        try
        {
            // A wrong record type escapes as ArgumentException, since only the two tag exceptions
            // below are rewrapped.
            if (record.RecordType != PQDifRecordType.MonitorSettings)
            {
                throw new ArgumentException("Not a MonitorSettings record", "record");
            }

            // Mandatory reads pass true: TagEffective, both booleans and the channel settings
            // array. The installed and removed times, the frequency and the connection pass false.
            PQDifCollectionElement c = record.Collection;

            // TagTimeInstalled is read with a default(DateTime) fallback, while TagTimeRemoved
            // uses default(DateTime?), whose null the nullable ConvertTZ overload passes through
            // unchanged.
            PQDifMonitorSettingsRecord result = new PQDifMonitorSettingsRecord(record, record.Collection);

            // TagEffective
            result.TagEffective = dataSource.ConvertTZ(c.GetScalarValue(PQDifTags.AllTags.TagEffective, true, default(DateTime)));

            // TagTimeInstalled
            result.TagTimeInstalled = dataSource.ConvertTZ(c.GetScalarValue(PQDifTags.AllTags.TagTimeInstalled, false, default(DateTime)));

            // TagTimeRemoved
            result.TagTimeRemoved = dataSource.ConvertTZ(c.GetScalarValue(PQDifTags.AllTags.TagTimeRemoved, false, default(DateTime?)));

            // TagUseCalibration
            result.TagUseCalibration = c.GetScalarValue<bool>(PQDifTags.AllTags.TagUseCalibration, true);

            // TagUseTransducer
            result.TagUseTransducer = c.GetScalarValue<bool>(PQDifTags.AllTags.TagUseTransducer, true);

            // TagChannelSettingsArray
            PQDifCollectionElement array = c.GetElement<PQDifCollectionElement>(PQDifTags.AllTags.TagChannelSettingsArray, true, null);
            // As with data source channel definitions, a missing container leaves the list empty,
            // while an existing one must yield at least one TagOneChannelSetting.
            if (array != null)
            {
                foreach (PQDifElement e in array.Elements)
                {
                    // TagOneChannelSetting
                    if (e.ElementPQDifTag.Equals(PQDifTags.AllTags.TagOneChannelSetting))
                    {
                        // Other tags in the container are ignored; matching elements are cast to
                        // collections and decoded in container order.
                        PQDifChannelSettingRecord channelSetting = PQDifChannelSettingRecord.Decode(record, (PQDifCollectionElement)e);
                        result.TagOneChannelSetting.Add(channelSetting);
                    }
                }

                if (result.TagOneChannelSetting.Count == 0)
                {
                    // For example, an array holding only non-matching elements ends with Count 0
                    // and throws here.
                    throw new PQDifInvalidLogicalRecordException(record, array, PQDifTags.AllTags.TagOneChannelSetting, "No elements found in parent container.");
                }
            }

            // TagNominalFrequency
            result.TagNominalFrequency = c.GetScalarValue(PQDifTags.AllTags.TagNominalFrequency, false, default(double?));

            // TagSettingPhysicalConnection
            result.TagSettingPhysicalConnection = (PQDifTagOptions.AllOptions.TagSettingPhysicalConnectionOption?)c.GetScalarValue(PQDifTags.AllTags.TagSettingPhysicalConnection, false, default(uint?));

            // The connection value just read arrives as uint? and is cast to the option enum; the
            // cast keeps any number whether or not it is a defined option, and null stays null.
            return result;
        }
        catch (PQDifTagNotFoundException tagNE)
        {
            // Rewraps the tag exception with the whole record collection as container, keeping the
            // failing tag and message.
            throw new PQDifInvalidLogicalRecordException(record, record.Collection, tagNE.PQDifElementTag, tagNE.Message);
        }
        catch (PQDifInvalidTagValueException tagIVE)
        {
            throw new PQDifInvalidLogicalRecordException(record, record.Collection, tagIVE.PQDifElementTag, tagIVE.Message);
        }
    }

    /// <summary>
    /// Writes elements in the order Decode reads them and returns them under a new
    /// TagRecMonitorSettings collection. Times use the PQDIF timestamp type, flags use BOOLEAN4,
    /// frequency uses REAL8 and the connection uses UNS_INTEGER4.
    /// </summary>
    public PQDifCollectionElement Encode()
    {
        List<PQDifElement> collection = new List<PQDifElement>();

        // TagEffective
        PQDifScalarElement.AddElement(collection, PQDifTags.AllTags.TagEffective, PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF, TagEffective); //Don't need to convert to local timezone, leave in UTC

        // TagTimeInstalled
        PQDifScalarElement.AddElement(collection, PQDifTags.AllTags.TagTimeInstalled, PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF, TagTimeInstalled); //Don't need to convert to local timezone, leave in UTC

        // TagTimeRemoved
        PQDifScalarElement.AddElement(collection, PQDifTags.AllTags.TagTimeRemoved, PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF, TagTimeRemoved); //Don't need to convert to local timezone, leave in UTC

        // TagUseCalibration
        PQDifScalarElement.AddElement(collection, PQDifTags.AllTags.TagUseCalibration, PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN4, TagUseCalibration);

        // TagUseTransducer
        PQDifScalarElement.AddElement(collection, PQDifTags.AllTags.TagUseTransducer, PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN4, TagUseTransducer);

        // TagChannelSettingsArray
        List<PQDifElement> channelSettingsArray = new List<PQDifElement>();
        // An empty list still yields an empty TagChannelSettingsArray container, which Decode
        // rejects when reading it back.
        foreach (PQDifChannelSettingRecord ChannelSetting in TagOneChannelSetting)
        {
            // TagOneChannelSetting
            channelSettingsArray.Add(ChannelSetting.Encode());
        }

        PQDifCollectionElement channelSettings = new PQDifCollectionElement(PQDifTags.AllTags.TagChannelSettingsArray.Guid, channelSettingsArray);
        collection.Add(channelSettings);

        // TagNominalFrequency
        PQDifScalarElement.AddElement(collection, PQDifTags.AllTags.TagNominalFrequency, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, TagNominalFrequency);

        // TagSettingPhysicalConnection
        PQDifScalarElement.AddElement(collection, PQDifTags.AllTags.TagSettingPhysicalConnection, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, (uint?)TagSettingPhysicalConnection);

        return new PQDifCollectionElement(PQDifTags.AllTags.TagRecMonitorSettings.Guid, collection);
    }

    #region Data

    /// <summary>
    /// Mandatory
    /// The MonitorSetting are valid for this time, onwards.
    /// Stored <see cref="DateTime"/> as UTC.
    /// </summary>
    public DateTime TagEffective
    {
        get { return _tagEffective; }
        set { _tagEffective = value; }
    }
    private DateTime _tagEffective;

    /// <summary>
    /// Optional
    /// Stored <see cref="DateTime"/> as UTC.
    /// </summary>
    public DateTime TagTimeInstalled
    {
        get { return _tagTimeInstalled; }
        set { _tagTimeInstalled = value; }
    }
    private DateTime _tagTimeInstalled;

    /// <summary>
    /// Optional
    /// Stored <see cref="DateTime"/> as UTC.
    /// </summary>
    public DateTime? TagTimeRemoved
    {
        get { return _tagTimeRemoved; }
        set { _tagTimeRemoved = value; }
    }
    /// <summary>
    /// Null means no removal time; ToStringVerbose then prints it as empty text.
    /// </summary>
    private DateTime? _tagTimeRemoved;

    /// <summary>
    /// Mandatory
    /// </summary>
    public bool TagUseCalibration
    {
        get { return _tagUseCalibration; }
        set { _tagUseCalibration = value; }
    }
    private bool _tagUseCalibration;

    /// <summary>
    /// Mandatory
    /// </summary>
    public bool TagUseTransducer
    {
        get { return _tagUseTransducer; }
        set { _tagUseTransducer = value; }
    }
    private bool _tagUseTransducer;

    /// <summary>
    /// Mandatory
    /// There is only one TagOneChannelSetting inside the TagChannelSettingsArray container
    /// </summary>
    public List<PQDifChannelSettingRecord> TagOneChannelSetting
    {
        get { return _tagOneChannelSetting; }
        set { _tagOneChannelSetting = value; }
    }
    /// <summary>
    /// Decode appends to this list; the setter replaces the whole reference.
    /// </summary>
    private List<PQDifChannelSettingRecord> _tagOneChannelSetting = new List<PQDifChannelSettingRecord>();

    /// <summary>
    /// Nominal Frequency of the circuit associated with the channel group.
    /// Optional
    /// </summary>
    public double? TagNominalFrequency
    {
        get { return _tagNominalFrequency; }
        set { _tagNominalFrequency = value; }
    }
    private double? _tagNominalFrequency;

    /// <summary>
    /// Physical type of connection - [Delta, WYE, Other]
    /// Optional
    /// </summary>
    public PQDifTagOptions.AllOptions.TagSettingPhysicalConnectionOption? TagSettingPhysicalConnection
    {
        get { return _tagSettingPhysicalConnection; }
        set { _tagSettingPhysicalConnection = value; }
    }
    /// <summary>
    /// Encode casts this back to uint? for the UNS_INTEGER4 element.
    /// </summary>
    private PQDifTagOptions.AllOptions.TagSettingPhysicalConnectionOption? _tagSettingPhysicalConnection;

    #endregion Data

    #region Display Methods

    public override string ToString()
    {
        return string.Format("MonitorSettings: {0}", TagEffective.ToString("yyyy-MM-dd HH:mm:ss.ffffff"));
    }

    /// <summary>
    /// Uses the same indentation scheme as the data source: channel setting headers print at level
    /// + 1 and their contents at level + 2. Null optional values print as empty text, and a null
    /// TagNominalFrequency becomes an empty string through string.Format.
    /// </summary>
    public override string ToStringVerbose(int level = 0)
    {
        StringBuilder sb = new StringBuilder();

        // Mandatory
        sb.AppendLine(string.Format(MinusIndents[level] + "TagEffective                  : {0}", TagEffective.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));

        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagTimeInstalled              : {0}", TagTimeInstalled.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));

        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagTimeRemoved                : {0}", TagTimeRemoved.HasValue ? TagTimeRemoved.Value.ToString("yyyy-MM-dd HH:mm:ss.ffffff") : ""));

        // Mandatory
        sb.AppendLine(string.Format(MinusIndents[level] + "TagUseCalibration             : {0}", TagUseCalibration));

        // Mandatory
        sb.AppendLine(string.Format(MinusIndents[level] + "TagUseTransducer              : {0}", TagUseTransducer));

        // Mandatory
        sb.AppendLine(PlusIndents[level] + "TagOneChannelSetting");
        for (int i = 0; i < TagOneChannelSetting.Count; i++)
        {
            sb.AppendLine(string.Format(PlusIndents[level + 1] + "TagOneChannelSetting[{0}]", i));
            sb.Append(TagOneChannelSetting[i].ToStringVerbose(level + 2));
        }
        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagNominalFrequency          : {0}", TagNominalFrequency));

        // Optional
        sb.AppendLine(string.Format(MinusIndents[level] + "TagSettingPhysicalConnection : {0}", TagSettingPhysicalConnection.HasValue ? TagSettingPhysicalConnection.ToString() : ""));

        return sb.ToString();
    }

    #endregion Display Methods
}
