/*
 * Serializable data contract describing one transducer type: magnitude and angle polynomial
 * coefficient arrays, a current wave offset in microseconds, an input type and a name. Method and
 * the start and stop bounds for magnitude and angle are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{

	[Serializable]
	[DataContract]
	public class HarmonicLinearization
	{

		#region Enumerations

		[Serializable]
		[DataContract]
		public enum InputTypes
		{
			[EnumMember]
			CurrentSensor = 0,
			[EnumMember]
			CurrentTransducer = 1,
			[EnumMember]
			Voltage = 2,
		};

		#endregion

		#region Data Contract Members

		[DataMember]
		public int TransducerTypeId { get; set; }

		[DataMember]
		public float[] MagPoly { get; set; }

		[DataMember]
		public float[] AnglePoly { get; set; }

		[DataMember]
		public int CurrentWaveOffsetMicroSecs { get; set; }
		#endregion

		#region Harmonic Size

		/// <summary>
		/// Method and each of the four bounds below can be left unset on their own, so readers must
		/// check each for null.
		/// </summary>
		[DataMember]
		public int? Method { get; set; }

		[DataMember]
		public double? MagStart { get; set; }

		[DataMember]
		public double? MagStop { get; set; }

		[DataMember]
		public double? AngStart { get; set; }

		[DataMember]
		public double? AngStop { get; set; }

		[DataMember]
		public InputTypes InputType { get; set; }

		[DataMember]
		public string Name { get; set; }
	}
#endregion

}
