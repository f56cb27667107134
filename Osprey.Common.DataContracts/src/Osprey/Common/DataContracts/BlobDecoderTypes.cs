/*
 * Lists blob decoder kinds with explicit values 0 to 16 and no gaps, so a stored number maps back
 * to exactly one decoder. The trend, harmonic, block, cycle, event, phasor and band decoders come
 * before the analogue-channel and signal decoders.
 */
namespace Osprey.Common.DataContracts
{
    public enum BlobDecoderTypes
    {
        TrendRms = 0,
        TrendRmsMin = 1,
        TrendRmsMax = 2,
        HarmRms = 3,
        HarmRmsMin = 4,
        HarmRmsMax = 5,
        BlockRms = 6,
        CycleRms = 7,
        PQEvents = 8,
        SynchroPhasor = 9,
        FreqBands = 10,
        FreqBandsMinMax = 11,
        AnalogueChannelMessageDecoder = 12,
        SignalDecoder = 13,
        // Decoders of a meter's last readings (Osprey.Light.Services MeterPointService ReadCurrentBlock / ReadLastSynchroPhasors).
        LastMeasurementMeteringTable = 14,
        LastMeasurementMeteringAndHarmonicsTable = 15,
        LastSynchrophasors = 16,
    }
}
