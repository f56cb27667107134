/*
 * Holds the harmonic linearization settings for one transducer type id: float arrays for magnitude
 * and angle, a current wave offset in microseconds, an input kind and a name.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[DataContract]
	[Serializable]
	public class HarmonicLinearization
	{
		public enum InputTypes
		{
			CurrentSensor,
			CurrentTransducer,
			Voltage
		}

		[DataMember]
		public int TransducerTypeId { get; set; }
		[DataMember]
		public float[] MagPoly { get; set; }
		[DataMember]
		public float[] AnglePoly { get; set; }
		[DataMember]
		public int CurrentWaveOffsetMicroSecs { get; set; }
		[DataMember]
		public InputTypes InputType { get; set; }
		[DataMember]
		public string Name { get; set; }
	}

}
