using System;
using System.Collections.Generic;
using System.Text;
using Osprey.Common.DataContracts;

namespace ProvoGraphLib.RecordTypes
{
    /// <summary>
    /// Configures the meter.
    /// </summary>
    /// <remarks>
    /// This must be constructed before a meter is connected.
    /// </remarks>
    public class ProvoGraphConfiguration
    {
        // =======================================================
        // INTERNAL CONSTANTS
        // =======================================================

        internal const string MetadataField_Filename = "Filename";
        internal const string MetadataField_Feeder = "Feeder";
        internal const string MetadataField_Operator = "Operator";
        internal const string MetadataField_Client = "Client";

        // =======================================================
        // INTERNAL FIELDS
        // =======================================================

        // INTERNAL 
        private double _firmwareVersionNumber;

        // PUBLIC
        private string _firmwareVersion = "0";

        private bool _cyclicDataBuffer = true;

        private MeterPointTopologyEnum _topology = MeterPointTopologyEnum.SinglePhase;

        private SupplyFrequenciesEnum _frequency = SupplyFrequenciesEnum.Hertz50;

        private bool _timeFromFrequency;

        private bool _trendEnabled = true;

        private TimeSpan _trendPeriod = new TimeSpan(0, 0, 600);

        // INTERNAL
        private int _analogFullScale = 270;

        private bool _dipSurgeEnabled = true;

        private double _dipSurgeLowerThresholdPctDeclaredVoltage = 90.0;

        private double _dipSurgeUpperThresholdPctDeclaredVoltage = 110.0;

        /// <summary>
        /// Rounded down to whole seconds, because only second resolution is supported. For example,
        /// 12:00:05.7 UTC becomes 12:00:05.
        /// </summary>
        private DateTime _configurationDate = new DateTime(System.DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Utc);

        // PUBLIC
        private bool _legacyCompatible = true;

        // INTERNAL
        private int _voltageLevel = 400;   // in volts, 400V vs 230V, resolution 10V

        // PUBLIC
        private float _VTRatio = 1.0F;

        private double _declaredVoltage = 230.0;

        // INTERNAL
        private double _secondaryDeclaredVoltage = 230.0;

        // PUBLIC
        private string _meterPointName = "";

        private string _meterPointDescription = "";

        private Dictionary<string, string> _metadata = new Dictionary<string, string>();

        // INTERNAL
        private bool _validate = true;

        private bool _isValid = true;

        // =======================================================
        // PUBLIC METHODS
        // =======================================================

        /// <summary>
        /// Configures the instrument.
        /// Set validate to false to enable "dirty" configuration, for the purpose of testing robustness of the instrument and how it handles invalid configuration.  This feature allows you to set invalid values, but then you need to check IsValid to determine whether your configuration is in fact valid.
        /// </summary>
        /// <param name="validate">Whether to validate configuration changes made locally</param>
        public ProvoGraphConfiguration(
            bool validate = true
        )
        {
            _validate = validate;
        }

        /// <summary>
        /// For determining whether a "dirty" configuration can be saved or not.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
        }

        internal int NoTrendMemoryLocations
        {
            // Three trend memory locations per record, plus one when unbalance trending applies.
            // For example, a three-phase meter on firmware 1.7 uses 4.
            get { return 3 + (TrendUnbalanceEnabled ? 1 : 0); }
        }

        /// <remarks>
        /// This is an "INTERNAL" configuration setting that is automatically set by the meter.  This must be in the initial configuration of the meter.
        /// </remarks>
        internal double FirmwareVersionNumber
        {
            get { return _firmwareVersionNumber; }
            set { _firmwareVersionNumber = value; }
        }
        
