/*
 * Sample encoding of a waveform: Int16 (0, the default) or Float (1).
 */
namespace Osprey.Common.DataContracts
{
    public enum WaveformFormat
    {
        Int16 = 0,
        Float = 1,
    }
}
