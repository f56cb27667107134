/*
 * Turns a PQDif file, byte array or reader into meter-point records by running three decoders in a
 * chain (physical, then logical, then data), each taking the previous stage's output. Encode runs
 * the matching encoders in reverse order and always compresses with CompressionLevel.Optimal.
 */
using System.IO.Compression;
using PQDif.Data;

namespace PQDif.Codec
{
    public static class PQDifCodec
    {
        #region [ Methods ]

        public static List<PQDifMeterPointRecord> Decode(string fileFullName)
        {
            return PQDifDataDecoder.Decode(PQDifLogicalDecoder.Decode(PQDifPhysicalDecoder.Decode(fileFullName)));
        }

        public static List<PQDifMeterPointRecord> Decode(byte[] bytes)
        {
            return PQDifDataDecoder.Decode(PQDifLogicalDecoder.Decode(PQDifPhysicalDecoder.Decode(bytes)));
        }

        public static List<PQDifMeterPointRecord> Decode(BinaryReader reader)
        {
            return PQDifDataDecoder.Decode(PQDifLogicalDecoder.Decode(PQDifPhysicalDecoder.Decode(reader)));
        }

        /// <summary>
        /// trendMaxRecordsPerObservation goes only to the data stage, which uses it to cap trend
        /// records per observation.
        /// </summary>
        public static byte[] Encode(string tagFileName, IEnumerable<PQDifMeterPointRecord> meterPoints, int trendMaxRecordsPerObservation)
        {
            return PQDifPhysicalEncoder.Encode(PQDifLogicalEncoder.Encode(PQDifDataEncoder.Encode(tagFileName, meterPoints, trendMaxRecordsPerObservation)), CompressionLevel.Optimal);
        }
        #endregion
    }
}
