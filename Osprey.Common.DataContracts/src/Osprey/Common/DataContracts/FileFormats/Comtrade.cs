/*
 * Writes meter data to a stream as COMTRADE sample records and returns the matching configuration
 * text as a string. EncodeWaveform checks that the waveform chunks form one continuous run, scales
 * every channel to 16-bit integers and writes both the records and a 1999-style configuration
 * itself. EncodeTable turns table columns into analog channels, picks a scaling for each channel
 * that suits the chosen file type, and hands schema building and record writing to the GSF
 * COMTRADE writer. In both methods the data goes into the stream first, and the configuration
 * comes back as the return value, so the caller must store both parts.
 */
using System.Globalization;
using Ticks = GSF.Ticks;

namespace Osprey.Common.DataContracts.FileFormats;

public class Comtrade
{
    /// <summary>
    /// Validates the chunks, finds the peak absolute value of each channel across all chunks,
    /// writes one record per sample with values scaled to fit a short, and returns the
    /// configuration text whose channel factors undo that scaling.
    /// </summary>
    public static string EncodeWaveform(string serialNumber, MeterConfig meterConfig, List<Waveform> waves, Stream stream, bool ascii)
    {
        if (waves.Count == 0)
        {
            throw new Exception("No waves present");
        }

        if (waves.Any(x => x.SubSampleIncr != waves[0].SubSampleIncr))
        {
            throw new Exception("All waves must have same sampling rate");
        }

        if (waves.Any(x => x.VSamples.Length != waves[0].VSamples.Length))
        {
            throw new Exception("All waves must have same number of voltage channels");
        }

        // This block is entered only when at least one wave has no current samples, so any wave
        // that does carry current makes the mix fail; when every wave has current, the next block
        // compares their channel counts.
        if (waves.Any(x => x.ISamples == null))
        {
            if (waves.Any(x => x.ISamples != null))
            {
                throw new Exception("All waves must either define current or no wave should define current");
            }
        }

        if (waves[0].ISamples != null)
        {
            if (waves.Any(x => x.ISamples!.Length != waves[0].ISamples!.Length))
            {
                throw new Exception("All waves must have same number of current channels");
            }
        }

        // Each wave must start exactly where the previous one ends, at its start plus SampleCount
        // × DuoInterSampleTicks. For example, a start at tick 1,000,000 with 512 samples of 200
        // ticks ends at 1,102,400. This check runs on the list in the order given, before the sort
        // below, so chunks must already arrive in time order.
        for (var i = 1; i < waves.Count; i++)
        {
            var prevEndTime = waves[i - 1].StartTime.AddTicks(waves[i - 1].SampleCount * waves[i - 1].DuoInterSampleTicks);
            if (prevEndTime.Ticks != waves[i].StartTime.Ticks)
            {
                throw new Exception("Can only export continuous waves per file");
            }
        }

        // ToList creates a new sorted list, so the caller's list keeps its order.
        waves = waves.OrderBy(x => x.StartTime).ToList();

        var firstWaveForTimes = waves[0];
        var timeStart = firstWaveForTimes.StartTime.Ticks;
        // A fixed '.' separator keeps the channel factors in the configuration the same under any
        // current culture.
        var nfi = new NumberFormatInfo()
        {
            NumberDecimalSeparator = ".",
        };

        // Current channels are included only when the waves carry current and the meter is a
        // current meter; they always follow the voltage channels in channel order.
        var numChannelsCurrent = firstWaveForTimes.ISamples != null && meterConfig.IsCurrentMeter ? firstWaveForTimes.ISamples.Length : 0;
        var numChannelsVoltage = firstWaveForTimes.VSamples.Length;
        var numChannels = (numChannelsVoltage + numChannelsCurrent);
        // Starting mins at float.MaxValue and maxes at float.MinValue lets the first sample of
        // each channel replace both.
        var channelMins = new float[numChannels].Select(x => float.MaxValue).ToArray();
        var channelMaxes = new float[numChannels].Select(x => float.MinValue).ToArray();
        foreach (var wave in waves)
        {
            for (var i = 0; i < wave.SampleCount; i++)
            {
                for (var channel = 0; channel < numChannelsVoltage; channel++)
                {
                    var sample = wave.VSamples[channel][i];
                    if (sample < channelMins[channel])
                    {
                        channelMins[channel] = sample;
                    }

                    if (sample > channelMaxes[channel])
                    {
                        channelMaxes[channel] = sample;
                    }
                }

                // Channel indexes after the voltage block map into ISamples by subtracting the
                // voltage count; this loop does nothing when there are no current channels.
                for (var channel = numChannelsVoltage; channel < numChannels; channel++)
                {
                    var sample = wave.ISamples![channel - numChannelsVoltage][i];
                    if (sample < channelMins[channel])
                    {
                        channelMins[channel] = sample;
                    }

                    if (sample > channelMaxes[channel])
                    {
                        channelMaxes[channel] = sample;
                    }
                }
            }
        }

        // The multiplier maps the largest absolute value of a channel to 32767. With min -5 and
        // max 10 it is 3276.7, so 10 becomes 32767 and -5 rounds to -16384. A channel whose
        // minimum is exactly zero keeps a multiplier of 1.
        var multipliers = new float[numChannels];
        for (var i = 0; i < numChannels; i++)
        {
            if(channelMins[i] == 0)
            {
                multipliers[i] = 1f;
            } else {
                multipliers[i] = 32767 / Math.Max(Math.Abs(channelMaxes[i]), Math.Abs(channelMins[i]));
            }
        }

        // Both writers wrap the same stream, but only the one chosen by ascii is used and flushed,
        // so their buffered output never interleaves.
        var bw = new BinaryWriter(stream);
        var sw = new StreamWriter(stream);


        // In ASCII mode numbers are written as text, with commas between fields and CRLF after
        // each record; in binary mode the separator does nothing, and values go out as raw
        // little-endian 4-byte and 2-byte integers.
        Action<uint> writeUint = ascii ? (x) => sw.Write(x) : (x) => bw.Write(x);
        Action<short> writeShort = ascii ? (x) => sw.Write((int)x) : (x) => bw.Write(x);
        Action<string> separator = ascii ? (x) => sw.Write(x) : (x) => { };

        // Sample numbers start at 1 and keep counting across chunks instead of restarting for each
        // wave.
        var sampleNumberAcrossAllChunks = 1u;
        foreach (Waveform wave in waves)
        {
            long sampleTime = wave.StartTime.Ticks;
            var intra = wave.DuoInterSampleTicks;
            for (int sampleIndex = 0; sampleIndex < wave.SampleCount; sampleIndex += 1)
            {
                writeUint(sampleNumberAcrossAllChunks++);
                separator(",");
                // The offset is measured from the first wave's start and divided by 10, turning
                // 100 ns ticks into microseconds to match the time multiplier of 1 in the
                // configuration. For example, 2,000 ticks becomes 200.
                writeUint((uint)((sampleTime - timeStart) / 10));

                for (int channelIndex = 0; channelIndex < numChannelsVoltage; channelIndex++)
                {
                    separator(",");
                    // After scaling, every magnitude is at most 32767, so the rounded value fits a
                    // short.
                    writeShort((short)Math.Round(wave.VSamples[channelIndex][sampleIndex] * multipliers[channelIndex]));
                }

                for (int channelIndex = numChannelsVoltage; channelIndex < numChannels; channelIndex++)
                {
                    separator(",");
                    writeShort((short)Math.Round(wave.ISamples![channelIndex - numChannelsVoltage][sampleIndex] * multipliers[channelIndex]));
                }

                separator("\r\n");
                sampleTime += intra;
            }
        }

        if (ascii)
        {
            sw.Flush();
        } else
        {
            bw.Flush();
        }
        // The configuration follows the data in COMTRADE 1999 line order: station, channel counts
        // (all analog, no digital), one line per channel, then line frequency, rate count, rate
        // and sample total, two timestamps, file type and time multiplier.
        var sb = new StringWriter();

        // Commas separate fields, so any comma in the name is replaced with a space.
        sb.Write(meterConfig.MeterPointName.Replace(",", " "));
        sb.Write(",{0},1999\r\n", serialNumber);
        sb.Write("{0},{0}A,0D\r\n", numChannels);

        for (var channelIndex = 0; channelIndex < numChannels; channelIndex += 1)
        {
            var isCurrent = channelIndex >= numChannelsVoltage;
            var trueChannelIndex = isCurrent ? channelIndex - numChannelsVoltage : channelIndex;
            sb.Write("{0},", channelIndex + 1);
            // Names use a zero-based index within their own group (V0, V1, I0), while the leading
            // channel number is one-based across all channels.
            sb.Write("{0}{1},", isCurrent ? "I" : "V", trueChannelIndex);
            // Voltage channels on a delta meter get phase L; all other channels get P. The
            // channel's index within its group follows the letter.
            sb.Write(!isCurrent && meterConfig.IsDelta() ? "L" : "P");
            sb.Write("{0},", trueChannelIndex);
            sb.Write("{0},", meterConfig.VoltageLevel);
            sb.Write("{0},", isCurrent ? "A" : "V"); // unit

            // The factor is the reciprocal of the multiplier, so a reader multiplying a stored
            // integer by it gets the sample back: 32767 × (1/3276.7) ≈ 10.
            sb.Write("{0},", (1f / multipliers[channelIndex]).ToString(nfi));

            // offsets
            sb.Write("0,");

            // skew
            sb.Write("0,");

            // min
            sb.Write("{0},", "-32767");

            // max
            sb.Write("{0},", "32767");

            // ratio I
            sb.Write("{0},", isCurrent ? meterConfig.CtRatios[trueChannelIndex].ToString(nfi) : meterConfig.VtRatios[trueChannelIndex].ToString(nfi));

            // ratio KV or KA
            sb.Write("1,");

            // primary
            sb.Write("P\r\n");
        }

        sb.Write("{0}\r\n", meterConfig.SupplyFrequencyDouble); // line frequency
        sb.Write("1\r\n");
        // The rate is 10,000,000 ticks per second divided by the first wave's interval, so 1,000
        // ticks gives 10,000 samples per second. A zero interval falls back to 200 ticks, giving
        // 50,000. The total counts samples from every chunk.
        sb.Write("{0},{1}\r\n", 10_000_000 / (firstWaveForTimes.DuoInterSampleTicks == 0 ? 200 : firstWaveForTimes.DuoInterSampleTicks), waves.Sum(x => x.SampleCount)); // sample rate, total number of samples
        sb.Write("{0}\r\n", firstWaveForTimes.StartTime.ToString("dd/MM/yyyy,HH:mm:ss.fffffff", CultureInfo.InvariantCulture)); // trigger - use first start time
        sb.Write("{0}\r\n", firstWaveForTimes.StartTime.ToString("dd/MM/yyyy,HH:mm:ss.fffffff", CultureInfo.InvariantCulture)); // file time - same for all formats
        sb.Write("{0}\r\n", ascii ? "ASCII" : "BINARY");
        sb.Write("1\r\n"); // timestamp multiplier factor



        // Only the configuration is returned; the sample records are already in the stream.
        return sb.ToString();
    }


