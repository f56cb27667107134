/*
 * Holds three pairs of arrays, each pairing unsigned nominators with signed offsets, for voltage,
 * current sense and current transducer. Nothing here checks the lengths of the arrays.
 */
namespace Osprey.Common.DataContracts
{
    public class FpgaCalibration
    {
        public ushort[] VoltageNominators { get; set; }

        public short[] VoltageOffsets { get; set; }

        public ushort[] CurrentSenseNominators { get; set; }

        public short[] CurrentSenseOffsets { get; set; }

        public ushort[] CurrentTransducerNominators  { get; set; }

        public short[] CurrentTransducerOffsets { get; set; }
    }
}
