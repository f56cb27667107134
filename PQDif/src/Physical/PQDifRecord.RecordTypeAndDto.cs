using System;

namespace PQDif.Physical
{
    public enum PQDifRecordType
    {
        Container = 0,
        DataSource = 1,
        MonitorSettings = 2,
        Observations = 3
    }

#if PQDIF_DTO_VERSION // other version of PQDifRecord.cs; only the enum above is built
    /// <summary>
    /// One record consists of a 64-byte header followed by the encoded collection body.
    /// </summary>
    public class PQDifRecord
    {
        public Guid RecordSignature { get; set; }
        public Guid RecordTypeTag { get; set; }
        public PQDifRecordType RecordType { get; set; }
        public PQDifCollectionElement Collection { get; set; } = new();
        public uint Checksum { get; set; }

        // The followings are on the actual file
        public int HeaderSize { get; set; }
        /// <summary>
        /// Holds the byte count of Data after compression, which can differ from
        /// DataSizeUncompressed.
        /// </summary>
        public int DataSize { get; set; }
        /// <summary>
        /// Stays 0 for the last record written, which tells readers that no record follows.
        /// </summary>
        public int NextRecordFilePosition { get; set; }
        // This is not in the file but from the compression flag in the
        // file
        public Tag.PQDifTagOptions.AllOptions.TagCompressionAlgorithmIDOption CompressionAlgorithm { get; set; }
        // This is the starting file position of the header
        public int FileHeaderPosition { get; set; }
        // This is the file position where the record starts when written
        public int RecordFilePosition { get; set; }

        // The followings are set when writing non-container records. 

        /// <summary>
        /// The uncompressed size of the data after encoding the record.
        /// </summary>
        public int DataSizeUncompressed { get; set; }

        /// <summary>
        /// This holds the binary data after encoding the record.
        /// </summary>
        public byte[]? Data { get; set; } = null;

        public byte[]? Header { get; set; } = null;
    }
#endif
}
