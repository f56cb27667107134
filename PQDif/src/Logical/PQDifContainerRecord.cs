/*
 * Represents the container record of a PQDIF file as a logical object holding version info, file
 * metadata strings, timestamps, compression settings and a list of data source records. Decode
 * checks that a physical record is a container and reads its version vector. It rejects files
 * whose writer and compatible versions both exceed what the library supports, then copies each tag
 * from the record's collection into properties. Encode goes the other way, turning the properties
 * back into a collection element tagged as a container. The compression style must be set before
 * the algorithm, because the algorithm setter reads and may change the style.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;
using PQDif.Exceptions;

namespace PQDif.Logical;

/// <summary>
/// Logical view of a container record, built either empty for writing a new file or from a decoded
/// physical record by Decode.
/// </summary>
public class PQDifContainerRecord : PQDifLogicalBase
{
    // The versions of this reader/writer library is not the same
    // as the PQDIF version
    // The library will support any file if the writer version is at most 1.6,
    // or if the Compatible version is at most 1.5
    // otherwise toss the file

    public const uint LibraryMajorVersion = 1;
    public const uint LibraryMinorVersion = 6;

    /// <summary>
    /// GetVersion(1, 6) yields 1.6; Decode compares a file's writer version against this value.
    /// </summary>
    public static readonly decimal LibraryVersion = GetVersion(LibraryMajorVersion, LibraryMinorVersion);
    public const uint LibraryMajorVersionCompatible = 1;
    public const uint LibraryMinorVersionCompatible = 5;
    /// <summary>
    /// GetVersion(1, 5) yields 1.5; Decode compares a file's compatible version against this value.
    /// </summary>
    public static readonly decimal LibraryVersionCompatible = GetVersion(LibraryMajorVersionCompatible, LibraryMinorVersionCompatible);

    #region Data Members

    /// <summary>
    /// Holds writer major, writer minor, compatible major and compatible minor, in that order. A
    /// new container therefore declares the library's own versions, and Decode overwrites the four
    /// slots of this per-instance array in place.
    /// </summary>
    uint[] _tagVersionInfo = new uint[] { LibraryMajorVersion, LibraryMinorVersion, LibraryMajorVersionCompatible, LibraryMinorVersionCompatible };

    string _tagFileName = "unknown.pqd";

    /// <summary>
    /// Evaluated when the instance is constructed, so a new container is stamped with its creation
    /// time in UTC. Decode replaces it with the stored value or default(DateTime).
    /// </summary>
    DateTime _tagCreation = DateTime.UtcNow;

    DateTime? _tagLastSaved;

    uint? _tagTimesSaved;

    string? _tagLanguage;

    string? _tagTitle;

    string? _tagSubject;

    string? _tagAuthor;

    string? _tagKeywords;

    string? _tagComments;

    string? _tagLastSavedBy;

    string? _tagApplication;

    string? _tagSecurity;

    string? _tagOwner;

    string? _tagCopyright;

    string? _tagTrademarks;

    string? _tagNotes;

    PQDifTagOptions.AllOptions.TagCompressionStyleIDOption _tagCompressionStyleID;

    PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption _tagCompressionAlgorithmID;

    /// <summary>
    /// Created once per instance and never replaced, since the property exposes only a getter.
    /// Callers add data source records to this list directly.
    /// </summary>
    List<PQDifDataSourceRecord> _tagRecDataSource = new List<PQDifDataSourceRecord>();

    #endregion

    #region Public Properties

    public uint[] TagVersionInfo
    {
        // Returns the live array, not a copy, so element writes by a caller change what Encode
        // later writes.
        get { return _tagVersionInfo; }
        internal set { _tagVersionInfo = value; }
    }

    public string TagFileName
    {
        get { return _tagFileName; }
        set { _tagFileName = value; }
    }

    public DateTime TagCreation
    {
        get { return _tagCreation; }
        set { _tagCreation = value; }
    }

    public DateTime? TagLastSaved
    {
        get { return _tagLastSaved; }
        set { _tagLastSaved = value; }
    }

    public uint? TagTimesSaved
    {
        get { return _tagTimesSaved; }
        set { _tagTimesSaved = value; }
    }

    public string? TagLanguage
    {
        get { return _tagLanguage; }
        set { _tagLanguage = value; }
    }

    public string? TagTitle
    {
        get { return _tagTitle; }
        set { _tagTitle = value; }
    }

    public string? TagSubject
    {
        get { return _tagSubject; }
        set { _tagSubject = value; }
    }

    public string? TagAuthor
    {
        get { return _tagAuthor; }
        set { _tagAuthor = value; }
    }

    public string? TagKeywords
    {
        get { return _tagKeywords; }
        set { _tagKeywords = value; }
    }

    public string? TagComments
    {
        get { return _tagComments; }
        set { _tagComments = value; }
    }

    public string? TagLastSavedBy
    {
        get { return _tagLastSavedBy; }
        set { _tagLastSavedBy = value; }
    }

    public string? TagApplication
    {
        get { return _tagApplication; }
        set { _tagApplication = value; }
    }

    public string? TagSecurity
    {
        get { return _tagSecurity; }
        set { _tagSecurity = value; }
    }

    public string? TagOwner
    {
        get { return _tagOwner; }
        set { _tagOwner = value; }
    }

    public string? TagCopyright
    {
        get { return _tagCopyright; }
        set { _tagCopyright = value; }
    }

    public string? TagTrademarks
    {
        get { return _tagTrademarks; }
        set { _tagTrademarks = value; }
    }

    public string? TagNotes
    {
        get { return _tagNotes; }
        set { _tagNotes = value; }
    }

    public PQDifTagOptions.AllOptions.TagCompressionStyleIDOption TagCompressionStyleID
    {
        get { return _tagCompressionStyleID; }
        // Setting the style has no checks. Only the algorithm setter reads it back.
        internal set { _tagCompressionStyleID = value; }
    }

    public PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption TagCompressionAlgorithmID
    {
        get { return _tagCompressionAlgorithmID; }
        // The field is assigned before the checks run. Setting PKZIPCL throws, and setting any
        // real algorithm while the style is NONE promotes the style to RECORDLEVEL. Choosing
        // ID_COMP_ALG_NONE leaves the style as it is.
        set
        {
            _tagCompressionAlgorithmID = value;
            // PKZIPCL is rejected outright. This exception is a System type, so it propagates out
            // of Decode without being rewrapped by its catch clauses.
            if (value == PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_PKZIPCL)
            {
                throw new System.NotSupportedException(value.ToString());
            }
            else if (_tagCompressionAlgorithmID != PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_NONE
                    && _tagCompressionStyleID == PQDifTagOptions.AllOptions.TagCompressionStyleIDOption.ID_COMP_STYLE_NONE)
            {
                _tagCompressionStyleID = PQDifTagOptions.AllOptions.TagCompressionStyleIDOption.ID_COMP_STYLE_RECORDLEVEL;
            }
        }
    }

    public List<PQDifDataSourceRecord> TagRecDataSource
    {
        // There is no setter, so the list identity is fixed for the lifetime of the object.
        get { return _tagRecDataSource; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Leaves every field at its initializer, which suits building a container to be encoded into a
    /// new file.
    /// </summary>
    public PQDifContainerRecord() { }

    /// <summary>
    /// Used by Decode to tie the logical object to the physical record and collection it was read
    /// from.
    /// </summary>
    public PQDifContainerRecord(PQDifRecord record, PQDifCollectionElement collection)
        : base(record, collection)
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Passes the creation and last-saved timestamps through the given data source's ConvertTZ and
    /// stores the results back into the properties. Calling it changes this object's state rather
    /// than returning new values.
    /// </summary>
    public void ConvertTZ(PQDifDataSourceRecord dataSource)
    {
        TagCreation = dataSource.ConvertTZ(TagCreation);
        TagLastSaved = dataSource.ConvertTZ(TagLastSaved);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Decode the PQDIF record into a logical object.
    /// </summary>
    public static PQDifContainerRecord Decode(PQDifRecord record)
    {
        try
        {
            // Checked first, so a record of any other type never reaches tag lookup.
            if (record.RecordType != PQDifRecordType.Container)
            {
                throw new ArgumentException("Not a Container record", "record");
            }

            PQDifCollectionElement collection = record.Collection;

            PQDifContainerRecord result = new PQDifContainerRecord(record, record.Collection);

            // If the version tag is absent, a four-slot unsigned-integer vector stands in. Each
            // slot is read below with null mapped to 0.
            PQDifVectorElement versionInfo = collection.GetElement<PQDifVectorElement>(PQDifTags.AllTags.TagVersionInfo, false, new PQDifVectorElement(PQDifTags.AllTags.TagVersionInfo.Guid, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, 4));

            result.TagVersionInfo[0] = (versionInfo[0] == null ? (uint)0 : (uint)versionInfo[0]);
            result.TagVersionInfo[1] = (versionInfo[1] == null ? (uint)0 : (uint)versionInfo[1]);
            result.TagVersionInfo[2] = (versionInfo[2] == null ? (uint)0 : (uint)versionInfo[2]);
            result.TagVersionInfo[3] = (versionInfo[3] == null ? (uint)0 : (uint)versionInfo[3]);

            // Example: a version vector of 1, 6, 1, 5 gives a writer version of 1.6 and a
            // compatible version of 1.5.
            decimal writer_version = GetVersion(result.TagVersionInfo[0], result.TagVersionInfo[1]);
            decimal compat_version = GetVersion(result.TagVersionInfo[2], result.TagVersionInfo[3]);

            // Both conditions must hold to reject the file. Writer 2.0 with compatible 1.5 is
            // accepted, while writer 2.0 with compatible 1.6 is thrown out.
            if (writer_version > LibraryVersion && compat_version > LibraryVersionCompatible)
            {
                throw new PQDifInvalidBodyException(
                    record.RecordNumber, record.FileHeaderPosition, record.FileBodyPosition,
                    String.Format("File version not supported. File Writer and Compatible Versions are '{0}' and '{1}'. Version supported is '{2}'",
                    writer_version, compat_version, LibraryVersion));
            }

            // A missing file name yields "NO_FILE_NAME_TAG.pqd", not the "unknown.pqd" that a
            // newly constructed container starts with.
            result.TagFileName = collection.GetStringValue(PQDifTags.AllTags.TagFileName, false, "NO_FILE_NAME_TAG.pqd");

            // A missing creation tag yields default(DateTime). This replaces the construction-time
            // UtcNow rather than keeping it.
            result.TagCreation = collection.GetScalarValue<DateTime>(PQDifTags.AllTags.TagCreation, false, default(DateTime));

            // Optional tags such as this one and the strings below fall back to null when absent,
            // so the properties' null means the file had no such tag.
            result.TagLastSaved = collection.GetScalarValue<DateTime?>(PQDifTags.AllTags.TagLastSaved, false, default(DateTime?));

            result.TagTimesSaved = collection.GetScalarValue<uint?>(PQDifTags.AllTags.TagTimesSaved, false, default(uint?));

            result.TagLanguage = collection.GetStringValue(PQDifTags.AllTags.TagLanguage, false, null);

            result.TagTitle = collection.GetStringValue(PQDifTags.AllTags.TagTitle, false, null);

            result.TagSubject = collection.GetStringValue(PQDifTags.AllTags.TagSubject, false, null);

            result.TagAuthor = collection.GetStringValue(PQDifTags.AllTags.TagAuthor, false, null);

            result.TagKeywords = collection.GetStringValue(PQDifTags.AllTags.TagKeywords, false, null);

            result.TagComments = collection.GetStringValue(PQDifTags.AllTags.TagComments, false, null);

            result.TagLastSavedBy = collection.GetStringValue(PQDifTags.AllTags.TagLastSavedBy, false, null);

            result.TagApplication = collection.GetStringValue(PQDifTags.AllTags.TagApplication, false, null);

            result.TagSecurity = collection.GetStringValue(PQDifTags.AllTags.TagSecurity, false, null);

            result.TagOwner = collection.GetStringValue(PQDifTags.AllTags.TagOwner, false, null);

            result.TagCopyright = collection.GetStringValue(PQDifTags.AllTags.TagCopyright, false, null);

            result.TagTrademarks = collection.GetStringValue(PQDifTags.AllTags.TagTrademarks, false, null);

            result.TagNotes = collection.GetStringValue(PQDifTags.AllTags.TagNotes, false, null);

            // The style must be decoded before the algorithm. The algorithm setter reads the
            // current style, and if that style is still NONE while the algorithm is anything other
            // than ID_COMP_ALG_NONE, the setter switches it to RECORDLEVEL. If the stored tag is absent,
            // the current value is passed back in as the default, so the property stays as it was.
            result.TagCompressionStyleID = (PQDifTagOptions.AllOptions.TagCompressionStyleIDOption)collection.GetScalarValue<uint>(PQDifTags.AllTags.TagCompressionStyleID, (uint)result.TagCompressionStyleID);

            // Runs through the public setter, so a stored PKZIPCL algorithm makes Decode throw
            // NotSupportedException. A stored algorithm under a NONE style is decoded with the
            // style raised to RECORDLEVEL.
            result.TagCompressionAlgorithmID = (PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption)collection.GetScalarValue<uint>(PQDifTags.AllTags.TagCompressionAlgorithmID, (uint)result.TagCompressionAlgorithmID);

            return result;
        }
        catch (PQDifTagNotFoundException se)
        {
            throw new PQDifInvalidLogicalRecordException(record, record.Collection, se.PQDifElementTag, se.Message);
        }
        catch (PQDifInvalidTagValueException ve)
        {
            throw new PQDifInvalidLogicalRecordException(record, record.Collection, ve.PQDifElementTag, ve.Message);
        }
    }

    /// <summary>
    /// Builds one element per property in a fixed order and wraps them in a collection tagged as a
    /// container. TagRecDataSource is not added to this collection.
    /// </summary>
    public PQDifCollectionElement Encode()
    {
        List<PQDifElement> collElements = new List<PQDifElement>();
        // TagVersionInfo	                ID_PHYS_TYPE_UNS_INTEGER4		
        PQDifVectorElement.AddElement<uint>(collElements, PQDifTags.AllTags.TagVersionInfo, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagVersionInfo);
        // result.TagFileName	            ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagFileName, TagFileName);
        // result.TagCreation,	            ID_PHYS_TYPE_TIMESTAMPPQDIF
        PQDifScalarElement.AddElement(collElements, PQDifTags.AllTags.TagCreation, PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF, TagCreation);
        // result.TagLastSaved,	            ID_PHYS_TYPE_TIMESTAMPPQDIF		NOT_REQUIRED
        PQDifScalarElement.AddElement(collElements, PQDifTags.AllTags.TagLastSaved, PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF, TagLastSaved);
        // result.TagTimesSaved	            ID_PHYS_TYPE_UNS_INTEGER4		NOT_REQUIRED
        PQDifScalarElement.AddElement(collElements, PQDifTags.AllTags.TagTimesSaved, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, TagTimesSaved);
        // result.TagLanguage	            ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagLanguage, TagLanguage);
        // result.TagTitle	                ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagTitle, TagTitle);
        // result.TagSubject	            ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagSubject, TagSubject);
        // result.TagAuthor	                ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagAuthor, TagAuthor);
        // result.TagKeywords	            ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagKeywords, TagKeywords);
        // result.TagComments	            ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagComments, TagComments);
        // result.TagLastSavedBy	        ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagLastSavedBy, TagLastSavedBy);
        // result.TagApplication	        ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagApplication, TagApplication);
        // result.TagSecurity	            ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagSecurity, TagSecurity);
        // result.TagOwner	                ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagOwner, TagOwner);
        // result.TagCopyright	            ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagCopyright, TagCopyright);
        // result.TagTrademarks	            ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagTrademarks, TagTrademarks);
        // result.TagNotes	                ID_PHYS_TYPE_STRING				NOT_REQUIRED
        PQDifVectorElement.AddElement(collElements, PQDifTags.AllTags.TagNotes, TagNotes);
        // result.TagCompressionStyleID	    ID_PHYS_TYPE_UNS_INTEGER4		NOT_REQUIRED
        PQDifScalarElement.AddElement(collElements, PQDifTags.AllTags.TagCompressionStyleID, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, (uint)TagCompressionStyleID);
        // result.TagCompressionAlgorithmID	ID_PHYS_TYPE_UNS_INTEGER4		NOT_REQUIRED
        PQDifScalarElement.AddElement(collElements, PQDifTags.AllTags.TagCompressionAlgorithmID, PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4, (uint)TagCompressionAlgorithmID);

        // The container tag's Guid identifies the collection as a container when it is read back.
        return new PQDifCollectionElement(PQDifTags.AllTags.TagContainer.Guid, collElements);
    }

    /// <summary>
    /// Leaf lines use MinusIndents[level] and the list header uses PlusIndents[level]. The indent
    /// arrays must therefore have entries up to level + 2 for the nested data sources.
    /// </summary>
    public override string ToStringVerbose(int level = 0)
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagVersionInfo            : {0}", PQDifVectorElement.GetCSV<uint>(TagVersionInfo)));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagFileName               : {0}", TagFileName));
        // Timestamps are printed to microseconds in year-month-day order.
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagCreation               : {0}", TagCreation.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
        // A null last-saved time or save count prints as an empty value rather than failing on
        // .Value.
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagLastSaved              : {0}", TagLastSaved.HasValue ? TagLastSaved.Value.ToString("yyyy-MM-dd HH:mm:ss.ffffff") : ""));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagTimesSaved             : {0}", TagTimesSaved.HasValue ? TagTimesSaved.Value.ToString() : ""));
        // String.Format renders a null argument as an empty string, so absent text tags print
        // blank.
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagLanguage               : {0}", TagLanguage));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagTitle                  : {0}", TagTitle));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagSubject                : {0}", TagSubject));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagAuthor                 : {0}", TagAuthor));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagKeywords               : {0}", TagKeywords));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagComments               : {0}", TagComments));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagLastSavedBy            : {0}", TagLastSavedBy));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagApplication            : {0}", TagApplication));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagSecurity               : {0}", TagSecurity));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagOwner                  : {0}", TagOwner));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagCopyright              : {0}", TagCopyright));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagTrademarks             : {0}", TagTrademarks));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagNotes                  : {0}", TagNotes));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagCompressionStyleID     : {0}", TagCompressionStyleID.ToString()));
        sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "TagCompressionAlgorithmID : {0}", TagCompressionAlgorithmID.ToString()));
        sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "TagRecDataSource"); // list element

        // Each data source gets an index line one level deeper, then its own verbose text two
        // levels deeper. An empty list prints only the header.
        for (int i = 0; i < TagRecDataSource.Count; i++)
        {
            sb.AppendLine(String.Format(PQDifLogicalBase.PlusIndents[level + 1] + "TagRecDataSource[{0}]", i));
            sb.Append(TagRecDataSource[i].ToStringVerbose(level + 2));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Builds the version as major plus minor tenths.
    /// </summary>
    public static decimal GetVersion(uint major, uint minor)
    {
        // Scale 1 makes this decimal equal minor / 10. For example, minor 6 becomes 0.6, and
        // adding major 1 gives 1.6.
        decimal result = new decimal((int)minor, 0, 0, false, 1);
        result = result + major;
        return Math.Round(result, 1);
    }

    /// <summary>
    /// Returns a fixed label regardless of content; ToStringVerbose gives the full dump.
    /// </summary>
    public override string ToString()
    {
        return "Container";
    }

    #endregion


}
