/*
 * Reads and writes blob decoders, field mappers and decoder sets by string key, and checks whether
 * sets or decoders exist. Two members take a Dictionary<int, DecoderSet> cache held by the caller
 * together with segment ids. UpdateDecoderSets also takes the caller's connection and transaction.
 */
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using System.Collections.Generic;
using System.Data;

namespace Osprey.Common.Interfaces.Services
{
    public interface IBlobDecoderDal
    {
        BlobDecoder GetBlobDecoder(string decoderKey);
        FieldMapper GetFieldMapper(FieldMapperTypes type);

        void InsertBlobDecoder(BlobDecoderTypes decoderType, BlobDecoder decoder, string decoderSetKey);
        void InsertFieldMapper(FieldMapperTypes type, FieldMapper mapper);

        bool BlobDecoderSetExists(string key);
        bool BlobDecoderExists(string key);
        void InsertBlobDecoderSet(string setKey, string[] decoderKeys);

        void UpdateDecoderSets(Dictionary<int, DecoderSet> decoderCache, IEnumerable<int> ospreySegmentIds, IDbConnection connection, IDbTransaction transaction);

        DecoderSet GetDecoderSet(string decoderSetKey);
        DecoderSet GetDecoderSet(Dictionary<int, DecoderSet> blockDecoderCache, int osperySegmentID);

    }
}
