using System.Collections.Generic;
using GaldeRio.Codec;
using GaldeRio.Raw;
using GaldeRio.RecordTypes;

namespace GaldeRio.Raw
{
	/// <summary>
	/// Splits the downloaded words into records per virtual recorder and keeps any unfinished ones
	/// between calls.
	/// </summary>
	public class VectoGraphRawRecordFactory
	{
		private Dictionary<VectoGraphVirtualRecorder, VectoGraphRawRecord> _partialRecords = new Dictionary<VectoGraphVirtualRecorder, VectoGraphRawRecord>();

		public VectoGraphRawRecordFactory(Dictionary<VectoGraphVirtualRecorder, VectoGraphRawRecord> partialRecords = null)
		{
			if (partialRecords != null) {
				// The caller's dictionary is used directly, so changes made here show through
				// PartialRecords.
				_partialRecords = partialRecords;
			}
		}


		public Dictionary<VectoGraphVirtualRecorder, VectoGraphRawRecord> PartialRecords {
			get { return _partialRecords; }
		}

		public List<VectoGraphRawRecord> Manufacture(VectoGraphConfiguration configuration, List<ushort> locations, bool dataIsContiguous)
		{
			List<VectoGraphRawRecord> completeRecords = new List<VectoGraphRawRecord>();

			// Clearing the partials here means a record that was cut off is decoded as it stands
			// and never joined with later words.
			if (!dataIsContiguous) { // downloads are not guaranteed to be contiguous (when using optional fixed_size validation params in the API) - if they're not contiguous, we reset the partial records, and set all to complete to decode what we've received to date (rather than waiting for the next download to complete it). 
				foreach (KeyValuePair<VectoGraphVirtualRecorder, VectoGraphRawRecord> kvp in _partialRecords) { // force existing incomplete records that we already have to be complete 
					VectoGraphRawRecord rawRecord = kvp.Value;
					rawRecord.IsComplete = true;
					completeRecords.Add(rawRecord);
				}
				_partialRecords.Clear();
			}

			foreach (ushort location in locations) {
				VectoGraphVirtualRecorder vr = VectoGraphMemoryLocationCodec.DecodeVR(location, configuration);
				bool isRecordStart = VectoGraphMemoryLocationCodec.DecodeIsRecordStart(location);
				int value = VectoGraphMemoryLocationCodec.DecodeValue(location);

				VectoGraphRawRecord vgRecord;
				bool partials = _partialRecords.TryGetValue(vr, out vgRecord);
				// Words from a recorder with no open record and no start flag belong to a record
				// whose start was never received, so they are dropped.
				if (partials || isRecordStart) {
					if (partials && isRecordStart) { // there are partial record(s) for this virtual recorder, and record has started again id est previous record was never completed - complete and return any previous partial record 
						vgRecord.IsComplete = true;
						completeRecords.Add(vgRecord);
						vgRecord = null;
					}
					// The new record is placed in the partial set straight away; it only becomes
					// complete once another start word arrives for the same recorder.
					if (vgRecord == null) {
						vgRecord = new VectoGraphRawRecord(vr);
						_partialRecords[vr] = vgRecord;
					}

					vgRecord.Data.Add(value);
				}
			}
			// Only records that were closed are returned; any record still open stays in
			// PartialRecords.
			return completeRecords;
		}
	}
}
