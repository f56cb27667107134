/*
 * Serializes a list of PQDif records into the binary record layout, writing to a byte array, a
 * file or a caller's BinaryWriter. For each record, Encode stamps the signature and the current
 * stream position. EncodeData then turns the record's collection tree into bytes and optionally
 * zlib-compresses them, and EncodeHeader builds the 64-byte header from the sizes, checksum and
 * next-record position that step produced. EncodeCollection walks the element tree recursively,
 * writing fixed 28-byte element headers followed by a body section whose offsets are relative to
 * the start of the record data; small scalars are embedded in the header, and everything else goes
 * to the body through EncodeValue and EncodeVector. The records are changed in place: their
 * positions, Data, Header and size fields are overwritten on every call.
 */
using System;
using System.IO;
using System.Numerics;
using System.IO.Compression;
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using PQDif.Physical;
using PQDif.Util;
using ZlibStream = PQDif.Util.ZlibStream; // Osprey.Common.DataContracts has its own ZlibStream

namespace PQDif.Codec
{
    /// <summary>
    /// Subprogram and tags for encoding the file back to PQDif file
    /// specification.
    /// </summary>
    public static class PQDifPhysicalEncoder
    {
        // tag (16 bytes) + element type, physical type, embedded flag and reserved byte (4 bytes)
        // + embedded value or body offset and body length (8 bytes)
        private const int ElementHeaderSize = 28;

        /// <summary>
        /// Encodes into an in-memory stream and returns its contents, so each RecordFilePosition is
        /// an offset from the start of the returned array.
        /// </summary>
        public static byte[] Encode(List<Physical.PQDifRecord> records, CompressionLevel compressionLevel = CompressionLevel.Optimal)
        {
            using MemoryStream stream = new();
            using BinaryWriter writer = new(stream);

            Encode(records, writer, compressionLevel);

            return stream.ToArray();
        }

        /// <summary>
        /// FileMode.Create creates the file or truncates an existing one, so the first record
        /// starts at position zero.
        /// </summary>
        public static void Encode(List<Physical.PQDifRecord> records, string fileFullname, CompressionLevel compressionLevel = CompressionLevel.Optimal)
        {
            using FileStream stream = new(fileFullname, FileMode.Create);
            using BinaryWriter writer = new(stream);

            Encode(records, writer, compressionLevel);
        }

        /// <summary>
        /// For callers that hold a DotNetZip (Ionic.Zlib) compression level.
        /// </summary>
        public static void Encode(List<Physical.PQDifRecord> records, string fileFullname, Ionic.Zlib.CompressionLevel compressionLevel)
        {
            // Converts the DotNetZip level with the project's ZlibStream helper and passes it to
            // the file overload.
            Encode(records, fileFullname, ZlibStream.ToCompressionLevel(compressionLevel));
        }

        /// <summary>
        /// Writes records in list order from the writer's current position. Record positions are
        /// absolute stream positions, so a writer that already holds bytes shifts every
        /// RecordFilePosition and NextRecordFilePosition by that amount. An empty list writes
        /// nothing but still flushes.
        /// </summary>
        public static void Encode(List<Physical.PQDifRecord> records, BinaryWriter writer, CompressionLevel compressionLevel = CompressionLevel.Optimal)
        {
            for (int i = 0; i < records.Count; i++)
            {
                // Start of a Record

                records[i].RecordSignature = PQDif.Tag.PQDifTags.GuidRecordSignaturePQDIF.Guid;

                // Captured before any byte of this record is written; EncodeHeader adds the header
                // and data sizes to it to find where the next record starts.
                records[i].RecordFilePosition = (int)writer.BaseStream.Position; // set the start of the record file position

                // Data must be encoded first because the header stores DataSize and Checksum,
                // which exist only after encoding and compression.
                EncodeData(records[i], compressionLevel);

                bool isLastRecord = i == records.Count - 1;

                // Only the last record gets a NextRecordFilePosition of 0; every earlier record
                // points just past its own header and data.
                EncodeHeader(records[i], isLastRecord);

                // Write the header and data out                
                writer.Write(records[i].Header);
                // The header is 64 bytes and Data is the possibly compressed body, so the stream
                // advances by exactly HeaderSize + DataSize, which matches the next-record
                // position computed in EncodeHeader.
                writer.Write(records[i].Data);
            }

            writer.Flush(); // flush the content to the stream
        }

