/*
 * Exports meter-point waveform records and generic query results to CSV or SpreadsheetML files.
 * Each waves exporter reads rows from an IDataReader and appends formatted records to an in-memory
 * buffer. The buffer is flushed into a separate file, or zip entry, whenever consecutive row
 * timestamps are more than 300 ms apart or 100 records have been buffered. Each file is named
 * after the first timestamp it contains. The table exporters stream every reader column straight
 * into a caller-supplied StreamWriter, writing DateTime columns twice: once as stored and once
 * converted from UTC to local time.
 */
#region Using directives

using System.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.DataContracts.DataTables;
using System.Collections.Concurrent;
using System.Text.Json.Serialization;
using Osprey.Common.DataContracts.Extensions;
using ICSharpCode.SharpZipLib.Zip;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System;
#endregion

namespace Osprey.Common.DataAccess
{
	public partial class MeterPointsDal : DalBase<IOspreySqlProvider>, IMeterPointsDal
	{
		#region Private methods

		/// <summary>
		/// Writes hyper-wave rows as CSV chunk files named filenamebase_MDATA_HYPER_WAVES_&lt;first
		/// timestamp&gt;.csv. Each record holds six wave blobs plus the scale factors looked up
		/// from its meter point and segment.
		/// </summary>
		private void ExportHyperWavesToCsvRaw(string filenamebase, IDataReader reader, string dateFormat,
			IProgressIndicator progressIndicator, ICancellation cancelToken)
		{
			var separator = ConfigDal.GetEnvironmentValue<string>("Osprey.CsvSeparator", ",");
			var firstTimestamp = DateTime.MinValue;
			var prevTimestamp = DateTime.MinValue;
			var filecount = 0;
			var hasWavesData = false;
			// Holds the chunk currently being built; every chunk starts with its own CSV header.
			var memoryStream = new MemoryStream();
			WriteStreamData(memoryStream, sw => HyperWavesTable.WriteCsvHeader(sw, separator));

			// The lambda captures the surrounding locals, so it can swap in a fresh buffer and
			// reset the chunk state that the read loop keeps using.
			Action writeToFile = () =>
			{
				// The FFFFFF specifier drops trailing zero fractions, so a timestamp of
				// 12:00:01.250000 gives 12_00_01_25 in the name.
				var fileName = $"{filenamebase}_MDATA_HYPER_WAVES_{firstTimestamp:yyyy_MM_dd-HH_mm_ss_FFFFFF}.csv";
				progressIndicator?.Update($"Writing {fileName}");
				using (var file = new FileStream(fileName, FileMode.Create))
				{
					// GetBuffer returns the underlying array, which can be longer than the data,
					// so only the bytes before Position are written.
					file.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Position);
				}
				// Replacing the buffer here is why callers write the next header after calling
				// writeToFile: a header written before the call would end up in the file being
				// closed.
				memoryStream = new MemoryStream();
				hasWavesData = false;
				firstTimestamp = DateTime.MinValue;
			};

