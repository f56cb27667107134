/*
 * Groups decoded memory words into raw records for each virtual recorder. Records still open at
 * the end of a call are kept in PartialRecords, so a later call with contiguous data continues
 * them. That dictionary can be supplied through the constructor to resume earlier state.
 */
using ProvoGraphLib.Codec;
using ProvoGraphLib.RecordTypes;
using System.Collections.Generic;

namespace ProvoGraphLib.Raw
{
    public class ProvoGraphRawRecordFactory
    {
        private Dictionary<ProvoGraphVirtualRecorder, ProvoGraphRawRecord> _partialRecords = new Dictionary<ProvoGraphVirtualRecorder, ProvoGraphRawRecord>();

        /// <summary>
        /// The supplied dictionary is used by reference, so the factory and the caller share and
        /// change the same instance.
        /// </summary>
        public ProvoGraphRawRecordFactory(Dictionary<ProvoGraphVirtualRecorder, ProvoGraphRawRecord> partialRecords = null)
        {
            if (partialRecords != null)
            {
                _partialRecords = partialRecords;
            }
        }

        public Dictionary<ProvoGraphVirtualRecorder, ProvoGraphRawRecord> PartialRecords { get { return _partialRecords; } }

        public List<ProvoGraphRawRecord> Manufacture(ProvoGraphConfiguration configuration, List<ushort> locations, bool dataIsContiguous)
        {
            var result = new List<ProvoGraphRawRecord>();
            // Open records cannot continue across a gap in the data, so every partial record is
            // closed and returned before any new words are processed.
            if (!dataIsContiguous)
            {
                foreach (var partialRecord in _partialRecords)
                {
                    var partialRecordToComplete = partialRecord.Value;
                    partialRecordToComplete.IsComplete = true;
                    result.Add(partialRecordToComplete);
                }
                _partialRecords.Clear();
            }

            foreach (var location in locations)
            {
                var vr = ProvoGraphMemoryLocationCodec.DecodeVR(location);
                var isRecordStart = ProvoGraphMemoryLocationCodec.DecodeIsRecordStart(location);
                var value = ProvoGraphMemoryLocationCodec.DecodeValue(location);

                ProvoGraphRawRecord rawRecord = null;
                var hasExistingRecord = _partialRecords.TryGetValue(vr, out rawRecord);
                // A word joins a record only if its recorder already has one open or the word
                // starts a new one; continuation words with no open record are dropped. A start
                // word closes any open record first. For one recorder, start 5, then 6, then start
                // 7 returns [5, 6] and leaves [7] open.
                if (hasExistingRecord || isRecordStart)
                {
                    if (hasExistingRecord && isRecordStart)
                    {
                        rawRecord.IsComplete = true;
                        result.Add(rawRecord);
                        rawRecord = null;
                    }

                    if (rawRecord == null)
                    {
                        rawRecord = new ProvoGraphRawRecord(vr, null);
                        _partialRecords[vr] = rawRecord;
                    }

                    rawRecord.Data.Add(value);
                }
            }
            return result;
        }
    }
}
