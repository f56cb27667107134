using Osprey.Common.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GaldeRio.RecordTypes
{
    /// <summary>
    /// Corresponds to the configuration of virtual recorder 254 - "System".
    /// This virtual recorder does not exist in a CVMC instrument and corresponds to
    /// a configuratin of the CVMC as a whole.
    /// However, the configuration is needed to calculate parameter memory locations.
    /// This object allows the import and/or export configuration. It does not include configuration of the virtual recorders used to configure channels.
    /// </summary>
    public class VectoGraphConfiguration
    {
        internal const int MaxHarmonicNumber = 25;
        internal const int NoHarmonics = MaxHarmonicNumber + 1;
        internal const int NoRelays = 2;
        internal const int ScratchAreaTotalSize = 600;
        internal const int ScratchAreaStartPosition = 20; // from the start of the scratch area
        internal const int ScratchAreaUsableSize = ScratchAreaTotalSize - ScratchAreaStartPosition;
        const int ScratchAreaMeterPointStartPosition = ScratchAreaStartPosition + 30;
        internal const string MetadataField_MeterPointName = "METERPOINT";

        public const string MetadataField_TemplateName = "Template Name";
        internal const string MetadataField_MPK = "MPK";
        internal const string MetadataField_Substation = "Substation";

        bool _VRSlotsRead;
        bool _validate = true;
        bool _isValid = true;

        HashSet<VectoGraphVirtualRecorder> _virtualRecorders = new HashSet<VectoGraphVirtualRecorder>();
        Dictionary<VectoGraphVirtualRecorder, Int32> _VRSlots = new Dictionary<VectoGraphVirtualRecorder, Int32>();

        bool[] _channelOn = { true, true, true };

        private bool _systemEventsEnabled = true;
        /// <summary>
        /// The fraction below a whole second is dropped, so the stored date never holds sub-second
        /// ticks.
        /// </summary>
        private DateTime _configurationDate = new DateTime((DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond) * TimeSpan.TicksPerSecond, DateTimeKind.Utc);
        private bool _cyclicDataBuffer = true;
        private MeterPointTopologyEnum _topology = MeterPointTopologyEnum.SinglePhase;
        private SupplyFrequenciesEnum _frequency = SupplyFrequenciesEnum.Hertz50;
        private readonly bool[] _harmonicsEnabled = new bool[NoHarmonics];
        private Single _VTRatio = 1.0f;
        private double _declaredVoltage = 230.0;
        private double _secondaryDeclaredVoltage = 230.0;

        // Trend channel
        private bool _trendEnabled = true;
        private TimeSpan _trendPeriod = TimeSpan.FromMinutes(10.0);
        private TimeSpan _trendDiscardDuration = new TimeSpan(0, 0, 10);
        private double _trendDiscardPctDeclaredVoltage = 20.0;
        private bool _trendRmsEnabled = true;
        private bool _trendPhasorsEnabled = true;
        private bool _trendHarmonicsEnabled = true;
        private bool _trendThdEnabled = true;
        private bool _trendUnbalanceEnabled = true;

        // Dip/Surge channel
        private bool _dipSurgeEnabled = true;
        private double _dipSurgeLowerThresholdPctDeclaredVoltage = 90.0;
        private double _dipSurgeUpperThresholdPctDeclaredVoltage = 110.0;
        private bool _dipSurgeMovingThreshold = true;
        private double _dipSurgeMovingThresholdMaxPctDeclaredVoltage = 10.0;
        private bool _dipSurgeProfilesEnabled = true;
        private TimeSpan _dipSurgeProfileDuration = new TimeSpan(0, 0, 3);

        // Phasor channel
        private bool _phasorEnabled = true;
        private double _phasorLowerThresholdPctDeclaredVoltage = 90.0;
        private double _phasorUpperThresholdPctDeclaredVoltage = 110.0;
        private double _phasorAngleThreshold = 5.0;
        private bool _phasorProfilesEnabled = true;
        private TimeSpan _phasorProfileDuration = new TimeSpan(0, 0, 3);

        // Impulse channel
        private bool _impulseEnabled = true;
        private double _impulseThresholdMultiplierForDeclaredVoltage = 2.5;

        // Relay channel
        private readonly VectoGraphRelayConfiguration[] _relays = { new VectoGraphRelayConfiguration(true), new VectoGraphRelayConfiguration(true) };

        private bool _legacyCompatible = true;
        private int _voltageLevel = 400;
        private string _meterPointName = "";
        private string _meterPointDescription = "";
        private Dictionary<string, string> _metadata = new Dictionary<string, string>();

        /// <summary>
        /// System configuration is virtual. The CVMC protocol does not contain any system instructions.
        /// Therefore, the configuration object must be instantiated directly.
        /// This configuration allows getting or setting the system configuration as a whole including configuration of the channels.
        /// </summary>
        public VectoGraphConfiguration(bool validate = true)
        {
            _validate = validate;
            // The relays get the same validation mode, so they throw, or only flag themselves, the
            // same way this object does.
            _relays[0].Validate = validate;
            _relays[1].Validate = validate;
        }

        /// <summary>
        /// Returns true if all fields have valid values. The default is true.
        /// Some fields when set might have an invalid value. The value is recorded here.
        /// Fields can be validated (an exception is generated) or not.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // The relays' own validity is also included, because they carry their own
                // validation state.
                return (_isValid && Relays[0].IsValid && Relays[1].IsValid);
            }
        }

        internal bool VRSlotsRead
        {
            get
            {
                return _VRSlotsRead;
            }

            // Any assignment, including false, sets the flag to true, so it can never be cleared.
            set
            {
                _VRSlotsRead = true;
            }
        }

        internal Dictionary<VectoGraphVirtualRecorder, Int32> VRSlots
        {
            get
            {
                return _VRSlots;
            }
        }

        /// <summary>
        /// Counts one memory location for each enabled harmonic slot, including slots 0 and 1. It
        /// returns 0 whenever trend harmonics are off, whatever the array holds.
        /// </summary>
        private int NoHarmonicMemoryLocations
        {
            get
            {
                if (!TrendHarmonicsEnabled)
                {
                    return 0;
                }
                int j = 0;
                for (int i = 0; i < HarmonicsEnabled.Length; i++)
                {
                    if (HarmonicsEnabled[i])
                    {
                        j++;
                    }
                }
                return j;
            }
        }

        /// <summary>
        /// Each enabled RMS, phasor or THD group takes 3 locations and unbalance takes 1. Each
        /// counted harmonic takes 3 more. Example: all groups on with harmonics 2..25 enabled gives
        /// 3+3+3+1 + 3*24 = 82.
        /// </summary>
        internal int NoTrendMemoryLocations
        {
            get {
                int i = 0;

                if (TrendRmsEnabled)
                {
                    i += 3;
                }
                if (TrendPhasorsEnabled)
                {
                    i += 3;
                }
                if (TrendThdEnabled)
                {
                    i += 3;
                }
                if (TrendUnbalanceEnabled)
                {
                    i++;
                }

                // harmonics
                i += 3 * NoHarmonicMemoryLocations;

                return i;
            }
        }

        // SYSTEM CONFIGURATION

        /// <summary>
        /// System Events virtual recorder enabled or not. The default is true.
        /// SystemEvents apply to all channels.
        /// </summary>
        public bool SystemEventsEnabled
        {
            get { return _systemEventsEnabled; }
            set { _systemEventsEnabled = value; }
        }

        /// <summary>
        /// Some of the CVMC virtual memory slots are allocated to configutation data.
        /// This includes the configuration date and time.
        /// This property can be used to read the configuration date and time as a DateTime object.
        /// The configuration date and time are read automatically when the configuration is read.
        /// </summary>
        public DateTime ConfigurationDate
        {
            get
            {
                return _configurationDate;
            }
            internal set
            {
                // Only UTC times are accepted, which keeps the time-zone conversions consistent.
                if (value.Kind != DateTimeKind.Utc)
                {
                    throw new ArgumentException("DateTimeKind must be Utc", "ConfigDate");
                }
                _configurationDate = value;
            }
        }

        /// <summary>
        /// Whether data will be continuously recorded and stored in device or whether recording will cease on the event of buffer full. The default is true.
        /// </summary>
        public bool CyclicDataBuffer
        {
            get { return _cyclicDataBuffer; }
            set { _cyclicDataBuffer = value; }
        }

        /// <summary>
        /// Whether the instrument would be used as a Single Phase/Split Phase or not. The default is Single Phase.
        /// </summary>
        public MeterPointTopologyEnum Topology
        {
            get { return _topology; }
            set
            {
                if (value != MeterPointTopologyEnum.SinglePhase &&
                    value != MeterPointTopologyEnum.Split)
                {
                    throw new ArgumentOutOfRangeException(
                        $"Topology can only be {MeterPointTopologyEnum.SinglePhase} or {MeterPointTopologyEnum.Split}, not {value}");
                }
                _topology = value;
            }
        }

        /// <summary>
        /// Declared frequency of the electricity supply network.
        /// The parameter used is the power system frequency setting.
        /// </summary>
        public SupplyFrequenciesEnum Frequency
        {
            get { return _frequency; }
            set
            {
                if (value != SupplyFrequenciesEnum.Hertz50 &&
                    value != SupplyFrequenciesEnum.Hertz60)
                {
                    throw new ArgumentOutOfRangeException(
                        $"Frequency can only be {SupplyFrequenciesEnum.Hertz50} or {SupplyFrequenciesEnum.Hertz60}, not {value}");
                }
                _frequency = value;
            }
        }

        /// <summary>
        /// Cycle period can be derived from frequency setting and is provided for convenience.
        /// The value is calculated from the declared frequency and is not independently configurable.
        /// </summary>
        public TimeSpan CyclePeriod
        {
            // There are 10^7 ticks in a second, so 50 Hz gives 200000 ticks, which is 20 ms. This
            // relies on the enum's numeric value being the frequency in Hz.
            get { return TimeSpan.FromTicks((long)(TimeSpan.TicksPerSecond / (double)_frequency)); }
        }

        /// <summary>
        /// Half CyclePeriod can be derived from frequency setting and is provided for convenience.
        /// The value is calculated from the declared frequency and is not independently configurable.
        /// </summary>
        public TimeSpan HalfCyclePeriod
        {
            // At 50 Hz this gives 100000 ticks, which is 10 ms. The fraction is truncated toward
            // zero by the cast to long.
            get { return TimeSpan.FromTicks((long)(TimeSpan.TicksPerSecond / (double)_frequency / 2.0)); }
        }

        /// <summary>
        /// Whether harmonic metering enabled per harmonic measured. The default is all false.
        /// </summary>
        public bool[] HarmonicsEnabled
        {
            get
            {
                return _harmonicsEnabled;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("HarmonicsEnabled");
                }
                // A longer array is allowed, but only the first 26 entries are copied. The
                // internal array is kept, so references returned earlier see the new values.
                if (value.Length < _harmonicsEnabled.Length)
                {
                    throw new ArgumentOutOfRangeException("HarmonicsEnabled", $"Array length must be at least {_harmonicsEnabled.Length} but is of length {value.Length}.");
                }
                for (int i = 0; i < _harmonicsEnabled.Length; i++)
                {
                    _harmonicsEnabled[i] = value[i];
                }
            }
        }

        /// <summary>
        /// Whether to use the CVMC instrument date-time with frequency adjusted. The default is false.
        /// </summary>
        public bool TimeFromFrequency
        {
            get { return _timeFromFrequency; }
            set { _timeFromFrequency = value; }
        }

        /// <summary>
        /// The voltage transformer ratio is a factor between the voltage the CVMC is rated to handle and the line voltage.
        /// Must be greater or equal to 1.0. The default is 1.0.
        /// </summary>
        public Single VTRatio
        {
            get { return _VTRatio; }
            set
            {
                if (value < 1.0f)
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("VTRatio", value, "Must be greater or equal to 1.0");
                    }
                    else
                    {
                        // Without validation an out-of-range value is still stored and only marks
                        // the whole object invalid. Nothing ever resets this flag to true.
                        _isValid = false;
                    }
                }
                _VTRatio = value;
                // The secondary voltage is worked out again from the ratio. A declared 11000 V
                // with a ratio of 50 gives 220 V.
                _secondaryDeclaredVoltage = _declaredVoltage / _VTRatio;
            }
        }

        /// <summary>
        /// The declared voltage is the (primary) line voltage the VT is connected to.
        /// The parameter determines the thresholds for Trend, Dip/Surge, Spike, and Phasor virtual recorders.
        /// Must be greater than 0. The default is 230V.
        /// </summary>
        public double DeclaredVoltage
        {
            get { return _declaredVoltage; }
            set
            {
                if (value <= 0.0)
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("DeclaredVoltage", value, "Must be greater than 0");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }
                _declaredVoltage = value;
                // Keeps the secondary voltage in step with the primary value and the current
                // ratio.
                _secondaryDeclaredVoltage = _declaredVoltage / _VTRatio;
            }
        }

        internal double SecondaryDeclaredVoltage
        {
            get { return _secondaryDeclaredVoltage; }
            set
            {
                if (value <= 0.0)
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("DeclaredVoltage", value, "Must be greater than 0");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }
                _secondaryDeclaredVoltage = value;
                // The primary value is derived back from the ratio, so 230 V with a ratio of 2
                // becomes 460 V declared.
                _declaredVoltage = _secondaryDeclaredVoltage * _VTRatio;
            }
        }

        // TREND CONFIGURATION

        /// <summary>
        /// Whether trend measurements are enabled. The default is true.
        /// </summary>
        public bool TrendEnabled
        {
            get { return _trendEnabled; }
            set { _trendEnabled = value; }
        }

        /// <summary>
        /// Whether Voltage and Current RMS values are averaged over the trend recording period (refer to 'TrendPeriod'). The default is true.
        /// </summary>
        public bool TrendRmsEnabled
        {
            get { return _trendRmsEnabled; }
            set { _trendRmsEnabled = value; }
        }

        /// <summary>
        /// Whether recording/measurement of Active, Reactive and Apparent Power, Energy factor and PF Angle parameter values to be averaged over the trend recording period based on data logging interval.
        /// </summary>
        public bool TrendPhasorsEnabled
        {
            get { return _trendPhasorsEnabled; }
            set { _trendPhasorsEnabled = value;}
        }

        /// <summary>
        /// Whether harmonic metering enabled per harmonic measured is averaged over the trend period based on data logging interval.
        /// </summary>
        public bool TrendHarmonicsEnabled
        {
            get { return _trendHarmonicsEnabled; }
            set { _trendHarmonicsEnabled = value;}
        }

        /// <summary>
        /// Whether THD Voltage and Current measured parameter values are averaged over the trend period based on data logging interval.
        /// </summary>
        public bool TrendThdEnabled
        {
            get { return _trendThdEnabled; }
            set { _trendThdEnabled = value;}
        }

        /// <summary>
        /// Whether Voltage and Current unbalance parameter values are averaged over the trend recording period (refer to 'TrendPeriod').
        /// </summary>
        public bool TrendUnbalanceEnabled
        {
            get { return _trendUnbalanceEnabled; }
            set { _trendUnbalanceEnabled = value;}
        }

        /// <summary>
        /// The accumulation period (trend recording interval cycle) of the Trend Recorder.
        /// Must be from 1 second up to 32767 seconds. The default is 10 minutes.
        /// </summary>
        public TimeSpan TrendPeriod
        {
            get {
                return _trendPeriod;
            }
            set {
                // The limit is checked in ticks, so 1 s and 32767 s are both allowed. Any fraction
                // of a second above the upper limit is rejected.
                if (value.Ticks < TimeSpan.TicksPerSecond || value.Ticks > (32767 * TimeSpan.TicksPerSecond)) {
                    if (_validate) {
                        throw new ArgumentOutOfRangeException("TrendPeriod", value, "Must be greater than or equal to 1 second and less than or equal to 32767 seconds." );
                    }
                    else {
                        _isValid = false;
                    }
                }
                _trendPeriod = value;
            }
        }

        /// <summary>
        /// Duration of time during which trend values are discarded after the supply voltage deviates from its declared voltage (refer to 'DeclaredVoltage').
        /// Must be at least 1 second. The default is 10 seconds.
        /// </summary>
        public TimeSpan TrendDiscardDuration
        {
            get {
                return _trendDiscardDuration;
            }
            set {
                if (value.TotalSeconds < 1) {
                    if (_validate) {
                        throw new ArgumentOutOfRangeException("DiscardDuration", value, "Must be greater or equal to 1 second.");
                    }
                    else {
                        _isValid = false;
                    }
                }
                _trendDiscardDuration = value;
            }
        }

        /// <summary>
        /// The deviation of the supply voltage, in percent of the declared voltage, that causes averaged values to be discarded (refer to 'TrendDiscardDuration').
        /// Default is 20%. Must be more than 0% and less than 100%.
        /// </summary>
        public double TrendDiscardPctDeclaredVoltage
        {
            get {
                return _trendDiscardPctDeclaredVoltage;
            }
            set {
                if (value <= 0 || value >= 100) {
                    if (_validate) {
                        throw new ArgumentOutOfRangeException("TrendDiscardPctDeclaredVoltage", value, "Must be more than 0 and less than 100.");
                    }
                    else {
                        _isValid = false;
                    }
                }
                _trendDiscardPctDeclaredVoltage = value;
            }
        }

        // DIP/SURGE CONFIGURATION

        /// <summary>
        /// Whether Dip/Surge recorder is enabled. The default is true.
        /// </summary>
        public bool DipSurgeEnabled
        {
            get { return _dipSurgeEnabled; }
            set { _dipSurgeEnabled = value; }
        }

        /// <summary>
        /// The lower threshold percentage is compared against the measured voltage values. If the values fall below this threshold percentage, then Dip event triggers.
        /// The default is 90%. Must be more than 0% and less than 100%.
        /// </summary>
        public double DipSurgeLowerThresholdPctDeclaredVoltage
        {
            get { return _dipSurgeLowerThresholdPctDeclaredVoltage; }
            set {
                if (value <= 0 || value >= 100) {
                    if (_validate) {
                        throw new ArgumentOutOfRangeException("DipSurgeLowerThresholdPctDeclaredVoltage", value, "Must be more than 0 and less than 100.");
                    }
                    else {
                        _isValid = false;
                    }
                }
                _dipSurgeLowerThresholdPctDeclaredVoltage = value;
            }
        }

        /// <summary>
        /// The upper threshold percentage is compared against the measured values. If the value rises above this threshold percentage, then Surge event triggers.
        /// The default is 110%. Must be greater than 100%.
        /// </summary>
        public double DipSurgeUpperThresholdPctDeclaredVoltage
        {
            get { return _dipSurgeUpperThresholdPctDeclaredVoltage; }
            set
            {
                if (value <= 100) {
                    if (_validate) {
                        throw new ArgumentOutOfRangeException("DipSurgeUpperThresholdPctDeclaredVoltage", value, "Must be greater than 100.");
                    }
                    else {
                        _isValid = false;
                    }
                }
                _dipSurgeUpperThresholdPctDeclaredVoltage = value;
            }
        }

        /// <summary>
        /// Whether moving dip/surge thresholds are used. The default is true.
        /// </summary>
        public bool DipSurgeMovingThreshold
        {
            get { return _dipSurgeMovingThreshold; }
            set { _dipSurgeMovingThreshold = value; }
        }


        /// <summary>
        /// The threshold percentage value is the maximum acceptable deviation of dynamic threshold percentage from the default threshold percentage configured for a dip/surge event.
        /// This is configurable in % of the declared voltage. Default value is 10%. Must be at least 0% and less than 100%.
        /// </summary>
        public double DipSurgeMovingThresholdMaxPctDeclaredVoltage
        {
            get { return _dipSurgeMovingThresholdMaxPctDeclaredVoltage; }
            set {
                if (value < 0 || value >= 100) {
                    if (_validate) {
                        throw new ArgumentOutOfRangeException("DipSurgeMovingThresholdMaxPctDeclaredVoltage", value, "Must be greater or equal to 0 and less than 100.");
                    } else {
                        _isValid = false;
                    }
                }
                _dipSurgeMovingThresholdMaxPctDeclaredVoltage = value;
            }
        }

        /// <summary>
        /// Whether to enable magnified waveform measurement for Dip/Surge virtual recorder. The default is true.
        /// </summary>
        public bool DipSurgeProfilesEnabled
        {
            get { return _dipSurgeProfilesEnabled; }
            set { _dipSurgeProfilesEnabled = value; }
        }

        /// <summary>
        /// The time duration during which magnified waveform measurement is to be obtained along with the Dip/Surge configuration.
        /// This is configurable from 0.1 second up to 3 seconds. The default is 3 seconds.
        /// </summary>
        public TimeSpan DipSurgeProfileDuration
        {
            get {
                return _dipSurgeProfileDuration;
            }
            set {
                if (value.TotalSeconds < 0.1 || value.TotalSeconds > 3) {
                    if (_validate) {
                        throw new ArgumentOutOfRangeException("DipSurgeProfileDuration", value, "Must be greater or equal to 0.1 and less than or equal to 3 seconds.");
                    }
                    else {
                        _isValid = false;
                    }
                }
                _dipSurgeProfileDuration = value;
            }
        }

        // PHASOR CONFIGURATION

        /// <summary>
        /// Whether Phasor recorder is enabled. The default is true.
        /// </summary>
        public bool PhasorEnabled
        {
            get { return _phasorEnabled; }
            set { _phasorEnabled = value; }
        }

        /// <summary>
        /// Lower threshold in percentage of the declared supply voltage.
        /// Valid values are more than 0% and less than 100%. The default is 90%.
        /// </summary>
        public double PhasorLowerThresholdPctDeclaredVoltage
        {
            get { return _phasorLowerThresholdPctDeclaredVoltage; }
            set
            {
                if (value <= 0 || value >= 100)
                {
                    // Like the dip/surge setters, this setter throws when validation is on. With
                    // validation off, an out-of-range value only clears the valid flag.
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("PhasorLowerThresholdPctDeclaredVoltage", value, "Must be more than 0 and less than 100.");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }
                _phasorLowerThresholdPctDeclaredVoltage = value;
            }
        }

        /// <summary>
        /// Upper threshold in percentage of the declared supply voltage.
        /// Valid values are more than 100% and less than 200%. The default is 110%.
        /// </summary>
        public double PhasorUpperThresholdPctDeclaredVoltage
        {
            get { return _phasorUpperThresholdPctDeclaredVoltage; }
            set
            {
                if (value <= 100 || value >= 200)
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("PhasorUpperThresholdPctDeclaredVoltage", value, "Must be more than 100 and less than 200.");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }
                _phasorUpperThresholdPctDeclaredVoltage = value;
            }
        }

        /// <summary>
        /// If measured supply voltage angles rises/drop above/below the configured angle profile threshold from the starting voltage angle, the event is triggered.
        /// This is configurable in degrees from 1 to 30 with the default as 5.
        /// </summary>
        public double PhasorAngleThreshold
        {
            get { return _phasorAngleThreshold; }
            set
            {
                if (value < 1 || value > 30)
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("PhasorAngleThreshold", value, "Must be greater than or equal to 1 and less than or equal to 30.");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }
                _phasorAngleThreshold = value;
            }
        }

        /// <summary>
        /// Whether to enable magnified waveform measurement for phasor virtual recorder. The default is true.
        /// </summary>
        public bool PhasorProfilesEnabled
        {
            get { return _phasorProfilesEnabled; }
            set { _phasorProfilesEnabled = value; }
        }

        /// <summary>
        /// The time duration during which magnified waveform measurement is to be obtained along with the Phasor configuration.
        /// This is configurable from 0.1 second up to 3 seconds. The default is 3 seconds.
        /// </summary>
        public TimeSpan PhasorProfileDuration
        {
            get { return _phasorProfileDuration; }
            set
            {
                if (value.TotalSeconds < 0.1 || value.TotalSeconds > 3)
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("PhasorProfileDuration", value, "Must be greater or equal to 0.1 and less than or equal to 3 seconds.");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }
                _phasorProfileDuration = value;
            }
        }

        // IMPULSE CONFIGURATION

        /// <summary>
        /// Impulse recorder enabled or not. The default is true.
        /// </summary>
        public bool ImpulseEnabled
        {
            get { return _impulseEnabled; }
            set { _impulseEnabled = value; }
        }

        /// <summary>
        /// This is a multiplier of the declared voltage. If measured supply voltage peak rises above the threshold, the event gets recorded.
        /// The multiplier is configurable from 1 to 10 with default 2.5.
        /// </summary>
        public double ImpulseThresholdMultiplierForDeclaredVoltage
        {
            get { return _impulseThresholdMultiplierForDeclaredVoltage; }
            set {
                if (value < 1 || value > 10) {
                    if (_validate) {
                        throw new ArgumentOutOfRangeException("ImpulseThresholdMultiplierForDeclaredVoltage", value, "Must be greater than or equal to 1 and less than or equal to 10.");
                    }
                    else {
                        _isValid = false;
                    }
                }
                _impulseThresholdMultiplierForDeclaredVoltage = value;
            }
        }

        // RELAY CHANNEL CONFIGURATION

        /// <summary>
        /// Whether relay channel is enabled or not. The default is false.
        /// </summary>
        public bool RelaysEnabled
        {
            get { return _relaysEnabled; }
            set { _relaysEnabled = value; }
        }

        /// <summary>
        /// Collection of configurable relays. There are 2 relays available per unit.
        /// </summary>
        public VectoGraphRelayConfiguration[] Relays
        {
            get { return _relays; }
        }

        /// <summary>
        /// Whether the CVMC instrument is used in single phase or split phase mode.
        /// </summary>
        public bool SinglePhase { get; set; }

        /// <summary>
        /// Which channels are active. By default all channels are active.
        /// </summary>
        public bool[] ChannelOn { get { return _channelOn; } }

        // SCRATCH AREA CONFIGURATION

        /// <summary>
        /// The Legacy CVMCs record current date and time into precious memory from their original factory time zone.
        /// Thus, whenever the instrument is transported to another time zone the recorded data becomes confusing and difficult,
        /// if not impossible, to analyze.
        /// <para>
        /// The new CVMCs would produce the same confusion if no time zone compensation is applied for backwards compatibility.
        /// The new instruments are completly compliant with UTC standards. However, this data can be etracted in a "legacy compliant"
        /// mode where timestamps will be recorded as if the time zone was the same as in the legacy instrument.
        /// Extraction of data can be "legacy compliant" and "new" or "UTC compliant".
        /// The default is a "legacy compliant" extraction.
        /// </para>
        /// </summary>
        public bool LegacyCompatible
        {
            get { return _legacyCompatible; }
            set { _legacyCompatible = value; }
        }

        /// <summary>
        /// Nominal declared voltage of the supply network.
        /// The default is 400.
        /// </summary>
        public int VoltageLevel
        {
            get { return _voltageLevel; }
            set { _voltageLevel = value; }
        }

        /// <summary>
        /// Meter Point Name.
        /// Maximum length is 100 bytes.
        /// Can be an empty string.
        /// </summary>
        public String MeterPointName
        {
            get { return _meterPointName; }
            set
            {
                // Null and empty values are both stored as an empty string, so the getter never
                // returns null.
                if (string.IsNullOrEmpty(value))
                {
                    _meterPointName = "";
                }
                else
                {
                    // The length is measured in UTF-8 bytes, not characters, so non-ASCII text
                    // reaches the limit sooner.
                    if (GetAsciiStringLengthInBytes(value) > 100)
                    {
                        if (_validate)
                        {
                            throw new ArgumentOutOfRangeException("MeterPointName", value, "Maximum allowed length is 100 bytes.");
                        }
                        else
                        {
                            _isValid = false;
                            // Without validation a name that is too long is dropped and the old
                            // name kept. Other setters store the invalid value instead.
                            return;
                        }
                    }
                    _meterPointName = value;
                }
            }
        }

        /// <summary>
        /// Meter Point Description.
        /// Maximum length is 200 bytes.
        /// Can be an empty string.
        /// </summary>
        public string MeterPointDescription
        {
            get { return _meterPointDescription; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _meterPointDescription = "";
                }
                else
                {
                    if (GetAsciiStringLengthInBytes(value) > 200)
                    {
                        if (_validate)
                        {
                            throw new ArgumentOutOfRangeException("MeterPointDescription", value, "Maximum allowed length is 200 bytes.");
                        }
                        else
                        {
                            _isValid = false;
                            return;
                        }
                    }
                    _meterPointDescription = value;
                }
            }
        }

        /// <summary>
        /// Metadata stored in the scratch area.
        /// String keys with a maximum length of 4 ASCII characters (chars and bytes identical).
        /// String values with a maximum length of 32 ASCII chars (chars and bytes identical)
        /// up to 550 bytes of overall metadata size (key strings + value strings).
        /// </summary>
        public Dictionary<String, String> Metadata
        {
            get
            {
                return _metadata;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(Metadata));
                }
                else
                {
                    _metadata = value;
                }
            }
        }

        // TIME MANIPULATION

        /// <summary>
        /// In legacy compliant (backwards compatible) mode returns dt adjusted by TimeZone.
        /// In UTC mode timestamps are not adjusted.
        /// All timestamps are treated as UTC.
        /// The CVMC does not implement Daylight Saving Time
        /// </summary>
        /// <param name="dt">Allocated am UTC timestamp.</param>
        /// <returns></returns>
        public DateTime FromInstrument(DateTime dt)
        {
            if (_legacyCompatible)
            {
                // Subtracting the local offset in force at that time undoes ToInstrument. In a zone
                // at UTC+2, an instrument time of 12:00 comes back as 10:00.
                return dt.Subtract(TimeZoneInfo.Local.GetUtcOffset(DateTime.SpecifyKind(dt, DateTimeKind.Unspecified)));
            }
            else
            {
                return dt;
            }
        }

        /// <summary>
        /// In legacy compliant (backwards compatible) mode returns dt adjusted by TimeZone.
        /// In UTC mode timestamps are not adjusted.
        /// All timestamps are treated as UTC.
        /// The CVMC does not implement Daylight Saving Time
        /// </summary>
        /// <param name="dt">Allocated am UTC timestamp.</param>
        /// <returns></returns>
        public DateTime ToInstrument(DateTime dt)
        {
            if (_legacyCompatible)
            {
                // Adding the local offset in force at the given date records times as local
                // wall-clock time, which is the reverse of FromInstrument.
                return dt.Add(TimeZoneInfo.Local.GetUtcOffset(DateTime.SpecifyKind(dt, DateTimeKind.Utc)));
            }
            else
            {
                return dt;
            }
        }

        // UTILITY METHODS

        /// <summary>
        /// Gets the length of a string in bytes (UTF-8 encoded).
        /// The string can be empty.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static int GetAsciiStringLengthInBytes(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return 0;
            }
            else
            {
                return Encoding.UTF8.GetBytes(s).Length;
            }
        }

        /// <summary>
        /// Sets or updates a virtual recorder configuration.
        /// </summary>
        /// <param name="vr">Virtual recorder</param>
        internal void SetVirtualRecorderConfiguration(VectoGraphVirtualRecorder vr)
        {
            if (!_virtualRecorders.Contains(vr))
            {
                _virtualRecorders.Add(vr);
            }
        }

        /// <summary>
        /// The slot map has to be loaded before any slot-dependent recorder configuration is read.
        /// </summary>
        internal void CheckVRSlotsRead(VectoGraphVirtualRecorder dependentVr)
        {
            if (!_VRSlotsRead)
            {
                throw new VectoGraphProtocolException($"Virtual recorder slots must be read before configuration for virtual recorder {dependentVr} is read.");
            }
        }


        /// <summary>
        /// This enforces the order of application, so vr must already be registered through
        /// SetVirtualRecorderConfiguration.
        /// </summary>
        internal void CheckConfigurationType(VectoGraphVirtualRecorder vr, VectoGraphVirtualRecorder dependentVr)
        {
            if (!_virtualRecorders.Contains(vr))
            {
                throw new VectoGraphProtocolException($"Configuration for virtual recorder {vr} has not yet been applied. It is required before applying configuration for virtual recorder {dependentVr}.");
            }
        }

        /// <summary>
        /// Gets the number of free bytes left in the scratch area when
        /// metadata is to be stored in the legacy format (splitting key and value to corresponding places).
        /// </summary>
        /// <returns>Number of free bytes left in scratch area</returns>
        public int GetEmptySpaceForLegacyFormatMetadataKeys()
        {
            // The legacy key area has 200 bytes. The template-name entry takes no space there.
            // Every other key costs its UTF-8 length plus 2 bytes, and the fixed meter point key
            // adds its length. Example: keys "MPK" and "Substation" give (3+2)+(10+2)+10 = 27,
            // leaving 173.
            int keyspace = 0;
            foreach (KeyValuePair<String, String> item in _metadata)
            {
                if (item.Key != MetadataField_TemplateName)
                {
                    keyspace += GetAsciiStringLengthInBytes(item.Key);
                    keyspace += 2; // 2 reserved bytes (not documented as variable size metadata)
                }
            }
            keyspace += MetadataField_MeterPointName.Length;

            // The result goes negative when the metadata no longer fits, so callers must treat
            // anything below zero as overflow.
            return 200 - keyspace;
        }

        /// <summary>
        /// Gets the number of free bytes left in the scratch area when
        /// metadata is to be stored in the legacy format (splitting key and value to corresponding places).
        /// </summary>
        /// <returns>Number of free bytes left in scratch area</returns>
        public int GetEmptySpaceForLegacyFormatMetadataValues()
        {
            // The legacy value area also has 200 bytes, counted the same way as the keys. Every
            // value except the template name's costs its length plus 2, and the meter point name's
            // character count is added.
            int valuespace = 0;
            foreach (KeyValuePair<String, String> item in _metadata)
            {
                if (item.Key != MetadataField_TemplateName)
                {
                    valuespace += GetAsciiStringLengthInBytes(item.Value);
                    valuespace += 2; // 2 reserved bytes (not documented as variable size metadata)
                }
            }
            valuespace += _meterPointName.Length;

            // As with the keys, a negative result means the values overflow the 200-byte area.
            return 200 - valuespace;
        }

        /// <summary>
        /// Gets the number of free bytes left in the scratch area when
        /// metadata is to be stored in the new format (keyvalue pairs stored consecutively).
        /// </summary>
        /// <returns>Number of free bytes left in scratch area</returns>
        public int GetEmptySpaceForNewFormat()
        {
            int spaceUsed;
            int meterpointNameSpaceUsed;
            int meterpointDescriptionSpaceUsed;
            int metaDataFieldCountSpaceUsed;
            int metaDataKeyCountSpaceUsed;
            int metaDataValueCountSpaceUsed;
            int metaDataKeyValueSpaceUsed;

            // The extra byte is counted even when the name is empty, so an empty name still costs
            // 1 byte.
            meterpointNameSpaceUsed = 1 + GetAsciiStringLengthInBytes(_meterPointName);
            meterpointDescriptionSpaceUsed = 1 + GetAsciiStringLengthInBytes(_meterPointDescription);
            metaDataFieldCountSpaceUsed = 1; // 1 byte total
            metaDataKeyCountSpaceUsed = _metadata.Count;
            metaDataValueCountSpaceUsed = _metadata.Count;

            metaDataKeyValueSpaceUsed = 0;
            foreach (String key in _metadata.Keys)
            {
                metaDataKeyValueSpaceUsed += GetAsciiStringLengthInBytes(key);
            }
            foreach (String value in _metadata.Values)
            {
                metaDataKeyValueSpaceUsed += GetAsciiStringLengthInBytes(value);
            }

            spaceUsed = meterpointNameSpaceUsed + meterpointDescriptionSpaceUsed + metaDataFieldCountSpaceUsed + metaDataKeyCountSpaceUsed + metaDataValueCountSpaceUsed + metaDataKeyValueSpaceUsed;

            // The new format has 550 bytes. Each string costs its UTF-8 length, the name and
            // description each add 1 byte, the field count adds 1, and every metadata entry adds 1
            // byte for its key and 1 for its value. Example: name "AB", empty description, and one
            // entry "K"="VV" give 3+1+1+2+3 = 10 bytes used, leaving 540.
            return 550 - spaceUsed;
        }

        /// <summary>
        /// Gets a virtual recorder of a scratch area slot id.
        /// </summary>
        /// <param name="slotId">Slot Id</param>
        /// <returns></returns>
        public VectoGraphVirtualRecorder GetVirtualRecorderFromSlotId(int slotId)
        {
            foreach (KeyValuePair<VectoGraphVirtualRecorder, int> kvp in _VRSlots)
            {
                if (kvp.Value == slotId)
                {
                    return kvp.Key;
                }
            }

            // When no slot maps to slotId, the negated slot id is cast to the enum, so a slot id
            // of 5 yields the value -5, and that value need not match any named member.
            return (VectoGraphVirtualRecorder)(-slotId);
        }

        /// <summary>
        /// Displays the status of all VRs and values of the configuration structure.
        /// </summary>
        /// <returns>A detailed textual description fo the VectoGraphConfiguration object.</returns>
        public override String ToString()
        {
            StringBuilder s = new StringBuilder();

            s.AppendLine("LOADED VIRTUAL RECORDER CONFIGURATIONS:");
            s.AppendLine("");
            s.AppendLine(string.Format("System                                       : {0}", _virtualRecorders.Contains(VectoGraphVirtualRecorder.System) ? "Loaded" : "Not Loaded"));
            s.AppendLine(string.Format("Dip/Surge                                    : {0}", _virtualRecorders.Contains(VectoGraphVirtualRecorder.DipSurge) ? "Loaded" : "Not Loaded"));
            s.AppendLine(string.Format("Spike                                        : {0}", _virtualRecorders.Contains(VectoGraphVirtualRecorder.Impulse) ? "Loaded" : "Not Loaded"));
            s.AppendLine(string.Format("Phasor                                       : {0}", _virtualRecorders.Contains(VectoGraphVirtualRecorder.Phasor) ? "Loaded" : "Not Loaded"));
            s.AppendLine(string.Format("Trend                                        : {0}", _virtualRecorders.Contains(VectoGraphVirtualRecorder.Trend) ? "Loaded" : "Not Loaded"));
            s.AppendLine(string.Format("Relay                                        : {0}", _virtualRecorders.Contains(VectoGraphVirtualRecorder.Relay) ? "Loaded" : "Not Loaded"));
            s.AppendLine("");
            s.AppendLine("VIRTUAL RECORDER SLOTS:");
            s.AppendLine("");
            foreach (KeyValuePair<VectoGraphVirtualRecorder, int> kvp in _VRSlots)
            {
                s.AppendLine(string.Format("{0} : {1}", kvp.Key.ToString().PadRight(44), kvp.Value));
            }

            s.AppendLine("");
            s.AppendLine("SYSTEM VIRTUAL RECORDER CONFIGURATION:");
            s.AppendLine("");
            s.AppendLine(string.Format("SystemEventsEnabled                          : {0}", SystemEventsEnabled));
            s.AppendLine(string.Format("ConfigurationDate                            : {0}", ConfigurationDate.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            s.AppendLine(string.Format("CyclicDataBuffer                             : {0}", CyclicDataBuffer));
            s.AppendLine(string.Format("Topology                                     : {0}", Topology));
            s.AppendLine(string.Format("Frequency                                    : {0}", Frequency));
            s.AppendLine(string.Format("CyclePeriod                                  : {0}", CyclePeriod));
            s.AppendLine(string.Format("HalfCyclePeriod                              : {0}", HalfCyclePeriod));
            // Slots 0 and 1 are not printed, because harmonic listing starts at 2.
            for (int i = 2; i < _harmonicsEnabled.Length; i++)
            {
                s.AppendLine(string.Format("HarmonicsEnabled[{0,2}]                         : {1}", i, HarmonicsEnabled[i]));
            }
            s.AppendLine(string.Format("TimeFromFrequency                            : {0}", TimeFromFrequency));
            s.AppendLine(string.Format("VTRatio                                      : {0}", VTRatio));
            s.AppendLine(string.Format("DeclaredVoltage                              : {0}", DeclaredVoltage));
            s.AppendLine(string.Format("SecondaryDeclaredVoltage                     : {0}", SecondaryDeclaredVoltage));
            s.AppendLine(string.Format("TrendEnabled                                 : {0}", TrendEnabled));
            s.AppendLine(string.Format("TrendPeriod                                  : {0}", TrendPeriod));
            s.AppendLine(string.Format("TrendDiscardDuration                         : {0}", TrendDiscardDuration));
            s.AppendLine(string.Format("TrendDiscardPctDeclaredVoltage               : {0}", TrendDiscardPctDeclaredVoltage));
            s.AppendLine(string.Format("TrendRmsEnabled                              : {0}", TrendRmsEnabled));
            s.AppendLine(string.Format("TrendPhasorsEnabled                          : {0}", TrendPhasorsEnabled));
            s.AppendLine(string.Format("TrendHarmonicsEnabled                        : {0}", TrendHarmonicsEnabled));
            s.AppendLine(string.Format("TrendThdEnabled                              : {0}", TrendThdEnabled));
            s.AppendLine(string.Format("TrendUnbalanceEnabled                        : {0}", TrendUnbalanceEnabled));

            s.AppendLine("");
            s.AppendLine("DIP/SURGE VIRTUAL RECORDER CONFIGURATION:");
            s.AppendLine("");
            s.AppendLine(string.Format("DipSurgeEnabled                              : {0}", DipSurgeEnabled));
            s.AppendLine(string.Format("DipSurgeLowerThresholdPctDeclaredVoltage     : {0}", DipSurgeLowerThresholdPctDeclaredVoltage));
            s.AppendLine(string.Format("DipSurgeUpperThresholdPctDeclaredVoltage     : {0}", DipSurgeUpperThresholdPctDeclaredVoltage));
            s.AppendLine(string.Format("DipSurgeMovingThreshold                      : {0}", DipSurgeMovingThreshold));
            s.AppendLine(string.Format("DipSurgeMovingThresholdMaxPctDeclaredVoltage : {0}", DipSurgeMovingThresholdMaxPctDeclaredVoltage));
            s.AppendLine(string.Format("DipSurgeProfilesEnabled                      : {0}", DipSurgeProfilesEnabled));
            s.AppendLine(string.Format("DipSurgeProfileDuration                      : {0}", DipSurgeProfileDuration));

            s.AppendLine("");
            s.AppendLine("PHASOR VIRTUAL RECORDER CONFIGURATION:");
            s.AppendLine("");
            s.AppendLine(string.Format("PhasorEnabled                                : {0}", PhasorEnabled));
            s.AppendLine(string.Format("PhasorLowerThresholdPctDeclaredVoltage       : {0}", PhasorLowerThresholdPctDeclaredVoltage));
            s.AppendLine(string.Format("PhasorUpperThresholdPctDeclaredVoltage       : {0}", PhasorUpperThresholdPctDeclaredVoltage));
            s.AppendLine(string.Format("PhasorAngleThreshold                         : {0}", PhasorAngleThreshold));
            s.AppendLine(string.Format("PhasorProfilesEnabled                        : {0}", PhasorProfilesEnabled));
            s.AppendLine(string.Format("PhasorProfileDuration                        : {0}", PhasorProfileDuration));

            s.AppendLine("");
            s.AppendLine("IMPULSE VIRTUAL RECORDER CONFIGURATION:");
            s.AppendLine("");
            s.AppendLine(string.Format("ImpulseEnabled                               : {0}", ImpulseEnabled));
            s.AppendLine(string.Format("ImpulseThresholdMultiplierForDeclaredVoltage : {0}", ImpulseThresholdMultiplierForDeclaredVoltage));

            s.AppendLine("");
            s.AppendLine("RELAY VIRTUAL RECORDER CONFIGURATION:");
            s.AppendLine("");
            s.AppendLine(string.Format("RelaysEnabled                                : {0}", RelaysEnabled));
            for (int i = 0; i < NoRelays; i++)
            {
                s.AppendLine(string.Format("Relays[{0}]:", i));
                s.Append(_relays[i].ToString());
            }

            s.AppendLine("");
            s.AppendLine("SCRATCH AREA CONFIGURATION:");
            s.AppendLine("");
            s.AppendLine(string.Format("LegacyCompatible                             : {0}", LegacyCompatible));
            s.AppendLine(string.Format("VoltageLevel                                 : {0}", VoltageLevel));
            s.AppendLine(string.Format("MeterPointName                               : \"{0}\"", MeterPointName));
            s.AppendLine(string.Format("MeterPointDescription                        : \"{0}\"", MeterPointDescription));
            foreach (KeyValuePair<string, string> kvp in _metadata)
            {
                s.AppendLine($"Metadata[\"{kvp.Key}\"]".PadRight(44) + " : \"" + kvp.Value + "\"");
            }

            return s.ToString();
        }

        bool _timeFromFrequency;
        bool _relaysEnabled;
    }
}