        #region [ Encode Data and Header ]

        /// <summary>
        /// Encodes the root collection at offset 0 into a scratch stream, so every element offset
        /// is relative to the start of the uncompressed record data.
        /// </summary>
        private static void EncodeData(Physical.PQDifRecord record, System.IO.Compression.CompressionLevel compressionLevel)
        {
            using MemoryStream stream = new();
            using BinaryWriter writer = new(stream);

            EncodeCollection(writer, record.Collection);
            writer.Flush();

            // Measured before compression; DataSize below holds the stored length, which may be
            // compressed.
            record.DataSizeUncompressed = (int)stream.Length;

            // Container records are never compressed, whatever CompressionAlgorithm says, and
            // uncompressed records get a zero checksum.
            if (record.RecordType == Physical.PQDifRecordType.Container || record.CompressionAlgorithm == Tag.PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_NONE)
            {
                // No compression case
                record.Data = stream.ToArray();
                record.Checksum = 0; // no checksum for uncompressed case
            }
            else
            {
                switch (record.CompressionAlgorithm)
                {
                    case (Tag.PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_ZLIB):
                        {
                            record.Data = ZlibStream.CompressBuffer(stream.ToArray(), compressionLevel);
                            // The Adler-32 checksum covers the compressed bytes, not the
                            // uncompressed collection.
                            record.Checksum = PQDifAdler32.Adler32(record.Data); // compute the checksum
                            break;
                        }
                    case (Tag.PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_PKZIPCL):
                        {
                            // PKZIP is rejected with NotImplementedException, while unknown
                            // algorithm values get NotSupportedException from the default case.
                            throw new NotImplementedException(record.CompressionAlgorithm.ToString());
                        }
                    default:
                        throw new NotSupportedException(record.CompressionAlgorithm.ToString());
                }
            }

            // For zlib this is the compressed length, so it can be smaller or larger than
            // DataSizeUncompressed.
            record.DataSize = record.Data.Length;
        }

        /// <summary>
        /// Builds the fixed header: two 16-byte GUIDs, then HeaderSize, DataSize,
        /// NextRecordFilePosition, Checksum and four zero ints, each 4 bytes wide, so 32 + 16 + 16
        /// = 64 bytes.
        /// </summary>
        private static void EncodeHeader(Physical.PQDifRecord record, bool isLastRecord)
        {
            // Enforces the call order, because EncodeData must run first so that DataSize and
            // Checksum are valid.
            if (record.Data == null)
                throw new Exception("Encode record data before encoding the header.");

            record.HeaderSize = 64;

            using MemoryStream stream = new();
            using BinaryWriter writer = new(stream);

            EncodeGuid(writer, record.RecordSignature);
            EncodeGuid(writer, record.RecordTypeTag);

            writer.Write(record.HeaderSize);
            writer.Write(record.DataSize);

            // Reset on every call, so a record re-encoded as the last one does not keep an older
            // forward pointer.
            record.NextRecordFilePosition = 0;

            if (!isLastRecord)
            {
                // Uses RecordFilePosition, which Encode sets before this call. Example: record
                // position 0, size 64 and data 100 give 164.
                record.NextRecordFilePosition = record.RecordFilePosition + record.HeaderSize + record.DataSize;
            }

            writer.Write(record.NextRecordFilePosition);

            writer.Write(record.Checksum);

            // These four fields are written as zeros for every record type, containers included.
            writer.Write(0); // increment
            writer.Write(0); // number of objects in file
            writer.Write(0); // Container: record.PrecedingRecordFilePosition;
            writer.Write(0); // Container: record.Version

            writer.Flush();

            record.Header = stream.ToArray();
        }

