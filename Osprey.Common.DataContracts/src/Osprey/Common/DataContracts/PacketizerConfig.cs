using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts;

/// <summary>
///     Contains configuration settings so they can be ported into Packetizer.dll
/// </summary>
[Serializable]
[DataContract]
public class PacketizerConfig
{
    /// <summary>
    ///     When true, averaged RMS blocks should be IEC aggregation method
    ///     When false, averaged RMS blocks should be TDF method
    /// </summary>
    [DataMember]
    public bool UseIecAggregationMethod;

    /// <summary>
    ///     Used to enable/disable billing-specific control sources.
    ///     When set to true, all coincident peak demand blocks
    ///     are calculated using the timing source relative to
    ///     GPS when configuration changes.
    /// </summary>
    [DataMember]
    public bool DisableBillingAutoLatch;

    /// <summary>
    ///     Used to enable/disable interpreter.
    ///     When set to true, Osprey and the interpreter
    ///     are intended for use as a DAQ, and interpreter
    ///     is responsible for controlling its own cycle
    ///     events and demand intervals.
    /// </summary>
    [DataMember]
    public bool EnableInterpreter;

    /// <summary>
    ///     By default, Packetizer will turn on the first LED in the relay block when it loads a valid configuration.
    ///     It also clears the relay block on startup if auto-start (or similar) is enabled.
    ///     When this flag is set to true, the above behavior is disabled.
    /// </summary>
    [DataMember]
    public bool DisableConfigRelayToggling;

    /// <summary>
    ///     Used to set harmonic correction factors
    ///     on current sensors.
    /// </summary>
    [DataMember]
    public float[] CurrentSensorHarmCorrection;

    /// <summary>
    ///     Used to set harmonic correction factors
    ///     on voltage transformers.
    /// </summary>
    [DataMember]
    public float[] VoltageHarmCorrection;

    /// <summary>
    ///     Used to specify that the cycle event should
    ///     be tracked at the beginning of the block
    ///     instead of at the end.
    /// </summary>
    [DataMember]
    public bool HandleCycleEventsEarly;

    /// <summary>
    ///     This enables analysis of current flicker, which is disabled by default.
    ///     Current flicker analysis is typically only required for more advanced
    ///     data acquisition applications where grid-disturbance are being
    ///     analyzed.
    /// </summary>
    [DataMember]
    public bool DoCurrentFlicker;

    /// <summary>
    ///     Used to specify the APP ID for SV frame headers
    /// </summary>
    [DataMember]
    public short? SampledValuesAppId;

    /// <summary>
    ///     Used to specify the VLAN ID for frame headers
    /// </summary>
    [DataMember]
    public ushort? SampledValuesVLanId;

    /// <summary>
    ///     Used to specify the VLAN priority for frame headers
    /// </summary>
    [DataMember]
    public byte? SampledValuesVLanPriority;

    /// <summary>
    ///     Used to specify if the 0x8100 field is included in frame headers or not
    /// </summary>
    [DataMember]
    public bool? SampledValuesVLanTag;

    /// <summary>
    ///     Used to specify the destination MAC address for frame headers
    /// </summary>
    [DataMember]
    public byte[] SampledValuesDestAddress;

    /// <summary>
    ///     Used to specify that the interpreter is controlling the cycle event
    /// </summary>
    [DataMember]
    public bool EnableInterpreterCycleHandling;

    /// <summary>
    ///     Used to specify that the interpreter is controlling the demand interval
    /// </summary>
    [DataMember]
    public bool EnableInterpreterControl;

    /// <summary>
    ///     Used to specify the control period in microseconds. Valid options
    ///     include any multiple of 1000 between 10000 and 3000000.
    /// </summary>
    [DataMember]
    public int InterpreterControlPeriod;

    /// <summary>
    ///     Used to specify the mode of synchrophasor calculation. When fixed window, synchro
    ///     calculation will not be aligned to cycle boundaries and instead his calculated by
    ///     averaging the last 100ms of data. When false, it is calculated by averaging the last
    ///     windows worth of cycles based on the timesource.
    /// </summary>
    [DataMember]
    public bool FixedSynchroPhasorWindow;

    /// <summary>
    ///     Used to specify that the interpreter should automatically
    ///     start/stop on 3 second boundaries and that ysiNoWait should
    ///     not be used. This is used to fix time resolution issues that
    ///     can occur when the SC clock gets far off from the time source.
    /// </summary>
    [DataMember]
    public bool StartOn3SBoundary;

    /// <summary>
    ///     Used to specify that the interpreter controlled relays should act
    ///     as semi-latch outputs instead of level outputs. This means that
    ///     to turn the relay off, it needs to be turned on for exactly one
    ///     second before turning off. This is accomplished by remembering
    ///     when the output is last turned off and ignoring off requests until
    ///     a cycle has passed. Then when it is off, the turn-on request is
    ///     ignored until 1.01 seconds have passed.
    /// </summary>
    [DataMember]
    public bool RelaySemiLatchMode;

    /// <summary>
    ///     When this flag is set, code that causes Osprey to automatically
    ///     start in response to an interpreter program being loaded should
    ///     not start the main loop until 5 seconds have passed.
    /// </summary>
    [DataMember]
    public bool RequireInterpreterLoadedBeforeStartup;

    /// <summary>
    ///     [ArchiveOnly] Do not use them sampled values interface anymore. Use
    ///     the interpreter-based mechanism for setting the interface.
    /// </summary>
    [DataMember]
    public string SampledValuesInterface;

    /// <summary>
    ///     Used to specify PMU low latency mode. Low latency mode will
    ///     use a DFT for PMU calculations, directly processing the 4K
    ///     SV values without aggregation. In low latency mode the latency
    ///     is about 600 us.
    /// </summary>
    [DataMember]
    public bool PmuLowLatencyMode;

    /// <summary>
    ///     Used to specify PMU time base. The default is one million,
    ///     which gives microsecond resolution on PMU frames. Valid
    ///     options include 1,000,000 or 16,777,215.
    /// </summary>
    [DataMember]
    public int PmuTimeBase = 1000000;

    /// <summary>
    ///     Used to specify PMU latency logging threshold in milliseconds.
    ///     When PMU latency exceeds this threshold, a logging event will
    ///     be recorded. The default of null, disables this functionality.
    /// </summary>
    [DataMember]
    public float? PmuLatencyLoggingThresholdMs;
}
