using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using System.Xml.Serialization;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// Holds one decoded waveform as one float array per channel. VSamples and ISamples are indexed
	/// [channel][sample], with four channels each. ISamples stays null for a meter without current
	/// inputs.
	/// </summary>
	[Serializable]
	public class Waveform
	{
		public DateTime StartTime;
        public double SubSampleIncr;
		public float[][] VSamples;
		public float[][] ISamples;

        [XmlIgnore]
        public int SampleCount
        {
            get
            {
                // Every channel is assumed to have the same length, so channel 0 gives the count.
                // No samples decoded yields 0.
                if (VSamples == null) return 0;
                return VSamples[0].Length;
            }
        }

        [XmlIgnore]
        public int DuoInterSampleTicks
        {
            get
            {
                // This scales SubSampleIncr by 200 and truncates toward zero. For example, 0.0125
                // gives 2.
                return (int)(SubSampleIncr * 200);
            }
        }

		public TimeSpan InterSampleTimeSpan(int period)
		{
			// Integer truncation applies here. A SampleCount of 0 makes the double division
			// infinite, and the cast to int then yields an undefined value.
			return TimeSpan.FromTicks((int)(10.0 * period / this.SampleCount));
		}

		/// <summary>
		/// Processes the data in the helper array which was received 
		/// from the server during a 5 second real time feed,
		/// into the y values of the data series of the respective graph.
		/// The data from this stream are still the raw ADC values
		/// (Not scaled into V or A)
		/// </summary>
		/// <param name="isCurrentMeter"></param>
		/// <param name="VSamples"></param>
		/// <param name="ISamples"></param>
        public static void FromBinaryRaw(byte[] data, bool isCurrentMeter, short[][] VSamples, short[][] ISamples)
		{
			using (var reader = new BinaryReader(new MemoryStream(data)))
			{
				// The layout is a 16-bit sample count per channel, then a double increment, then
				// four voltage channels of count Int16 values each, then four current channels
				// only for current meters.
				var count = reader.ReadInt16(); //64
				// The increment is read only to step past it, so the voltage samples start at the
				// right offset.
				reader.ReadDouble(); // sampleperiodincrement

				//Voltages
                for (int phaseIndex = 0; phaseIndex < 4; phaseIndex++)
				{
					for (int sampleIndex = 0; sampleIndex < count; sampleIndex++)
					{
                        var sample = reader.ReadInt16();
                        // Every sample is still read even when the target array is shorter,
                        // because skipping the read would shift every later channel. Extra samples
                        // are dropped.
                        if (sampleIndex < VSamples[phaseIndex].Length)
                            VSamples[phaseIndex][sampleIndex] = sample;
					}
				}

				// If ISamples is null the current block is left unread. That is harmless here
				// because nothing follows it in the stream.
				if (isCurrentMeter && ISamples != null)
				{
                    for (int phaseIndex = 0; phaseIndex < 4; phaseIndex++)
					{
						for (int sampleIndex = 0; sampleIndex < count; sampleIndex++)
						{
                            var sample = reader.ReadInt16();
                            if( sampleIndex < ISamples[phaseIndex].Length)
                                ISamples[phaseIndex][sampleIndex] = sample;
						}
					}
				}
			}
		}

        public static Waveform FromBinary(byte[] data, bool isCurrentMeter, ScaleFactors scaleFactors)
        {
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                var waveform = new Waveform();
                // The reader is disposed once decoding ends, so the Waveform must hold everything
                // it needs by then.
                FromBinary(waveform, reader, isCurrentMeter, scaleFactors);
                return waveform;
            }
        }

        public static void FromBinary(Waveform waveform, BinaryReader reader, bool isCurrentMeter, ScaleFactors scaleFactors)
        {
            // This uses the same stream layout as FromBinaryRaw, but samples are scaled per
            // channel (row) into volts and amps.
            var count = reader.ReadInt16();  //64
            waveform.SubSampleIncr = reader.ReadDouble(); // sampleperiodincrement

            waveform.VSamples =
                reader.ReadInt16s(4, count, (val, row, col) => scaleFactors.DigitalToVoltage(val, row));

            // For a voltage-only meter no current block is read. The stream then ends after the
            // voltages, and ISamples stays null.
            if (isCurrentMeter)
                waveform.ISamples =
                reader.ReadInt16s(4, count, (val, row, col) => scaleFactors.DigitalToCurrent(val, row));
        }
	}

	/// <summary>
	/// Will not be used till I have a good alternative
	/// It currently is too slow on Silverlight.
	/// </summary>
	public class SerializableAttribute : Attribute
	{

	}
}
