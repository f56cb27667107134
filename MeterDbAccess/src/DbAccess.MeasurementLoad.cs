/*
 * Loads measurement rows from a SQLite meter database into column-array tables for frequency
 * bands, small signals, user-defined records, frequency data, billing totals and synchrophasors.
 * Most kinds have two overloads: a time-window overload and an ID-range overload. The time-window
 * overload converts the start and stop times to stored timestamps and finds the lowest ID at or
 * after the start and the highest ID at or before the stop, both above the high-water mark. It
 * then passes that range to the ID-range overload. The ID-range overload reads rows with IDs in
 * (highwater, maxID], adds the caller's meter point filter, and fills preallocated arrays up to a
 * configured cap. It records segment or meter point IDs in the caller's set and returns how many
 * IDs remain past the last row read.
 */
using Ionic.Zlib;
using ZlibStream = Ionic.Zlib.ZlibStream;
using MoonSharp.Interpreter;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace MeterDbAccess
{
	public static partial class DbAccess
	{
		/// <summary>
		/// Returns 0 and a zero-length table when frequency bands are turned off or their decoders
		/// are unavailable. Otherwise the return value counts the IDs left after the last row read,
		/// so a later call can continue from there.
		/// </summary>
		private static int LoadFreqBands(int highwater, int maxID, HashSet<int> segmentIDs, out FreqBandsMeterTable freqBands, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
		{
			if (!downloadSettings.GetFreqBands)
			{
				freqBands = new FreqBandsMeterTable(0);
				return 0;
			}

			using (var sqlCommand = dbDataConnection.CreateCommand())
			{
				int row = 0;
				// meterpointWhereClause is pasted in after the ID range, so it must be empty or
				// begin with a conjunction such as AND.
				sqlCommand.CommandText = $"SELECT FreqBandID, MeterPointID, SegmentID, MeterIndex, Timestamp, TrendPeriod, HasMinMax, HasCurrentData, FreqBand, FreqBandMinMax FROM FreqBands WHERE FreqBandID > {highwater} and FreqBandID <= {maxID} {meterpointWhereClause}";
				// Keeps only rows whose TrendPeriod is exactly 600000, which drops every other
				// trend period.
				if (downloadSettings.DisableHFTrends)
					sqlCommand.CommandText += " AND TrendPeriod = 600000";
				// The arrays are sized to the row cap up front, and MaxRow later records how many
				// slots were actually filled.
				freqBands = new FreqBandsMeterTable(downloadSettings.MaxFreqBandRowsOnLoad);

				BlobDecoder freqBandDecoder, freqBandMinMaxDecoder;
				// Both decoders come from the current decoder set, and the two are needed
				// together: the band blob and the min/max blob.
				if(!TryGetBlobDecoder(CurrentDecoderSet, BlobDecoderTypes.FreqBands, out freqBandDecoder) || !TryGetBlobDecoder(CurrentDecoderSet, BlobDecoderTypes.FreqBandsMinMax, out freqBandMinMaxDecoder))
				{
					// On Unix a missing decoder is a hard error. On other platforms the method
					// quietly returns an empty table and 0 remaining.
					if (Environment.OSVersion.Platform == PlatformID.Unix)
						throw new Exception("Unable to load frequencyband decoders for " + CurrentDecoderSet);
					freqBands = new FreqBandsMeterTable(0);
					return 0;
				}

				// Maps a segment ID to its scale factors. The loop checks this map before asking
				// the database through LoadScaleFactors.
				Dictionary<int, ScaleFactors> ScaleFactorsCache = new Dictionary<int, ScaleFactors>();
				using (var fbreader = sqlCommand.ExecuteReader())
				{
					// The cap is checked before Read, so no row is consumed and then dropped once
					// the table is full. Rows past the cap are reflected in the returned
					// remainder.
					while (row < downloadSettings.MaxFreqBandRowsOnLoad && fbreader.Read())
					{
						// row is advanced straight away. Each skip path below calls row-- so the
						// next good row reuses slot i and overwrites whatever was partly written
						// there.
						int i = row++;
						freqBands.FreqBandID[i] = fbreader.GetField<int>(0);
						freqBands.MeterPointID[i] = fbreader.GetField<int>(1);
						freqBands.SegmentID[i] = fbreader.GetField<int>(2);
						freqBands.MeterIndex[i] = fbreader.GetField<byte>(3);
						freqBands.Timestamp[i] = DuoData.ConvertTimestamp(fbreader.GetField<long>(4));
						freqBands.TrendPeriod[i] = fbreader.GetField<int>(5);
						freqBands.HasMinMax[i] = fbreader.GetField<bool>(6);
						freqBands.HasCurrentData[i] = fbreader.GetField<bool>(7);
						segmentIDs.Add(freqBands.SegmentID[i]);
						// The high-water mark and the segment set are updated before the
						// scale-factor and decompression steps. A row that is later skipped
						// therefore still advances the mark and still adds its segment.
						if (freqBands.FreqBandID[i] > highwater) highwater = freqBands.FreqBandID[i]; // Advance the high-water mark

						//Get scaling factors for demasking
						if(!ScaleFactorsCache.TryGetValue(freqBands.SegmentID[i], out var ScaleFactor))
						{
							using (var sfCommand = dbDataConnection.CreateCommand())
							{
								// The segment ID goes in as a string, and the result is looked up
								// by the integer segment ID.
								var scaleResults = LoadScaleFactors(sfCommand, freqBands.SegmentID[i].ToString());
								if (!scaleResults.TryGetValue(freqBands.SegmentID[i], out ScaleFactor))
								{
									//If we can't load the scale factor, skip this frequency band because we can't decode it
									_logger.Warn(OspreyCommonLogs.UnableToLoadScaleFactor, "Unable to load scale factors for segment ID {0}: not decoding freqband at {1}", null, freqBands.SegmentID[i], DuoData.ConvertTimestamp(freqBands.Timestamp[i]));
									row--;
									continue;
								}
							}
						}

						byte[] decompressedData;
						try
						{
							// Column 8 holds a zlib-compressed blob. A decompression failure is
							// logged, and that row is skipped without stopping the load.
							decompressedData = ZlibStream.UncompressBuffer(fbreader.GetField<byte[]>(8));
						}
						catch (Exception ex)
						{
							_logger.Warn(OspreyCommonLogs.UnableToDecodeFreqBand, "Error reading freqband at {0} row {1}", ex, freqBands.Timestamp[i], freqBands.FreqBandID[i]);
							row--;
							continue;
						}
						// The integer is read at byte offset 8 of the decompressed buffer. For
						// example, a stored 3000 becomes a Period of 3000 * 0.2 = 600.
						freqBands.Period[i] = BitConverter.ToInt32(decompressedData, 8) * 0.2; // Stored as an integer number of 5Hz samples.

						// The same decompressed buffer, the segment's scale factors and the row's
						// current-data flag drive the harmonic decoding for this band.
						freqBands.FreqBands[i] = freqBandDecoder.DecodeHarmonics(decompressedData, null, ScaleFactor, freqBands.HasCurrentData[i], true, freqBands.Timestamp[i], freqBands.MeterPointID[i], freqBands.SegmentID[i]);

						var minMaxData = fbreader.GetField<byte[]>(9);
						// A null min/max blob leaves FreqBandsMinMax[i] unset. Only non-null blobs
						// are decompressed and decoded with the min/max decoder.
						if (minMaxData != null)
						{
							decompressedData = ZlibStream.UncompressBuffer(minMaxData);
							freqBands.FreqBandsMinMax[i] = freqBandMinMaxDecoder.DecodeHarmonics(decompressedData, null, ScaleFactor, freqBands.HasCurrentData[i], true, freqBands.Timestamp[i], freqBands.MeterPointID[i], freqBands.SegmentID[i]);
						}
					}
				}
				freqBands.MaxRow = row;

				int remains;
				// With a finite maxID the remainder is the gap to that ID. For example, maxID 500
				// with the last read ID at 420 gives 80.
				if (maxID < int.MaxValue)
					remains = maxID - highwater;
				else
				{
					// When maxID is int.MaxValue there is no upper bound, so the table's largest
					// row id is used instead. ifnull turns an empty table into 0.
					sqlCommand.CommandText = "select ifnull(max(_ROWID_),0) from FreqBands";
					remains = Convert.ToInt32(sqlCommand.ExecuteScalar()) - highwater;

				}
				// Clamped so the caller never sees a negative count, for example when no row was
				// read and highwater is above the table's largest row id.
				if (remains < 0)
					remains = 0;
				return remains;
			}
		}

		/// <summary>
		/// Time-window entry point: maps highwaterTime..stopTime to an ID range and hands it to the
		/// ID-range overload, which does the actual loading.
		/// </summary>
		private static int LoadSmallSignals(int highwaterMark, DateTime highwaterTime, DateTime stopTime, HashSet<int> segmentIDs, out SmallSignalsMeterTable smallSignals, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
		{
			if (!downloadSettings.GetSmallSignals)
			{
				smallSignals = new SmallSignalsMeterTable(0);
				return (0);
			}

			using (var sqlCommand = dbDataConnection.CreateCommand())
			{
				var stopTimeStamp = DuoData.ConvertTimestamp(stopTime);
				var highWaterTimestamp = DuoData.ConvertTimestamp(highwaterTime);
				// Both bounding queries also require SmallSignalID > highwaterMark, so rows
				// already loaded are left out even if they fall inside the window.
				sqlCommand.CommandText = $"SELECT SmallSignalID FROM SmallSignals WHERE Timestamp >= {highWaterTimestamp} AND SmallSignalID > {highwaterMark}";

				// Find the first row within the time range to start accessing
				int? startRow = QueryReaderGetMin(sqlCommand);
				// No row at or after the start time means there is nothing to load, so the method
				// returns an empty table and 0.
				if (startRow == null)
				{
					smallSignals = new SmallSignalsMeterTable(0);
					return (0);
				}

				// Back up the starting row since when loading smallsignals we always want the single datapoint before our time range as well so we can interpolate the results
				int startRowAdjusted = (int)startRow - 1;

				// Find the last row within the time range to end accessing
				sqlCommand.CommandText = $"SELECT SmallSignalID FROM SmallSignals WHERE Timestamp <= {stopTimeStamp} AND SmallSignalID > {highwaterMark}";
				// The time window is turned into an ID range on the assumption that IDs rise with
				// Timestamp. A null here means no qualifying row is at or before the stop time.
				int? endRow = QueryReaderGetMax(sqlCommand);
				if (endRow == null)
				{
					smallSignals = new SmallSignalsMeterTable(0);
					return (0);
				}

				// The ID-range overload keeps IDs strictly greater than its first argument, so
				// passing startRow - 1 makes startRow itself the first eligible ID. For example,
				// startRow 120 becomes a bound of 119 and ID 120 is read.
				return LoadSmallSignals(startRowAdjusted, (int)endRow, segmentIDs, out smallSignals, meterpointWhereClause, downloadSettings, dbDataConnection);
			}
		}

		/// <summary>
		/// ID-range loader. Unlike the frequency-band loader, it copies the small-signal blobs as
		/// they are and decodes nothing.
		/// </summary>
		private static int LoadSmallSignals(int highwater, int maxID, HashSet<int> segmentIDs, out SmallSignalsMeterTable smallSignals, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
		{
			if (!downloadSettings.GetSmallSignals)
			{
				smallSignals = new SmallSignalsMeterTable(0);
				return (0);
			}

			using (var sqlCommand = dbDataConnection.CreateCommand())
			{
				int row = 0;
				sqlCommand.CommandText = $"SELECT SmallSignalID, MeterPointID, SegmentID, MeterIndex, Timestamp, HasCurrentData, HdStartFreq, VMag, VAng, IMag, IAng, VMagHD, VAngHD, IMagHD, IAngHD FROM SmallSignals WHERE SmallSignalID > {highwater} and SmallSignalID <= {maxID} {meterpointWhereClause}";

				// Preallocated to MaxSmallSignalRowsOnLoad entries. Slots past MaxRow stay at
				// their default values.
				smallSignals = new SmallSignalsMeterTable(downloadSettings.MaxSmallSignalRowsOnLoad);

				using (var reader = sqlCommand.ExecuteReader())
				{
					while (row < downloadSettings.MaxSmallSignalRowsOnLoad && reader.Read())
					{
						int i = row++;
						smallSignals.SmallSignalID[i] = reader.GetField<int>(0);
						smallSignals.MeterPointID[i] = reader.GetField<int>(1);
						smallSignals.SegmentID[i] = reader.GetField<int>(2);
						smallSignals.MeterIndex[i] = reader.GetField<byte>(3);
						smallSignals.Timestamp[i] = DuoData.ConvertTimestamp(reader.GetField<long>(4));
						smallSignals.HasCurrentData[i] = reader.GetField<bool>(5);
						// Columns 6 to 14 are stored as raw byte arrays. Decoding them happens
						// outside this method.
						smallSignals.HdStartFreq[i] = reader.GetField<byte[]>(6);
						smallSignals.VMag[i] = reader.GetField<byte[]>(7);
						smallSignals.VAng[i] = reader.GetField<byte[]>(8);
						smallSignals.IMag[i] = reader.GetField<byte[]>(9);
						smallSignals.IAng[i] = reader.GetField<byte[]>(10);
						smallSignals.VMagHD[i] = reader.GetField<byte[]>(11);
						smallSignals.VAngHD[i] = reader.GetField<byte[]>(12);
						smallSignals.IMagHD[i] = reader.GetField<byte[]>(13);
						smallSignals.IAngHD[i] = reader.GetField<byte[]>(14);
						// Segment IDs are collected into the caller's set, which may already hold
						// IDs from the other loaders.
						segmentIDs.Add(smallSignals.SegmentID[i]);
						if (smallSignals.SmallSignalID[i] > highwater) highwater = smallSignals.SmallSignalID[i]; // Advance the high-water mark
					}
				}
				smallSignals.MaxRow = row;

				int remains;
				// The remainder rule is the same as for frequency bands: the distance to maxID, or
				// to the table's largest row id when there is no upper bound.
				if (maxID < int.MaxValue)
					remains = maxID - highwater;
				else
				{
					sqlCommand.CommandText = "select ifnull(max(_ROWID_),0) from SmallSignals";
					remains = Convert.ToInt32(sqlCommand.ExecuteScalar()) - highwater;

				}
				if (remains < 0)
					remains = 0;
				return remains;
			}
		}

		/// <summary>
		/// Time-window overload for user-defined records. It follows the same start/stop ID search
		/// as the small-signal loader.
		/// </summary>
		private static int LoadUserDefined(int highwaterMark, DateTime highwaterTime, DateTime stopTime, HashSet<int> segmentIDs, out UserDefinedMeterTable userDefined, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
		{
			if (!downloadSettings.GetUserDefined)
			{
				userDefined = new UserDefinedMeterTable(0);
				return 0;
			}

			using (var sqlCommand = dbDataConnection.CreateCommand())
			{
				var stopTimeStamp = DuoData.ConvertTimestamp(stopTime);
				var highWaterTimestamp = DuoData.ConvertTimestamp(highwaterTime);
				// The lower bound combines the time condition with UserDefinedID > highwaterMark.
				sqlCommand.CommandText = $"SELECT UserDefinedID FROM UserDefined WHERE Timestamp >= {highWaterTimestamp} AND UserDefinedID > {highwaterMark}";

				// Find the first row within the time range to start accessing
				int? startRow = QueryReaderGetMin(sqlCommand);
				if (startRow == null)
				{
					userDefined = new UserDefinedMeterTable(0);
					return 0;
				}

				// Back up the starting row so the single datapoint before our time range is included as well
				int startRowAdjusted = (int)startRow - 1;

				// Find the last row within the time range to end accessing
				sqlCommand.CommandText = $"SELECT UserDefinedID FROM UserDefined WHERE Timestamp <= {stopTimeStamp} AND UserDefinedID > {highwaterMark}";
				int? endRow = QueryReaderGetMax(sqlCommand);
				if (endRow == null)
				{
					userDefined = new UserDefinedMeterTable(0);
					return 0;
				}

				// As with small signals, passing startRowAdjusted as the exclusive lower bound
				// makes startRow the first ID read.
				return LoadUserDefined(startRowAdjusted, (int)endRow, segmentIDs, out userDefined, meterpointWhereClause, downloadSettings, dbDataConnection);
			}
		}

		private static int LoadUserDefined(int highwater, int maxID, HashSet<int> segmentIDs, out UserDefinedMeterTable userDefined, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
		{
			if (!downloadSettings.GetUserDefined)
			{
				userDefined = new UserDefinedMeterTable(0);
				return 0;
			}

			using (var sqlCommand = dbDataConnection.CreateCommand())
			{
				int row = 0;
				sqlCommand.CommandText = $"SELECT UserDefinedID, MeterPointID, SegmentID, MeterIndex, Timestamp, HasCurrentData, UserDefinedTypeId, UserDefinedJson FROM UserDefined WHERE UserDefinedID > {highwater} and UserDefinedID <= {maxID} {meterpointWhereClause}";

				// Sized to MaxUserDefinedRowsOnLoad. The loop below stops at that many rows even
				// if the range holds more.
				userDefined = new UserDefinedMeterTable(downloadSettings.MaxUserDefinedRowsOnLoad);

				using (var reader = sqlCommand.ExecuteReader())
				{
					while (row < downloadSettings.MaxUserDefinedRowsOnLoad && reader.Read())
					{
						int i = row++;
						userDefined.UserDefinedID[i] = reader.GetField<int>(0);
						userDefined.MeterPointID[i] = reader.GetField<int>(1);
						userDefined.SegmentID[i] = reader.GetField<int>(2);
						userDefined.MeterIndex[i] = reader.GetField<byte>(3);
						userDefined.Timestamp[i] = DuoData.ConvertTimestamp(reader.GetField<long>(4));
						userDefined.HasCurrentData[i] = reader.GetField<bool>(5);
						userDefined.UserDefinedTypeID[i] = reader.GetField<int>(6);
						// The JSON text is kept as a plain string. Nothing here parses or
						// validates it.
						userDefined.UserDefinedJson[i] = reader.GetString(7);
						segmentIDs.Add(userDefined.SegmentID[i]);
						if (userDefined.UserDefinedID[i] > highwater) highwater = userDefined.UserDefinedID[i]; // Advance the high-water mark
					}
				}
				userDefined.MaxRow = row;

				int remains;
				if (maxID < int.MaxValue)
					remains = maxID - highwater;
				else
				{
					// Used only when there is no upper bound: the largest row id in UserDefined
					// minus the last ID read gives the remainder.
					sqlCommand.CommandText = "select ifnull(max(_ROWID_),0) from UserDefined";
					remains = Convert.ToInt32(sqlCommand.ExecuteScalar()) - highwater;

				}
				if (remains < 0)
					remains = 0;
				return remains;
			}
		}

		/// <summary>
		/// Time-window overload for frequency measurements. It returns an MDATA_10SF table built by
		/// the ID-range overload below.
		/// </summary>
		private static int LoadFrequencyData(int highwaterMark, DateTime highwaterTime, DateTime stopTime, HashSet<int> segmentIDs, out MDATA_10SF frequencyData, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
		{
			if (!downloadSettings.GetFrequencies)
			{
				frequencyData = new MDATA_10SF(0);
				return (0);
			}

			using (var sqlCommand = dbDataConnection.CreateCommand())
			{
				var stopTimeStamp = DuoData.ConvertTimestamp(stopTime);
				var highWaterTimestamp = DuoData.ConvertTimestamp(highwaterTime);
				// Finds the first FrequencyData row at or after the high-water time that is also
				// past the high-water ID.
				sqlCommand.CommandText = $"SELECT FrequencyDataID FROM FrequencyData WHERE Timestamp >= {highWaterTimestamp} AND FrequencyDataID > {highwaterMark}";

				// Find the first row within the time range to start accessing
				int? startRow = QueryReaderGetMin(sqlCommand);
				if (startRow == null)
				{
					frequencyData = new MDATA_10SF(0);
					return (0);
				}

				// Back up the starting row since when loading frequency we want the last datapoint before our time range to start the interpolation
				int startRowAdjusted = ((int)startRow) - 1;

				// Find the last row within the time range to end accessing
				sqlCommand.CommandText = $"SELECT FrequencyDataID FROM FrequencyData WHERE Timestamp <= {stopTimeStamp} AND FrequencyDataID > {highwaterMark}";

				int? endRow = QueryReaderGetMax(sqlCommand);
				if (endRow == null)
				{
					frequencyData = new MDATA_10SF(0);
					return (0);
				}

				// The adjusted start works as an exclusive bound in the ID-range overload, so the
				// row at startRow is the first one loaded.
				return LoadFrequencyData(startRowAdjusted, (int)endRow, segmentIDs, out frequencyData, meterpointWhereClause, downloadSettings, dbDataConnection);
			}
		}

		/// <summary>
		/// ID-range loader for frequency rows. It fills MDATA_10SF columns named in that table's
		/// own convention.
		/// </summary>
		private static int LoadFrequencyData(int highwater, int maxID, HashSet<int> segmentIDs, out MDATA_10SF frequencyData, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
		{
			if (!downloadSettings.GetFrequencies)
			{
				frequencyData = new MDATA_10SF(0);
				return (0);
			}

			using (var sqlCommand = dbDataConnection.CreateCommand())
			{
				int row = 0;
				sqlCommand.CommandText = $"SELECT FrequencyDataID, MeterPointID, SegmentID, MeterIndex, Timestamp, Frequency, NumCycles, Duration FROM FrequencyData WHERE FrequencyDataID > {highwater} and FrequencyDataID <= {maxID} {meterpointWhereClause}";

				// The table is allocated at MaxFrequencyRowsOnLoad. The loop stops when that many
				// rows have been read.
				frequencyData = new MDATA_10SF(downloadSettings.MaxFrequencyRowsOnLoad);
				using (var reader = sqlCommand.ExecuteReader())
				{
					while (row < downloadSettings.MaxFrequencyRowsOnLoad && reader.Read())
					{
						int i = row++;
						frequencyData.FrequencyDataID[i] = reader.GetField<int>(0);
						frequencyData.METER_POINT_ID[i] = reader.GetField<int>(1);
						frequencyData.SEG_ID[i] = reader.GetField<int>(2);
						frequencyData.MeterIndex[i] = reader.GetField<byte>(3);
						frequencyData.MEASUREMENT_DATE_UTC[i] = DuoData.ConvertTimestamp(reader.GetField<long>(4));
						// Frequency is read as a double, while NumCycles and Duration are read as
						// integers.
						frequencyData.M_FREQUENCY[i] = reader.GetDouble(5);
						frequencyData.NumCycles[i] = reader.GetField<int>(6);
						frequencyData.Duration[i] = reader.GetField<int>(7);
						segmentIDs.Add(frequencyData.SEG_ID[i]);
						if (frequencyData.FrequencyDataID[i] > highwater) highwater = frequencyData.FrequencyDataID[i]; // Advance the high-water mark
					}
				}
				int remains;
				if (maxID < int.MaxValue)
					remains = maxID - highwater;
				else
				{
					// With an unbounded maxID, the remainder is measured against the largest row
					// id in FrequencyData.
					sqlCommand.CommandText = "select ifnull(max(_ROWID_),0) from FrequencyData";
					remains = Convert.ToInt32(sqlCommand.ExecuteScalar()) - highwater;

				}
				if (remains < 0)
					remains = 0;
				return remains;
			}
		}
		/// <summary>
		/// Time-window overload for billing. Unlike the other loaders, it collects meter point IDs,
		/// and it first checks that a Billing table exists.
		/// </summary>
		private static int LoadBillingData(int highwaterMark, DateTime highwaterTime, DateTime stopTime, HashSet<int> meterPointIds, out BillingMeterTable billingData, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
		{
			if (!downloadSettings.GetBilling)
			{
				billingData = new BillingMeterTable(0);
				return 0;
			}

			using (var sqlCommand = dbDataConnection.CreateCommand())
			{
				var stopTimeStamp = DuoData.ConvertTimestamp(stopTime);
				var highWaterTimestamp = DuoData.ConvertTimestamp(highwaterTime);
				// Looks the table up in sqlite_master case-insensitively. ExecuteScalar yields
				// null when no such table exists, so minrow stays null and an empty table is
				// returned.
				sqlCommand.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND lower(name)='billing'";
				int? minrow;
				minrow = null;
				if (sqlCommand.ExecuteScalar() != null)
				{
					// Only reached when the Billing table exists; the lower bound pairs the time
					// start with BillingID > highwaterMark.
					sqlCommand.CommandText = $"SELECT BillingID FROM Billing WHERE Timestamp >= {highWaterTimestamp} AND BillingID > {highwaterMark}";

					// Find the first row within the time range to start accessing
					minrow = QueryReaderGetMin(sqlCommand);
				}
				if (minrow == null)
				{
					billingData = new BillingMeterTable(0);
					return 0;
				}

				// Back up the starting row so the single datapoint before our time range is included as well
				int startRow = (int)minrow - 1;

				// Find the last row within the time range to end accessing
				sqlCommand.CommandText = $"SELECT BillingID FROM Billing WHERE Timestamp <= {stopTimeStamp} AND BillingID > {highwaterMark}";
				int? endRow = QueryReaderGetMax(sqlCommand);
				if (endRow == null)
				{
					billingData = new BillingMeterTable(0);
					return 0;
				}

				// meterPointIds, not segment IDs, is passed through because billing rows carry no
				// SegmentID column.
				return LoadBillingData(startRow, (int)endRow, meterPointIds, out billingData, meterpointWhereClause, downloadSettings, dbDataConnection);
			}
		}

		private static int LoadBillingData(int highwater, int maxID, HashSet<int> meterPointIds, out BillingMeterTable billingData, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
		{
			if (!downloadSettings.GetBilling)
			{
				billingData = new BillingMeterTable(0);
				return 0;
			}

			using (var sqlCommand = dbDataConnection.CreateCommand())
			{
				int row = 0;
				// The selected columns include no SegmentID or MeterIndex. Rows are keyed only by
				// meter point and time.
				sqlCommand.CommandText = $"SELECT BillingID, MeterPointID, Timestamp, SampleCount, VAh, Wh, VARh FROM Billing WHERE BillingID > {highwater} and BillingID <= {maxID} {meterpointWhereClause}";

				billingData = new BillingMeterTable(downloadSettings.MaxBillingRowsOnLoad);
				using (var reader = sqlCommand.ExecuteReader())
				{
					while (row < downloadSettings.MaxBillingRowsOnLoad && reader.Read())
					{
						int i = row++;
						billingData.BillingID[i] = reader.GetField<int>(0);
						billingData.MeterPointID[i] = reader.GetField<int>(1);
						billingData.Timestamp[i] = DuoData.ConvertTimestamp(reader.GetField<long>(2));
						// SampleCount is read as a long. The three energy totals are read as
						// doubles into the *Double columns.
						billingData.SampleCount[i] = reader.GetField<long>(3);
						billingData.VAhDouble[i] = reader.GetField<double>(4);
						billingData.WhDouble[i] = reader.GetField<double>(5);
						billingData.VARhDouble[i] = reader.GetField<double>(6);
						if (billingData.BillingID[i] > highwater) highwater = billingData.BillingID[i]; // Advance the high-water mark
						// Collects meter point IDs rather than segment IDs, which matches the set
						// this method receives.
						meterPointIds.Add(billingData.MeterPointID[i]);
					}
				}
				// Instead of setting MaxRow, the table is replaced with TrimToRows(row), sized to
				// the rows actually read.
				billingData = billingData.TrimToRows(row);

				int remains;
				if (maxID < int.MaxValue)
					remains = maxID - highwater;
				else
				{
					// Used when maxID is int.MaxValue: the largest row id in Billing minus the
					// last BillingID read.
					sqlCommand.CommandText = "select ifnull(max(_ROWID_),0) from Billing";
					remains = Convert.ToInt32(sqlCommand.ExecuteScalar()) - highwater;

				}
				if (remains < 0)
					remains = 0;
				return remains;
			}
		}

		/// <summary>
		/// Time-window overload for synchrophasors. Every empty result returns
		/// PhasorsTable.EmptyTable rather than a newly allocated table.
		/// </summary>
		private static int LoadSynchroPhasorData(int highwaterMark, DateTime highwaterTime, DateTime stopTime, HashSet<int> segmentIDs, out PhasorsTable synchroPhasorData, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
		{
			if (!downloadSettings.GetSynchroPhasors)
			{
				synchroPhasorData = PhasorsTable.EmptyTable;
				return 0;
			}

			using (var sqlCommand = dbDataConnection.CreateCommand())
			{
				var stopTimeStamp = DuoData.ConvertTimestamp(stopTime);
				var highWaterTimestamp = DuoData.ConvertTimestamp(highwaterTime);
				// Finds the first Phasors row at or after the high-water time that is also past
				// the high-water ID.
				sqlCommand.CommandText = $"SELECT PhasorID FROM Phasors WHERE Timestamp >= {highWaterTimestamp} AND PhasorID > {highwaterMark}";

				// Find the first row within the time range to start accessing
				int? startRow = QueryReaderGetMin(sqlCommand);
				if (startRow == null)
				{
					synchroPhasorData = PhasorsTable.EmptyTable;
					return 0;
				}

				// Back up the starting row so the single datapoint before our time range is included as well
				int startRowAdjusted = (int)startRow - 1;

				// Find the last row within the time range to end accessing
				sqlCommand.CommandText = $"SELECT PhasorID FROM Phasors WHERE Timestamp <= {stopTimeStamp} AND PhasorID > {highwaterMark}";
				// Finds the last Phasors row at or before the stop time. A null result means the
				// window holds no new rows.
				int? endRow = QueryReaderGetMax(sqlCommand);
				if (endRow == null)
				{
					synchroPhasorData = PhasorsTable.EmptyTable;
					return 0;
				}

				// Hands the ID range to the ID-range overload. Because its lower bound is
				// exclusive, the row at startRow is included.
				return LoadSynchroPhasorData(startRowAdjusted, (int)endRow, segmentIDs, out synchroPhasorData, meterpointWhereClause, downloadSettings, dbDataConnection);
			}
		}
	}
}
