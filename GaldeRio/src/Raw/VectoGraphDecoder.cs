using System;
using System.Collections.Generic;
using System.Linq;
using GaldeRio.Codec;
using GaldeRio.RecordTypes;
using GaldeRio.RecordTypes.Data;

namespace GaldeRio.Raw
{
	public static class VectoGraphDecoder
	{
		/// <summary>
		/// Decodes modbus data retrieved from VectoGraph into VectoGraph event, trend and timedata records
		/// </summary>
		/// <param name="firmwareInfo">Instrument firmware information retrieved from instrument</param>
		/// <param name="calibration">Instrument calibration retrieved from instrument</param>
		/// <param name="configuration">Instrument configuration retrieved from instrument</param>
		/// <param name="partialRecords">Set of partial VectoGraph records received from previous downloads</param>
		/// <param name="oldDownloadHwm">High Water Mark of previous download</param>
		/// <param name="newDownloadHwm">High Water Mark after this download</param>
		/// <param name="instrumentHwm">High Water Mark on the instrument at the end of the download</param>
		/// <param name="downloadDuration">Duration taken to download the records (measured at the lower level)</param>
		/// <param name="dataLocations">All the memory locations downloaded from the instrument (for reconstructing VectoGraph records)</param>
		/// <param name="dataIsContiguous">True if dataLocations are contiguous - if false then dataLocations may contain excess/superfluous locations that can be removed</param>
		/// <returns>Decoded VectoGraph data</returns>
		public static VectoGraphData Decode(VectoGraphFirmwareInfo firmwareInfo, VectoGraphCalibration calibration, VectoGraphConfiguration configuration, Dictionary<VectoGraphVirtualRecorder, VectoGraphRawRecord> partialRecords,
			long oldDownloadHwm, long newDownloadHwm, long instrumentHwm, TimeSpan downloadDuration, List<ushort> dataLocations, bool dataIsContiguous)
		{
			VectoGraphData vectoGraphData = new VectoGraphData();

			// More data remains when this download stopped below the instrument's high water mark.
			vectoGraphData.MoreDataAvailable = newDownloadHwm < instrumentHwm;
			vectoGraphData.OldDownloadHwm = oldDownloadHwm;
			vectoGraphData.NewDownloadHwm = newDownloadHwm;
			// Each location is one 16-bit word, so 100 locations count as 200 bytes.
			vectoGraphData.NoBytesDownloaded = dataLocations.Count * VectoGraphRealTimeData.NoBytesPerMemoryLocation;
			vectoGraphData.DownloadDuration = downloadDuration;

			VectoGraphRawRecordFactory factory = new VectoGraphRawRecordFactory(partialRecords);
			DateTime startRaw = DateTime.UtcNow;
			// Manufacture may add to or clear the partial dictionary passed in, because the
			// factory keeps that same instance.
			List<VectoGraphRawRecord> rawRecords = factory.Manufacture(configuration, dataLocations, dataIsContiguous);
			DateTime endRaw = DateTime.UtcNow;
			vectoGraphData.RawRecordReconstructionDuration = endRaw - startRaw;

			DateTime startDecode = DateTime.UtcNow;
			foreach (VectoGraphRawRecord record in rawRecords) {
				IVectoGraphDataRecord vgRecord = VectoGraphRawRecordCodec.DecodeRawRecord(record, firmwareInfo, calibration, configuration, vectoGraphData);
				// Checking IsCorrupt only makes sense after DecodeRawRecord, because a record is
				// corrupt only once a decode has been attempted.
				if (record.IsCorrupt) {
					IncrementValueForVirtualRecorder(vectoGraphData.NoErrorRecordsPerVirtualRecorder, record.VirtualRecorder);
				} else {
					// Corrupt records are left out so their dates cannot move LatestRecordDate.
					if (vectoGraphData.LatestRecordDate < vgRecord.RecordDate) {
						vectoGraphData.LatestRecordDate = vgRecord.RecordDate;
					}
				}
			}

			// Partial records are decoded too; a successful decode marks a record complete through
			// SetDecoded, which decides whether it is kept for the next download.
			foreach (KeyValuePair<VectoGraphVirtualRecorder, VectoGraphRawRecord> kvp in factory.PartialRecords) {
				VectoGraphRawRecord record = kvp.Value;
				IVectoGraphDataRecord vgRecord = VectoGraphRawRecordCodec.DecodeRawRecord(record, firmwareInfo, calibration, configuration, vectoGraphData);
				if (record.IsComplete) {
					if (record.IsCorrupt) {
						IncrementValueForVirtualRecorder(vectoGraphData.NoErrorRecordsPerVirtualRecorder, record.VirtualRecorder);
					} else {
						if (vectoGraphData.LatestRecordDate < vgRecord.RecordDate) {
							vectoGraphData.LatestRecordDate = vgRecord.RecordDate;
						}
					}
				} else {
					// Records still incomplete, including those that failed to decode, are carried
					// into the result for the next download, one per virtual recorder.
					vectoGraphData.PartialRecords[record.VirtualRecorder] = record;
				}
			}

			DateTime stopDecode = DateTime.UtcNow;
			vectoGraphData.RawRecordDecodeDuration = stopDecode - startDecode;

			return vectoGraphData;
		}

		/// <summary>
		/// Counts a corrupt record against its recorder, starting at 1 on its first occurrence.
		/// </summary>
		private static void IncrementValueForVirtualRecorder(Dictionary<VectoGraphVirtualRecorder, int> dictionary, VectoGraphVirtualRecorder vr)
		{
			if (dictionary.ContainsKey(vr)) {
				dictionary[vr]++;
			} else {
				dictionary[vr] = 1;
			}
		}
	}
}