			// A cancellation request only ends the loop; the final writeToFile below still writes
			// out whatever has been buffered.
			while (reader.Read() && !(cancelToken?.IsCancellationRequested ?? false))
			{
				var timestamp = DuoData.ConvertTimestamp(reader.GetField<long>("TIMESTAMP_UTC"));
				var meterID = reader.GetField<int>("METER_ID");
				var meterPointID = reader.GetField<int>("METER_POINT_ID");
				var segmentID = reader.GetField<int>("SEG_ID");

				var scaleFactors = GetScalefactors(meterPointID, segmentID);
				var vWaves50kHz = reader.GetField<byte[]>("V_WAVES_50KHZ");
				var vWaves500kHz = reader.GetField<byte[]>("V_WAVES_500KHZ");
				var vWaves5MHz = reader.GetField<byte[]>("V_WAVES_5MHZ");
				var iWaves50kHz = reader.GetField<byte[]>("I_WAVES_50KHZ");
				var iWaves500kHz = reader.GetField<byte[]>("I_WAVES_500KHZ");
				var iWaves5MHz = reader.GetField<byte[]>("I_WAVES_5MHZ");
				
				// Start a new file if there is a time gap over 300 ms or file has 100 entries
				if ((prevTimestamp != DateTime.MinValue && prevTimestamp.AddMilliseconds(300) < timestamp) || filecount == 100)
				{
					// For example, previous row 10:00:00.000 and this row 10:00:00.350:
					// 10:00:00.300 < 10:00:00.350, so the chunk is closed. A gap of exactly 300 ms
					// does not split. If nothing has been buffered yet, no file is written.
					if (hasWavesData)
					{
						writeToFile();
						WriteStreamData(memoryStream, sw => HyperWavesTable.WriteCsvHeader(sw, separator));
					}
					// The count restarts even when no file was written, so after a gap the
					// 100-record limit is counted afresh.
					filecount = 0;
				}
				
				// The timestamp is tracked for every row, including rows skipped below, so gaps
				// are measured between consecutive reader rows rather than between written
				// records.
				prevTimestamp = timestamp;
				// If no vWaves50kHz data present, skip this recod
				if (vWaves50kHz != null)
				{
					try
					{
						// firstTimestamp is set only after the rows have been written, so a record
						// that throws does not give its time to the file name.
						WriteStreamData(memoryStream, sw =>
						{
							HyperWavesTable.WriteCsvRows(sw, timestamp,
								vWaves50kHz, vWaves500kHz, vWaves5MHz,
								iWaves50kHz, iWaves500kHz, iWaves5MHz, scaleFactors, separator);
							if(firstTimestamp == DateTime.MinValue)
							{
								firstTimestamp = timestamp;
							}
						});
						// Only records written without an exception are counted. After 100 such
						// records, the next row finds filecount == 100 and starts a new file, so a
						// file holds at most 100 records.
						filecount++;
						hasWavesData = true;
					}
					catch (Exception ex)
					{
						// A failing record is logged and skipped; filecount and hasWavesData stay
						// unchanged.
						_logger.Warn($"An error occurred while deserializing hyper waves at {timestamp:yyyy-MM-dd-HH:mm:ss.FFFFFF}: {ex.Message}", ex);
					}
				}
			}
			// Writes out the last chunk after the reader is exhausted or cancellation is
			// requested.
			writeToFile();
		}

		/// <summary>
		/// Same chunking as the CSV hyper-wave export, but each chunk is a SpreadsheetML workbook,
		/// so it needs a header at the start and closing tags when it is flushed.
		/// </summary>
		private void ExportHyperWavesToXmlRaw(string filenamebase, IDataReader reader, string dateFormat,
			IProgressIndicator progressIndicator, ICancellation cancelToken)
		{
			var firstTimestamp = DateTime.MinValue;
			var prevTimestamp = DateTime.MinValue;
			var filecount = 0;
			var hasWavesData = false;
			var memoryStream = new MemoryStream();
			WriteStreamData(memoryStream, HyperWavesTable.WriteXmlHeader);

			Action writeToFile = () =>
			{
				// The closing Table, Worksheet and Workbook tags are appended before the bytes are
				// written, so every file is a complete workbook. The header for the next chunk is
				// written by the caller after this returns.
				WriteStreamData(memoryStream, fs => fs.WriteLine("  </Table>\n" +
					" </Worksheet>\n</Workbook>\n"));

				var fileName = $"{filenamebase}_MDATA_HYPER_WAVES_{firstTimestamp:yyyy_MM_dd-HH_mm_ss_FFFFFF}.xml";

				progressIndicator?.Update("Writing " + fileName);
				using (var file = new FileStream(fileName, FileMode.Create))
				{
					file.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Position);
				}

				memoryStream = new MemoryStream();
				hasWavesData = false;
				firstTimestamp = DateTime.MinValue;
			};

