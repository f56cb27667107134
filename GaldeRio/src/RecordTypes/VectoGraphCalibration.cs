namespace GaldeRio.RecordTypes
{
using System;
using System.Text;
using ElreLin.Util;

    public class VectoGraphCalibration
    {
        /// <summary>
        /// Defines the number of channels available 
        /// </summary>
        public const int NoChannels = 3;

        // invalidating
        private bool _calibrationIsValid;

        // Adc Calibration
        private double[] _adcGain = { 0.2158, 0.2158, 0.2158 };  // Volts per ADC count
        private int[] _adcOffset = { -2, -2, -2 };               // counts

        // Impulse Calibration
        private double[] _impulseGain = { 1.11581, 1.11581, 1.11581 }; //Volts per Impulse (default size = 0-2.5V)
        private int[] _impulseOffset = { -4, -4, -4 };                 // Impulses

        // Where
        private string _calibrationLocation = "Example Calibration Facility";

        // When
        private DateTime _calibrationDate = DateTime.UtcNow;

        // Who
        private string _calibrator = "";

        /// <summary>
        /// The field initialisers supply nominal defaults until the driver sets measured values.
        /// </summary>
        public VectoGraphCalibration()
        {
        }

        /// <summary>
        /// Should be used only by the VectoGraphDevice Driver
        /// </summary>
        public double[] AdcGain {
            // Returns a copy, so a caller cannot change the stored gains through the result.
            get => (double[]) _adcGain.Clone();
            internal set {
                if (value.Length != NoChannels) {
                    throw new ArgumentException($"Array length must be {NoChannels} long.", nameof(AdcGain));
                }

                // Stores the passed array itself. A null value throws at the Length check before
                // anything is stored.
                _adcGain = value;
            }
        }

        /// <summary>
        /// Should be used only by the VectoGraphDevice Driver
        /// </summary>
        public int[] AdcOffset {
            get => (int[]) _adcOffset.Clone();
            internal set {
                if (value.Length != NoChannels) {
                    throw new ArgumentException($"Array length must be {NoChannels} long.", nameof(AdcOffset));
                }

                _adcOffset = value;
            }
        }

        /// <summary>
        /// Should be used only by the VectoGraphDevice Driver
        /// </summary>
        public double[] ImpulseGain {
            get => (double[]) _impulseGain.Clone();
            internal set {
                if (value.Length != NoChannels) {
                    throw new ArgumentException($"Array length must be {NoChannels} long.", nameof(ImpulseGain));
                }

                _impulseGain = value;
            }
        }

        /// <summary>
        /// Should be used only by the VectoGraphDevice Driver
        /// </summary>
        public int[] ImpulseOffset {
            get => (int[]) _impulseOffset.Clone();
            internal set {
                if (value.Length != NoChannels) {
                    throw new ArgumentException($"Array length must be {NoChannels} long.", nameof(ImpulseOffset));
                }

                _impulseOffset = value;
            }
        }

        /// <summary>
        /// Date and Time when the calibration was performed, is always Utc.
        /// </summary>
        public DateTime CalibrationDate {
            get => _calibrationDate;
            internal set {
                // Only UTC values are accepted, which keeps CalibrationDate always UTC.
                if (value.Kind != DateTimeKind.Utc) {
                    throw new ArgumentException("DateTimeKind must be Utc", nameof(CalibrationDate));
                }

                _calibrationDate = value;
            }
        }

        /// <summary>
        /// Optional field to indicate the creator of the calibration.
        /// </summary>
        public string Calibrator {
            get => _calibrator;
            internal set {
                // Null is stored as an empty string, so Calibrator never returns null.
                if (value == null) {
                    _calibrator = "";
                }
                else {
                    _calibrator = value;
                }
            }
        }

        /// <summary>
        /// Indicates whether the calibration is valid.
        /// </summary>
        public bool CalibrationIsValid {
            // This is a stored flag. It is not derived from the checks in Valid.
            get => _calibrationIsValid;
            internal set => _calibrationIsValid = value;
        }

        /// <summary>
        /// Contains the exact location where the calibration was done.
        /// </summary>
        public string CalibrationLocation {
            get => _calibrationLocation;
            internal set => _calibrationLocation = value;
        }

        /// <summary>
        /// Indicates a basic sanity check of the calibration.
        /// </summary>
        public bool Valid {
            get {
                // DateTime comparison uses ticks only and ignores Kind, so the UTC date is
                // compared directly with these bounds.
                if (CalibrationDate < new DateTime(1994, 1, 1)) {
                    return false;
                }

                if (CalibrationDate > new DateTime(2100, 1, 1)) {
                    return false;
                }

                // Only ADC gain and offset are range checked here. Each indexed read goes through
                // the getter and copies the array.
                for (var i = 0; i < 3; i++) {
                    // Adc gain should always be roughly around 0.21V per count
                    if (AdcGain[i] < 0.1 || AdcGain[i] > 0.5) {
                        return false;
                    }

                    // The Adc offset differs but should not be far off zero.
                    if (AdcOffset[i] < -20 || AdcOffset[i] > 20) {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Converts an ADC to a voltage
        /// </summary>
        public double AdcToVoltage(Channel channel, int adc)
        {
            // Scales by gain alone, e.g. 100 counts * 0.2158 = 21.58 V with the default gain.
            return adc * AdcGain[(int) channel];
        }

        /// <summary>
        /// Converts a Voltage to an ADC
        /// </summary>
        public int VoltageToAdc(Channel channel, double voltage)
        {
            // The channel's integer value indexes the gain arrays, so it must be 0 to 2.
            // Math.Round rounds midpoints to even: 1.0 V / 0.2158 is about 4.63, giving 5 counts.
            return (int) Math.Round(voltage / AdcGain[(int) channel]);
        }

        /// <summary>
        /// Converts an Impulse to a Voltage
        /// </summary>
        public double ImpulseToVoltage(Channel channel, int adc)
        {
            return adc * ImpulseGain[(int) channel];
        }

        /// <summary>
        /// Converts a Voltage to an Impulse
        /// </summary>
        public int VoltageToImpulse(Channel channel, double voltage)
        {
            // 2.5 V / 1.11581 is about 2.24, giving 2 impulses. Midpoints round to even.
            return (int) Math.Round(voltage / ImpulseGain[(int) channel]);
        }

        /// <summary>
        /// Converts 3 Adc values to a Voltage Average
        /// </summary>
        public double AdcsToVoltageAverage(int adcValue1, int adcValue2, int adcValue3)
        {
            var voltage1 = AdcToVoltage(Channel.Channel1, adcValue1);
            var voltage2 = AdcToVoltage(Channel.Channel2, adcValue2);
            var voltage3 = AdcToVoltage(Channel.Channel3, adcValue3);

            // With default gains, counts 10, 20 and 30 give 2.158, 4.316 and 6.474 V, averaging
            // 4.316 V.
            return (voltage1 + voltage2 + voltage3) / 3.0;
        }

        /// <summary>
        /// Converts 3 Impulse values to a Voltage Average
        /// </summary>
        public double ImpulsesToVoltageAverage(int adcValue1, int adcValue2, int adcValue3)
        {
            var voltage1 = ImpulseToVoltage(Channel.Channel1, adcValue1);
            var voltage2 = ImpulseToVoltage(Channel.Channel2, adcValue2);
            var voltage3 = ImpulseToVoltage(Channel.Channel3, adcValue3);

            return (voltage1 + voltage2 + voltage3) / 3.0;
        }

        /// <summary>
        /// Returns the content of this calibration structure.
        /// </summary>
        public override string ToString()
        {
            var result = new StringBuilder();
            // Doubles are formatted with the current culture, so the decimal separator can vary.
            result.AppendLine($"AdcGain[0]          : {AdcGain[0]}");
            result.AppendLine($"AdcGain[1]          : {AdcGain[1]}");
            result.AppendLine($"AdcGain[2]          : {AdcGain[2]}");
            result.AppendLine($"AdcOffset[0]        : {AdcOffset[0]}");
            result.AppendLine($"AdcOffset[1]        : {AdcOffset[1]}");
            result.AppendLine($"AdcOffset[2]        : {AdcOffset[2]}");
            result.AppendLine($"ImpulseGain[0]      : {ImpulseGain[0]}");
            result.AppendLine($"ImpulseGain[1]      : {ImpulseGain[1]}");
            result.AppendLine($"ImpulseGain[2]      : {ImpulseGain[2]}");
            result.AppendLine($"ImpulseOffset[0]    : {ImpulseOffset[0]}");
            result.AppendLine($"ImpulseOffset[1]    : {ImpulseOffset[1]}");
            result.AppendLine($"ImpulseOffset[2]    : {ImpulseOffset[2]}");
            // FFFFFFF drops trailing zero fraction digits, and drops the point when the fraction
            // is zero.
            result.AppendLine($"CalibrationDate     : {CalibrationDate.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")}");
            result.AppendLine($"Calibrator          : \"{Calibrator}\"");
            result.AppendLine($"CalibrationIsValid  : {CalibrationIsValid}");
            result.AppendLine($"CalibrationLocation : \"{CalibrationLocation}\"");


            return result.ToString();
        }
    }
}
