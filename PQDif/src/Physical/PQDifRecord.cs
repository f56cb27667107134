/*
 * Holds one record of a PQDIF file as a mutable object: its header fields, the raw header and data
 * bytes, the parsed collection and the compression algorithm. The setters for positions and sizes
 * reject negative numbers. The RecordType and RecordTypeTag setters keep each other in step, so
 * either one can be set first. FileHeaderPosition and FileBodyPosition are computed from
 * RecordFilePosition and HeaderSize rather than stored. The three text dumps read these fields
 * without changing any of them.
 */
using PQDif.Tag;
using static PQDif.Tag.PQDifTagOptions.AllOptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Text;

namespace PQDif.Physical;

/// <summary>
///     Class amounts to the [Record] in IEEE 1159.3 standard.
///     It represents a single PQDif record (as opposed to a group of Records, which is a [RecordSequence]).
/// </summary>
public class PQDifRecord
{
    /// <summary>
    /// Any int is accepted, and it is only used for display; the static verbose dump numbers
    /// records by their position in the sequence instead.
    /// </summary>
    private int _recordNumber;
    private int _recordFilePosition;
    private Guid _recordSignature;
    private Guid _recordTypeTag;
    /// <summary>
    /// On a fresh object this is 0, which is Container, while _recordTypeTag is still Guid.Empty;
    /// the two match only after one of their setters has run.
    /// </summary>
    private PQDifRecordType _recordType;
    private int _headerSize;
    private int _dataSize;
    private int _dataSizeUncompressed;
    private int _nextRecordFilePosition;
    private uint _checksum;
    /// <summary>
    /// Header and Data start out null and are never filled by this class; their setters store
    /// whatever array reference they are given.
    /// </summary>
    private byte[] _header;
    private byte[] _data;
    private PQDifCollectionElement _collection;
    /// <summary>
    /// Starts at the enum's zero value, which ToStringIEEE treats as "not compressed".
    /// </summary>
    private TagCompressionAlgorithmIDOption _compressionAlgorithm;

    public int RecordNumber
    {
        get { return _recordNumber; }
        set { _recordNumber = value; }
    }