        #endregion

        #region [ Encode objects recursively ]

        /// <summary>
        /// Writes a collection as a 4-byte element count, then one 28-byte header per element, then
        /// the bodies of the non-embedded elements placed one after another. recordOffset is the
        /// collection's own offset within the record data, so every written offset is relative to
        /// the record data start. A nested collection is encoded into its parent's body stream and
        /// receives its own offset.
        /// </summary>
        private static void EncodeCollection(BinaryWriter writer, Physical.PQDifCollectionElement collection, int recordOffset = 0)
        {
            int elementCount = collection.Elements.Count;

            // Bodies start right after the count and all the headers. Example: 3 elements at
            // offset 0 give 4 + 3 * 28 = 88; a nested collection placed at 100 with 2 elements
            // puts its bodies at 100 + 4 + 56 = 160.
            int bodyPosition = recordOffset + 4 + elementCount * ElementHeaderSize; // 4 is the size of the 4 bytes element count

            writer.Write(elementCount); // write element count, the size is 4 bytes

            using MemoryStream bodyStream = new();
            using BinaryWriter bodyWriter = new(bodyStream);

            int index = 0;

            // write all the element stuff
            foreach (Physical.PQDifElement element in collection.Elements)
            {
                // Stores the offset of this element's header, not its body, within the record
                // data. With offset 0, the second element's header is at 4 + 1 * 28 = 32.
                element.BodyPosition = recordOffset + 4 + index * ElementHeaderSize;

                index++;

                // Only scalars of the types listed in CanEmbed are embedded; timestamps, GUIDs,
                // COMPLEX16, strings, vectors and collections always go to the body.
                bool embedded = CanEmbed(element); // determine if the value can be embedded in the element header

                // encode element header
                EncodeGuid(writer, element.ElementTag);

                writer.Write((byte)element.ElementType);
                writer.Write((byte)element.PhysicalType);
                // The embedded flag takes one byte (1 or 0), and the zero byte that follows
                // completes the 4-byte type section of the header.
                writer.Write(embedded);
                writer.Write((byte)0);

                if (embedded && element is Physical.PQDifScalarElement scalarElement)
                {
                    // write embedded scalar value, the max size is 8 bytes
                    int startPos = (int)writer.BaseStream.Position;

                    EncodeValue(writer, element.PhysicalType, scalarElement.Value);

                    // Pads the value slot to exactly 8 bytes so every element header stays 28
                    // bytes. An INTEGER4 writes 4 bytes and gets 4 zero bytes, while REAL8 and
                    // COMPLEX8 fill the slot with no padding.
                    int writeSize = 8 - ((int)writer.BaseStream.Position - startPos);

                    for (int i = 0; i < writeSize; i++)
                    {
                        writer.Write((byte)0);
                    }
                }
                else
                {
                    // End of the shared body stream; each non-embedded body is appended after the
                    // previous one, and bodyPosition plus this value gives its offset in the
                    // record data, which nested collections also receive as their own start.
                    int bcurrPos = (int)bodyWriter.BaseStream.Position; // no embedded data

                    // write the current position of the "element body" section
                    int bodyOffset = bodyPosition + bcurrPos;

                    switch (element.ElementType)
                    {
                        case (PQDifElementType.ID_ELEMENT_TYPE_COLLECTION):
                            // The recursion writes the child's count, headers and bodies into this
                            // body stream.
                            EncodeCollection(bodyWriter, (Physical.PQDifCollectionElement)element, bodyOffset);
                            break;
                        case (PQDifElementType.ID_ELEMENT_TYPE_SCALAR):
                            // A scalar that cannot be embedded, such as a timestamp or GUID, is
                            // written here in the body.
                            EncodeValue(bodyWriter, element.PhysicalType, ((PQDifScalarElement)element).Value);
                            break;
                        case (PQDifElementType.ID_ELEMENT_TYPE_VECTOR):
                            EncodeVector(bodyWriter, (Physical.PQDifVectorElement)element);
                            break;
                        default:
                            // ID_ELEMENT_TYPE_NONE or any other value stops the whole encode with
                            // an exception.
                            throw new NotImplementedException(element.ElementType.ToString());
                    }

                    // align 4 bytes
                    while (bodyWriter.BaseStream.Length % 4 != 0)
                    {
                        // Keeps the body stream length a multiple of 4. Example: a CHAR1 body for
                        // "ab" is a 4-byte count plus 3 bytes, so one zero byte brings it to 8.
                        bodyWriter.Write((byte)0); // Pad with 0
                    }

                    // write element body length, important!
                    int bodyLength = (int)bodyWriter.BaseStream.Position - bcurrPos;

                    // The body length includes the padding, so the "ab" example records 8. Offset
                    // plus length fill the same 8 bytes that an embedded value would use.
                    writer.Write(bodyOffset);
                    writer.Write(bodyLength);
                }
            }

            bodyWriter.Flush();
            // Bodies are emitted only after all the headers, which is why bodyPosition was
            // computed from elementCount up front.
            writer.Write(bodyStream.ToArray());
        }

