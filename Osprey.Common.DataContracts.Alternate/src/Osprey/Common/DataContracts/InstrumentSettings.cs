/*
 * Data contract carrying the on/off state of instrument services, the DNP3 mode and serial port
 * settings, the PTP mode and the HMI flag. Most settings sit beside a boolean change flag that a
 * receiver can consult before applying the value. Nothing in this class sets those flags, so
 * whoever builds an instance must keep each flag in step with its value.
 */
namespace Osprey.Common.DataContracts
{
    using System.Runtime.Serialization;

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

        // 'Has' flags are used to make sure we don't overwrite a newly set value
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

        /// <summary>
        /// Kept apart from HasDNP3Changed, so the mode can be marked changed independently of the
        /// enable flag.
        /// </summary>
        [DataMember]
        public bool HasDNP3ModeChanged { get; set; }

        /// <summary>
        /// A single flag covers baud, bits, parity and stop bits together.
        /// </summary>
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

        [DataMember]
        public bool IsHMIEnabled { get; set; }

        /// <summary>
        /// Change flag for IsHMIEnabled despite its Is prefix.
        /// </summary>
        [DataMember]
        public bool IsHMIEnabledChanged { get; set; }

        /// <summary>
        /// Has no change flag, as with SupportSettings.
        /// </summary>
        [DataMember]
        public bool PmuServerEnabled { get; set; }
    }
}
