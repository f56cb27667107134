/*
 * Reads a PQDIF file into a list of PQDifRecord objects, one for each physical record, in file
 * order. Decode reads the first (container) record without decompression. GetCompressionAlgorithm
 * then takes the compression setting from that record's tags, and the setting is applied to every
 * later record. Each record passes through DecodeHeader, which reads a fixed 64-byte header, and
 * then ReadData, which reads and optionally decompresses the body. DecodeCollection then walks the
 * body's element tree recursively, dispatching to DecodeScalar, DecodeVector and DecodeValue.
 * Low-level read failures are rethrown as PQDif header, body or physical-record exceptions that
 * carry the record number and position.
 */
using Osprey.Common.DataContracts;
using PQDif.Exceptions;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;
using ZlibStream = PQDif.Util.ZlibStream; // Osprey.Common.DataContracts has its own ZlibStream
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Text;

namespace PQDif.Codec;

/// <summary>
/// Stateless decoder: all reading state lives in the BinaryReader passed between methods, so calls
/// on separate readers do not interact.
/// </summary>
public static class PQDifPhysicalDecoder
{
    /// <summary>
    /// Timestamp of "zero". All other timestamps are added to this.
    /// </summary>
    public static readonly DateTime Timestamp1900 = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);

    /// <summary>
    /// Opens the file read-only and allows other readers to share it; disposing the BinaryReader
    /// also closes the file stream once decoding ends or throws.
    /// </summary>
    public static List<PQDifRecord> Decode(string fileFullName)
    {
        using (BinaryReader reader = new BinaryReader(File.Open(fileFullName, FileMode.Open, FileAccess.Read, FileShare.Read)))
        {
            return Decode(reader);
        }
    }

    /// <summary>
    /// Decodes an in-memory image of a whole PQDIF file; record positions are then offsets into
    /// this array.
    /// </summary>
    public static List<PQDifRecord> Decode(byte[] bytes)
    {
        using (MemoryStream mem = new MemoryStream(bytes))
        using (BinaryReader reader = new BinaryReader(mem))
        {
            return Decode(reader);
        }
    }

    /// <summary>
    /// Expects the reader to be positioned at the first record header. Returns at least the
    /// container record, or throws.
    /// </summary>
    public static List<PQDifRecord> Decode(BinaryReader reader)
    {
        List<PQDifRecord> records = new List<PQDifRecord>();
        bool hasMoreRecords = true;
        int recordNumber = 0;

        // Header always has the first record, and we have to read it to gain additional information
        // such as how to decompress other chunks of the file.
        PQDifRecord container = DecodeRecord(++recordNumber, reader,
            PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_NONE, out hasMoreRecords);
        records.Add(container);
        // Replaces the NONE value that DecodeRecord stored on the container. After this, the
        // container reports the file-wide algorithm used for every later record.
        container.CompressionAlgorithm = GetCompressionAlgorithm(container);

        // The loop ends when a record's NextRecordFilePosition is zero or negative (see
        // DecodeRecord). The second record is read from wherever the first record's data ended,
        // because no seek happens before the first pass.
        while (hasMoreRecords)
        {
            PQDifRecord record = DecodeRecord(++recordNumber, reader, container.CompressionAlgorithm, out hasMoreRecords);
            records.Add(record);

            if (hasMoreRecords)
            {
                // Jumps to the absolute file offset named in the header just read, so gaps or
                // padding between records are skipped.
                reader.BaseStream.Seek(record.NextRecordFilePosition, SeekOrigin.Begin);
            }
        }

        return records;
    }

    /// <summary>
    /// Reads 16 bytes in the Guid field layout: a 4-byte and two 2-byte integers, little-endian as
    /// BinaryReader reads them, followed by 8 single bytes. Both record headers and element tags
    /// use this layout.
    /// </summary>
    private static Guid DecodeGuid(BinaryReader reader)
    {
        int a = reader.ReadInt32();
        short b = reader.ReadInt16();
        short c = reader.ReadInt16();
        byte d = reader.ReadByte();
        byte e = reader.ReadByte();
        byte f = reader.ReadByte();
        byte g = reader.ReadByte();
        byte h = reader.ReadByte();
        byte i = reader.ReadByte();
        byte j = reader.ReadByte();
        byte k = reader.ReadByte();
        return new Guid(a, b, c, d, e, f, g, h, i, j, k);
    }

    /// <summary>
    /// Cuts the string at the first NUL, not only at trailing ones; for example "AB\0C" becomes
    /// "AB". A string with no NUL is returned unchanged.
    /// </summary>
    private static string RemoveTrailing0(string value)
    {
        int index = value.IndexOf('\0');
        if (index >= 0)
            return value.Substring(0, index);
        else
            return value;
    }

    /// <summary>
    /// Returns one boxed value of the given physical type. The size argument, in bytes, is used
    /// only for the two character types and for the default raw-bytes branch.
    /// </summary>
    private static object DecodeValue(BinaryReader reader, PQDifPhysicalType physicalType, int size = 0)
    {
        switch (physicalType)
        {
            case PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN1:
                return reader.ReadBoolean();
            case PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN2:
                return (reader.ReadInt16() != 0);
            case PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN4:
                return (reader.ReadInt32() != 0);
            case PQDifPhysicalType.ID_PHYS_TYPE_CHAR1:
                // For CHAR1, size is the byte count, and the bytes are decoded with the platform
                // default encoding.
                return RemoveTrailing0(Encoding.Default.GetString(reader.ReadBytes(size)));
            case PQDifPhysicalType.ID_PHYS_TYPE_CHAR2:
                // For CHAR2, size is a byte count, not a character count: UTF-16LE uses 2 bytes
                // per char, so 10 bytes give at most 5 chars.
                return RemoveTrailing0(Encoding.Unicode.GetString(reader.ReadBytes(size)));
            case PQDifPhysicalType.ID_PHYS_TYPE_INTEGER1:
                return reader.ReadSByte();
            case PQDifPhysicalType.ID_PHYS_TYPE_INTEGER2:
                return reader.ReadInt16();
            case PQDifPhysicalType.ID_PHYS_TYPE_INTEGER4:
                return reader.ReadInt32();
            case PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER1:
                return reader.ReadByte();
            case PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER2:
                return reader.ReadUInt16();
            case PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4:
                return reader.ReadUInt32();
            case PQDifPhysicalType.ID_PHYS_TYPE_REAL4:
                return reader.ReadSingle();
            case PQDifPhysicalType.ID_PHYS_TYPE_REAL8:
                return reader.ReadDouble();
            case PQDifPhysicalType.ID_PHYS_TYPE_COMPLEX8:
                // Both float parts widen to double, because Complex only stores doubles.
                return new Complex(reader.ReadSingle(), reader.ReadSingle());
            case PQDifPhysicalType.ID_PHYS_TYPE_COMPLEX16:
                return new Complex(reader.ReadDouble(), reader.ReadDouble());
            // A PQDIF timestamp is a uint day count plus a double holding a fraction of a day, 12
            // bytes in total.
            case PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF:
                uint days = reader.ReadUInt32();
                double fractionaldays = reader.ReadDouble();
                // The day count is offset by 2 from Timestamp1900; for example, days = 2 gives
                // 1900-01-01 and days = 3 gives 1900-01-02. The subtraction is done in uint before
                // the int cast, so days = 1 wraps and casts back to -1. The result has
                // DateTimeKind.Unspecified, and no time-zone conversion is applied.
                return Timestamp1900.AddDays((int)(days - 2)).Add(PQDifMath.GetDuration(fractionaldays));
            case PQDifPhysicalType.ID_PHYS_TYPE_GUID:
                return DecodeGuid(reader);
            default:
                // Any unlisted physical type comes back as a raw byte array of the given size.
                return reader.ReadBytes(size);
        }
    }

    /// <summary>
    /// Turns the container's compression tags into one algorithm. Only NONE or ZLIB is ever
    /// returned; every other combination throws PQDifInvalidLogicalRecordException.
    /// </summary>
    private static PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption
        GetCompressionAlgorithm(PQDifRecord container)
    {
        PQDifScalarElement style = container.Collection.GetElement<PQDifScalarElement>(
            PQDifTags.AllTags.TagCompressionStyleID, false);
        // A container without a compression style tag is treated as uncompressed.
        if (style == null)
        {
            return PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_NONE;
        }

        PQDifTagOptions.AllOptions.TagCompressionStyleIDOption s =
            (PQDifTagOptions.AllOptions.TagCompressionStyleIDOption) style.GetValue<uint>();
        switch (s)
        {
            case PQDifTagOptions.AllOptions.TagCompressionStyleIDOption.ID_COMP_STYLE_NONE:
                return PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_NONE;
            // Whole-file compression is rejected outright; only record-level compression can be
            // decoded.
            case PQDifTagOptions.AllOptions.TagCompressionStyleIDOption.ID_COMP_STYLE_TOTALFILE:
                throw new PQDifInvalidLogicalRecordException(container, container.Collection,
                    PQDifTags.AllTags.TagCompressionStyleID,
                    $"Compression style {s.ToString()} not supported (deprecated style).");
            case PQDifTagOptions.AllOptions.TagCompressionStyleIDOption.ID_COMP_STYLE_RECORDLEVEL:
                PQDifScalarElement algorithm =
                    container.Collection.GetElement<PQDifScalarElement>(
                        PQDifTags.AllTags.TagCompressionAlgorithmID, false);
                // Record-level style requires the algorithm tag as well; a missing tag is an error
                // here, unlike a missing style tag.
                if (algorithm == null)
                {
                    throw new PQDifInvalidLogicalRecordException(container, container.Collection,
                        PQDifTags.AllTags.TagCompressionAlgorithmID,
                        "Compression was specified but not the compression algorithm.");
                }

                PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption a =
                    (PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption) algorithm.GetValue<uint>();
                switch (a)
                {
                    case PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_NONE:
                        return PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_NONE;
                    case PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_ZLIB:
                        return PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_ZLIB;
                    case PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_PKZIPCL:
                        throw new PQDifInvalidLogicalRecordException(container, container.Collection,
                            PQDifTags.AllTags.TagCompressionAlgorithmID,
                            $"Compression algorithm {a.ToString()} not supported (deprecated algorithm).");
                    default:
                        throw new PQDifInvalidLogicalRecordException(container, container.Collection,
                            PQDifTags.AllTags.TagCompressionAlgorithmID,
                            $"Compression algorithm {a.ToString()} not supported (unknown algorithm).");
                }
            default:
                throw new PQDifInvalidLogicalRecordException(container, container.Collection,
                    PQDifTags.AllTags.TagCompressionStyleID,
                    $"Compression style {s.ToString()} not supported (unknown style).");
        }
    }

    /// <summary>
    /// The steps depend on each other in order: the header supplies DataSize and Checksum for
    /// ReadData, and DecodeData parses the decompressed bytes. DataSizeUncompressed therefore
    /// records the length after decompression, not the on-disk DataSize.
    /// </summary>
    private static PQDifRecord DecodeRecord(int recordNumber, BinaryReader reader,
        PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption compression, out bool hasMoreRecords)
    {
        PQDifRecord record = DecodeHeader(recordNumber, reader);
        record.RecordNumber = recordNumber;
        record.Data = ReadData(record, reader, compression);
        record.DataSizeUncompressed = record.Data.Length;
        record.Collection = DecodeData(record);
        record.CompressionAlgorithm = compression;

        // A next-record position of zero (or less) marks the last record in the chain.
        hasMoreRecords = record.NextRecordFilePosition > 0;

        return record;
    }

    /// <summary>
    /// Layout of the 64-byte header: a 16-byte signature GUID, a 16-byte record type GUID, four
    /// 4-byte fields (header size, data size, next record position, checksum) and 16 reserved
    /// bytes, so 16+16+16+16 = 64.
    /// </summary>
    private static PQDifRecord DecodeHeader(int recordNumber, BinaryReader reader)
    {
        int position = -1;
        try
        {
            PQDifRecord record = new PQDifRecord();
            // Position is captured before reading so that errors can report where the header
            // began; it stays -1 if reading the position itself fails.
            position = (int) reader.BaseStream.Position;
            // Near the end of the stream, ReadBytes may return fewer than 64 bytes. The inner
            // reader then hits the end and throws EndOfStreamException, which the outer catch
            // turns into a header exception.
            record.Header = reader.ReadBytes(64);

            try
            {
                using (MemoryStream memheader = new MemoryStream(record.Header))
                using (BinaryReader readerheader = new BinaryReader(memheader))
                {
                    record.RecordFilePosition = position;
                    record.RecordSignature = DecodeGuid(readerheader);
                    record.RecordTypeTag = DecodeGuid(readerheader);
                    record.HeaderSize = readerheader.ReadInt32();
                    record.DataSize = readerheader.ReadInt32();
                    record.NextRecordFilePosition = readerheader.ReadInt32();
                    record.Checksum = readerheader.ReadUInt32();
                    readerheader.ReadBytes(16); // Reserved space
                }
            }
            catch (ArgumentOutOfRangeException argex)
            {
                throw new PQDifInvalidHeaderException(recordNumber, position, argex.Message, argex);
            }

            return record;
        }
        catch (EndOfStreamException eosex)
        {
            throw new PQDifInvalidHeaderException(recordNumber, position, eosex.Message, eosex);
        }
        catch (ObjectDisposedException odex)
        {
            throw new PQDifInvalidHeaderException(recordNumber, position, odex.Message, odex);
        }
        catch (IOException ioex)
        {
            throw new PQDifInvalidHeaderException(recordNumber, position, ioex.Message, ioex);
        }
    }

    /// <summary>
    /// Reads exactly DataSize bytes of body, which must directly follow the header. For ZLIB, the
    /// checksum and the two-byte zlib header are validated before the data is inflated.
    /// </summary>
    private static byte[] ReadData(PQDifRecord record, BinaryReader reader,
        PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption compression)
    {
        try
        {
            byte[] rawdata = reader.ReadBytes(record.DataSize);

            switch (compression)
            {
                case PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_NONE:
                    return rawdata;
                case PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_ZLIB:
                    // Verify checksum
                    uint checksum = PQDifAdler32.Adler32(rawdata);
                    if (checksum != record.Checksum)
                    {
                        throw new PQDifInvalidBodyException(record.RecordNumber, record.FileHeaderPosition,
                            record.FileBodyPosition,
                            $"Calculated checksum on the data is {checksum} but {record.Checksum} was expected.");
                    }

                    // Verify ZLIB header bytes
                    byte first = 0x78;
                    byte secondInvalid = 0x01;
                    byte secondWeak = 0x9C;
                    byte secondStrong = 0xDA;

                    // The first byte must be 0x78, and the second must be one of the three
                    // accepted values.
                    if (rawdata.Length < 2 || rawdata[0] != first
                        || rawdata[1] != secondInvalid && rawdata[1] != secondWeak && rawdata[1] != secondStrong)
                    {
                        throw new PQDifInvalidBodyException(record.RecordNumber, record.FileHeaderPosition,
                            record.FileBodyPosition,
                            $"The body which was compressed using ZLIB has the leading bytes {rawdata[0]:x2}{rawdata[1]:x2} but one of the following was expected: {first:x2}{secondInvalid:x2}, {first:x2}{secondWeak:x2}, {first:x2}{secondStrong:x2}.");
                    }
                
                    // Decompress ZLIB
                    using (MemoryStream memin = new MemoryStream(rawdata))
                    using (MemoryStream memout = new MemoryStream(rawdata.Length * 10))
                    using (Stream zip = ZlibStream.CreateDecompressor(memin, false))
                    {
                        try
                        {
                            // Any failure while inflating, whatever its exception type, is wrapped
                            // so that callers only see PQDifInvalidBodyException.
                            zip.CopyTo(memout);
                        }
                        catch (Exception e)
                        {
                            throw new PQDifInvalidBodyException(record.RecordNumber, record.FileHeaderPosition,
                                record.FileBodyPosition, "Unable to decompress data using Zlib.", e);
                        }

                        return memout.ToArray();
                    }
                case PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_PKZIPCL:
                    throw new NotImplementedException(compression.ToString());
                default:
                    throw new NotImplementedException(compression.ToString());
            }
        }
        catch (EndOfStreamException eosex)
        {
            throw new PQDifInvalidBodyException(record.RecordNumber, record.FileHeaderPosition,
                record.FileBodyPosition, eosex.Message, eosex);
        }
        catch (ObjectDisposedException odex)
        {
            throw new PQDifInvalidBodyException(record.RecordNumber, record.FileHeaderPosition,
                record.FileBodyPosition, odex.Message, odex);
        }
        catch (IOException ioex)
        {
            throw new PQDifInvalidBodyException(record.RecordNumber, record.FileHeaderPosition,
                record.FileBodyPosition, ioex.Message, ioex);
        }
    }

    /// <summary>
    /// Element offsets inside the body are relative to the start of the decompressed data, because
    /// a fresh stream over record.Data is used.
    /// </summary>
    private static PQDifCollectionElement DecodeData(PQDifRecord record)
    {
        using (MemoryStream mem = new MemoryStream(record.Data))
        using (BinaryReader reader = new BinaryReader(mem))
        {
            return DecodeCollection(record, reader, record.RecordTypeTag);
        }
    }

    /// <summary>
    /// Reads an Int32 element count, then that many element headers. Each header is 28 bytes: a
    /// 16-byte tag, element type, physical type, embedded flag and a reserved byte (20 bytes),
    /// followed by an 8-byte value slot.
    /// </summary>
    private static PQDifCollectionElement
        DecodeCollection(PQDifRecord record, BinaryReader reader, Guid elementTag)
    {
        int position = -1;
        try
        {
            position = (int) reader.BaseStream.Position;
            int elementCount = reader.ReadInt32();
            PQDifCollectionElement collection = new PQDifCollectionElement(elementTag);

            for (int i = 0; i < elementCount; i++)
            {
                // Read element header
                int elementFilePosition = (int) reader.BaseStream.Position;
                Guid tag = DecodeGuid(reader);
                PQDifTags.GetTag(tag);
                PQDifElementType elementType = (PQDifElementType) reader.ReadByte();
                PQDifPhysicalType physicalType = (PQDifPhysicalType) reader.ReadByte();
                bool embedded = reader.ReadBoolean();
                reader.ReadByte(); // Reserved
                // The position after the 20 fixed bytes plus the 8-byte value slot is the start of
                // the next element header. This holds whether the value is embedded or stored
                // elsewhere.
                int nextElementFilePosition = (int) reader.BaseStream.Position + 8;

                // Embedded values live in the 8-byte slot, so their size is taken as 8.
                int valueSize = 8;
                bool valid = true;

                // For a non-embedded element, the slot holds an Int32 offset into the record data
                // and an Int32 size. The reader jumps to that offset to decode the value.
                if (!embedded)
                {
                    int valueFilePosition = reader.ReadInt32();
                    // An offset outside the record data marks the element invalid. It is then
                    // skipped silently rather than raising an error, and no size is read.
                    if (valueFilePosition < 0 || valueFilePosition > record.Data.Length - 1)
                    {
                        valid = false;
                    }
                    else
                    {
                        valueSize = reader.ReadInt32();
                        reader.BaseStream.Seek(valueFilePosition, SeekOrigin.Begin);
                    }
                }

                if (valid)
                {
                    try
                    {
                        PQDifElement element;
                        switch (elementType)
                        {
                            case PQDifElementType.ID_ELEMENT_TYPE_NONE:
                            {
                                // An element of type NONE ends the collection at once, and any
                                // remaining elements in the count are not read.
                                return collection;
                            }
                            case PQDifElementType.ID_ELEMENT_TYPE_COLLECTION:
                            {
                                // A nested collection starts at the current position, which is the
                                // embedded slot or the seeked offset, and reads its own element
                                // count there.
                                element = DecodeCollection(record, reader, tag);
                                break;
                            }
                            case PQDifElementType.ID_ELEMENT_TYPE_SCALAR:
                            {
                                element = DecodeScalar(reader, tag, physicalType, valueSize);
                                break;
                            }
                            case PQDifElementType.ID_ELEMENT_TYPE_VECTOR:
                            {
                                element = DecodeVector(reader, tag, physicalType, valueSize);
                                break;
                            }
                            default:
                                throw new NotImplementedException(elementType.ToString());

                        }
                        // BodyPosition holds the element header's offset within the decompressed
                        // record data, not its offset in the file.
                        element.BodyPosition = elementFilePosition;
                        collection.Elements.Add(element);
                    }
                    catch (EndOfStreamException eosex)
                    {
                        // Element-level failures are reported with that element's position and
                        // tag. This is more precise than the outer handlers, which report the
                        // start of the collection.
                        throw new PQDifInvalidPhysicalRecordException(record, elementFilePosition, tag, eosex.Message,
                            eosex);
                    }
                    catch (ObjectDisposedException odex)
                    {
                        throw new PQDifInvalidPhysicalRecordException(record, elementFilePosition, tag, odex.Message,
                            odex);
                    }
                    catch (IOException ioex)
                    {
                        throw new PQDifInvalidPhysicalRecordException(record, elementFilePosition, tag, ioex.Message,
                            ioex);
                    }
                }

                // Move to next element to account for any discrepancies
                reader.BaseStream.Seek(nextElementFilePosition, SeekOrigin.Begin);
            }

            return collection;
        }
        catch (EndOfStreamException eosex)
        {
            // Failures outside any single element, such as reading the count or an element header,
            // are reported at the collection's start position.
            throw new PQDifInvalidPhysicalRecordException(record, position, elementTag, eosex.Message, eosex);
        }
        catch (ObjectDisposedException odex)
        {
            throw new PQDifInvalidPhysicalRecordException(record, position, elementTag, odex.Message, odex);
        }
        catch (IOException ioex)
        {
            throw new PQDifInvalidPhysicalRecordException(record, position, elementTag, ioex.Message, ioex);
        }
    }

    /// <summary>
    /// For embedded scalars elementSize is 8. This is the byte count a character scalar is decoded
    /// from.
    /// </summary>
    private static PQDifScalarElement DecodeScalar(BinaryReader reader, Guid elementTag,
        PQDifPhysicalType physicalType, int elementSize)
    {
        object value = DecodeValue(reader, physicalType, elementSize);
        return new PQDifScalarElement(elementTag, physicalType, value);
    }

    private static PQDifElement DecodeVector(BinaryReader reader, Guid elementTag, PQDifPhysicalType physicalType,
        int elementSize)
    {
        // The count is the number of values, not bytes, and is followed directly by the values.
        int elementCount = reader.ReadInt32();
        // Every value takes at least one byte, so a count larger than the bytes left in the record
        // must be corrupt. For example, with 100 bytes remaining a count of 200 throws; the caller
        // wraps the EndOfStreamException in a physical-record exception.
        long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
        if (elementCount < 0 || elementCount > remaining)
        {
            throw new EndOfStreamException(
                $"Vector element count {elementCount} exceeds the {remaining} bytes remaining in the record.");
        }

        PQDifVectorElement vector = new PQDifVectorElement(elementTag, physicalType, elementCount);
        // Character vectors are decoded as one string instead of separate characters. CHAR2
        // doubles the count to get bytes: 5 chars read 10 bytes.
        if (physicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR1 || physicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR2)
        {
            vector.StringValue = (string) DecodeValue(reader, physicalType,
                physicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR2 ? elementCount * 2 : elementCount);
        }
        else
        {
            // Other types are read one value at a time with DecodeValue's default size of 0.
            // Fixed-width types ignore that size.
            for (int i = 0; i < elementCount; i++)
            {
                vector[i] = DecodeValue(reader, physicalType);
            }
        }

        return vector;
    }
}