        /// <summary>
        /// Returns true only for scalar elements whose physical type fits in the 8-byte value slot
        /// of the header; all other elements, including vectors and collections, return false.
        /// </summary>
        private static bool CanEmbed(Physical.PQDifElement element)
        {
            if (element is PQDifScalarElement scalarElement)
            {
                return scalarElement.PhysicalType switch
                {
                    PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN1 => true,
                    PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN2 => true,
                    PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN4 => true,
                    PQDifPhysicalType.ID_PHYS_TYPE_INTEGER1 => true,
                    PQDifPhysicalType.ID_PHYS_TYPE_INTEGER2 => true,
                    PQDifPhysicalType.ID_PHYS_TYPE_INTEGER4 => true,
                    PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER1 => true,
                    PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER2 => true,
                    PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4 => true,
                    PQDifPhysicalType.ID_PHYS_TYPE_REAL4 => true,
                    PQDifPhysicalType.ID_PHYS_TYPE_REAL8 => true,
                    PQDifPhysicalType.ID_PHYS_TYPE_COMPLEX8 => true,
                    _ => false // Fall back when none of the case match,
                };
            }

            return false;
        }

        /// <summary>
        /// Writes a 4-byte count followed by the values. For CHAR1 and CHAR2, the count is the byte
        /// length of StringValue plus its null terminator. For other types, the count is Length and
        /// exactly Length entries of Values are encoded, so Values must hold at least that many.
        /// </summary>
        private static void EncodeVector(BinaryWriter writer, Physical.PQDifVectorElement vector)
        {
            switch (vector.PhysicalType)
            {
                case (PQDifPhysicalType.ID_PHYS_TYPE_CHAR1):
                case (PQDifPhysicalType.ID_PHYS_TYPE_CHAR2):
                    {
                        byte[] buffer = null;

                        if (vector.PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR1)
                        {
                            // Encoding.Default is the platform default (UTF-8 on .NET Core), so
                            // the byte count can exceed the character count.
                            buffer = System.Text.Encoding.Default.GetBytes(vector.StringValue + "\0"); // NULL terminator is writen
                        }
                        else
                        {
                            // UTF-16 little-endian: "AB" plus the terminator becomes 6 bytes, and
                            // 6 is the count written.
                            buffer = System.Text.Encoding.Unicode.GetBytes(vector.StringValue + "\0"); // NULL terminator is writen for the unicode 2 byte
                        }

                        writer.Write(buffer.Length); // Write the byte length
                        writer.Write(buffer); // Write it out
                        break;
                    }
                default:
                    {
                        // All other types
                        writer.Write(vector.Length);

                        for (int i = 0; i < vector.Length; i++)
                        {
                            EncodeValue(writer, vector.PhysicalType, vector.Values[i]);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes one value in BinaryWriter's little-endian layout. Each case unboxes the object,
        /// so the boxed type must match exactly: an int passed for INTEGER2 throws
        /// InvalidCastException instead of converting.
        /// </summary>
        private static void EncodeValue(BinaryWriter writer, PQDifPhysicalType physicalType, object value)
        {
            switch (physicalType)
            {
                case (PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN1):
                    {
                        // BinaryWriter writes a bool as one byte, 1 or 0.
                        writer.Write((bool)value);
                        break;
                    }
                case (PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN2):
                    // BOOLEAN2 and BOOLEAN4 store the same 1/0 flag, widened to 2 and 4 bytes.
                    writer.Write((short)((bool)value == true ? 1 : 0));
                    break;
                case (PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN4):
                    writer.Write((bool)value == true ? 1 : 0);
                    break;
                case (PQDifPhysicalType.ID_PHYS_TYPE_CHAR1):
                case (PQDifPhysicalType.ID_PHYS_TYPE_CHAR2):
                    // Strings need a length prefix, and only EncodeVector writes one.
                    throw new Exception("Strings should be written using method EncodeVector");
                case (PQDifPhysicalType.ID_PHYS_TYPE_INTEGER1):
                    writer.Write((sbyte)value);
                    break;
                case (PQDifPhysicalType.ID_PHYS_TYPE_INTEGER2):
                    writer.Write((short)value);
                    break;
                case (PQDifPhysicalType.ID_PHYS_TYPE_INTEGER4):
                    writer.Write((int)value);
                    break;
                case (PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER1):
                    writer.Write((byte)value);
                    break;
                case (PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER2):
                    writer.Write((ushort)value);
                    break;
                case (PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4):
                    writer.Write((uint)value);
                    break;
                case (PQDifPhysicalType.ID_PHYS_TYPE_REAL4):
                    writer.Write((float)value);
                    break;
                case (PQDifPhysicalType.ID_PHYS_TYPE_REAL8):
                    writer.Write((double)value);
                    break;
                case (PQDifPhysicalType.ID_PHYS_TYPE_COMPLEX8):
                    {
                        Complex complex = (Complex)value;
                        // COMPLEX8 narrows both parts to float, giving an 8-byte value that can be
                        // embedded; COMPLEX16 keeps two doubles, 16 bytes.
                        writer.Write((float)complex.Real);
                        writer.Write((float)complex.Imaginary);
                        break;
                    }
                case (PQDifPhysicalType.ID_PHYS_TYPE_COMPLEX16):
                    {
                        Complex complex = (Complex)value;
                        writer.Write(complex.Real);
                        writer.Write(complex.Imaginary);
                        break;
                    }
                case (PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF):
                    {
                        DateTime timestamp = (DateTime)value;

                        // Stores a 4-byte day count, measured from the decoder's Timestamp1900
                        // plus 2, then the seconds since midnight as an 8-byte double, 12 bytes in
                        // all. TimeSpan.Days keeps only whole days, and the time of day is taken
                        // separately.
                        uint daysShort = ((uint)(timestamp - PQDifPhysicalDecoder.Timestamp1900).Days + 2);
                        double seconds = timestamp.TimeOfDay.TotalSeconds;

                        writer.Write(daysShort);
                        writer.Write(seconds);

                        break;
                    }
                case (PQDifPhysicalType.ID_PHYS_TYPE_GUID):
                    {
                        EncodeGuid(writer, (Guid)value);
                        break;
                    }
                default:
                    throw new NotImplementedException(physicalType.ToString());
            }
        }

        private static void EncodeGuid(BinaryWriter writer, Guid guid)
        {
            // Guid.ToByteArray gives 16 bytes with the first three fields in little-endian order,
            // the same layout used for record and element tags.
            writer.Write(guid.ToByteArray());
        }

        #endregion
    }
}
