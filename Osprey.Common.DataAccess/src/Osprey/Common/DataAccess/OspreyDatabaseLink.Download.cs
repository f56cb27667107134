using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// The download side of the database link: PrepareForDownload fixes the high waters and starts
    /// the dump (LoadDataForDbLinkToCentral), Read hands it out in pieces of at most count bytes,
    /// IsDownloadComplete tells when a read found none of it left.
    /// </summary>
    public partial class OspreyDatabaseLink
    {
        [Import(typeof(IOspreySqlProvider))]
        private IOspreySqlProvider _meterStorageProvider;

        [Import(typeof(IOspreyConfigDal))]
        private IOspreyConfigDal _configuration;

        private List<DbLinkTableHighWater> _tableHighWater = new List<DbLinkTableHighWater>();

        private IEnumerator<byte[]> _dump;
        private byte[] _current;
        private int _currentOffset;
        private bool _complete = true;

        public void PrepareForDownload(List<DbLinkTableHighWater> highwaterMarks, bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            _dump?.Dispose();
            _tableHighWater = highwaterMarks ?? new List<DbLinkTableHighWater>();
            // Every table of the dump needs an entry: its high water moves up as rows are read.
            foreach (var table in _meterStorageProvider.ExportMetaTableNames)
                AddHighWaterEntry(table);
            foreach (var table in _meterStorageProvider.DataTableNames)
                AddHighWaterEntry(table);
            _dump = LoadDataForDbLinkToCentral().GetEnumerator();
            _current = null;
            _currentOffset = 0;
            _complete = false;
        }

        private void AddHighWaterEntry(string table)
        {
            if (!_tableHighWater.Exists(h => h.TableName == table))
                _tableHighWater.Add(new DbLinkTableHighWater { TableName = table, Highwater = 0 });
        }

        public byte[] Read(int count)
        {
            var result = new List<byte>();
            while (!_complete && result.Count < count)
            {
                if (_current == null || _currentOffset >= _current.Length)
                {
                    // Complete once a read finds nothing left: the reader may still hold the last piece (the
                    // importer asks IsDownloadComplete before each table it decodes).
                    if (_dump == null || !_dump.MoveNext())
                    {
                        _complete = result.Count == 0;
                        break;
                    }
                    _current = _dump.Current;
                    _currentOffset = 0;
                    continue;
                }
                int take = Math.Min(count - result.Count, _current.Length - _currentOffset);
                var piece = new byte[take];
                Buffer.BlockCopy(_current, _currentOffset, piece, 0, take);
                result.AddRange(piece);
                _currentOffset += take;
            }
            return result.ToArray();
        }

        public bool IsDownloadComplete()
        {
            return _complete;
        }

        public void Dispose()
        {
            _dump?.Dispose();
            _dump = null;
            _complete = true;
        }
    }
}