			while (reader.Read() && !(cancelToken?.IsCancellationRequested ?? false))
			{
				var timestamp = DuoData.ConvertTimestamp(reader.GetField<long>("TIMESTAMP_UTC"));
				var meterID = reader.GetField<int>("METER_ID");
				var meterPointID = reader.GetField<int>("METER_POINT_ID");
				var segmentID = reader.GetField<int>("SEG_ID");

				var scaleFactors = GetScalefactors(meterPointID, segmentID);
				var vWaves50kHz = reader.GetField<byte[]>("V_WAVES_50KHZ");
				var vWaves500kHz = reader.GetField<byte[]>("V_WAVES_500KHZ");
				var vWaves5MHz = reader.GetField<byte[]>("V_WAVES_5MHZ");
				var iWaves50kHz = reader.GetField<byte[]>("I_WAVES_50KHZ");
				var iWaves500kHz = reader.GetField<byte[]>("I_WAVES_500KHZ");
				var iWaves5MHz = reader.GetField<byte[]>("I_WAVES_5MHZ");

				// Start a new file if there is a time gap over 300 ms or file has 100 entries
				if ((prevTimestamp != DateTime.MinValue && prevTimestamp.AddMilliseconds(300) < timestamp) || filecount == 100)
				{
					if (hasWavesData)
					{
						writeToFile();
						// Opens the next workbook in the new buffer created by writeToFile.
						WriteStreamData(memoryStream, HyperWavesTable.WriteXmlHeader);
					}
					filecount = 0;
				}

				prevTimestamp = timestamp;
				// If no vWaves50kHz data present, skip this recod
				if (vWaves50kHz != null)
				{
					try
					{
						WriteStreamData(memoryStream, sw =>
						{
							HyperWavesTable.WriteXmlRows(sw, timestamp,
								vWaves50kHz, vWaves500kHz, vWaves5MHz,
								iWaves50kHz, iWaves500kHz, iWaves5MHz, scaleFactors);
							if(firstTimestamp == DateTime.MinValue)
							{
								firstTimestamp = timestamp;
							}
						});
						filecount++;
						hasWavesData = true;
					}
					catch (Exception ex)
					{
						_logger.Warn($"An error occurred while deserializing waves at {timestamp:yyyy-MM-dd-HH:mm:ss.FFFFFF}: {ex.Message}", ex);
					}
				}
			}
			writeToFile();
		}

		/// <summary>
		/// Writes decoded waveforms as CSV entries in the given zip archive instead of loose files,
		/// using the same gap and 100-record chunking.
		/// </summary>
		private void ExportWavesToCsvZip(ZipFile zipFile, string filenamebase, IDataReader reader, string dateFormat,
			IProgressIndicator progressIndicator, ICancellation cancelToken)
		{
			var firstTimestamp = DateTime.MinValue;
			var prevTimestamp = DateTime.MinValue;
			var filecount = 0;
			var hasWavesData = false;
			var separator = ConfigDal.GetEnvironmentValue<string>("Osprey.CsvSeparator", ",");
			var memoryStream = new MemoryStreamSource();
			WriteStreamData(memoryStream, sw => Waveform.WriteCsvHeader(sw, separator, true));
			Action writeToFile = () =>
			{
				// Each chunk is added and committed as its own update, so entries already written
				// stay in the archive while later chunks are still being read.
				zipFile.BeginUpdate();
				// Rewinds the buffer so the zip library reads the chunk from its first byte
				// instead of from the end.
				memoryStream.Position = 0;
				string filename = $"{filenamebase}_MDATA_WAVES_{firstTimestamp:yyyy_MM_dd-HH_mm_ss_FFFFFF}.csv";

				progressIndicator?.Update("Compressing " + filename);

				zipFile.Add(memoryStream, filename);
				zipFile.CommitUpdate();

				// The previous source now belongs to the zip entry just committed; later writes go
				// to a new one.
				memoryStream = new MemoryStreamSource();
				hasWavesData = false;
				firstTimestamp = DateTime.MinValue;
			};

			while (reader.Read() && !(cancelToken?.IsCancellationRequested ?? false))
			{
				var waveData = reader.GetField<byte[]>("WAVEFORM");
				var meterID = reader.GetField<int>("METER_ID");
				var meterPointID = reader.GetField<int>("METER_POINT_ID");
				var segmentID = reader.GetField<int>("SEG_ID");
				var scaleFactors = GetScalefactors(meterPointID, segmentID);
				var timestamp = DuoData.ConvertTimestamp(reader.GetField<long>("TIMESTAMP_UTC"));

				// Start a new file if there is a time gap over 300 ms or file has 100 entries
				if ((prevTimestamp != DateTime.MinValue && prevTimestamp.AddMilliseconds(300) < timestamp) || filecount == 100)
				{
					if (hasWavesData)
					{
						writeToFile();
						WriteStreamData(memoryStream, sw => Waveform.WriteCsvHeader(sw, separator, true));
					}
					filecount = 0;
				}

				prevTimestamp = timestamp;
				if (waveData != null)
				{
					try
					{
						WriteStreamData(memoryStream, sw =>
						{
							// The blob is decompressed and deserialized inside the writer
							// callback, so a decoding failure is caught by the surrounding try and
							// only that record is skipped.
							var wfDefinition = Waveform.FromNrbfCompressed(waveData);
							
							wfDefinition.WriteCsvData(sw, meterPointID, segmentID, separator, true);
							if (firstTimestamp == DateTime.MinValue)
							{
								// Waveform exports name the file after the waveform's own
								// StartTime, not the row's TIMESTAMP_UTC used for gap detection.
								firstTimestamp = wfDefinition.StartTime;
							}
						});
						filecount++;
						hasWavesData = true;
					}
					catch (Exception ex)
					{
						_logger.Warn($"An error occurred while deserializing waves at {timestamp:yyyy-MM-dd-HH:mm:ss.FFFFFF}: {ex.Message}", ex);
					}
				}
			}
			writeToFile();
		}
		
		/// <summary>
		/// Zip variant of the waveform XML export: each chunk becomes a complete SpreadsheetML
		/// workbook stored as its own zip entry.
		/// </summary>
		private void ExportWavesToXmlZip(ZipFile zipFile, string filenamebase, IDataReader reader, string dateFormat,
			IProgressIndicator progressIndicator, ICancellation cancelToken)
		{
			var firstTimestamp = DateTime.MinValue;
			var prevTimestamp = DateTime.MinValue;
			var filecount = 0;
			var hasWavesData = false;
			var memoryStream = new MemoryStreamSource();
			WriteStreamData(memoryStream, Waveform.WriteXmlHeader);
			Action writeToFile = () =>
			{
				// The closing tags must be written before rewinding and adding the buffer, or the
				// zip entry would hold an unterminated workbook.
				WriteStreamData(memoryStream, fs => fs.WriteLine("  </Table>\n" +
					" </Worksheet>\n</Workbook>\n"));
				
				zipFile.BeginUpdate();
				memoryStream.Position = 0;

				string filename = $"{filenamebase}_MDATA_WAVES_{firstTimestamp:yyyy_MM_dd-HH_mm_ss_FFFFFF}.xml";
				
				progressIndicator?.Update("Compressing " + filename);

				zipFile.Add(memoryStream, filename);
				zipFile.CommitUpdate();

				memoryStream = new MemoryStreamSource();
				hasWavesData = false;
				firstTimestamp = DateTime.MinValue;
			};

			while (reader.Read() && !(cancelToken?.IsCancellationRequested ?? false))
			{
				var waveData = reader.GetField<byte[]>("WAVEFORM");
				var meterID = reader.GetField<int>("METER_ID");
				var meterPointID = reader.GetField<int>("METER_POINT_ID");
				var segmentID = reader.GetField<int>("SEG_ID");
				var scaleFactors = GetScalefactors(meterPointID, segmentID);
				var timestamp = DuoData.ConvertTimestamp(reader.GetField<long>("TIMESTAMP_UTC"));
				// Start a new file if there is a time gap over 300 ms or file has 100 entries
				if ((prevTimestamp != DateTime.MinValue && prevTimestamp.AddMilliseconds(300) < timestamp) || filecount == 100)
				{
					if (hasWavesData)
					{
						writeToFile();
						WriteStreamData(memoryStream, Waveform.WriteXmlHeader);
					}
					filecount = 0;
				}

				prevTimestamp = timestamp;
				if (waveData != null)
				{
					try
					{
						WriteStreamData(memoryStream, sw =>
						{
							var wfDefinition = Waveform.FromNrbfCompressed(waveData);
							
							wfDefinition.WriteXmlData(sw, meterPointID, segmentID);
							if (firstTimestamp == DateTime.MinValue)
							{
								firstTimestamp = wfDefinition.StartTime;
							}
						});
						filecount++;
						hasWavesData = true;
					}
					catch (Exception ex)
					{
						_logger.Warn($"An error occurred while deserializing waves at {timestamp:yyyy-MM-dd-HH:mm:ss.FFFFFF}: {ex.Message}", ex);
					}
				}
			}
			writeToFile();
		}
		
		
		/// <summary>
		/// Writes decoded waveforms as CSV chunk files. When outputStream is given, every chunk
		/// goes to that stream instead of a separate file.
		/// </summary>
		private void ExportWavesToCsvRaw(string filenamebase, IDataReader reader, string dateFormat,
			IProgressIndicator progressIndicator, ICancellation cancelToken, Stream outputStream = null)
		{
			var separator = ConfigDal.GetEnvironmentValue<string>("Osprey.CsvSeparator", ",");
			var firstTimestamp = DateTime.MinValue;
			var prevTimestamp = DateTime.MinValue;
			var filecount = 0;
			var hasWavesData = false;
			var memoryStream = new MemoryStream();
			WriteStreamData(memoryStream, sw => Waveform.WriteCsvHeader(sw, separator, true));

			Action writeToFile = () =>
			{
				// With outputStream, the chunks are concatenated into one stream. Because the
				// header is written again after each flush, a header line appears at the start of
				// every chunk within that stream.
				if (outputStream != null)
				{
					// Ignore firstTimestamp, as it won't be available until we have processed all of the data
					outputStream.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Position);
				}
				else
				{
					var fileName = $"{filenamebase}_MDATA_WAVES_{firstTimestamp:yyyy_MM_dd-HH_mm_ss_FFFFFF}.csv";
					progressIndicator?.Update("Writing " + fileName);
					using (var file = new FileStream(fileName, FileMode.Create))
					{
						file.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Position);
					}
				}

				// The buffer is replaced on both paths, so the outputStream branch also starts
				// each chunk empty.
				memoryStream = new MemoryStream();
				hasWavesData = false;
				firstTimestamp = DateTime.MinValue;
			};

			while (reader.Read() && !(cancelToken?.IsCancellationRequested ?? false))
			{
				var waveData = reader.GetField<byte[]>("WAVEFORM");
				var meterID = reader.GetField<int>("METER_ID");
				var meterPointID = reader.GetField<int>("METER_POINT_ID");
				var segmentID = reader.GetField<int>("SEG_ID");
				var scaleFactors = GetScalefactors(meterPointID, segmentID);
				var timestamp = DuoData.ConvertTimestamp(reader.GetField<long>("TIMESTAMP_UTC"));

				// Start a new file if there is a time gap over 300 ms or file has 100 entries
				if ((prevTimestamp != DateTime.MinValue && prevTimestamp.AddMilliseconds(300) < timestamp) || filecount == 100)
				{
					if (hasWavesData)
					{
						writeToFile();
						WriteStreamData(memoryStream, sw => Waveform.WriteCsvHeader(sw, separator, true));
					}
					filecount = 0;
				}

				prevTimestamp = timestamp;
				if (waveData != null)
				{
					try
					{
						WriteStreamData(memoryStream, sw =>
						{
							var wfDefinition = Waveform.FromNrbfCompressed(waveData);

							wfDefinition.WriteCsvData(sw, meterPointID, segmentID, separator, true);
							if (firstTimestamp == DateTime.MinValue)
							{
								firstTimestamp = wfDefinition.StartTime;
							}
						});
						filecount++;
						hasWavesData = true;
					}
					catch (Exception ex)
					{
						_logger.Warn($"An error occurred while deserializing waves at {timestamp:yyyy-MM-dd-HH:mm:ss.FFFFFF}: {ex.Message}", ex);
					}
				}
			}
			writeToFile();
		}

		/// <summary>
		/// Raw-file variant of the waveform XML export: each chunk is written as a complete
		/// workbook to filenamebase_MDATA_WAVES_&lt;StartTime&gt;.xml.
		/// </summary>
		private void ExportWavesToXmlRaw(string filenamebase, IDataReader reader, string dateFormat,
			IProgressIndicator progressIndicator, ICancellation cancelToken)
		{
			var firstTimestamp = DateTime.MinValue;
			var prevTimestamp = DateTime.MinValue;
			var filecount = 0;
			var hasWavesData = false;
			var memoryStream = new MemoryStream();
			WriteStreamData(memoryStream, Waveform.WriteXmlHeader);

			Action writeToFile = () =>
			{
				WriteStreamData(memoryStream, fs => fs.WriteLine("  </Table>\n" +
					" </Worksheet>\n</Workbook>\n"));
				
				var fileName = $"{filenamebase}_MDATA_WAVES_{firstTimestamp:yyyy_MM_dd-HH_mm_ss_FFFFFF}.xml";
				progressIndicator?.Update("Writing " + fileName);
				using (var file = new FileStream(fileName, FileMode.Create))
				{
					file.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Position);
				}

				memoryStream = new MemoryStream();
				hasWavesData = false;
				firstTimestamp = DateTime.MinValue;
			};

			while (reader.Read() && !(cancelToken?.IsCancellationRequested ?? false))
			{
				var waveData = reader.GetField<byte[]>("WAVEFORM");
				var meterID = reader.GetField<int>("METER_ID");
				var meterPointID = reader.GetField<int>("METER_POINT_ID");
				var segmentID = reader.GetField<int>("SEG_ID");
				var scaleFactors = GetScalefactors(meterPointID, segmentID);
				var timestamp = DuoData.ConvertTimestamp(reader.GetField<long>("TIMESTAMP_UTC"));

				// Start a new file if there is a time gap over 300 ms or file has 100 entries
				if ((prevTimestamp != DateTime.MinValue && prevTimestamp.AddMilliseconds(300) < timestamp) || filecount == 100)
				{
					if (hasWavesData)
					{
						writeToFile();
						WriteStreamData(memoryStream, Waveform.WriteXmlHeader);
					}
					filecount = 0;
				}

				prevTimestamp = timestamp;
				if (waveData != null)
				{
					try
					{
						WriteStreamData(memoryStream, sw =>
						{
							var wfDefinition = Waveform.FromNrbfCompressed(waveData);
							
							wfDefinition.WriteXmlData(sw, meterPointID, segmentID);
							if (firstTimestamp == DateTime.MinValue)
							{
								firstTimestamp = wfDefinition.StartTime;
							}
						});
						filecount++;
						hasWavesData = true;
					}
					catch (Exception ex)
					{
						_logger.Warn($"An error occurred while deserializing waves at {timestamp:yyyy-MM-dd-HH:mm:ss.FFFFFF}: {ex.Message}", ex);
					}
				}
			}
			writeToFile();
		}
		
		/// <summary>
		/// Writes every column of every reader row as one delimited line, with a header line built
		/// from the schema table. DateTime columns take two positions: the stored value, then the
		/// same value read as UTC and shown in local time.
		/// </summary>
		private void ExportTableToCsv(StreamWriter fs, IDataReader reader, string dateFormat, ICancellation cancelToken)
		{
			// Uses a tab as the default separator here, unlike the comma default in the waves
			// exports.
			var separator = ConfigDal.GetEnvironmentValue<string>("Osprey.CsvSeparator", "\t");
			var schema = reader.GetSchemaTable();
			if (schema != null)
			{
				// Each schema row describes one result column: index 0 supplies the header text,
				// and index 5 is compared with typeof(DateTime) to decide whether the column is
				// doubled.
				foreach (DataRowView row in schema.DefaultView)
				{
					fs.Write(row[0]);
					fs.Write(separator);
					if (row[5] as Type == typeof(DateTime))
					{
						// Replaces "UTC" in the column name with the local standard time-zone name
						// in parentheses, so a column named START_UTC also gets a header
						// START_(<zone name>).
						fs.Write(row[0].ToString().Replace("UTC", $"({TimeZone.CurrentTimeZone.StandardName})"));
						fs.Write(separator);
					}
				}
			}
			// The header line is ended even when there is no schema, so the output then holds only
			// an empty line.
			fs.WriteLine();

			if (schema != null)
			{
				// The number of schema rows sets how many reader fields are written per data row.
				var lastIndex = schema.DefaultView.Count;
				while (reader.Read() && !(cancelToken?.IsCancellationRequested ?? false))
				{
					for (var i = 0; i < lastIndex; i++)
					{
						// A DBNull field writes nothing, leaving only the trailing separator.
						if (reader[i] != DBNull.Value)
						{
							if (reader[i] is DateTime)
							{
								var dt = reader.GetDateTime(i);
								fs.Write(dt.ToString(dateFormat));
								fs.Write(separator);
								// SpecifyKind marks the stored value as UTC without shifting it,
								// and ToLocalTime then converts it. For example, 08:00 stored
								// becomes 10:00 on a machine at UTC+2.
								fs.Write(DateTime.SpecifyKind(dt, DateTimeKind.Utc).ToLocalTime().ToString(dateFormat));
							}
							else
							{
								fs.Write(reader[i].ToString());
							}
						}
						// Every field is followed by a separator, including the last one, so each
						// line ends with a separator.
						fs.Write(separator);
					}
					fs.WriteLine();
				}
			}
		}

		/// <summary>
		/// Returns true only for the eleven built-in integer and floating-point type codes;
		/// Boolean, Char and String return false. The value must not be null, because GetType is
		/// called on it.
		/// </summary>
		private static bool IsNumericValue(object value)
		{
			switch (Type.GetTypeCode(value.GetType()))
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Writes the reader's results as a single-sheet SpreadsheetML workbook, with one header
		/// row from the schema and one Row element per record. Nothing at all is written when the
		/// reader has no schema.
		/// </summary>
		private void ExportTableToXml(StreamWriter fs, IDataReader reader, string dateFormat, ICancellation cancelToken)
		{
			var schema = reader.GetSchemaTable();

			if (schema != null)
			{
				// Declares style s63, which the date cells below use to show their values with
				// milliseconds.
				fs.WriteLine(@"<?xml version=""1.0""?>
<Workbook xmlns=""urn:schemas-microsoft-com:office:spreadsheet""
 xmlns:o=""urn:schemas-microsoft-com:office:office""
 xmlns:x=""urn:schemas-microsoft-com:office:excel""
 xmlns:ss=""urn:schemas-microsoft-com:office:spreadsheet""
 xmlns:html=""http://www.w3.org/TR/REC-html40"">
 <Styles>
  <Style ss:ID=""s63"">
   <NumberFormat ss:Format=""yyyy/mm/dd\ h:mm:ss.000""/>
  </Style>
 </Styles>
 <Worksheet ss:Name=""Data"">
  <Table>");

				fs.WriteLine(@"   <Row>");
				foreach (DataRowView row in schema.DefaultView)
				{
					fs.WriteLine(@"    <Cell><Data ss:Type=""String"">{0}</Data></Cell>", row[0]);
					// As in the CSV export, DateTime columns get a second header cell, with "UTC"
					// in the name replaced by the local standard zone name.
					if (row[5] as Type == typeof(DateTime))
					{
						fs.WriteLine(@"    <Cell><Data ss:Type=""String"">{0}</Data></Cell>",
							row[0].ToString().Replace("UTC", $"({TimeZone.CurrentTimeZone.StandardName})"));
					}
				}

				fs.WriteLine(@"   </Row>");

				var fieldCount = schema.DefaultView.Count;
				// True when the current culture's decimal separator is not a dot, meaning numbers
				// must have their separator rewritten before they go into Number cells.
				var dotDecimalSeparator = (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".");
				var decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
				while (reader.Read() && !(cancelToken?.IsCancellationRequested ?? false))
				{
					fs.WriteLine(@"   <Row>");
					for (var i = 0; i < fieldCount; i++)
					{
						if (reader[i] != DBNull.Value)
						{
							if (reader[i] is DateTime)
							{
								var dt = reader.GetDateTime(i);
								// Date cells use the sortable format with milliseconds. The second
								// cell holds the same value treated as UTC and converted to local
								// time.
								fs.WriteLine(@"    <Cell ss:StyleID=""s63""><Data ss:Type=""DateTime"">{0}</Data></Cell>", dt.ToString("yyyy-MM-ddTHH:mm:ss.fff"));
								fs.WriteLine(@"    <Cell ss:StyleID=""s63""><Data ss:Type=""DateTime"">{0}</Data></Cell>",
									DateTime.SpecifyKind(dt, DateTimeKind.Utc).ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fff"));
							}
							else
							{
								var isNumber = IsNumericValue(reader[i]);
								// Numbers are formatted with the current culture and then have its
								// decimal separator replaced by a dot; for example, 3.5 formatted
								// as "3,5" under a comma culture becomes "3.5". Non-numeric text
								// is XML-escaped so characters such as < or & do not break the
								// markup.
								var value = !isNumber ? System.Security.SecurityElement.Escape(reader[i].ToString())
									: dotDecimalSeparator ? reader[i].ToString().Replace(decimalSeparator, ".") : reader[i].ToString();
								// Numeric values are marked as Number; all other non-null values
								// that are not a DateTime are written as escaped String cells.
								fs.WriteLine(@"    <Cell><Data ss:Type=""{1}"">{0}</Data></Cell>", value, isNumber ? "Number" : "String");
							}
						}
						else
						{
							// Null fields still produce an empty cell, so later values stay under
							// their own header columns.
							fs.WriteLine(@"    <Cell><Data ss:Type=""String""></Data></Cell>");
						}
					}
					fs.WriteLine(@"   </Row>");
				}

				// Closes the Table, Worksheet and Workbook elements opened by the header, after
				// the last row or after cancellation.
				fs.WriteLine(@"  </Table>
 </Worksheet>
</Workbook>
");
			}
		}
	}
	#endregion
}
