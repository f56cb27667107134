/*
 * Holds one monitor's settings as a serializable data contract and converts them to and from the
 * MeterMonitor form in both directions. Create builds a MonitorConfig from a MeterMonitor plus a
 * MonitorDefinition prototype through a ToMonitorConfigConverter, and ToMeterMonitor goes the
 * other way through a ToMeterMonitorConverter. Both converters share a base that derives the cycle
 * period from the meter's supply frequency and holds the declared-voltage array and scale factors.
 * Thresholds therefore move between the MeterMonitor's percent, voltage or current values and this
 * class's digital values, and durations between milliseconds and cycle counts or microseconds. The
 * prototype, not this object, decides the parameter type, fractional mode and channel every
 * conversion uses. After building, Create corrects moving-threshold signs and then
 * PrepTransferFunction fills values that depend on supply frequency and declared voltage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Enum-typed settings are kept as plain integer fields behind typed properties. The nested
    /// converters and the helpers at the end pair this contract with MeterMonitor.
    /// </summary>
    [Serializable]
    [DataContract()]
    public class MonitorConfig
    {
        /// <summary>
        /// The ID of the MonitorDefinition
        /// </summary>
        [DataMember()]
        public int ID {get; set; }

        /// <summary>
        /// The name of the MonitorDefinition
        /// </summary>
        [DataMember()]
        public string Name { get; set; }

        /// <summary>
        /// The type of meter the Monitor is applicable to
        /// </summary>
        [DataMember()]
        private int _monitorTypeID;
        /// <summary>
        /// Both the backing field above and this property carry [DataMember], so a data-contract
        /// serializer writes the same value under two member names. The cast accepts any integer,
        /// so an undefined enum value survives a round trip unchanged.
        /// </summary>
        [DataMember()]
        public MonitorTypes MonitorType
        {
            get => (MonitorTypes)_monitorTypeID;
            set => _monitorTypeID = (int)(value);
        }

        /// <summary>
        /// The parameter the Monitor is applicable to
        /// </summary>
        [DataMember()]
        private int _parameterTypeID;
        /// <summary>
        /// Same two-name pattern as MonitorType. Create copies it from the prototype, but the
        /// converters read the prototype's ParameterType, not this one, to pick their unit
        /// conversions.
        /// </summary>
        [DataMember()]
        public MonitorParameterTypes ParameterType
        {
            get => (MonitorParameterTypes)_parameterTypeID;
            set => _parameterTypeID = (int)(value);
        }


        /// <summary>
        /// The data type used to store the Monitor
        /// </summary>
        [DataMember()]
        private int _parameterDataTypeID;
        /// <summary>
        /// Copied from the prototype in Create and not read by ToMeterMonitor.
        /// </summary>
        [DataMember()]
        public MonitorDataTypes ParameterDataType
        {
            get => (MonitorDataTypes)_parameterDataTypeID;
            set => _parameterDataTypeID = (int)(value);
        }

        /// <summary>
        /// Optional description of the Monitor
        /// </summary>
        [DataMember()]
        private string _parameterDescription;
        /// <summary>
        /// Plain pass-through over the private field. Like the other field-backed members, it is
        /// serialized under both names.
        /// </summary>
        [DataMember()]
        public string ParameterDescription 
        {
            get => _parameterDescription;
            set => _parameterDescription = value;
        }

        /// <summary>
        /// The Monitor's transfer function - if it has one.
        /// </summary>
        [DataMember()]
        public TransferFunctionConfig TransferFunction { get; set; }

        /// <summary>
        /// Optional offset for the Monitor
        /// </summary>
        
        [DataMember()]
        public int? ParameterOffset { get; set; }

        /// <summary>
        /// Optional mains signalling frequency - Only meters with DSP version 3.50 or higher have this field.
        /// </summary>
        [DataMember()]
        public int? MainsSignallingFrequency { get; set; }

        /// <summary>
        /// Any Upper Limit (always used even if the MonitorDefinition is not enabled for Limits)
        /// </summary>
        [DataMember()]
        public float? UpperLimitHisteresis { get; set; }

        /// <summary>
        /// Any Upper Limit (always used even if the MonitorDefinition is not enabled for Limits)
        /// </summary>
        [DataMember()]
        public float? UpperLimit { get; set; }

        /// <summary>
        /// Any Upper Limit (always used even if the MonitorDefinition is not enabled for Limits)
        /// </summary>
        [DataMember()]
        public float? UpperLimitTrip { get; set; }

        /// <summary>
        /// Any Lower Limit (always used even if the MonitorDefinition is not enabled for Limits)
        /// </summary>
        [DataMember()]
        public float? LowerLimit { get; set; }

        /// <summary>
        /// Any Lower Limit (always used even if the MonitorDefinition is not enabled for Limits)
        /// </summary>
        [DataMember()]
        public float? LowerLimitTrip { get; set; }

        /// <summary>
        /// Any Lower Limit (always used even if the MonitorDefinition is not enabled for Limits)
        /// </summary>
        [DataMember()]
        public float? LowerLimitHisteresis { get; set; }

        /// <summary>
        /// Optional Activation Voltage
        /// </summary>
        [DataMember()]
        public double? ActivationVoltage { get; set; }
        /// <summary>
        /// Optional Activation Current
        /// </summary>
        [DataMember()]
        public double? ActivationCurrent { get; set; }


        /// <summary>
        /// Is this a moving threshold monitor?
        /// </summary>
        [DataMember()]
        public bool IsMovingThreshold { get; set; }

        /// <summary>
        /// Keep executing a moving threshold action after exceedence then returning to within the threshold
        /// </summary>
        [DataMember()]
        public bool ContinueThresholdUpdateOnExceedence { get; set; }

        /// <summary>
        /// Upper and Lower Limits are a fraction (%) of the declared voltage/current
        /// </summary>
        [DataMember()]
        public bool IsFractionalThresholds { get; set; }

        /// <summary>
        /// The limits are absolute values?
        /// </summary>
        [DataMember()]
        public bool? AbsoluteLimitMode { get; set; }

        /// <summary>
        /// The monitor value is calculated as difference between new and previous values?
        /// </summary>
        [DataMember()]
        public bool? MonitorDeltaValues { get; set; }

        /// <summary>
        /// Minimum Duration of Exceedence (in Microseconds)
        /// </summary>
        [DataMember()]
        public long? MinimumDuration { get; set; }

        /// <summary>
        /// Copied from the prototype in Create. ToMeterMonitor has no target for it, so it never
        /// reaches a MeterMonitor.
        /// </summary>
        [DataMember()]
        public int? NextTriggerHoldOff { get; set; }

        /// <summary>
        /// A cycle count, not a time. Create gets it from PreStartDuration in milliseconds divided
        /// by the cycle period and rounded, and ToMeterMonitor multiplies it back. At 50 Hz (20 ms
        /// per cycle), 30 ms gives 1.5, which rounds to even as 2 cycles and returns as 40 ms.
        /// Durations that are not whole cycles therefore change on a round trip.
        /// </summary>
        [DataMember()]
        public int? NumStartPreCycleStore { get; set; }

        /// <summary>
        /// Same cycle-count conversion as NumStartPreCycleStore, paired with PostStartDuration.
        /// </summary>
        [DataMember()]
        public int? NumStartPostCycleStore { get; set; }

        /// <summary>
        /// Same cycle-count conversion, paired with PreStopDuration; the next one pairs with
        /// PostStopDuration.
        /// </summary>
        [DataMember()]
        public int? NumStopPreCycleStore { get; set; }

        [DataMember()]
        public int? NumStopPostCycleStore { get; set; }

        /// <summary>
        /// The wave and phasor store periods are copied unchanged in both directions, with no unit
        /// or cycle conversion.
        /// </summary>
        [DataMember()]
        public int? WaveStartPreStorePeriod { get; set; }

		[DataMember()]
        public int? WaveStartPostStorePeriod { get; set; }

        [DataMember()]
        public int? WaveStopPreStorePeriod { get; set; }

		[DataMember()]
		public int? WaveStopPostStorePeriod { get; set; }

        [DataMember()]
        public int? PhasorStartPreStorePeriod { get; set; }

        [DataMember()]
        public int? PhasorStartPostStorePeriod { get; set; }

        [DataMember()]
        public int? PhasorStopPreStorePeriod { get; set; }

        [DataMember()]
        public int? PhasorStopPostStorePeriod { get; set; }

        /// <summary>
        /// Create coalesces null to false for this and the other Store flags except
        /// StoreHyperWavesOnStop, which goes through as-is both ways. ToMeterMonitor coalesces
        /// again on the way out.
        /// </summary>
        [DataMember()]
        public bool? StoreWaves { get; set; }

		[DataMember()]
		public bool? StoreHyperWaves { get; set; }

        [DataMember()]
        public bool? StoreHyperWavesOnStop { get; set; }

        [DataMember()]
        public bool? StoreCycles { get; set; }        

		[DataMember()]
        public bool? StoreRms { get; set; }

        [DataMember()]
        public bool? StorePhasors { get; set; }

        /// <summary>
        /// Non-nullable, so it is copied directly both ways and defaults to false.
        /// </summary>
        [DataMember()]
        public bool XTrigger { get; set; }

        [DataMember()]
        public bool? StoreHarmonics { get; set; }

        /// <summary>
        /// Filled from the prototype's IEC value in Create; ToMeterMonitor does not send it.
        /// </summary>
        [DataMember()]
        public int? IECConformance { get; set; }

        [DataMember()]
        public int? ToggleRelay { get; set; }

        /// <summary>
        /// The Modbus members, RelayOffState, TrendPeriod, the activation values,
        /// AbsoluteLimitMode, MonitorDeltaValues and the hyperwave store durations are neither set
        /// by Create nor read by ToMeterMonitor. In this class they are only stored.
        /// </summary>
        [DataMember()]
        public int? ModbusNumCmdOnStart { get; set; }
        
        [DataMember()]
        public int? ModbusNumCmdOnStop { get; set; }
        
        [DataMember()]
        public byte[] ModbusServerAddress { get; set; }
        
        [DataMember()]
        public ushort? ModbusServerPort { get; set; }
        
        [DataMember()]
        public byte? ModbusSlaveId { get; set; }
        
        [DataMember()]
        public bool[] ModbusIsCoilOnStart { get; set; }
        
        [DataMember()]
        public bool[] ModbusIsCoilOnStop { get; set; }
        
        [DataMember()]
        public ushort[] ModbusRegisterOnStart { get; set; }
        
        [DataMember()]
        public ushort[] ModbusValueOnStart { get; set; }
        
        [DataMember()]
        public ushort[] ModbusRegisterOnStop { get; set; }
        
        [DataMember()]
        public ushort[] ModbusValueOnStop { get; set; }

        [DataMember()]
        public bool? RelayOffState { get; set; }

        [DataMember()]
        public bool? DisableAutoRelayReset { get; set; }

        /// <summary>
        /// Trend recording period in seconds, zero to disable.
        /// </summary>
        [DataMember()]
        public int? TrendPeriod { get; set; }

        [DataMember()]
        public bool? MonitorDigitalOutputs { get; set; }

        [DataMember()]
        public int? DigitalInclusionMask { get; set; }

        /// <summary>
        /// Limits and Specialization are assigned straight across in both directions, with no unit
        /// conversion applied to their entries.
        /// </summary>
        [DataMember()]
        public List<float> Limits { get; set; }

        [DataMember()]
        public bool? IsFourthChannel { get; set; }

        [DataMember()]
        public string ParameterToMonitor { get; set; }

        [DataMember()]
        public int? HyperWaveStorePreDuration { get; set; }
        
        [DataMember()]
        public int? HyperWaveStorePostDuration { get; set; }

        /// <summary>
        /// The conversions do not use this value. They take the channel from the prototype's
        /// Channel, defaulting to 0, so neither this property nor DeriveChannel affects which
        /// declared-voltage or scale-factor entry is used.
        /// </summary>
        [DataMember()]
        public int? Channel { get; set; }

		/// <summary>
        /// Monitor Specialisations mapped from the Meter Monitor Specializations
        /// </summary>
        [DataMember()]
        public List<double> Specialization { get; set; }

        [DataMember()]
        public int? Mode { get; set; }

        [DataMember()]
        public bool? DisableFreqDurationExt { get; set; }

		[DataMember()]
        public bool? DisableFreqBlanking { get; set; }

        [DataMember()]
        public double? VoltagePowerPhaseThreshold { get; set; }

        [DataMember()]
        public double? DipBlankingSeconds { get; set; }

        /// <summary>
        /// The metering configuration is ignored, and the work is done by the two-argument
        /// overload.
        /// </summary>
        public MeterMonitor ToMeterMonitor(MeteringConfig meteringConfig, MeterConfig meterConfig, MonitorDefinition prototype)
        {
	        return ToMeterMonitor(meterConfig, prototype);
        }

        /// <summary>
        /// Builds a MeterMonitor by running each threshold and duration through
        /// ToMeterMonitorConverter and copying the remaining flags, periods and lists. The channel
        /// comes from the prototype and defaults to 0. For voltage and current parameters it must
        /// be a valid index into the meter's declared-voltage array and scale factors.
        /// </summary>
        public MeterMonitor ToMeterMonitor(MeterConfig meterConfig, MonitorDefinition prototype)
        {
			var converter = new ToMeterMonitorConverter(meterConfig, this, prototype);
			var channel = prototype.Channel ?? 0;

            // Nullable store flags become false when unset, except HyperWavesOnStop. The relay,
            // digital-output, frequency and blanking settings stay nullable.
            MeterMonitor monitor = new MeterMonitor
                {
                    MonitorId = prototype.MonitorId,
                    LowerThreshold = converter.LowerThreshold(channel),
                    LowerThresholdAlarm = converter.LowerThresholdAlarm(channel),
                    UpperThreshold = converter.UpperThreshold(channel),
                    UpperThresholdAlarm = converter.UpperThresholdAlarm(channel),
                    Hysteresis = converter.Hysteresis(channel),
                    HoldOff = converter.HoldOff,
                    PreStartDuration = converter.PreStartDuration,
                    PostStartDuration = converter.PostStartDuration,
                    PreStopDuration = converter.PreStopDuration,
                    PostStopDuration = converter.PostStopDuration,
					WaveStartPreStorePeriod = WaveStartPreStorePeriod,
                    WaveStartPostStorePeriod = WaveStartPostStorePeriod,
                    WaveStopPreStorePeriod = WaveStopPreStorePeriod,
                    WaveStopPostStorePeriod = WaveStopPostStorePeriod,
                    PhasorStartPreStorePeriod = PhasorStartPreStorePeriod,
                    PhasorStartPostStorePeriod = PhasorStartPostStorePeriod,
                    PhasorStopPreStorePeriod = PhasorStopPreStorePeriod,
                    PhasorStopPostStorePeriod = PhasorStopPostStorePeriod,
                    OneSixCycleRmsAndPhasors = StoreCycles ?? false,
                    TenTwelveCycleBlockHarmonics = StoreHarmonics ?? false,
                    TenTwelveCycleBlockRmsAndPhasors = StoreRms ?? false,
                    XTrigger = XTrigger,
                    Waveforms = StoreWaves ?? false,
                    HyperWaves = StoreHyperWaves ?? false,
                    HyperWavesOnStop = StoreHyperWavesOnStop,
                    Phasors = StorePhasors ?? false,
                    ToggleRelay = ToggleRelay,
                    DisableAutoRelayReset = DisableAutoRelayReset,
                    MonitorDigitalOutputs = MonitorDigitalOutputs,
                    DigitalInclusionMask = DigitalInclusionMask,
                    MainsSignallingFrequency = converter.MainsSignallingFrequency,
                    IsFourthChannel = IsFourthChannel,
                    Limits = Limits,
                    Specialization = Specialization,
                    DisableFreqDurationExt = DisableFreqDurationExt,
                    DisableFreqBlanking = DisableFreqBlanking,
                    VoltagePowerPhaseThreshold = VoltagePowerPhaseThreshold,
                    DipBlankingSeconds = DipBlankingSeconds,
                    ParameterToMonitor = ParameterToMonitor,
                    Mode = Mode
                };

            return monitor;
        }

        #region Converter Base
        /// <summary>
        /// Shared arithmetic for both conversion directions. The constructor fixes the per-cycle
        /// period and the channel-indexed declared-voltage and scale-factor data for one meter.
        /// Each derived class supplies, through GetParamTypeConverter, the unit conversion its
        /// thresholds need.
        /// </summary>
        public abstract class Converter
		{
		    private const float MillisecondBlockPeriod = 200.0f;           
            /// <summary>
            /// Cached result of GetParamTypeConverter, filled on the first access to
            /// ParamTypeConverter.
            /// </summary>
            private Func<float?, int, float?>  _paramTypeConverter;
            /// <summary>
            /// Declared voltage per channel in digital units. The percentage conversions multiply
            /// or divide by the entry for the requested channel.
            /// </summary>
            protected int[] _declaredVoltageDigital;
            protected float _millisecondCyclePeriod;
            protected ScaleFactors _scaleFactors;

            /// <summary>
            /// Returns the delegate, chosen from the prototype's parameter type, that converts
            /// threshold and hysteresis values for a given channel.
            /// </summary>
            protected abstract Func<float?, int, float?> GetParamTypeConverter();

            /// <summary>
            /// The overload is picked by source type: a MeterMonitor source gives the converter
            /// used by MonitorConfig.Create.
            /// </summary>
            public static ToMonitorConfigConverter Create(MeterConfig meterConfig, MeterMonitor source, MonitorDefinition prototype)
		    {
		        return new ToMonitorConfigConverter(source, meterConfig, prototype);
		    }

            /// <summary>
            /// A MonitorConfig source gives the converter used by ToMeterMonitor.
            /// </summary>
            public static ToMeterMonitorConverter Create(MeterConfig meterConfig, MonitorConfig source, MonitorDefinition prototype)
		    {
		        return new ToMeterMonitorConverter(meterConfig, source, prototype);
		    }

		    /// <summary>
		    /// Exposed so Create can hand the same scale factors to PrepTransferFunction.
		    /// </summary>
		    internal ScaleFactors ScaleFactors => _scaleFactors;

		    protected Converter(double supplyFrequency, int[] declaredVoltageDigital, ScaleFactors scaleFactors)
		    {
		        // 1000 divided by the frequency: 50 Hz gives 20 ms per cycle and 60 Hz about
		        // 16.667 ms. Every cycle-count conversion uses this period.
		        _millisecondCyclePeriod = (float) (1000.0/supplyFrequency);
		        _declaredVoltageDigital = declaredVoltageDigital;
		        _scaleFactors = scaleFactors;
		    }


            // ReSharper disable InconsistentNaming
            protected float? PercOfDeclaredVoltageToDigital(float? value, int channel)
		    {
		        // Percent of declared voltage to digital. With a declared digital value of 10000,
		        // 110 gives 11000; null stays null.
		        return value != null ? _declaredVoltageDigital[channel]*value/100.0f : null;

            }

		    protected float? VoltageToDigital(float? value, int channel)
		    {
		        // Absolute voltage to digital through the scale factors for the channel; null
		        // stays null.
		        return value != null ? _scaleFactors.VoltageToDigital(value, channel) : null;
            }

		    protected float? DigitalToPercOfDeclaredVoltage(float? value, int channel)
		    {
		        // Inverse of PercOfDeclaredVoltageToDigital, rounded to one decimal place: 11000
		        // over a declared 10000 gives 110.0.
		        return value != null ? (float?) Math.Round(100.0f*value.Value/_declaredVoltageDigital[channel], 1) : null;
            }

		    protected float? DigitalToVoltage(float? value, int channel)
		    {
		        if (value != null)
		        {
		            var tempVal = value.GetValueOrDefault();
		            // Rounded to three decimal places, so converting the result back to digital
		            // need not reproduce the original value exactly.
		            return (float) Math.Round(_scaleFactors.DigitalToVoltage(tempVal, channel), 3);
		        }

		        return null;
		    }

		    protected float? CurrentToDigital(float? value, int channel)
		    {
		        if (value != null)
		        {
		            var tempVal = value.GetValueOrDefault();
                    // Current to digital through the scale factors, without rounding.
                    return _scaleFactors.CurrentToDigital(tempVal, channel);
		        }

		        return null;
            }

		    protected float? DigitalToCurrent(float? value, int channel)
		    {
                if (value != null)
                {
                    var tempVal = value.GetValueOrDefault();
                    // Digital to current, rounded to three decimal places like DigitalToVoltage.
                    return (float) Math.Round(_scaleFactors.DigitalToCurrent(tempVal, channel), 3);
		        }

		        return null;
            }

		    /// <summary>
		    /// Used when the parameter is neither voltage nor current; the channel argument is
		    /// ignored.
		    /// </summary>
		    protected float? Identity(float? value, int dummy)
		    {
		        return value;
		    }

		    protected int? CalculateCycleCountForDuration(int? milliseconds)
		    {
                // An int divided by a float, then rounded half to even. At 50 Hz, 100 ms gives 5
                // cycles, and 50 ms gives 2.5, which rounds to 2.
                return milliseconds != null ? (int?) Math.Round(milliseconds.GetValueOrDefault()/_millisecondCyclePeriod) : null;
            }

            protected int? CalculateCycleCountForDuration(decimal? seconds)
            {
                // Decimal overload: seconds times 1000, divided by the cycle period. At 60 Hz, 0.1
                // s gives 100 / 16.667, about 6 cycles.
                return seconds != null ? (int?)Math.Round((1000 * seconds.GetValueOrDefault()) / (decimal)_millisecondCyclePeriod) : null;
            }

		    protected int? CalculateDurationFromCycleCount(int? cycleCount)
		    {
                // Cycles times the period, rounded: 6 cycles at 60 Hz gives 100 ms.
                return cycleCount != null ? (int?) Math.Round(cycleCount.GetValueOrDefault()*_millisecondCyclePeriod) : null;
            }

		    protected long? SecondsToMilliseconds(decimal? seconds)
		    {
		        const int convert = 1000;

                // The decimal-to-long cast truncates toward zero, so 1.2345 s gives 1234 ms.
                return seconds != null ? (long?)(seconds*convert) : null;
		    }

		    protected decimal? MillisecondsToSeconds(long? milliseconds)
		    {
		        var ms = milliseconds != null ? (decimal?) milliseconds : null;
		        const decimal term = 1000;

                // Exact decimal division, so 1500 ms gives 1.5 s.
                return ms != null ? ms/term : null;
            }

            protected long? SecondsToMicroseconds(decimal? seconds)
            {
                const int convert = 1000000;

                // Truncates like SecondsToMilliseconds: 0.0000015 s gives 1 µs.
                return seconds != null ? (long?)(seconds * convert) : null;
            }

		    protected decimal? MicrosecondsToSeconds(long? microseconds)
		    {
		        var ms = microseconds != null ? (decimal?) microseconds : null;
                const decimal term = 1000000;

                // Exact decimal division, so 2500000 µs gives 2.5 s.
                return ms != null ? ms/term : null;
            }            

		    protected long? MillisecondsToMicroseconds(int? milliseconds)
		    {
                // 20 ms gives 20000 µs.
                return milliseconds != null ? (long?)(milliseconds.GetValueOrDefault() * 1000) : null;
            }

		    protected int? MicrosecondsToMilliseconds(long? microseconds)
		    {
		        // Integer division truncates, so 1999 µs gives 1 ms, and any value below 1000
		        // gives 0.
		        return microseconds != null ? (int?) (microseconds.GetValueOrDefault()/1000) : null;
		    }

		    /// <summary>
		    /// Resolved lazily because the delegate depends on the prototype, which the derived
		    /// constructor stores only after the base constructor has run. Choosing it inside the
		    /// base constructor would see a null prototype.
		    /// </summary>
		    protected Func<float?, int, float?> ParamTypeConverter => _paramTypeConverter ?? (_paramTypeConverter = GetParamTypeConverter());
        }
        #endregion

        #region Concrete Converters
		/// <summary>
		/// Converts a MeterMonitor's percent, voltage, current and millisecond values into this
		/// class's digital, microsecond and cycle-count form.
		/// </summary>
		public class ToMonitorConfigConverter : Converter
        {
		    private MeterMonitor _source;
            private MonitorDefinition _prototype;

		    /// <summary>
		    /// Supply frequency, declared voltage and scale factors all come from the meter
		    /// configuration. The base stores them before this body stores the source and
		    /// prototype.
		    /// </summary>
		    public ToMonitorConfigConverter(MeterMonitor source, MeterConfig meterConfig, MonitorDefinition prototype) 
                : base(meterConfig.SupplyFrequencyDouble, meterConfig.DeclaredVoltage, meterConfig.CreateScaleFactors())
		    {
                _prototype = prototype;
		        _source = source;
		    }

		    protected override Func<float?, int, float?> GetParamTypeConverter()
		    {
		        // Voltage parameters normally arrive as a percent of declared voltage. Only a
		        // prototype with MonitorId 12 takes an absolute voltage through the scale factors.
		        // Current always uses the scale factors, and every other type passes through
		        // unchanged.
		        switch (_prototype.ParameterType)
		        {

                    case MonitorParameterTypes.Voltage:

                        if (_prototype.MonitorId == 12)
                        {
                            return VoltageToDigital;
                        }
                        return PercOfDeclaredVoltageToDigital;
		            
		            case MonitorParameterTypes.Current:
		                return CurrentToDigital;
		                
		            default:
		                return Identity;
		        }
		    }

		    /// <summary>
		    /// In fractional mode the MeterMonitor holds a percentage that bypasses the unit
		    /// converter, so 10 becomes 0.1. Otherwise the parameter-type converter maps the value
		    /// to digital for the channel.
		    /// </summary>
		    public float? UpperLimit(int channel)
		    {
		        if(_prototype.IsFractionalThresholds)
		        {
                    var result = _source.UpperThreshold;
                    return result != null ? result / 100.0f : null;
                }

                return ParamTypeConverter(_source.UpperThreshold, channel);
		    }

		    public float? UpperLimitHysteresis(int channel)
		    {
		        // The single MeterMonitor hysteresis is given to the upper side only when an upper
		        // threshold exists. It goes through the unit converter even in fractional mode,
		        // unlike the threshold itself.
		        return _source.UpperThreshold != null ? ParamTypeConverter(_source.Hysteresis, channel) : null;
            }

		    public float? UpperLimitTrip(int channel)
		    {
                if (_prototype.IsFractionalThresholds)
                {
                    var result = _source.UpperThresholdAlarm;
                    return result != null ? result / 100.0f : null;
                }
                return ParamTypeConverter(_source.UpperThresholdAlarm, channel);
		    }

		    public float? LowerLimit(int channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    var val = _source.LowerThreshold;
                    // Fractional lower values are held negative on the MeterMonitor side, and the
                    // absolute value turns -10 into 0.1. A positive 10 also gives 0.1.
                    return val != null ? Math.Abs(val.Value / 100.0f) : val;
                }
                return ParamTypeConverter(_source.LowerThreshold, channel);
            }

            public float? LowerLimitTrip(int channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    var val = _source.LowerThresholdAlarm;
                    // Same absolute-value handling as LowerLimit, applied to the alarm value.
                    return val != null ? Math.Abs(val.Value / 100.0f) : val;
                }
                return ParamTypeConverter(_source.LowerThresholdAlarm, channel);
            }

		    public float? LowerLimitHysteresis(int channel)
		    {
		        // Mirrors UpperLimitHysteresis, so the same converted hysteresis appears on both
		        // sides when both thresholds are set.
		        return _source.LowerThreshold != null ? ParamTypeConverter(_source.Hysteresis, channel) : null;
		    }

		    public long? MinimumDuration
		    {
		        // HoldOff in milliseconds becomes microseconds, so 20 ms gives 20000.
		        get { return MillisecondsToMicroseconds(_source.HoldOff); }
		    }

		    public int? NumStartPreCycleStore
		    {
		        // Rounded to whole cycles at the meter's supply frequency; see
		        // CalculateCycleCountForDuration.
		        get { return CalculateCycleCountForDuration(_source.PreStartDuration); }
		    }

		    public int? NumStartPostCycleStore
		    {
		        get { return CalculateCycleCountForDuration(_source.PostStartDuration); }
		    }

		    public int? NumStopPreCycleStore
		    {
		        get { return CalculateCycleCountForDuration(_source.PreStopDuration); }
		    }

		    public int? NumStopPostCycleStore
		    {
		        get { return CalculateCycleCountForDuration(_source.PostStopDuration); }
            }

		    public int? MainsSignallingFrequency 
            {
                // Passed through unchanged.
                get { return _source.MainsSignallingFrequency; } 
            }
        }

        /// <summary>
        /// Reverses ToMonitorConfigConverter, turning digital, microsecond and cycle-count values
        /// back into the MeterMonitor's units.
        /// </summary>
        public class ToMeterMonitorConverter : Converter
        {
            private MonitorConfig _source;
            private MonitorDefinition _prototype;
            public ToMeterMonitorConverter(MeterConfig meterConfig, MonitorConfig source, MonitorDefinition prototype) 
                : base(meterConfig.SupplyFrequencyDouble, meterConfig.DeclaredVoltage, meterConfig.CreateScaleFactors())
            {
                _source = source;
                _prototype = prototype;
            }

            protected override Func<float?, int, float?> GetParamTypeConverter()
            {
                // Mirrors ToMonitorConfigConverter's choice, so for a given prototype both
                // directions use matching forward and inverse functions.
                switch (_prototype.ParameterType)
                {
                    case MonitorParameterTypes.Voltage:
                        if (_prototype.MonitorId == 12)
                        {
                            return DigitalToVoltage;
                        }
                        return DigitalToPercOfDeclaredVoltage;

                    case MonitorParameterTypes.Current:
                        return DigitalToCurrent;

                    default:
                        return Identity;
                }
            }

            public float? UpperThreshold (int channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    var result = _source.UpperLimit;
                    // Fractional values return to percent, so 0.1 becomes 10.
                    return result != null ? result * 100.0f : null;
                }

                return ParamTypeConverter(_source.UpperLimit, channel);
            }

            public float? UpperThresholdAlarm(int channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    var result = _source.UpperLimitTrip;
                    return result != null ? result * 100.0f : null;
                }
                return ParamTypeConverter(_source.UpperLimitTrip, channel);
            }

		    public float? LowerThreshold (int channel)
		    {
                if (_prototype.IsFractionalThresholds)
                {
                    var result = _source.LowerLimit;
                    // Negated, so 0.1 becomes -10; ToMonitorConfigConverter's Math.Abs turns it
                    // back into 0.1.
                    return result != null ? result * -100.0f : null;
                }

                return ParamTypeConverter(_source.LowerLimit, channel);
		    }

		    public float? LowerThresholdAlarm(int channel)
		    {
                if (_prototype.IsFractionalThresholds)
                {
                    var result = _source.LowerLimitTrip;
                    // Same negation as LowerThreshold, applied to the trip value.
                    return result != null ? result * -100.0f : null;
                }
                return ParamTypeConverter(_source.LowerLimitTrip, channel);
		    }

		    public float? Hysteresis(int channel)
		    {
		        // MeterMonitor has one hysteresis. The lower-limit value wins when it is set;
		        // otherwise the upper one is used, which may itself be null. It is converted by
		        // the parameter-type converter even in fractional mode.
		        return _source.LowerLimitHisteresis == null 
					? ParamTypeConverter(_source.UpperLimitHisteresis, channel)
					: ParamTypeConverter(_source.LowerLimitHisteresis, channel);
		    }

		    public int? HoldOff
		    {
		        // MinimumDuration microseconds are truncated to milliseconds, so 1999 gives 1.
		        get { return MicrosecondsToMilliseconds(_source.MinimumDuration); }
            }

            public int? PreStartDuration
            {
                // Cycles go back to milliseconds at the meter's cycle period, rounded.
                get { return CalculateDurationFromCycleCount(_source.NumStartPreCycleStore); }
            }

		    public int? PostStartDuration
		    {
		        get { return CalculateDurationFromCycleCount(_source.NumStartPostCycleStore); }
		    }

		    public int? PreStopDuration
		    {
		        get { return CalculateDurationFromCycleCount(_source.NumStopPreCycleStore); }
		    }

		    public int? PostStopDuration
		    {
		        get { return CalculateDurationFromCycleCount(_source.NumStopPostCycleStore); }
		    }

		    public int? MainsSignallingFrequency 
            {
                get { return _source.MainsSignallingFrequency; } 
            }
        }
        #endregion
        #region Helpers
		/// <summary>
		/// Builds a full MonitorConfig from a MeterMonitor. Identity, type, parameter and
		/// transfer-function data come from the prototype; storage flags, periods and lists come
		/// from the monitor. Thresholds and durations go through the converter, using the
		/// prototype's channel or 0. Two fix-ups then run in order on the built object: the
		/// moving-threshold sign correction, then PrepTransferFunction, which changes the transfer
		/// function created here.
		/// </summary>
		public static MonitorConfig Create(MeteringConfigExt meteringConfig, MeterConfig meterConfig, MeterMonitor monitor, MonitorDefinition prototype)
		{
			var converter = Converter.Create(meterConfig, monitor, prototype);
			var channel = prototype.Channel ?? 0;

            MonitorConfig fullMonitor = new MonitorConfig
                                            {
                                                ID = prototype.MonitorId,
                                                IECConformance = prototype.IEC,
                                                MonitorType = prototype.MonitorType,
                                                IsMovingThreshold = prototype.IsMovingThreshold,
                                                ContinueThresholdUpdateOnExceedence = prototype.ContinueThresholdUpdateOnExceedence,
                                                IsFractionalThresholds = prototype.IsFractionalThresholds,
                                                MinimumDuration = converter.MinimumDuration,
                                                NextTriggerHoldOff = prototype.NextTriggerHoldOff,
                                                Name = prototype.Name,
                                                NumStartPreCycleStore = converter.NumStartPreCycleStore,
                                                NumStartPostCycleStore = converter.NumStartPostCycleStore,
                                                NumStopPreCycleStore = converter.NumStopPreCycleStore,
                                                NumStopPostCycleStore = converter.NumStopPostCycleStore,
                                                WaveStartPreStorePeriod = monitor.WaveStartPreStorePeriod,
                                                WaveStartPostStorePeriod = monitor.WaveStartPostStorePeriod,
                                                WaveStopPreStorePeriod = monitor.WaveStopPreStorePeriod,
                                                WaveStopPostStorePeriod = monitor.WaveStopPostStorePeriod,
                                                PhasorStartPreStorePeriod = monitor.PhasorStartPreStorePeriod,
                                                PhasorStartPostStorePeriod = monitor.PhasorStartPostStorePeriod,
                                                PhasorStopPreStorePeriod = monitor.PhasorStopPreStorePeriod,
                                                PhasorStopPostStorePeriod = monitor.PhasorStopPostStorePeriod,
                                                ParameterType = prototype.ParameterType,
                                                ParameterDataType = prototype.ParameterDataType,
                                                ParameterOffset = prototype.ParameterOffset,
                                                ParameterDescription = prototype.ParameterDescription,
                                                StoreCycles = monitor.OneSixCycleRmsAndPhasors ?? false,
                                                StoreHarmonics = monitor.TenTwelveCycleBlockHarmonics ?? false,
                                                StoreRms = monitor.TenTwelveCycleBlockRmsAndPhasors ?? false,
                                                StorePhasors = monitor.Phasors ?? false,
                                                ToggleRelay = monitor.ToggleRelay,
                                                DisableAutoRelayReset = monitor.DisableAutoRelayReset,
                                                MonitorDigitalOutputs = monitor.MonitorDigitalOutputs,
                                                DigitalInclusionMask = monitor.DigitalInclusionMask,
                                                IsFourthChannel = monitor.IsFourthChannel,
                                                Limits = monitor.Limits,
                                                Mode = monitor.Mode,
                                                DipBlankingSeconds = monitor.DipBlankingSeconds,
                                                VoltagePowerPhaseThreshold = monitor.VoltagePowerPhaseThreshold,
                                                DisableFreqDurationExt = monitor.DisableFreqDurationExt,
                                                DisableFreqBlanking = monitor.DisableFreqBlanking,
                                                Specialization = monitor.Specialization,
                                                ParameterToMonitor = monitor.ParameterToMonitor,
                                                StoreWaves = monitor.Waveforms ?? false,
                                                StoreHyperWaves = monitor.HyperWaves ?? false,
                                                StoreHyperWavesOnStop = monitor.HyperWavesOnStop,
                                                LowerLimit = converter.LowerLimit(channel),
                                                LowerLimitTrip = converter.LowerLimitTrip(channel),
                                                LowerLimitHisteresis = converter.LowerLimitHysteresis(channel),
                                                UpperLimit = converter.UpperLimit(channel),
                                                UpperLimitTrip = converter.UpperLimitTrip(channel),
                                                UpperLimitHisteresis = converter.UpperLimitHysteresis(channel),
                                                TransferFunction = TransferFunctionConfig.Create(prototype),
                                                XTrigger = monitor.XTrigger,
                                                MainsSignallingFrequency = converter.MainsSignallingFrequency,
                                            };
		        

			//MAGICVALUES!
			if (prototype.IsMovingThreshold && prototype.IsFractionalThresholds == false)
		    {
		        // Applies only to moving, non-fractional thresholds. A negative meter lower
		        // threshold converts to a negative value, and negating it stores a positive
		        // LowerLimit. For example, -10 percent of a declared 10000 converts to -1000 and
		        // is stored as 1000.
		        if(monitor.LowerThreshold != null)
		        {
		            if (monitor.LowerThreshold.Value < 0)
		            {
		                fullMonitor.LowerLimit = -fullMonitor.LowerLimit;
		                // The trip value is flipped only inside this branch. A negative
		                // LowerThresholdAlarm keeps its sign when LowerThreshold is null or
		                // non-negative.
		                if (monitor.LowerThresholdAlarm != null)
		                {
		                    if (monitor.LowerThresholdAlarm.Value < 0)
		                    {
		                        fullMonitor.LowerLimitTrip = -fullMonitor.LowerLimitTrip;
		                    }

		                }
		            }
		        }
		    }

            //Specific to monitors to be applied at runtime
		    PrepTransferFunction(fullMonitor, (SupplyFrequenciesEnum)meterConfig.SupplyFrequency, meterConfig.SupplyFrequencyDouble,
                meteringConfig, converter.ScaleFactors, channel);

			return fullMonitor;
		}

        /// <summary>
        /// When the monitor becomes active, it specific to monitors that need to have items populated from the config app.
        /// </summary>
        public static void PrepTransferFunction(MonitorConfig monitorConfig, SupplyFrequenciesEnum supplyFreqEnum, double supplyFreq,
            MeteringConfigExt meteringConfig, ScaleFactors scaleFactors, int channel)
        {
		    // Does nothing without a transfer function. Each recognized kind rewrites InitialValue
		    // or Arguments in place, and because all three checks test the same enum value, at
		    // most one of them applies.
		    if (monitorConfig.TransferFunction != null)
            {
                //Magic conversion of 1 min Initial Value
                if (monitorConfig.TransferFunction.TransferFunction == MonitorTransferFunctions.IEC1MinSlidingReference)
                {
                    // The initial value is the declared voltage converted to digital for the
                    // channel, using DeclaredVoltage4 when the monitor is marked as a
                    // fourth-channel monitor.
                    monitorConfig.TransferFunction.InitialValue = scaleFactors.VoltageToDigital<float>(monitorConfig.IsFourthChannel ?? false ? meteringConfig.DeclaredVoltage4 : meteringConfig.DeclaredVoltage, channel);
                }
                //Magic conversion of 3 sec Initial Value Monitors 92,93
                if (monitorConfig.TransferFunction.TransferFunction == MonitorTransferFunctions.IEC3SecRapidSlidingReference)
                {
                    // Replaces any existing arguments with a one-element array holding the supply
                    // frequency in Hz.
                    monitorConfig.TransferFunction.Arguments = new[] { supplyFreq };
                    // Monitor ID 92 starts from zero. Every other ID with this transfer function
                    // starts from the declared voltage in digital units, without the
                    // fourth-channel choice used above.
                    if (monitorConfig.ID == 92)
                    {
                        monitorConfig.TransferFunction.InitialValue = 0.0;
                    }
                    else
                    {
                        monitorConfig.TransferFunction.InitialValue = scaleFactors.VoltageToDigital<float>(meteringConfig.DeclaredVoltage, channel);
                    }
                }

                //Magic conversion of cutoff frequency for high pass filters
                // for meters that are capable of downsampling
                // to 16.6 Hz - monitor 97 only
                // to 400 Hz  -  monitors 98 onwards
                if (monitorConfig.TransferFunction.TransferFunction == MonitorTransferFunctions.HighPassFilter)
                {
                    // Overwrites the third argument, so Arguments must already hold at least three
                    // entries or an IndexOutOfRangeException is thrown. At any other supply
                    // frequency the arguments stay as they were.
                    if (supplyFreqEnum == SupplyFrequenciesEnum.Hertz400)
                    {
                        monitorConfig.TransferFunction.Arguments[2] = 4000.0;
                        // Returning here only skips the 16.6 Hz test; nothing else follows in the
                        // method.
                        return;
                    }
                    if (supplyFreqEnum == SupplyFrequenciesEnum.Hertz16_6)
                    {
                        monitorConfig.TransferFunction.Arguments[2] = 166.0;     
                    }
                }
            }
        }

        /// <summary>
        /// Maps the monitor ID to a zero-based channel from the text of its Monitors enum name, or
        /// returns null when no channel can be found.
        /// </summary>
        public int? DeriveChannel()
        {
           // IDs 57 and above return null before the enum cast.
           if(ID >= 57) return null; //We only have monitors for up to 56...

            // An ID with no named Monitors member formats as its digits, so its last digit is what
            // the switch below sees.
            var monitorName = ((Monitors)ID).ToString().ToLower();
            var lastNumber = monitorName.Last();

            // A name ending in 1 to 4 maps to channel 0 to 3.
            switch(lastNumber)
            {
                case '1':
                    return 0;
                case '2':
                    return 1;
                case '3':
                    return 2;
                case '4':
                    return 3;
                default:
                    //See if we have a 1,2,3 or 4 after the word channel
                    var first = monitorName.IndexOf("channel");
                    // Reads the character eight past the start of "channel", which is one
                    // separator after its seven letters. In a name such as abcchannel_2x, the 2
                    // gives channel 1. A match at index 0 is skipped by the first > 0 test, and
                    // the length test keeps the index in range.
                    if(first > 0 && monitorName.Length > first+8)
                    {
                        switch(monitorName[first+8])
                        {
                            case '1':
                                return 0;
                            case '2':
                                return 1;
                            case '3':
                                return 2;
                            case '4':
                                return 3;
                        }
                    }
                    //Last chance. probably not an FDS monitor, but our OVxVoltage monitors have channel indicators
                    if (ID == 12) return 3;
                    // When no digit rule matched, only ID 12 gets a fixed channel (3); every other
                    // ID leaves the switch and returns null.
                    break;
            }
            return null;
        }
#endregion
    }
}
