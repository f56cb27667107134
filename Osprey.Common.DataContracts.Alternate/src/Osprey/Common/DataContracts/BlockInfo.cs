using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.DataTables;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// This is one Minute Reading RMS and Harmonics and Angles
    /// </summary>
    [DataContract, Serializable]
    public class BlockInfo
    {
        private double _frequency;

        /// <summary>
        /// Carried with the reading alongside the RMS, harmonic, waveform and angle data.
        /// </summary>
        [DataMember]
        public bool IsCurrentMeter { get; set; }

        /// <summary>
        /// The RMS Values
        /// </summary>
        [DataMember]
        public TableData Rms { get; set; }

        /// <summary>
        /// The Harmonics
        /// </summary>
        [DataMember]
        public HarmonicsDataTransfer Harmonics { get; set; }

        /// <summary>
        /// The Waveform data (highly compressed)
        /// </summary>
        [DataMember]
        public Waveform Wave { get; set; }

        /// <summary>
        /// The Declared Voltage of the meter
        /// </summary>
        [DataMember]
        public float DeclaredVoltage { get; set; }

        /// <summary>
        /// The topology.
        /// </summary>
        [DataMember]
        public MeterPointTopologyEnum Topology { get; set; }

        /// <summary>
        /// The events that actice.
        /// </summary>
        [DataMember]
        public TriggeredMonitor[] EventsInProgress { get; set; }

        /// <summary>
        /// Frequency
        /// </summary>
        [DataMember]
        public double Frequency { get; set; }

        /// <summary>
        /// Angles (from harmonics)
        /// </summary>
        [DataMember]
        public HarmonicsAngles Angles { get; set; }

        /// <summary>
        /// Digital I/O state
        /// </summary>
        [DataMember]
        public byte DigitalIO { get; set; }
    }
}