        /// <summary>
        /// This is an "INTERNAL" configuration setting that is automatically set by the meter.  This must be in the initial configuration of the meter.
        /// </summary>
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            internal set
            {
                _firmwareVersion = value;
            }
        }

        public bool CyclicDataBuffer
        {
            get { return _cyclicDataBuffer; }
            set 
            {
                _cyclicDataBuffer = value; 
            }
        }

        public MeterPointTopologyEnum Topology
        {
            get { return _topology; }
            set 
            { 
                if (value != MeterPointTopologyEnum.SinglePhase &&
                    value != MeterPointTopologyEnum.Star)
                {
                    throw new ArgumentOutOfRangeException(String.Format("Topology can only be {0} or {1}, not {2}", MeterPointTopologyEnum.SinglePhase, MeterPointTopologyEnum.Star, value));
                }
                
                _topology = value; 
            }
        }

        public SupplyFrequenciesEnum Frequency
        {
            get { return _frequency; }
            set 
            {
                if ((value != SupplyFrequenciesEnum.Hertz50) &&
                    (value != SupplyFrequenciesEnum.Hertz60)
                )
                {
                    throw new ArgumentOutOfRangeException(String.Format("Frequency can only be {0} or {1}, not {2}", SupplyFrequenciesEnum.Hertz50, SupplyFrequenciesEnum.Hertz60, value));
                }
                _frequency = value; 
            }
        }

        /// <summary>
        /// How long a whole cycle takes (50 Hz = 20 mS, 60 Hz = 16.667 mS)
        /// </summary>
        public TimeSpan CyclePeriod
        {
            // 10,000,000 ticks make one second. At 50 Hz that gives 200,000 ticks, or 20 ms. At 60
            // Hz it gives 166,666 ticks, with the integer division dropping the fraction.
            get { return new TimeSpan((int)(TimeSpan.TicksPerSecond / (int)Frequency)); }
        }

        /// <summary>
        /// How long a half cycle takes (50 Hz = 10 mS, 60 Hz = 8.333 mS)
        /// </summary>
        public TimeSpan HalfCyclePeriod
        {
            // Halves the already truncated cycle ticks. At 60 Hz that is 166,666 / 2 = 83,333
            // ticks.
            get { return new TimeSpan((int)(TimeSpan.TicksPerSecond / (int)Frequency) / 2); }
        }

        public bool TimeFromFrequency
        {
            get { return _timeFromFrequency; }
            set 
            {
                _timeFromFrequency = value; 
            }
        }

        public bool TrendEnabled
        {
            get { return _trendEnabled; }
            set { _trendEnabled = value; }
        }

        public TimeSpan TrendPeriod
        {
            get { return _trendPeriod; }
            set
            {
                // The range of 1 to 32767 seconds matches a signed 16-bit count of seconds.
                if ((value.Ticks < 1 * TimeSpan.TicksPerSecond) ||
                    (value.Ticks > 32767 * TimeSpan.TicksPerSecond))
                {
                    // With validation off, an out-of-range value is still stored and only IsValid
                    // turns false. IsValid never becomes true again on this instance.
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("TrendPeriod", value,
                            "Must be greater than or equal to 1 second and less than or equal to 32767 seconds.");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }
                _trendPeriod = value;
            }
        }

        public bool TrendUnbalanceEnabled
        {
            // Derived rather than stored. It depends on the firmware read from the meter, so it is
            // false until FirmwareVersionNumber is set.
            get { return ((FirmwareVersionNumber >= 1.7) && (Topology == MeterPointTopologyEnum.Star)); }
        }

        internal int AnalogFullScale
        {
            get { return _analogFullScale; }
            set
            {
                _analogFullScale = value;
            }
        }

        public bool DipSurgeEnabled
        {
            get { return _dipSurgeEnabled; }
            set { _dipSurgeEnabled = value; }
        }

        /// <remarks>
        /// Event is registered if voltage falls below this threshold percentage of declared voltage.
        /// T100 EMV is more suitable than RMS for this.
        /// </remarks>
        public double DipSurgeLowerThresholdPctDeclaredVoltage
        {
            get { return _dipSurgeLowerThresholdPctDeclaredVoltage; }
            set
            {
                // The lower bound of 0 and the upper bound of 100 are both excluded. For example,
                // 90 is accepted, while 0 and 100 are rejected.
                if ((value <= 0.0) || (value >= 100))
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("DipSurgeLowerThresholdPctDeclaredVoltage", value,
                            "Must be more than 0 and less than 100.");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }
                _dipSurgeLowerThresholdPctDeclaredVoltage = value;
            }
        }

        /// <remarks>
        /// Event is registered if voltage rises above this threshold percentage of declared voltage.
        /// T100 EMV is more suitable than RMS for this.
        /// </remarks>
        public double DipSurgeUpperThresholdPctDeclaredVoltage
        {
            get { return _dipSurgeUpperThresholdPctDeclaredVoltage; }
            set
            {
                // Must be strictly greater than 100. A value of exactly 100 is rejected.
                if (value <= 100)
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("DipSurgeUpperThresholdPctDeclaredVoltage", value,
                            "Must be greater than 100.");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }
                _dipSurgeUpperThresholdPctDeclaredVoltage = value;
            }
        }

        /// <summary>
        /// The timestamp to put in the configuration record
        /// </summary>
        /// <remarks>
        /// This is ignored for the instrument configuration date!  That is set automatically when the configuration is sent to the instrument.
        /// 
        /// Instruments configuration date is available as ProvoGraphConfiguration.ConfigurationDate after it has been 
        /// aquired along the with rest of the configuration (Connect).
        /// 
        /// Only a resolution of seconds is supported.
        /// 
        /// The Kind should always be Utc.
        /// </remarks>
        public DateTime ConfigurationDate
        {
            get { return _configurationDate; }
            internal set
            {
                // Only UTC values are accepted, because FromInstrument and ToInstrument apply the
                // local offset themselves.
                if (value.Kind != DateTimeKind.Utc)
                {
                    throw new ArgumentException("DateTimeKind must be Utc", "ConfigDate");
                }

                _configurationDate = value;
            }
        }

        /// <remarks>
        /// Enables legacy compatibility of event and recording timestamps.
        /// The instrument RTC uses local time, unlike most instruments which use UTC.  When this option is enabled then
        /// all constructs with timestamps will have their local timezone offset applied:
        /// - when setting the instrument configuration the date (used to mark the recordings) will be the current local time
        /// - the configuration date (obtained) will be converted to UTC from local
        /// - events will be converted back to UTC from local
        /// - recordings will be converted back to UTC from local
        /// </remarks>
        public bool LegacyCompatible
        {
            get { return _legacyCompatible; }
            set { _legacyCompatible = value; }
        }

        /// <summary>
        /// Used to be able to interpret the engineering units in the records.
        /// </summary>
        /// <remarks>
        /// This is an "INTERNAL" configuration setting that is automatically set by the meter.  This must be in the initial configuration of the meter.
        /// </remarks>
        public int VoltageLevel
        {
            get { return _voltageLevel; }
            internal set
            {
                _voltageLevel = value;
            }
        }

        /// <summary>
        /// Voltage transformer ratio
        /// </summary>
        public float VTRatio
        {
            get { return _VTRatio; }
            set
            {
                if (value < 1.0)
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("VTRatio", value,
                            "Must be greater or equal to 1.0");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }

                _VTRatio = value;
                // Keeps the secondary voltage tied to the ratio. For example, 11000 V declared
                // with a ratio of 50 gives 220 V.
                _secondaryDeclaredVoltage = _declaredVoltage / _VTRatio;
            }
        }

        /// <summary>
        /// Main declared voltage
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
                        throw new ArgumentOutOfRangeException("DeclaredVoltage", value,
                            "Must be greater than 0");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }

                _declaredVoltage = value;
                // If validation is off, a ratio of 0 makes this division produce infinity instead
                // of throwing.
                _secondaryDeclaredVoltage = _declaredVoltage / _VTRatio;
            }
        }

        /// <summary>
        /// Secondary declared voltage
        /// </summary>
        /// <remarks>
        /// This is used by the meter for events and trends.
        /// </remarks>
        internal double SecondaryDeclaredVoltage
        {
            get { return _secondaryDeclaredVoltage; }
            set
            {
                if (value <= 0.0)
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("DeclaredVoltage", value,
                            "Must be greater than 0");
                    }
                    else
                    {
                        _isValid = false;
                    }
                }

                _secondaryDeclaredVoltage = value;

                // This is the reverse of the setter above: the primary voltage is rebuilt from the
                // secondary. For example, 230 V with a ratio of 2 gives 460 V.
                _declaredVoltage = _secondaryDeclaredVoltage * _VTRatio;
            }
        }

        /// <remarks>
        /// UTF-8 encoding is used.
        /// Maximum 21 bytes when LegacyCompatibile = true.
        /// Maximum 100 bytes when LegacyCompatibile = false.
        /// When null or empty value is set will write a blank string to the instrument.
        /// </remarks>
        public string MeterPointName
        {
            get { return _meterPointName; }
            set
            {
                // Null and empty are both stored as an empty string, so the getter never returns
                // null.
                if (string.IsNullOrEmpty(value))
                {
                    _meterPointName = "";
                    return;
                }

                // The limit is counted in UTF-8 bytes, not characters. For example, a 20-character
                // name with one two-byte character is 21 bytes.
                if (LegacyCompatible && (GetAsciiStringLengthInBytes(value) > 21))
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("MeterPointName", value,
                            "Maximum allowed length is 21 bytes when LegacyCompatible=True.");
                    }
                    else
                    {
                        // Unlike the numeric setters, a value that is too long is dropped with
                        // validation off. The previous name is kept and only IsValid turns false.
                        _isValid = false;
                        return;
                    }
                }

                // The limit depends on LegacyCompatible when the value is set. Changing that flag
                // afterwards does not re-check names already stored.
                if (!LegacyCompatible && (GetAsciiStringLengthInBytes(value) > 100))
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("MeterPointName", value,
                            "Maximum allowed length is 100 bytes when LegacyCompatible=False.");
                    }
                    else
                    {
                        _isValid = false;
                        return;
                    }
                }

                _meterPointName = value;
            }
        }

        /// <remarks>
        /// UTF-8 encoding is used.
        /// Maximum 108 bytes when LegacyCompatibile = true.
        /// Maximum 112 bytes when LegacyCompatibile = false.
        /// When null or empty value is set will write a blank string to the instrument.
        /// </remarks>
        public string MeterPointDescription
        {
            get { return _meterPointDescription; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _meterPointDescription = "";
                    return;
                }

                if (LegacyCompatible && (GetAsciiStringLengthInBytes(value) > 108))
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("MeterPointDescription", value,
                            "Maximum allowed length is 108 bytes when LegacyCompatible=True.");
                    }
                    else
                    {
                        // A description that is too long is dropped rather than stored. The
                        // previous value stays in place.
                        _isValid = false;
                        return;
                    }
                }

                if (!LegacyCompatible && (GetAsciiStringLengthInBytes(value) > 112))
                {
                    if (_validate)
                    {
                        throw new ArgumentOutOfRangeException("MeterPointDescription", value,
                            "Maximum allowed length is 112 bytes when LegacyCompatible=False.");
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

        /// <remarks>
        /// Must be a set with at least the following fields set (as defined in the ProvoGraphConfiguration.MetadataField_xxx constants):
        /// - Filename
        /// - Feeder
        /// - Operator
        /// - Client
        /// </remarks>
        public Dictionary<string, string> Metadata
        {
            get
            {
                return _metadata;
            }
            set
            {
                // Null is rejected, but the presence of the required keys is never checked here.
                if (value == null)
                {
                    throw new ArgumentNullException("Metadata");
                }

                _metadata = value;
            }
        }

        public DateTime FromInstrument(DateTime dt)
        {
            if (LegacyCompatible)
            {
                // In legacy mode the instrument clock runs on local time. For example, with an
                // offset of +2 h, an instrument time of 14:00 becomes 12:00 UTC.
                return dt.Subtract(TimeZoneInfo.Local.GetUtcOffset(DateTime.SpecifyKind(dt, DateTimeKind.Unspecified)));
            }
            else
            {
                return dt;
            }
        }

        public DateTime ToInstrument(DateTime dt)
        {
            if (LegacyCompatible)
            {
                // This is the inverse of FromInstrument, using the local offset in force at the
                // given date.
                return dt.Add(TimeZoneInfo.Local.GetUtcOffset(DateTime.SpecifyKind(dt, DateTimeKind.Utc)));
            }
            else
            {
                return dt;
            }
        }

        public static int GetAsciiStringLengthInBytes(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return 0;
            }

            // Despite the name, this returns the UTF-8 byte count, so characters outside ASCII
            // count as more than one byte.
            return Encoding.UTF8.GetBytes(s).Length;
        }

        public override string ToString()
        {
            var str = new StringBuilder();
            str.AppendLine("SYSTEM CONFIGURATION:");
            str.AppendLine("");
            str.AppendLine(string.Format("FirmwareVersion                          : {0}", FirmwareVersion));
            str.AppendLine(string.Format("CyclicDataBuffer                         : {0}", CyclicDataBuffer));
            str.AppendLine(string.Format("Topology                                 : {0}", Topology));
            str.AppendLine(string.Format("Frequency                                : {0}", Frequency));
            str.AppendLine(string.Format("CyclePeriod                              : {0}", CyclePeriod));
            str.AppendLine(string.Format("HalfCyclePeriod                          : {0}", HalfCyclePeriod));
            str.AppendLine(string.Format("TimeFromFrequency                        : {0}", TimeFromFrequency));
            str.AppendLine(string.Format("TrendEnabled                             : {0}", TrendEnabled));
            str.AppendLine(string.Format("TrendPeriod                              : {0}", TrendPeriod));
            str.AppendLine(string.Format("TrendUnbalanceEnabled                    : {0}", TrendUnbalanceEnabled));
            str.AppendLine(string.Format("AnalogFullScale                          : {0}", AnalogFullScale));
            str.AppendLine("");

            str.AppendLine("DIP/SURGE TRIGGER CONFIGURATION:");
            str.AppendLine("");
            str.AppendLine(string.Format("DipSurgeEnabled                          : {0}", DipSurgeEnabled));
            str.AppendLine(string.Format("DipSurgeLowerThresholdPctDeclaredVoltage : {0}", DipSurgeLowerThresholdPctDeclaredVoltage));
            str.AppendLine(string.Format("DipSurgeUpperThresholdPctDeclaredVoltage : {0}", DipSurgeUpperThresholdPctDeclaredVoltage));
            str.AppendLine("");

            str.AppendLine("SCRATCH AREA CONFIGURATION:");
            str.AppendLine("");
            str.AppendLine(string.Format("ConfigurationDate                        : {0}", ConfigurationDate.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            str.AppendLine(string.Format("LegacyCompatible                         : {0}", LegacyCompatible));
            str.AppendLine(string.Format("VoltageLevel                             : {0}", VoltageLevel));
            str.AppendLine(string.Format("VTRatio                                  : {0}", VTRatio));
            str.AppendLine(string.Format("DeclaredVoltage                          : {0}", DeclaredVoltage));
            str.AppendLine(string.Format("SecondaryDeclaredVoltage                 : {0}", SecondaryDeclaredVoltage));
            str.AppendLine(string.Format("MeterPointName                           : \"{0}\"", MeterPointName));
            str.AppendLine(string.Format("MeterPointDescription                    : \"{0}\"", MeterPointDescription));

            foreach (KeyValuePair<string, string> kvp in _metadata)
            {
                str.AppendLine(("Metadata[\"" + kvp.Key + "\"]").PadRight(40) + " : \"" + kvp.Value + "\"");
            }

            return str.ToString();
        }
    }
}