    /// <summary>
    /// Builds a GSF schema with one analog channel for each table column except timestamp and id
    /// columns. It sets the adder, multiplier and range of each channel to suit filetype,
    /// optionally writes a CFF header, writes the chosen rows and returns the schema's
    /// configuration image. monitorParamTypes and unitsLookup are indexed by table column.
    /// </summary>
    public static string EncodeTable(string serialNumber, MeterConfig meterConfig, TableData table, MonitorParameterTypes[] monitorParamTypes, string[] unitsLookup, Stream outputStream, GSF.COMTRADE.FileType filetype, bool writeCff, int startRow = 0, int numRowsToWrite = int.MaxValue)
    {
        var storageChannels = new List<GSF.COMTRADE.ChannelMetadata>();
        // Inverts the name-to-index lookup so column i's name can be found. Duplicate indexes make
        // ToDictionary throw, and every index from 0 to Count-1 must be present, or the lookup
        // below throws.
        var actualIndexToTableIndexMapping = table.ColumnLookup.ToDictionary(x => x.Value, x => x.Key);
        // Names are lowercased before the check, so matching ignores case.
        var skipNames = new HashSet<string>() {
            "Timestamp".ToLower(),
            "MEASUREMENT_DATE_UTC".ToLower(),
            "meterpointid"
        };
        // Skipped columns are flagged here so the value loop below stays aligned with the channels
        // added to storageChannels.
        var deleteFromReport = new bool[actualIndexToTableIndexMapping.Count];
        var skippedFields = 0;

        for (var i = 0; i < actualIndexToTableIndexMapping.Count; i++)
        {
            var name = actualIndexToTableIndexMapping[i];
            var tableIdx = i;

            if (skipNames.Contains(name.ToLower()) || tableIdx < 0)
            {
                deleteFromReport[i] = true;
                skippedFields += 1;
                continue;
            }
            // Only unit strings from 1 to 31 characters long are kept; any other length becomes
            // "Unknown".
            storageChannels.Add(new GSF.COMTRADE.ChannelMetadata
            {
                Name = actualIndexToTableIndexMapping[i] ?? "",
                SignalType = MapField(name, monitorParamTypes[tableIdx]),
                Units = unitsLookup[i].Length is > 0 and < 32 ? unitsLookup[i] : "Unknown",
                CircuitComponent = meterConfig.VoltageLevel + "V"
            });
        }

        double intraSampleTicks = 1;
        // Time span covered by the rows written; it assumes the range
        // startRow..startRow+numRowsToWrite-1 exists in the table, after limiting it to the rows present.
        numRowsToWrite = Math.Min(numRowsToWrite, table.Count - startRow);
        // numRowsToWrite has just been limited to the rows left from startRow; with 100 rows and
        // startRow 90 the default gives 10 rows, and the span runs from row 90 to row 99.
        var totalTicks = DuoData.ConvertTimespan(table.Timestamp(startRow + numRowsToWrite - 1) - table.Timestamp(startRow));

        // Once the span reaches int.MaxValue, the factor becomes span/(int.MaxValue-1), so the
        // span divided by the factor stays under int.MaxValue; a span of 4,294,967,292 gives 2.0.
        if (totalTicks >= int.MaxValue)
        {
            intraSampleTicks = totalTicks / (double)(int.MaxValue - 1);
        }

        // Version 2013 is requested only when writing CFF, otherwise 1999; the data start time is
        // the first row written.
        var schema = GSF.COMTRADE.Writer.CreateSchema(storageChannels, meterConfig.MeterPointName, serialNumber, (Ticks)table.Timestamp(startRow).Ticks, numRowsToWrite, writeCff ? 2013 : 1999, filetype, intraSampleTicks, 1, meterConfig.SupplyFrequencyDouble, false);
        schema.NominalFrequency = meterConfig.SupplyFrequencyDouble;

        // Numeric serial numbers are used as the device id as they are; any other serial number
        // goes through MeterHelper first.
        if (!int.TryParse(serialNumber, out int serialNumberAsNumber))
        {
            schema.DeviceID = MeterHelper.GetMeterSerialNumberVal(serialNumber, true).ToString();
        }
        else
        {
            schema.DeviceID = serialNumber;
        }


        // One array per kept channel, at the same index as its entry in schema.AnalogChannels.
        var values = new double[table.Columns.Count - skippedFields][];
        // When a column is skipped, channelIndex is decremented so the loop increment leaves it
        // unchanged; if column 0 is skipped, column 1 fills channel 0.
        for (int i = 0, channelIndex = 0; i < actualIndexToTableIndexMapping.Count; i++, channelIndex++)
        {
            if (deleteFromReport[i])
            {
                channelIndex -= 1;
                continue;
            }
            var min = double.MaxValue;
            var max = double.MinValue;
            var foundValue = false;
            var columnValues = table.Columns[i];
            // The array covers every table row, not just the written range, so the write loop
            // indexes it by table row.
            var channelColumnValues = new double[columnValues.Count];
            bool hasFractionalValues = false;
            for (var j = 0; j < columnValues.Count; j++)
            {
                // Null, DBNull, infinite and NaN values are stored as NaN and take no part in the
                // min, the max or the fractional test.
                if (columnValues[j] == null || columnValues[j] == DBNull.Value)
                {
                    channelColumnValues[j] = double.NaN;
                    continue;
                }
                var columnValue = Convert.ToDouble(columnValues[j]);
                if (double.IsInfinity(columnValue) || double.IsNaN(columnValue))
                {
                    channelColumnValues[j] = double.NaN;
                    continue;
                }

                foundValue = true;
                if (columnValue < min)
                {
                    min = columnValue;
                }
                if (columnValue > max)
                {
                    max = columnValue;
                }
                channelColumnValues[j] = columnValue;
                hasFractionalValues |= Math.Round(columnValue) != columnValue;
            }

            if (foundValue)
            {
                // Ascii and Float32 hold values directly, so only the observed range is recorded.
                switch (filetype)
                {
                    case GSF.COMTRADE.FileType.Ascii:
                    case GSF.COMTRADE.FileType.Float32:
                        schema.AnalogChannels[channelIndex].Adder = 0;
                        schema.AnalogChannels[channelIndex].Multiplier = 1;
                        schema.AnalogChannels[channelIndex].MinValue = min;
                        schema.AnalogChannels[channelIndex].MaxValue = max;
                        break;
                    case GSF.COMTRADE.FileType.Binary:
                    case GSF.COMTRADE.FileType.Binary32:
                        // Binary stores 16-bit and Binary32 stores 32-bit integers. A channel is
                        // scaled when it has fractional values (always for Binary; for Binary32
                        // only when the range is under 1,000,000) or when it exceeds the integer
                        // range. Otherwise the values are written as plain integers.
                        if ((hasFractionalValues && (filetype == GSF.COMTRADE.FileType.Binary || (max - min < 1000000))) ||
                            (filetype == GSF.COMTRADE.FileType.Binary32 && (max > int.MaxValue || max < int.MinValue || min > int.MaxValue || min < int.MinValue)) ||
                            (filetype == GSF.COMTRADE.FileType.Binary && (max > short.MaxValue || max < short.MinValue || min > short.MaxValue || min < short.MinValue)))
                        {
                            // The step spreads min..max over the positive integer range, with min
                            // as the adder; for Binary, a range from 0 to 327.67 gives a step of
                            // 0.01.
                            var step = (max - min) / (filetype == GSF.COMTRADE.FileType.Binary ? short.MaxValue : int.MaxValue);
                            // When min equals max the step is zero, so the value itself becomes
                            // the multiplier with range 0..1 and adder 0. A constant 5.5 is then
                            // stored as 1, since stored × multiplier + adder = 5.5.
                            if (step == 0)
                            {
                                step = max;
                                max = 1;
                                min = 0;
                            }

                            schema.AnalogChannels[channelIndex].Adder = min;
                            schema.AnalogChannels[channelIndex].Multiplier = step;
                            schema.AnalogChannels[channelIndex].MinValue = min;
                            schema.AnalogChannels[channelIndex].MaxValue = max;
                        }
                        else
                        {
                            schema.AnalogChannels[channelIndex].Adder = 0;
                            schema.AnalogChannels[channelIndex].Multiplier = 1;
                            schema.AnalogChannels[channelIndex].MinValue = min;
                            schema.AnalogChannels[channelIndex].MaxValue = max;
                        }
                        break;
                }
            } else
            {
                schema.AnalogChannels[channelIndex].Adder = 0;
                schema.AnalogChannels[channelIndex].Multiplier = 1;
                schema.AnalogChannels[channelIndex].MinValue = 0; // unless min/max is set to NaN, the COMTRADE reader throws an exception when it counts the number of fractional digits since it assumes max=0/min=0 is not possible if all values are NaN
                schema.AnalogChannels[channelIndex].MaxValue = 1; // unless min/max is set to NaN, the COMTRADE reader throws an exception when it counts the number of fractional digits since it assumes max=0/min=0 is not possible if all values are NaN
            }
            values[channelIndex] = channelColumnValues;
        }

        // The CFF header sections go into the stream ahead of the records.
        if (writeCff)
        {
            GSF.COMTRADE.Writer.CreateCFFStream(outputStream, schema, null, null, null);
        }
        // Only ASCII records pass through a StreamWriter; it is flushed after the loop and before
        // the stream itself.
        var stringWriter = filetype == GSF.COMTRADE.FileType.Ascii ? new StreamWriter(outputStream) : null;

        for (var i = startRow; i < table.Count && i < startRow + numRowsToWrite; i++)
        {
            var now = table.Timestamp(i);
            // Picks row i from each kept channel, in channel order.
            var nowValues = values.Select(x => x[i]).ToArray();

            if (filetype == GSF.COMTRADE.FileType.Float32)
            {
                // Sample numbers restart at 1 for startRow, and each record carries its row's own
                // timestamp ticks.
                GSF.COMTRADE.Writer.WriteNextRecordFloat32(outputStream, schema, now.Ticks, nowValues, (uint)(i + 1 - startRow), false, 0);
            } else if (filetype == GSF.COMTRADE.FileType.Binary32)
            {
                GSF.COMTRADE.Writer.WriteNextRecordBinary32(outputStream, schema, now.Ticks, nowValues, (uint)(i + 1 - startRow), false, 0);
            } else if (filetype == GSF.COMTRADE.FileType.Ascii)
            {
                    GSF.COMTRADE.Writer.WriteNextRecordAscii(stringWriter!, schema, now.Ticks, nowValues, (uint)(i + 1 - startRow), false, 0);
            } else
            {
                    GSF.COMTRADE.Writer.WriteNextRecordBinary(outputStream, schema, now.Ticks, nowValues, (uint)(i + 1 - startRow), false, 0);
            }
        }
        if (stringWriter != null)
        {
            stringWriter.Flush();
        }
        outputStream.Flush();

        return schema.FileImage;
    }

    /// <summary>
    /// Picks a GSF signal type from the parameter type. Angles are split into voltage or current by
    /// the first letter of the field name, and any unlisted type becomes ALOG.
    /// </summary>
    private static GSF.Units.EE.SignalType MapField(string field, MonitorParameterTypes monitorParameterTypes)
    {
        switch (monitorParameterTypes)
        {
            case MonitorParameterTypes.Angle:
                // Any name that does not start with an uppercase 'V' is treated as a current
                // angle.
                return field.StartsWith("V") ? GSF.Units.EE.SignalType.VPHA : GSF.Units.EE.SignalType.IPHA;
            case MonitorParameterTypes.Frequency:
                return GSF.Units.EE.SignalType.FREQ;
            case MonitorParameterTypes.HertzPerSec:
                return GSF.Units.EE.SignalType.DFDT;
            case MonitorParameterTypes.Current:
                return GSF.Units.EE.SignalType.IPHM;
            case MonitorParameterTypes.Voltage:
                return GSF.Units.EE.SignalType.VPHM;
            default:
                return GSF.Units.EE.SignalType.ALOG;
        }
    }
}
