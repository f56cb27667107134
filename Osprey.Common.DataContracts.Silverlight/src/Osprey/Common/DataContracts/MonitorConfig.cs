#define SILVERLIGHT

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
#if (NETFW)
using Osprey.Common.Data;
using ServiceContracts = Osprey.Common.DataContracts;
#endif


namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContractAttribute]
    public class MonitorConfig
    {
        #region  Data Members

        [DataMemberAttribute]
        public Int32 ID { get; set; }

        [DataMemberAttribute]
        private Int32 _monitorTypeID;

        [DataMemberAttribute]
        private Int32 _parameterTypeID;

        [DataMemberAttribute]
        private Int32 _parameterDataTypeID;

        [DataMemberAttribute]
        private String _parameterDescription;

        [DataMemberAttribute]
        public String Name { get; set; }

        [DataMemberAttribute]
        public Nullable<Int32> ParameterOffset { get; set; }

        [DataMemberAttribute]
        public Nullable<float> UpperLimitHisteresis { get; set; }

        [DataMemberAttribute]
        public Nullable<float> UpperLimit { get; set; }

        [DataMemberAttribute]
        public Nullable<float> LowerLimit { get; set; }

        [DataMemberAttribute]
        public Nullable<float> LowerLimitHisteresis { get; set; }

        [DataMemberAttribute]
        public Boolean IsMovingThreshold { get; set; }

        [DataMemberAttribute]
        public Boolean ContinueThresholdUpdateOnExceedence { get; set; }

        [DataMemberAttribute]
        public Boolean IsFractionalThresholds { get; set; }

        [DataMemberAttribute]
        public Nullable<Int64> MinimumDuration { get; set; }

        [DataMemberAttribute]
        public Nullable<Int32> NextTriggerHoldOff { get; set; }

        [DataMemberAttribute]
        public Nullable<Int32> NumStartPreCycleStore { get; set; }

        [DataMemberAttribute]
        public Nullable<Int32> NumStartPostCycleStore { get; set; }

        [DataMemberAttribute]
        public Nullable<Int32> NumStopPreCycleStore { get; set; }

        [DataMemberAttribute]
        public Nullable<Int32> NumStopPostCycleStore { get; set; }

        [DataMemberAttribute]
        public Nullable<Boolean> StoreWaves { get; set; }

        [DataMemberAttribute]
        public Nullable<Boolean> StoreCycles { get; set; }

        [DataMemberAttribute]
        public Nullable<Boolean> StoreRms { get; set; }

        private Boolean _xTrigger;

        [DataMemberAttribute]
        public Boolean XTrigger
        {
            get { return _xTrigger; }
            set { _xTrigger = value; }
        }

        [DataMemberAttribute]
        public Nullable<Boolean> StoreHarmonics { get; set; }

        [DataMemberAttribute]
        public Nullable<Int32> IECConformance { get; set; }

        public MonitorTypes MonitorType
        {
            get { return (MonitorTypes)_monitorTypeID; }
            set { _monitorTypeID = (Int32)value; }
        }

        public MonitorParameterTypes ParameterType
        {
            get { return (MonitorParameterTypes)_parameterTypeID; }
            set { _parameterTypeID = (Int32)value; }
        }

        public MonitorDataTypes ParameterDataType
        {
            get { return (MonitorDataTypes)_parameterDataTypeID; }
            set { _parameterDataTypeID = (Int32)value; }
        }

        public String ParameterDescription
        {
            get { return _parameterDescription; }
            set { _parameterDescription = value; }
        }

        [DataMemberAttribute]
        public TransferFunctionConfig TransferFunction { get; set; }

        [DataMemberAttribute]
        public Nullable<Int32> MainsSignallingFrequency { get; set; }

        [DataMemberAttribute]
        public Nullable<Single> UpperLimitAlarm { get; set; }

        [DataMemberAttribute]
        public Nullable<Single> LowerLimitAlarm { get; set; }

        [DataMemberAttribute]
        public Nullable<Int32> ToggleRelay { get; set; }

        [DataMemberAttribute]
        public Nullable<Boolean> RelayOffState { get; set; }

        [DataMemberAttribute]
        public Nullable<Boolean> DisableAutoRelayReset { get; set; }

        [DataMemberAttribute]
        public Nullable<Int32> TrendPeriod { get; set; }

        [DataMemberAttribute]
        public Nullable<Boolean> MonitorDigitalOutputs { get; set; }

        [DataMemberAttribute]
        public List<float> Limits { get; set; }

        [DataMemberAttribute]
        public Nullable<Boolean> IsFourthChannel { get; set; }

        [DataMemberAttribute]
        public String ParameterToMonitor { get; set; }

        #endregion



        public MeterMonitor ToMeterMonitor(MeteringConfig meteringConfig, MeterConfig meterConfig, MonitorDefinition prototype)
        {
            return this.ToMeterMonitor(meterConfig, prototype);
        }

        public MeterMonitor ToMeterMonitor(MeterConfig meterConfig, MonitorDefinition prototype)
        {
            var converter = new ToMeterMonitorConverter(meterConfig, this, prototype);
            int channel = prototype.Channel ?? 0;

            return new MeterMonitor
            {
                MonitorId = prototype.MonitorId,

                LowerThreshold = converter.LowerThreshold(channel),
                UpperThreshold = converter.UpperThreshold(channel),
                LowerThresholdAlarm = converter.LowerThresholdAlarm(channel),
                UpperThresholdAlarm = converter.UpperThresholdAlarm(channel),
                Hysteresis = converter.Hysteresis(channel),
                HoldOff = converter.HoldOff,
                PreStartDuration = converter.PreStartDuration,
                PostStartDuration = converter.PostStartDuration,
                PreStopDuration = converter.PreStopDuration,
                PostStopDuration = converter.PostStopDuration,
                OneSixCycleRmsAndPhasors = this.StoreCycles,
                TenTwelveCycleBlockHarmonics = this.StoreHarmonics,
                TenTwelveCycleBlockRmsAndPhasors = this.StoreRms,
                XTrigger = this.XTrigger,
                Waveforms = this.StoreWaves,
                ToggleRelay = this.ToggleRelay,
                DisableAutoRelayReset = this.DisableAutoRelayReset,
                MonitorDigitalOutputs = this.MonitorDigitalOutputs,
                MainsSignallingFrequency = converter.MainsSignallingFrequency,
                IsFourthChannel = this.IsFourthChannel,
                Limits = this.Limits,
                ParameterToMonitor = this.ParameterToMonitor
            };
        }

        public static MonitorConfig Create(MeteringConfig meteringConfig, MeterConfig meterConfig, MeterMonitor monitor, MonitorDefinition prototype)
        {
            var converter = Converter.Create(meterConfig, monitor, prototype);
            int channel = prototype.Channel ?? 0;

            MonitorConfig result = new MonitorConfig()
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
                ParameterType = prototype.ParameterType,
                ParameterDataType = prototype.ParameterDataType,
                ParameterOffset = (Int32)(prototype.ParameterOffset),
                ParameterDescription = prototype.ParameterDescription,
                StoreCycles = monitor.OneSixCycleRmsAndPhasors,
                StoreHarmonics = monitor.TenTwelveCycleBlockHarmonics,
                StoreRms = monitor.TenTwelveCycleBlockRmsAndPhasors,
                ToggleRelay = monitor.ToggleRelay,
                DisableAutoRelayReset = monitor.DisableAutoRelayReset,
                MonitorDigitalOutputs = monitor.MonitorDigitalOutputs,
                IsFourthChannel = monitor.IsFourthChannel,
                Limits = monitor.Limits,
                ParameterToMonitor = monitor.ParameterToMonitor,
                StoreWaves = monitor.Waveforms,

                LowerLimit = converter.LowerLimit(channel),
                LowerLimitAlarm = converter.LowerLimitAlarm(channel),
                LowerLimitHisteresis = converter.LowerLimitHysteresis(channel),
                UpperLimit = converter.UpperLimit(channel),
                UpperLimitAlarm = converter.UpperLimitAlarm(channel),
                UpperLimitHisteresis = converter.UpperLimitHysteresis(channel),
                TransferFunction = TransferFunctionConfig.Create(prototype),
                XTrigger = monitor.XTrigger,
                MainsSignallingFrequency = converter.MainsSignallingFrequency
            };

            if (prototype.IsMovingThreshold && !prototype.IsFractionalThresholds)
            {
                if (monitor.LowerThreshold.HasValue)
                {
                    if (monitor.LowerThreshold.Value < 0)
                    {
                        result.LowerLimit = -result.LowerLimit;

                        if (monitor.LowerThresholdAlarm.HasValue)
                        {
                            if (monitor.LowerThresholdAlarm.Value < 0)
                            {
                                result.LowerLimitAlarm = -result.LowerLimitAlarm;
                            }
                        }
                    }
                }
            }


            PrepTransferFunction(result, (SupplyFrequenciesEnum)meterConfig.SupplyFrequency, meterConfig.SupplyFrequencyDouble, meteringConfig, converter._scaleFactors, prototype.Channel ?? 0);

            return result;
        }

        public static void PrepTransferFunction(MonitorConfig monitorConfig, SupplyFrequenciesEnum supplyFreqEnum, Double supplyFreq, MeteringConfig meteringConfig, ScaleFactors scaleFactors, Int32 channel)
        {
            if (monitorConfig.TransferFunction != null)
            {
                if (monitorConfig.TransferFunction.TransferFunction == MonitorTransferFunctions.IEC1MinSlidingReference)
                {
                    monitorConfig.TransferFunction.InitialValue = scaleFactors.VoltageToDigital<float>(meteringConfig.DeclaredVoltage, channel);
                }


                if (monitorConfig.TransferFunction.TransferFunction == MonitorTransferFunctions.IEC3SecRapidSlidingReference)
                {
                    monitorConfig.TransferFunction.InitialValue = scaleFactors.VoltageToDigital<float>(meteringConfig.DeclaredVoltage, channel);
                    monitorConfig.TransferFunction.Arguments = new double[] { (Double)supplyFreq };
                }


                if (monitorConfig.TransferFunction.TransferFunction == MonitorTransferFunctions.HighPassFilter)
                {
                    if (supplyFreqEnum == SupplyFrequenciesEnum.Hertz400)
                    {
                        monitorConfig.TransferFunction.Arguments[2] = 4000.0;
                    }
                    else if (supplyFreqEnum == SupplyFrequenciesEnum.Hertz16_6)
                    {
                        monitorConfig.TransferFunction.Arguments[2] = 166.0;
                    }
                }
            }
        }

        public abstract class Converter
        {
            private const Single MillisecondBlockPeriod = 200F;
            private Func<float?, Int32, float?> _paramTypeConverter;
            protected Int32[] _declaredVoltageDigital;
            protected Single _millisecondCyclePeriod;
            internal ScaleFactors _scaleFactors;

            protected abstract Func<float?, Int32, float?> GetParamTypeConverter();

            public static ToMonitorConfigConverter Create(MeterConfig meterConfig, MeterMonitor source, MonitorDefinition prototype)
            {
                return new ToMonitorConfigConverter(source, meterConfig, prototype);
            }

            public static ToMeterMonitorConverter Create(MeterConfig meterConfig, MonitorConfig source, MonitorDefinition prototype)
            {
                return new ToMeterMonitorConverter(meterConfig, source, prototype);
            }

            protected Converter(Double supplyFrequency, Int32[] declaredVoltageDigital, ScaleFactors scaleFactors)
            {
                _millisecondCyclePeriod = (Single)(1000.0F / supplyFrequency);
                _declaredVoltageDigital = declaredVoltageDigital;
                _scaleFactors = scaleFactors;
            }

            protected float? PercOfDeclaredVoltageToDigital(float? value, Int32 channel)
            {
                if (value == null)
                {
                    return null;
                }
                else
                {
                    float v = value ?? 0.0F;
                    return _declaredVoltageDigital[channel] * v / 100.0F;
                }
            }

            protected float? VoltageToDigital(float? value, Int32 channel)
            {
                if (value == null)
                {
                    return null;
                }
                else
                {
                    return _scaleFactors.VoltageToDigital<float?>(value, channel);
                }
            }

            protected float? DigitalToPercOfDeclaredVoltage(float? value, Int32 channel)
            {
                if (value == null)
                {
                    return null;
                }
                else
                {
                    return (float)Math.Round(100.0F * value.Value / _declaredVoltageDigital[channel], 1);
                }
            }

            protected float? DigitalToVoltage(float? value, Int32 channel)
            {
                if (value == null)
                {
                    return null;
                }
                else
                {
                    float v = value ?? 0.0F;
                    return (float)Math.Round(_scaleFactors.DigitalToVoltage(v, channel), 3);
                }
            }

            protected float? CurrentToDigital(float? value, Int32 channel)
            {
                if (value == null)
                {
                    return null;
                }
                else
                {
                    float v = value ?? 0.0F;
                    return _scaleFactors.CurrentToDigital(v, channel);
                }
            }

            protected float? DigitalToCurrent(float? value, Int32 channel)
            {
                if (value == null)
                {
                    return null;
                }
                else
                {
                    float v = value ?? 0.0F;
                    return (float)Math.Round(_scaleFactors.DigitalToCurrent(v, channel), 3);
                }
            }

            protected float? Identity(float? value, Int32 dummy)
            {
                return value;
            }

            protected Int32? CalculateCycleCountForDuration(Int32? milliseconds)
            {
                if (milliseconds == null)
                {
                    return null;
                }
                else
                {
                    return (Int32)Math.Round((Int32)milliseconds / _millisecondCyclePeriod);
                }
            }

            protected Int32? CalculateCycleCountForDuration(Decimal? seconds)
            {
                if (seconds == null)
                {
                    return null;
                }
                else
                {
                    Decimal s = seconds ?? 0;
                    return (Int32)Math.Round((1000 * s) / (Decimal)_millisecondCyclePeriod);
                }
            }

            protected Int32? CalculateDurationFromCycleCount(Int32? cycleCount)
            {
                if (cycleCount == null)
                {
                    return null;
                }
                else
                {
                    return (Int32)Math.Round((Int32)cycleCount * _millisecondCyclePeriod);
                }
            }

            protected Int64? SecondsToMilliseconds(Decimal? seconds)
            {
                const Int32 multiplier = 1000;
                return (Int64?)(seconds * multiplier);
            }

            protected Decimal? MillisecondsToSeconds(Int64? milliseconds)
            {
                const Int32 divider = 1000;
                return (Decimal?)milliseconds / divider;
            }

            protected Int64? SecondsToMicroseconds(Decimal? seconds)
            {
                const Int32 multiplier = 1000000;
                return (Int64?)(seconds * multiplier);
            }

            protected Decimal? MicrosecondsToSeconds(Int64? microseconds)
            {
                const Int32 divider = 1000000;
                return (Decimal?)microseconds / divider;
            }

            protected Int64? MillisecondsToMicroseconds(Int32? milliseconds)
            {
                const Int32 multiplier = 1000;
                return (Int64?)(milliseconds * multiplier);
            }

            protected Int32? MicrosecondsToMilliseconds(Int64? microseconds)
            {
                const Int64 divider = 1000;
                return (Int32?)(microseconds / divider);
            }

            protected Func<float?, Int32, float?> ParamTypeConverter
            {
                get
                {
                    return _paramTypeConverter ?? (_paramTypeConverter = GetParamTypeConverter());
                }
            }
        }

        public class ToMonitorConfigConverter : Converter
        {
            MeterMonitor _source;
            MonitorDefinition _prototype;

            public ToMonitorConfigConverter(MeterMonitor source, MeterConfig meterConfig, MonitorDefinition prototype)
                : base(meterConfig.SupplyFrequencyDouble, meterConfig.DeclaredVoltage, meterConfig.CreateScaleFactors())
            {
                _prototype = prototype;
                _source = source;
            }

            protected override Func<float?, Int32, float?> GetParamTypeConverter()
            {
                switch (_prototype.ParameterType)
                {
                    case MonitorParameterTypes.Voltage:
                        if (_prototype.MonitorId == 12)
                        {
                            return VoltageToDigital;
                        }
                        else
                        {
                            return PercOfDeclaredVoltageToDigital;
                        }
                    case MonitorParameterTypes.Current:
                        return CurrentToDigital;
                    default:
                        return Identity;
                }
            }


            public float? UpperLimit(Int32 channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    float? value = _source.UpperThreshold;

                    if (value != null)
                    {
                        value = value / 100F;
                    }
                    return value;
                }
                float? t = ParamTypeConverter(_source.UpperThreshold, channel);
                return t;
            }

            public float? UpperLimitHysteresis(Int32 channel)
            {
                if (_source.UpperThreshold == null)
                {
                    return null;
                }
                else
                {
                    return ParamTypeConverter(_source.Hysteresis, channel);
                }
            }

            public float? UpperLimitAlarm(Int32 channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    float? value = _source.UpperThresholdAlarm;

                    if (value != null)
                    {
                        value = value / 100F;
                    }
                    return value;
                }
                return ParamTypeConverter(_source.UpperThresholdAlarm, channel);
            }

            public float? LowerLimit(Int32 channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    float? value = _source.LowerThreshold;

                    if (value != null)
                    {
                        value = (float)Math.Abs((double)(value.Value / 100.0F));
                    }
                    return value;
                }
                return ParamTypeConverter(_source.LowerThreshold, channel);
            }

            public float? LowerLimitAlarm(Int32 channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    float? value = _source.LowerThresholdAlarm;

                    if (value != null)
                    {
                        value = (float)Math.Abs((double)(value.Value / 100.0F));
                    }
                    return value;
                }
                return ParamTypeConverter(_source.LowerThresholdAlarm, channel);
            }

            public float? LowerLimitHysteresis(Int32 channel)
            {
                if (_source.LowerThreshold == null)
                {
                    return null;
                }
                else
                {
                    return ParamTypeConverter(_source.Hysteresis, channel);
                }
            }

            public Int64? MinimumDuration
            {
                get
                {
                    return MillisecondsToMicroseconds(_source.HoldOff);
                }
            }

            public Int32? NumStartPreCycleStore
            {
                get
                {
                    return CalculateCycleCountForDuration(_source.PreStartDuration);
                }
            }

            public Int32? NumStartPostCycleStore
            {
                get
                {
                    return CalculateCycleCountForDuration(_source.PostStartDuration);
                }
            }

            public Int32? NumStopPreCycleStore
            {
                get
                {
                    return CalculateCycleCountForDuration(_source.PreStopDuration);
                }
            }

            public Int32? NumStopPostCycleStore
            {
                get
                {
                    return CalculateCycleCountForDuration(_source.PostStopDuration);
                }
            }

            public Int32? MainsSignallingFrequency
            {
                get
                {
                    return _source.MainsSignallingFrequency;
                }
            }
        }

        public class ToMeterMonitorConverter : Converter
        {
            MonitorConfig _source;
            MonitorDefinition _prototype;

            public ToMeterMonitorConverter(MeterConfig meterConfig, MonitorConfig source, MonitorDefinition prototype)
                : base(meterConfig.SupplyFrequencyDouble, meterConfig.DeclaredVoltage, meterConfig.CreateScaleFactors())
            {
                _source = source;
                _prototype = prototype;
            }

            protected override Func<float?, Int32, float?> GetParamTypeConverter()
            {
                switch (_prototype.ParameterType)
                {
                    case MonitorParameterTypes.Voltage:
                        if (_prototype.MonitorId == 12)
                        {
                            return DigitalToVoltage;
                        }
                        else
                        {
                            return DigitalToPercOfDeclaredVoltage;
                        }
                    case MonitorParameterTypes.Current:
                        return DigitalToCurrent;
                    default:
                        return Identity;
                }
            }

            public float? UpperThreshold(Int32 channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    float? value = _source.UpperLimit;

                    if (value != null)
                    {
                        value = value * 100F;
                    }
                    return value;
                }
                return ParamTypeConverter(_source.UpperLimit, channel);
            }

            public float? UpperThresholdAlarm(Int32 channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    float? value = _source.UpperLimitAlarm;

                    if (value != null)
                    {
                        value = value * 100F;
                    }
                    return value;
                }
                return ParamTypeConverter(_source.UpperLimitAlarm, channel);
            }

            public float? LowerThreshold(Int32 channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    float? value = _source.LowerLimit;

                    if (value != null)
                    {
                        value = value * -100F;
                    }
                    return value;
                }
                return ParamTypeConverter(_source.LowerLimit, channel);
            }

            public float? LowerThresholdAlarm(Int32 channel)
            {
                if (_prototype.IsFractionalThresholds)
                {
                    float? value = _source.LowerLimitAlarm;

                    if (value != null)
                    {
                        value = value * -100F;
                    }
                    return value;
                }
                return ParamTypeConverter(_source.LowerLimitAlarm, channel);
            }

            public float? Hysteresis(Int32 channel)
            {
                if (_source.LowerLimitHisteresis == null)
                {
                    return ParamTypeConverter(_source.UpperLimitHisteresis, channel);
                }
                else
                {
                    return ParamTypeConverter(_source.LowerLimitHisteresis, channel);
                }
            }

            public Int32? HoldOff
            {
                get
                {
                    return MicrosecondsToMilliseconds(_source.MinimumDuration);
                }
            }

            public Int32? PreStartDuration
            {
                get
                {
                    return CalculateDurationFromCycleCount(_source.NumStartPreCycleStore);
                }
            }

            public Int32? PostStartDuration
            {
                get
                {
                    return CalculateDurationFromCycleCount(_source.NumStartPostCycleStore);
                }
            }

            public Int32? PreStopDuration
            {
                get
                {
                    return CalculateDurationFromCycleCount(_source.NumStopPreCycleStore);
                }
            }

            public Int32? PostStopDuration
            {
                get
                {
                    return CalculateDurationFromCycleCount(_source.NumStopPostCycleStore);
                }
            }

            public Int32? MainsSignallingFrequency
            {
                get
                {
                    return _source.MainsSignallingFrequency;
                }
            }
        }
    }
}
