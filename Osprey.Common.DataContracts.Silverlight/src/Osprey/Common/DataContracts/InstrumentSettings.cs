/*
 * Carries on/off flags for several instrument services: storer, Modbus, DNP3, FTP export, IEC
 * 61850 and PTP. It also holds the DNP3 mode and serial line settings and the PTP mode. Each
 * setting has a matching Has...Changed flag, and SupportSettings is a separate flag.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[DataContract]
	public class InstrumentSettings
	{
		[DataMember]
		public bool IsStorerEnabled { get; set; }
		[DataMember]
		public bool IsModbusEnabled { get; set; }
		[DataMember]
		public bool IsDNP3Enabled { get; set; }
		[DataMember]
		public DNP3ServiceMode DNP3Mode { get; set; }
		[DataMember]
		public int DNP3SerialBaud { get; set; }
		[DataMember]
		public int DNP3SerialBits { get; set; }
		[DataMember]
		public string DNP3SerialParity { get; set; }
		[DataMember]
		public int DNP3SerialStopBits { get; set; }
		[DataMember]
		public bool IsFTPExportEnabled { get; set; }
		[DataMember]
		public bool IsIEC61850Enabled { get; set; }
		[DataMember]
		public bool SupportSettings { get; set; }
		/// <summary>
		/// Each Has...Changed flag is a separate member. Nothing here links a flag to its setting,
		/// so changing a setting leaves its flag as it was.
		/// </summary>
		[DataMember]
		public bool HasStorerChanged { get; set; }
		[DataMember]
		public bool HasModbusChanged { get; set; }
		[DataMember]
		public bool HasDNP3Changed { get; set; }
		[DataMember]
		public bool HasFTPExportChanged { get; set; }
		[DataMember]
		public bool HasIEC61850Changed { get; set; }
		[DataMember]
		public bool HasDNP3ModeChanged { get; set; }
		[DataMember]
		public bool HasDNP3SerialSettingsChanged { get; set; }
		[DataMember]
		public bool IsPTPEnabled { get; set; }
		[DataMember]
		public PTPServiceMode PTPMode { get; set; }
		[DataMember]
		public bool HasPTPChanged { get; set; }
		[DataMember]
		public bool HasPTPModeChanged { get; set; }
	}
}