    /// <summary>
    /// Both FileHeaderPosition and FileBodyPosition derive from this value, so setting it moves
    /// both.
    /// </summary>
    public int RecordFilePosition
    {
        get { return _recordFilePosition; }
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(RecordFilePosition), value, "Must be 0 or greater.");
            }

            _recordFilePosition = value;
        }
    }

    public Guid RecordSignature
    {
        get { return _recordSignature; }
        set
        {
            // Only the single PQDIF record signature is accepted; any other GUID throws and leaves
            // the old value.
            if (!PQDifTags.GuidRecordSignaturePQDIF.Equals(value))
            {
                throw new ArgumentOutOfRangeException(nameof(RecordSignature), value.ToString(), $"Must be equal to [{PQDifTags.GuidRecordSignaturePQDIF}]");
            }

            _recordSignature = value;
        }
    }

    public Guid RecordTypeTag
    {
        get { return _recordTypeTag; }
        // Setting the tag also sets RecordType, keeping the two in step; an unknown GUID throws
        // before either field changes.
        set
        {
            if (PQDifTags.AllTags.TagContainer.Equals(value))
            {
                _recordType = PQDifRecordType.Container;
            }
            else if (PQDifTags.AllTags.TagRecDataSource.Equals(value))
            {
                _recordType = PQDifRecordType.DataSource;
            }
            else if (PQDifTags.AllTags.TagRecMonitorSettings.Equals(value))
            {
                _recordType = PQDifRecordType.MonitorSettings;
            }
            else if (PQDifTags.AllTags.TagRecObservation.Equals(value))
            {
                _recordType = PQDifRecordType.Observations;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(RecordSignature), value.ToString(), "Guid not recognised.");
            }

            _recordTypeTag = value;
        }
    }

    public PQDifRecordType RecordType
    {
        get { return _recordType; }
        set
        {
            // Mirror of RecordTypeTag: setting the type also sets the matching tag GUID.
            switch (value)
            {
                case PQDifRecordType.Container:
                    _recordTypeTag = PQDifTags.AllTags.TagContainer.Guid;
                    break;
                case PQDifRecordType.DataSource:
                    _recordTypeTag = PQDifTags.AllTags.TagRecDataSource.Guid;
                    break;
                case PQDifRecordType.MonitorSettings:
                    _recordTypeTag = PQDifTags.AllTags.TagRecMonitorSettings.Guid;
                    break;
                case PQDifRecordType.Observations:
                    _recordTypeTag = PQDifTags.AllTags.TagRecObservation.Guid;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(RecordType), value.ToString(), "Record type not recognised.");
            }

            _recordType = value;
        }
    }

    /// <summary>
    /// Together with RecordFilePosition, this gives FileBodyPosition; zero is allowed, and then the
    /// body position equals the header position.
    /// </summary>
    public int HeaderSize
    {
        get { return _headerSize; }
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(HeaderSize), value, "Must be 0 or greater.");
            }

            _headerSize = value;
        }
    }

    /// <summary>
    /// ToStringIEEE prints this value as the size on disk.
    /// </summary>
    public int DataSize
    {
        get { return _dataSize; }
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(DataSize), value, "Must be 0 or greater.");
            }

            _dataSize = value;
        }
    }

    public int DataSizeUncompressed
    {
        get { return _dataSizeUncompressed; }
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(DataSizeUncompressed), value, "Must be 0 or greater.");
            }

            _dataSizeUncompressed = value;
        }
    }

    /// <summary>
    /// Zero passes the check, as does any positive offset; nothing here checks that it points past
    /// this record.
    /// </summary>
    public int NextRecordFilePosition
    {
        get { return _nextRecordFilePosition; }
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(NextRecordFilePosition), value, "Must be 0 or greater.");
            }

            _nextRecordFilePosition = value;
        }
    }

    /// <summary>
    /// Stored as given; nothing in this class computes the checksum or compares it with Data.
    /// </summary>
    public uint Checksum
    {
        get { return _checksum; }
        set { _checksum = value; }
    }

    public byte[] Header
    {
        get { return _header; }
        set { _header = value; }
    }

    public byte[] Data
    {
        get { return _data; }
        set { _data = value; }
    }

    public PQDifCollectionElement Collection
    {
        get { return _collection; }
        set { _collection = value; }
    }

    /// <summary>
    /// Internal, so only code in this assembly sets it; PQDifLogicalEncoder gives every record the
    /// container's algorithm.
    /// </summary>
    internal TagCompressionAlgorithmIDOption CompressionAlgorithm
    {
        get { return _compressionAlgorithm; }
        set { _compressionAlgorithm = value; }
    }

    /// <summary>
    /// The header starts at the record's file position, and the body follows straight after
    /// HeaderSize bytes, e.g. position 1000 with header 64 gives body 1064.
    /// </summary>
    public int FileHeaderPosition
    {
        get { return _recordFilePosition; }
    }

    public int FileBodyPosition
    {
        // Plain int addition, so a huge position near int.MaxValue could overflow to a negative
        // value without any check.
        get { return _recordFilePosition + _headerSize; }
    }

    /// <summary>
    /// Prints the header fields one per line with aligned labels, then the collection at indent
    /// level 0.
    /// </summary>
    public string ToStringVerbose(bool writeElementBodyPosition = true)
    {
        var returnStr = new StringBuilder();

        returnStr.AppendLine($"RecordNumber           : {RecordNumber}");
        returnStr.AppendLine($"RecordFilePosition     : {RecordFilePosition}");
        // Guid.Empty is printed as NULL, which is what an object shows before the signature setter
        // has run.
        returnStr.AppendLine($"RecordSignature        : {(RecordSignature == Guid.Empty ? "NULL" : RecordSignature.ToString())}");
        returnStr.AppendLine($"RecordTypeTag          : {(RecordTypeTag == Guid.Empty ? "NULL" : RecordTypeTag.ToString())}");
        // On a fresh object this prints Container even while the tag line shows NULL, because the
        // enum field defaults to 0.
        returnStr.AppendLine($"RecordType             : {RecordType.ToString()}");
        returnStr.AppendLine($"HeaderSize             : {HeaderSize}");
        returnStr.AppendLine($"DataSize               : {DataSize}");
        returnStr.AppendLine($"DataSizeUncompressed   : {DataSizeUncompressed}");
        returnStr.AppendLine($"NextRecordFilePosition : {NextRecordFilePosition}");
        returnStr.AppendLine($"Checksum               : {Checksum}");
        returnStr.AppendLine($"CompressionAlgorithm   : {CompressionAlgorithm.ToString()}");
        returnStr.AppendLine("Collection:");
        returnStr.AppendLine();

        // A record without a parsed collection still prints its header fields.
        if (Collection != null)
        {
            returnStr.Append(Collection.ToStringVerbose(0));
            returnStr.AppendLine();
        }

        return returnStr.ToString();
    }

    /// <summary>
    /// Records are numbered from 1 in the order the sequence yields them, ignoring each
    /// RecordNumber; an empty sequence gives an empty string.
    /// </summary>
    public static string ToStringVerbose(IEnumerable<PQDifRecord> records)
    {
        var returnStr = new StringBuilder();

        var recordNo = 1;

        foreach (var rec in records)
        {
            returnStr.AppendLine("===============================================================================");
            returnStr.AppendLine($"Record #{recordNo++}:");
            returnStr.AppendLine("===============================================================================");
            returnStr.AppendLine();
            // AppendLine after the per-record dump adds one blank line between records.
            returnStr.AppendLine(rec.ToStringVerbose());
        }

        return returnStr.ToString();
    }

    /// <summary>
    /// Writes each record's collection in IEEE layout, followed by a small block of record
    /// information; an empty sequence gives an empty string.
    /// </summary>
    public static string ToStringIEEE(IEnumerable<PQDifRecord> records)
    {
        var returnStr = new StringBuilder();
        var i = 0;
        // The first record's compression setting decides for the whole file whether decompressed
        // sizes are printed.
        PQDifRecord firstRecord = null;

        foreach (var rec in records)
        {
            // The check uses the counter rather than a null test, so the first record is captured
            // even if later records share its values.
            if (i == 0)
            {
                firstRecord = rec;
            }

            // Offset shown is RecordFilePosition plus 64, i.e. where the body starts when the
            // header is 64 bytes.
            returnStr.AppendLine($"============================== New record (offset {rec.RecordFilePosition + 64})");
            returnStr.AppendLine("");
            // Collection must be set for every record; a null collection throws here, unlike the
            // verbose dump.
            returnStr.Append(rec.Collection.ToStringIEEE());
            returnStr.AppendLine("   +---- Record information");
            returnStr.AppendLine($"   | Size on disk: {rec.DataSize}");
            // The first record itself is never reported as compressed, even when its own algorithm
            // is set.
            if (i > 0 && firstRecord.CompressionAlgorithm != 0)
            {
                returnStr.AppendLine($"   | The record was compressed; size after decompression: {rec.Data.Length}");
            }

            returnStr.AppendLine("   +-(End of record)");
            returnStr.AppendLine("");
            // The increment comes last, so i is still 0 for the whole first iteration, and both
            // the capture and the compression test see it that way.
            i++;
        }

        return returnStr.ToString();
    }

    public override string ToString()
    {
        // Data must be set before calling this, or Length throws.
        return $"[{RecordFilePosition}] {RecordType.ToString()}({Data.Length})";
    }
}
