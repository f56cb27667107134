/*
 * Serializable data contract that bundles one block's measurements for transfer: an RMS table,
 * harmonics, harmonic angles, a waveform and the frequency, together with the declared voltage,
 * the topology and the triggered monitors in progress. It holds no logic, and its data members are
 * plain auto-properties.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.DataTables;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class BlockInfo
    {
        [DataMember]
        public bool IsCurrentMeter { get; set; }

        [DataMember]
        public TableData Rms { get; set; }

        [DataMember]
        public HarmonicsDataTransfer Harmonics { get; set; }

        [DataMember]
        public Waveform Wave { get; set; }

        [DataMember]
        public float DeclaredVoltage { get; set; }

        [DataMember]
        public MeterPointTopologyEnum Topology { get; set; }

        [DataMember]
        public TriggeredMonitor[] EventsInProgress { get; set; }

        private double _frequency;

        [DataMember]
        public double Frequency { get; set; }

        [DataMember]
        public HarmonicsAngles Angles { get; set; }

        [DataMember]
        public byte DigitalIO { get; set; }
    }
}
