using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;

using NodaTime;

using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// A waveform represents the V1-V4 and I1-I4 samples in a trace of a DUO processing cycle (10 or 12 cycles @50Hz).
	/// </summary>
	[Serializable]
	public class Waveform
	{
		/// <summary>
		/// Approximate to 50.000 kHz, assuming synchronization to nominal voltage frequency
		/// </summary>
		public const int Vecto50kHzSampleTicks = 200;

		/// <summary>
		/// Constructs a waveform object with a null start time.
		/// </summary>
		public Waveform()
		{
		}

		/// <summary>
		/// When the first sample in the waveform was taken
		/// </summary>
		public DateTime StartTime;
		/// <summary>
		/// The time between samples in ticks
		/// </summary>
		public double SubSampleIncr;
		/// <summary>
		/// The 4 channels of voltage samples.
		/// </summary>
		public float[][] VSamples;
		/// <summary>
		/// The 4 channels of current samples, or null if this is a voltage only meter
		/// </summary>
		public float[][] ISamples;

		/// <summary>
		/// The number of samples in each array, or 0 if samples are not initialized
		/// </summary>
		[XmlIgnore]
		public int SampleCount
		{
			get
			{
				// Channel 0 stands for all channels. A null VSamples gives 0, but a non-null array
				// whose first channel is null throws.
				if (VSamples == null) return 0;
				return VSamples[0].Length;
			}
		}

		/// <summary>
		/// The number of ticks between samples, rounded to one decimal place (10th of a micro second)
		/// </summary>
		[XmlIgnore]
		public int DuoInterSampleTicks
		{
			// Truncates toward zero rather than rounding. For example, a SubSampleIncr of 1.0
			// gives 200 ticks and 1.004 gives 200 as well, so fractional increments are lost.
			get { return (int)(SubSampleIncr * Vecto50kHzSampleTicks); }
		}

		/// <summary>
		/// Gets the interval between consecutive samples.
		/// </summary>
		/// <param name="periodMicroSeconds">The period micro seconds.</param>
		/// <returns></returns>
		public TimeSpan InterSampleTimeSpan(int periodMicroSeconds)
		{
			// Integer ticks from the period spread over the samples. For example, 200000 µs over
			// 1000 samples gives 10*200000/1000 = 2000 ticks. A SampleCount of 0 divides by zero,
			// which yields infinity and then an undefined int cast.
			return TimeSpan.FromTicks((int)(10.0 * periodMicroSeconds / SampleCount));
		}

		/// <summary>
		/// Reads the binary raw waveform data from within a duo data packet
		/// </summary>
		/// <param name="data">Raw 'FormattedWaveformData'</param>
		/// <param name="isCurrentMeter">Indicates whether the meter supports current</param>
		/// <param name="VSamples">Array to read V voltage samples into</param>
		/// <param name="ISamples">Array to read I current samples into</param>
		/// <param name="waveformFormat">Format of current waveform, 0=INT16 and 1=FLOAT</param>
		public static void FromBinaryRaw(byte[] data, bool isCurrentMeter, float[][] VSamples, float[][] ISamples, int waveformFormat)
		{
			using (var reader = new BinaryReader(new MemoryStream(data)))
			{
				// One reader delegate serves both formats. Int16 values widen to float implicitly,
				// and Float replaces the reader only when the format code matches.
				Func<float> func = (() => reader.ReadInt16());
				if (waveformFormat == (int)WaveformFormat.Float)
				{
					func = (() => reader.ReadSingle());
				}
				// Header layout is an Int16 sample count followed by a double increment. The
				// increment is read only to advance the stream and is discarded.
				int samples = reader.ReadInt16();
				double inc = reader.ReadDouble();
				// Do not use SampleCount here... the Samples Arrays are not set yet
				for (int ch = 0; ch < 4; ch++)
				{
					for (int s = 0; s < samples; s++)
					{
						// Samples beyond the destination array length are read and discarded, so
						// later reads stay aligned with the data when the caller's arrays are shorter.
						if (s < VSamples[ch].Length)
						{
							VSamples[ch][s] = func();
						}
						else
						{
							func();
						}
					}
				}
				// Current data follows all four voltage channels. It is read only when both the
				// meter flag is set and the target array exists.
				if (isCurrentMeter && ISamples != null)
				{
					for (int ch = 0; ch < 4; ch++)
					{
						for (int s = 0; s < samples; s++)
						{
							if (s < ISamples[ch].Length)
							{
								ISamples[ch][s] = func();
							}
							else
							{
								func();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the byte size of an individual sample given a waveform format
		/// </summary>
		/// <param name="format">The format</param>
		/// <returns></returns>
		public static int FormatByteSize(WaveformFormat format)
		{
			// Byte width per sample. It must match what FromBinaryRaw and ToBinaryFormatted read
			// or write per value.
			switch (format)
			{
				case WaveformFormat.Int16:
					return 2;
				case WaveformFormat.Float:
					return 4;
				default:
					throw new ArgumentException("Cannot convert format: " + format);
			}
		}

		/// <summary>
		/// Reads an existing waveform from a binary format, converting from Int32 to double where necessary.
		/// </summary>
		/// <param name="data">Instance of a Waveform binary</param>
		/// <param name="isCurrentMeter">Reads the current connection metadata</param>
		/// <param name="scaleFactors">scale factor to apply to data</param>
		/// <param name="waveformFormat">Format of current waveform, 0=INT16 and 1=FLOAT</param>
		/// <returns>Waveform</returns>
		public static Waveform FromBinary(byte[] data, bool isCurrentMeter, ScaleFactors scaleFactors, int waveformFormat)
		{
			using (var memoryStream = new MemoryStream(data))
			{
				using (var reader = new BinaryReader(memoryStream))
				{
					var res = new Waveform();
					FromBinary(res, reader, isCurrentMeter, scaleFactors, waveformFormat);
					return res;
				}
			}
		}

		/// <summary>
		/// Converts a waveform into a form in this context a Waveform object to a packet for the DUO to save
		/// </summary>
		/// <param name="waveform">Waveform instance</param>
		/// <param name="isCurrentMeter">Has current metadata</param>
		/// <param name="scaleFactors">scale factors</param>
		/// <param name="waveFormFormat">Format of current waveform, 0=INT16 and 1=FLOAT</param>
		/// <returns>Waveform as byte array</returns>
		public static byte[] ToBinaryFormatted(Waveform waveform, bool isCurrentMeter, ScaleFactors scaleFactors, int waveFormFormat)
		{
			using (var memoryStream = new MemoryStream())
			{
				using (var writer = new BinaryWriter(memoryStream))
				{
					// Header mirrors FromBinary: an Int16 count, then a double increment. The
					// count is truncated to short, so more than 32767 samples wraps.
					writer.Write((short)waveform.SampleCount);
					writer.Write((double)waveform.SubSampleIncr);

					for (int ch3 = 0; ch3 < 4; ch3++)
					{
						for (int sample3 = 0; sample3 < waveform.SampleCount; sample3++)
						{
							if (sample3 < waveform.VSamples[ch3].Length)
							{
								// Any format value other than Int16 or Float writes no samples but
								// still writes the header, which leaves a packet whose count does
								// not match its body.
								if (waveFormFormat == (int)WaveformFormat.Int16)
								{
									// Voltage is converted back to digital units per channel, then
									// cast to Int16. Values out of short range wrap rather than
									// clamp.
									writer.Write((Int16)scaleFactors.VoltageToDigital(waveform.VSamples[ch3][sample3], ch3));
								}
								else if (waveFormFormat == (int)WaveformFormat.Float)
								{
									writer.Write((Single)scaleFactors.VoltageToDigital(waveform.VSamples[ch3][sample3], ch3));
								}
							}
						}
					}

					// Current block is appended only for current meters with data. The reader must
					// use the same flag, or it will misinterpret the stream.
					if (isCurrentMeter && waveform.ISamples != null)
					{
						for (int ch3 = 0; ch3 < 4; ch3++)
						{
							for (int sample3 = 0; sample3 < waveform.SampleCount; sample3++)
							{
								if (sample3 < waveform.ISamples[ch3].Length)
								{
									if (waveFormFormat == (int)WaveformFormat.Int16)
									{
										writer.Write((Int16)scaleFactors.CurrentToDigital(waveform.ISamples[ch3][sample3], ch3));
									}
									else if (waveFormFormat == (int)WaveformFormat.Float)
									{
										writer.Write((Single)scaleFactors.CurrentToDigital(waveform.ISamples[ch3][sample3], ch3));
									}
								}
							}
						}
					}
					return memoryStream.ToArray();
				} // dispose: writer
			} // dispose: memoryStream
		}

		/// <summary>
		/// Reads waveform from an open BinaryReader
		/// </summary>
		/// <param name="waveform">Target Waveform</param>
		/// <param name="reader">BinaryReader</param>
		/// <param name="isCurrentMeter">Indicates the presence of current data</param>
		/// <param name="scaleFactors">Scale factors to apply</param>
		/// <param name="waveformFormat">Format of current waveform, 0=INT16 and 1=FLOAT</param>
		public static void FromBinary(Waveform waveform, BinaryReader reader, bool isCurrentMeter, ScaleFactors scaleFactors, int waveformFormat)
		{
			int samples = reader.ReadInt16();
			waveform.SubSampleIncr = reader.ReadDouble();
			// Any format value other than Int16 is treated as Float, which differs from
			// ToBinaryFormatted, where unknown formats write nothing.
			if (waveformFormat == (int)WaveformFormat.Int16)
			{
				waveform.VSamples = reader.ReadInt16s(4, samples, ((val, row, col) => scaleFactors.DigitalToVoltage(val, row)));
				if (isCurrentMeter)
				{
					// A failed current read, such as a truncated packet, is swallowed and leaves
					// ISamples null. The voltage data already read is kept.
					try
					{
						waveform.ISamples = reader.ReadInt16s(4, samples, ((val, row, col) => scaleFactors.DigitalToCurrent(val, row)));
					}
					catch
					{
						waveform.ISamples = null;
					}
				}
			}
			else
			{
				waveform.VSamples = reader.ReadSingles(4, samples, ((val, row, col) => scaleFactors.DigitalToVoltage(val, row)));
				if (isCurrentMeter)
				{
					try
					{
						waveform.ISamples = reader.ReadSingles(4, samples, ((val, row, col) => scaleFactors.DigitalToCurrent(val, row)));
					}
					catch
					{
						waveform.ISamples = null;
					}
				}
			}
		}

		/// <summary>
		/// Reads the waveform from a compressed NRBF byte array
		/// </summary>
		/// <param name="waveform">The target object</param>
		/// <param name="waveData">Byte array containing compressed information.</param>
		public static void FromNrbfCompressed(Waveform waveform, byte[] waveData)
		{

			// The input is zlib-decompressed first, then decoded as an NRBF record graph. No type
			// is instantiated; members are copied across by name.
			System.Formats.Nrbf.SerializationRecord record = System.Formats.Nrbf.NrbfDecoder.Decode(new MemoryStream(ZlibStream.UncompressBuffer(waveData)));
			// Records of any other type leave the target untouched, and no error is raised.
			if (record.TypeNameMatches(typeof(Waveform)))
			{
				System.Formats.Nrbf.ClassRecord? cr = (System.Formats.Nrbf.ClassRecord) record;
				if (cr?.MemberNames != null)
				{
					int i = 0;
					foreach (string memberName in cr.MemberNames)
					{
						if (memberName == nameof(StartTime))
						{
							waveform.StartTime = cr.GetDateTime(memberName);
						}
						else if (memberName == nameof(SubSampleIncr))
						{
							waveform.SubSampleIncr = cr.GetDouble(memberName);
						}
						else if (memberName == nameof(VSamples))
						{
							var ar = cr.GetArrayRecord(memberName);
							if (ar.TypeNameMatches(typeof(float[][])))
							{
								var VSampleArrays = ar.GetArray(typeof(float[][]),true);
								int j = 0;
								// An existing VSamples array is reused, not reallocated. If it has
								// fewer channels than the record, the assignment throws.
								if (waveform.VSamples == null)
								{
									waveform.VSamples = new float[VSampleArrays.Length][];
								}
								foreach (var VSampleArr in VSampleArrays)
								{
									Array Vsamplearray = ((System.Formats.Nrbf.ArrayRecord)VSampleArr).GetArray(typeof(float[]), true);
									waveform.VSamples[j] = (float[])Vsamplearray;
									j++;
								}
							}
						}
						else if (memberName == nameof(ISamples))
						{
							var ar = cr.GetArrayRecord(memberName);
							// A null check is present here because ISamples may be absent for
							// voltage-only meters.
							if (ar != null && ar.TypeNameMatches(typeof(float[][])))
							{
								var ISampleArrays = ar.GetArray(typeof(float[][]), true);
								int j = 0;
								if (waveform.ISamples == null)
								{
									waveform.ISamples = new float[ISampleArrays.Length][];
								}
								foreach (var ISampleArr in ISampleArrays)
								{
									Array Vsamplearray = ((System.Formats.Nrbf.ArrayRecord)ISampleArr).GetArray(typeof(float[]), true);
									waveform.ISamples[j] = (float[])Vsamplearray;
									j++;
								}
							}
						}
						i++;
					}
				}
			}
		}
		/// <summary>
		/// Gets a waveform object from a byte array containing compressed NRBF data
		/// </summary>
		/// <param name="waveData">byte array </param>
		/// <returns> waveform object</returns>
		public static Waveform FromNrbfCompressed(byte[] waveData)
        {
			var res = new Waveform();
			FromNrbfCompressed(res,waveData);
			return res;
        }

		/// <summary>
		/// Used in scenario functions, writes a header array to a TextWriter such as an Excel file 
		/// </summary>
		/// <param name="writer">the textwriter (Excel file)</param>
		/// <param name="title">The array name (to render at index)</param>
		/// <param name="number">The number of cells to render</param>
		/// <param name="separator">The delimiter (such as a tab of comma)</param>
		public static void WriteHeaderArray(TextWriter writer, string title, int number, string separator)
		{
			for (int cell = 1; cell <= number; cell++)
			{
				writer.Write(string.Format("{0}_{1}{2}", title, cell, separator));
			}
		}

		/// <summary>
		/// Used in scenario functions, writes a csv file header to a TextWriter such as an Excel file
		/// </summary>
		/// <param name="writer">the textwriter (excel file)</param>
		/// <param name="separator"> the delimiter</param>
		/// <param name="exportLocalTime">whether to render the local time</param>
		public static void WriteCsvHeader(TextWriter writer, string separator, bool exportLocalTime)
		{
			//Write headings
			writer.Write("TIMESTAMP_UTC");
			writer.Write(separator);
			writer.Write("MEASUREMENT_DATE_UTC");
			writer.Write(separator);
			writer.Write("MEASUREMENT_DATE_({0})", TimeZoneInfo.Local.StandardName);
			writer.Write(separator);
			writer.Write("METER_POINT_ID");
			writer.Write(separator);
			writer.Write("SEG_ID");
			writer.Write(separator);
			//Write descriptors for voltage channels
			WriteHeaderArray(writer, "V", 4, separator);
			// ... and likewise for current channels
			WriteHeaderArray(writer, "I", 4, separator);
			writer.WriteLine();
		}

		/// <summary>
		/// Built once when the type initialises. The local time-zone name is fixed at that moment
		/// and must stay in column order with WriteXmlData.
		/// </summary>
		private static string[] _colHeaders = { "TIMESTAMP_UTC", "MEASUREMENT_DATE_UTC", string.Format("MEASUREMENT_DATE_({0})", TimeZoneInfo.Local.StandardName), "METER_POINT_ID", "SEG_ID", "V_1", "V_2", "V_3", "V_4", "I_1", "I_2", "I_3", "I_4" };

		/// <summary>
		/// When generating scenario Excel files, used to render the header
		/// </summary>
		/// <param name="fs">the textwriter</param>
		public static void WriteXmlHeader(TextWriter fs)
		{
			// The verbatim string starts with the XML declaration, so it is the first line of the
			// output.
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
 <Worksheet ss:Name=""Waves"">
  <Table>");

			fs.WriteLine(@"   <Row>");
			foreach (string colHeader in _colHeaders)
			{
				fs.WriteLine(@"    <Cell><Data ss:Type=""String"">{0}</Data></Cell>", colHeader);
			}
			fs.WriteLine(@"   </Row>");
		}

		/// <summary>
		/// Writes the xml data of a waveform into the scenario Excel
		/// </summary>
		/// <param name="fs">the textwriter</param>
		/// <param name="meterPointID">the meter point ID</param>
		/// <param name="segmentID">the data packet segment ID</param>
		public void WriteXmlData(TextWriter fs, int meterPointID, int segmentID)
		{
			DateTime ts = StartTime;
			TimeSpan inc = TimeSpan.FromTicks(DuoInterSampleTicks);
			// Spreadsheet XML numbers need '.' as the decimal point. Under cultures using ',', the
			// formatted floats are rewritten.
			bool reWriteSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".";
			string culSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			for (int sample = 0; sample < this.SampleCount; sample++)
			{
				fs.WriteLine(@"   <Row>");
				// Column order must match _colHeaders: raw timestamp, UTC, local, meter point,
				// segment, V1–V4, I1–I4.
				fs.WriteLine(@"    <Cell><Data ss:Type=""Number"">{0}</Data></Cell>", DuoData.ConvertTimestamp(ts));
				fs.WriteLine(@"    <Cell ss:StyleID=""s63""><Data ss:Type=""DateTime"">{0}</Data></Cell>", ts.ToString("yyyy-MM-ddTHH:mm:ss.fff"));
				// StartTime is treated as UTC whatever its Kind, then shown in local time.
				fs.WriteLine(@"    <Cell ss:StyleID=""s63""><Data ss:Type=""DateTime"">{0}</Data></Cell>", DateTime.SpecifyKind(ts, DateTimeKind.Utc).ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fff"));
				fs.WriteLine(@"    <Cell><Data ss:Type=""Number"">{0}</Data></Cell>", meterPointID);
				fs.WriteLine(@"    <Cell><Data ss:Type=""Number"">{0}</Data></Cell>", segmentID);
				for (int ch = 0; ch < 4; ch++)
				{
					var voltageSample = reWriteSeparator ? this.VSamples[ch][sample].ToString().Replace(culSep, ".") : this.VSamples[ch][sample].ToString();
					fs.WriteLine(@"    <Cell><Data ss:Type=""Number"">{0}</Data></Cell>", voltageSample);
				}
				if (this.ISamples != null)
				{
					for (int ch = 0; ch < 4; ch++)
					{
						var currentSample = reWriteSeparator ? this.ISamples[ch][sample].ToString().Replace(culSep, ".") : this.ISamples[ch][sample].ToString();
						fs.WriteLine(@"    <Cell><Data ss:Type=""Number"">{0}</Data></Cell>", currentSample);
					}
				}
				fs.WriteLine(@"   </Row>");
				// Each row advances by the truncated tick interval, so rounding error accumulates
				// across the waveform.
				ts += inc;
			}
		}

		/// <summary>
		/// Writes the csv file containing the waveform data
		/// </summary>
		/// <param name="writer">the textwriter</param>
		/// <param name="meterPointID">the meter point id</param>
		/// <param name="segmentID">the data packet segment id</param>
		/// <param name="separator">the delimiter</param>
		/// <param name="exportLocalTime">renders the local time on the csv</param>
		public void WriteCsvData(TextWriter writer, int meterPointID, int segmentID, string separator, bool exportLocalTime)
		{
			DateTime ts = StartTime;
			TimeSpan inc = TimeSpan.FromTicks(DuoInterSampleTicks);
			for (int sample = 0; sample < this.SampleCount; sample++)
			{
				// When local time is off, the column stays present but empty, keeping the columns
				// aligned with WriteCsvHeader.
				string stringLocalTime = exportLocalTime ? ts.ToLocalTime().ToString(@"yyyy-MM-dd HH:mm:ss.ffffff") : string.Empty;

				writer.Write("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}", separator, DuoData.ConvertTimestamp(ts), ts.ToString(@"yyyy-MM-dd HH:mm:ss.ffffff"), stringLocalTime, meterPointID, segmentID);
				ts += inc;
				for (int ch = 0; ch < 4; ch++)
				{
					writer.Write("{0}{1}", this.VSamples[ch][sample], separator);
				}
				if (this.ISamples != null)
				{
					for (int ch = 0; ch < 4; ch++)
					{
						writer.Write("{0}{1}", this.ISamples[ch][sample], separator);
					}
				}
				else
				{
					// Voltage-only waveforms write four empty current cells, so every row has the
					// same column count.
					writer.Write("{0}{0}{0}{0}", separator);
				}
				writer.WriteLine();
			}
		}

		/// <summary>
		/// Calculates the next wave timestamp
		/// </summary>
		/// <returns></returns>
		public DateTime NextWaveTs()
		{
			// The start of the following waveform, count × interval. With 1000 samples at 200
			// ticks, that is StartTime + 200000 ticks (20 ms).
			return StartTime.AddTicks(SampleCount * DuoInterSampleTicks);
		}

		/// <summary>
		/// The last timestamp in the waveform
		/// </summary>
		/// <returns>the final timestamp</returns>
		public DateTime LastTimestamp()
		{
			// With SampleCount 0, this evaluates to StartTime minus one interval.
			return StartTime.AddTicks((SampleCount - 1) * DuoInterSampleTicks);
		}
	}
}
