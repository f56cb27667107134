using System;
using System.Text;

namespace GaldeRio.RecordTypes
{
	/// <summary>
	/// Holds basic instrument information
	/// </summary>
	public class VectoGraphBasicInfo
	{
		/// <summary>
		/// Filled from the basic-info response by the codec. The setters are internal, so callers
		/// outside this library only read the values.
		/// </summary>
		private UInt16 _instrumentId;
		private byte _hardwareVersion;
		private byte _operatingSystemVersion;
		private byte _softwareVersion;
		private byte _features;

		/// <summary>
		/// Constructor
		/// </summary>
		public VectoGraphBasicInfo()
		{
		}

		/// <summary>
		/// Gets the instrument ID
		/// </summary>
		public UInt16 InstrumentId
		{
			get { return _instrumentId; }
			internal set { _instrumentId = value; }
		}

		/// <summary>
		/// Gets the hardware version
		/// </summary>
		public byte HardwareVersion
		{
			get { return _hardwareVersion; }
			internal set { _hardwareVersion = value; }
		}

		/// <summary>
		/// Gets the operating system version
		/// </summary>
		public byte OperatingSystemVersion
		{
			get { return _operatingSystemVersion; }
			internal set { _operatingSystemVersion = value; }
		}

		/// <summary>
		/// Gets the software version
		/// </summary>
		public byte SoftwareVersion
		{
			get { return _softwareVersion; }
			internal set { _softwareVersion = value; }
		}

		/// <summary>
		/// Gets flags indicating the available features
		/// </summary>
		public byte Features
		{
			get { return _features; }
			internal set { _features = value; }
		}

		/// <summary>
		/// Gets a string representation of the object
		/// </summary>
		/// <returns>String representation</returns>
		public override string ToString()
		{
			// Each line pads the name to 22 characters so the values line up. The name
			// OperatingSystemVersion is exactly 22 characters long.
			StringBuilder sb = new StringBuilder();
			
			sb.AppendLine(string.Format("{0,-22} : {1}", "InstrumentId", InstrumentId));
			sb.AppendLine(string.Format("{0,-22} : {1}", "HardwareVersion", HardwareVersion));
			sb.AppendLine(string.Format("{0,-22} : {1}", "OperatingSystemVersion", OperatingSystemVersion));
			sb.AppendLine(string.Format("{0,-22} : {1}", "SoftwareVersion", SoftwareVersion));
			sb.AppendLine(string.Format("{0,-22} : {1}", "Features", Features));

			return sb.ToString();
		}
	}
}
