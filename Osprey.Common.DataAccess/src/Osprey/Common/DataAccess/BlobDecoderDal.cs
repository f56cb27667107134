using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// The blob decoders the meters hand over (BLOB_DECODERS, grouped into the sets of
    /// BLOB_DECODER_SETS / _SET_MEMBERS that segments name) and the field mappers that map decoded
    /// fields to the columns of the measurement tables (FIELD_MAPPERS).
    /// A decoder is stored as the DataContractSerializer XML it travels in (as the meter store keeps
    /// it, without the meter's zlib wrapping, the column being text); a field mapper as its
    /// binary-formatter image ([Serializable] FieldMapper). Decoders never change under a key, so
    /// the ones read are kept for the process.
    /// </summary>
    [Export(typeof(IBlobDecoderDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class BlobDecoderDal : DalBase<IOspreySqlProvider>, IBlobDecoderDal
    {
        private static readonly ConcurrentDictionary<string, BlobDecoder> _decoderCache = new ConcurrentDictionary<string, BlobDecoder>();

        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        public BlobDecoder GetBlobDecoder(string decoderKey)
        {
            if (_decoderCache.TryGetValue(decoderKey, out var cached))
                return cached;
            var decoder = ExecuteReaderSingle(SqlProvider.GetBlobDecoder(), decoderKey, ToDecoderKeyParams, ToBlobDecoder);
            if (decoder == null)
                throw new Exception("No decoder found for key: " + decoderKey);
            return decoder;
        }

        /// <summary>
        /// Null when no mapper of that type is stored.
        /// </summary>
        public FieldMapper GetFieldMapper(FieldMapperTypes type)
        {
            var image = ExecuteReaderSingle(SqlProvider.GetFieldMapper(), type, ToFieldMapperTypeParams,
                reader => reader.IsDBNull(reader.GetOrdinal("FIELD_MAPPER")) ? null : (byte[])reader.GetValue(reader.GetOrdinal("FIELD_MAPPER")));
            if (image == null)
                return null;
            using (var stream = new MemoryStream(image))
                return (FieldMapper)new BinaryFormatter().Deserialize(stream);
        }

        /// <summary>
        /// Stores the decoder under its key and names it a member of the set it came with.
        /// </summary>
        public void InsertBlobDecoder(BlobDecoderTypes decoderType, BlobDecoder decoder, string decoderSetKey)
        {
            using (var connection = CreateConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    ExecuteUpdate(SqlProvider.InsertBlobDecoder(), decoder, d => new[]
                    {
                        DbParameterMapping.Create("BLOB_DECODER_KEY", DbType.String, d.DecoderKey),
                        DbParameterMapping.Create("BLOB_DECODER", DbType.String, Serialize(d)),
                        DbParameterMapping.Create("BLOB_DECODER_TYPE", DbType.Int32, (int)decoderType)
                    }, connection, transaction);
                    if (decoderSetKey != null)
                        InsertSetMember(decoderSetKey, decoder.DecoderKey, connection, transaction);
                    transaction.Commit();
                }
            }
            _decoderCache[decoder.DecoderKey] = decoder;
        }

        public void InsertFieldMapper(FieldMapperTypes type, FieldMapper mapper)
        {
            byte[] image;
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, mapper);
                image = stream.ToArray();
            }
            ExecuteUpdate(SqlProvider.InsertFieldMapper(), type, t => new[]
            {
                DbParameterMapping.Create("FIELD_MAPPER_TYPE", DbType.Int32, (int)t),
                DbParameterMapping.Create("FIELD_MAPPER", DbType.Binary, image)
            });
        }

        public bool BlobDecoderSetExists(string key)
        {
            return ExecuteScalar<string, int>(SqlProvider.GetBlobDecoderSetCount(), key,
                k => new[] { DbParameterMapping.Create("BLOB_DECODER_SET_KEY", DbType.String, k) }) > 0;
        }

        public bool BlobDecoderExists(string key)
        {
            return ExecuteScalar<string, int>(SqlProvider.GetBlobDecoderCount(), key, ToDecoderKeyParams) > 0;
        }

        /// <summary>
        /// The set and its members in one transaction.
        /// </summary>
        public void InsertBlobDecoderSet(string setKey, string[] decoderKeys)
        {
            using (var connection = CreateConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    ExecuteUpdate(SqlProvider.InsertBlobDecoderSet(), setKey,
                        k => new[] { DbParameterMapping.Create("BLOB_DECODER_SET_KEY", DbType.String, k) }, connection, transaction);
                    foreach (var decoderKey in decoderKeys)
                        InsertSetMember(setKey, decoderKey, connection, transaction);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Adds to the cache the decoder sets of the segments it lacks, read on the caller's
        /// connection and transaction (the segments may be written in that transaction). A segment
        /// without a decoder set is left out.
        /// </summary>
        public void UpdateDecoderSets(Dictionary<int, DecoderSet> decoderCache, IEnumerable<int> ospreySegmentIds, IDbConnection connection, IDbTransaction transaction)
        {
            foreach (var segmentId in ospreySegmentIds)
            {
                if (decoderCache.ContainsKey(segmentId))
                    continue;
                var set = ReadSegmentDecoderSet(segmentId, connection, transaction);
                if (set != null)
                    decoderCache[segmentId] = set;
            }
        }

        /// <summary>
        /// Throws when the set holds no decoder.
        /// </summary>
        public DecoderSet GetDecoderSet(string decoderSetKey)
        {
            var set = new DecoderSet(decoderSetKey);
            foreach (var member in ExecuteReader(SqlProvider.GetBlobDecoderSet(), decoderSetKey,
                         k => new[] { DbParameterMapping.Create("BLOB_DECODER_SET_KEY", DbType.String, k) }, ToTypedDecoder))
            {
                set[member.Item1] = member.Item2;
            }

            if (set.Count == 0)
                throw new Exception("No blob decoder set found for key " + decoderSetKey);
            return set;
        }

        /// <summary>
        /// From the caller's cache, else read and added to it; throws when the segment names no
        /// decoder set.
        /// </summary>
        public DecoderSet GetDecoderSet(Dictionary<int, DecoderSet> blockDecoderCache, int ospreySegmentID)
        {
            if (blockDecoderCache.TryGetValue(ospreySegmentID, out var cached))
                return cached;
            using (var connection = CreateConnection())
            {
                connection.Open();
                var set = ReadSegmentDecoderSet(ospreySegmentID, connection, null);
                if (set == null)
                    throw new Exception("No blob decoder set found for segment " + ospreySegmentID);
                blockDecoderCache[ospreySegmentID] = set;
                return set;
            }
        }

        #region Helpers

        private DecoderSet ReadSegmentDecoderSet(int segmentId, IDbConnection connection, IDbTransaction transaction)
        {
            DecoderSet set = null;
            using (var command = connection.CreateDbCommand())
            {
                command.Transaction = transaction;
                command.CommandText = SqlProvider.GetBlobDecoderSetBySegmentID();
                command.AddNewParameter("SEG_ID", DbType.Int32, segmentId);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        set = set ?? new DecoderSet(reader.GetField<string>("BLOB_DECODER_SET_KEY"));
                        var member = ToTypedDecoder(reader);
                        set[member.Item1] = member.Item2;
                    }
                }
            }
            return set;
        }

        private void InsertSetMember(string setKey, string decoderKey, IDbConnection connection, IDbTransaction transaction)
        {
            ExecuteUpdate(SqlProvider.InsertBlobDecoderSetMember(), Tuple.Create(setKey, decoderKey), p => new[]
            {
                DbParameterMapping.Create("BLOB_DECODER_SET_KEY", DbType.String, p.Item1),
                DbParameterMapping.Create("BLOB_DECODER_KEY", DbType.String, p.Item2)
            }, connection, transaction);
        }

        private static string Serialize(BlobDecoder decoder)
        {
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder))
                new DataContractSerializer(typeof(BlobDecoder)).WriteObject(writer, decoder);
            return builder.ToString();
        }

        private static BlobDecoder ToBlobDecoder(IDataReader reader)
        {
            var key = reader.GetField<string>("BLOB_DECODER_KEY");
            return _decoderCache.GetOrAdd(key, k =>
            {
                using (var xml = XmlReader.Create(new StringReader(reader.GetField<string>("BLOB_DECODER"))))
                {
                    var decoder = (BlobDecoder)new DataContractSerializer(typeof(BlobDecoder)).ReadObject(xml);
                    decoder.InitializeFieldDecoders();
                    return decoder;
                }
            });
        }

        /// <summary>
        /// The set holds a decoder under the type it was stored with.
        /// </summary>
        private static Tuple<BlobDecoderTypes, BlobDecoder> ToTypedDecoder(IDataReader reader)
        {
            return Tuple.Create((BlobDecoderTypes)reader.GetField<int>("BLOB_DECODER_TYPE"), ToBlobDecoder(reader));
        }

        private static IEnumerable<DbParameterMapping> ToDecoderKeyParams(string key)
        {
            return new[] { DbParameterMapping.Create("BLOB_DECODER_KEY", DbType.String, key) };
        }

        private static IEnumerable<DbParameterMapping> ToFieldMapperTypeParams(FieldMapperTypes type)
        {
            return new[] { DbParameterMapping.Create("FIELD_MAPPER_TYPE", DbType.Int32, (int)type) };
        }

        #endregion
    }
}
