using ElreLin.Util;
using System;
using System.Text;

namespace ProvoGraphLib.RecordTypes
{
    /// <summary>
    /// Per-channel calibration for three channels: ADC gains and offsets, plus when, where and by
    /// whom the calibration was done. Defaults give a gain of 0.2158 and an offset of -2 for each
    /// channel, dated at construction time. Valid checks the date and the per-channel values
    /// against fixed bounds, while CalibrationIsValid is a separate flag that only the library
    /// sets. AdcToVoltage and VoltageToAdc convert with the gain alone, and the codec receives this
    /// object through ProvoGraphDecoder.Decode.
    /// </summary>
    public class ProvoGraphCalibration
    {
        /// <summary>
        /// The gain and offset arrays, their setters and the channel loops are all sized by this
        /// constant.
        /// </summary>
        public const int NoChannels = 3;

        #region --- fields ---------

        private bool _calibrationIsValid;

        /// <summary>
        /// The default gain of 0.2158 is inside the 0.1 to 0.5 range that Valid accepts.
        /// </summary>
        private double[] _adcGain = new double[NoChannels]
            {
                0.2158d,
                0.2158d,
                0.2158d
            };

        private int[] _adcOffset = new int[NoChannels]
            {
                -2,
                -2,
                -2
            };

        private string _calibrationLocation = "Example Metrology Services";
        /// <summary>
        /// Captured when the object is created, so an uncalibrated instance carries the current UTC
        /// time.
        /// </summary>
        private DateTime _calibrationDate = DateTime.UtcNow;
        private string _calibrator = "";
        #endregion

        #region --- functions ------

        public double[] AdcGain
        {
            get
            {
                // Returns a copy, so a caller editing the array does not change the calibration;
                // the setter, however, keeps the array it is given without copying it.
                return (double[])_adcGain.Clone();
            }
            internal set
            {
                // Any array that is not exactly three elements long is rejected, so the channel
                // indexes 0 to 2 always exist.
                if (value.Length != NoChannels)
                {
                    throw new ArgumentException(string.Format("Array length must be {0} long.", NoChannels), "AdcGain");
                }
                this._adcGain = value;
            }
        }

        public int[] AdcOffset
        {
            get
            {
                return (int[])_adcOffset.Clone();
            }
            internal set
            {
                if (value.Length != NoChannels)
                {
                    throw new ArgumentException(string.Format("Array length must be {0} long.", NoChannels), "AdcOffset");
                }
                this._adcOffset = value;
            }
        }

        public DateTime CalibrationDate
        {
            get
            {
                return _calibrationDate;
            }
            internal set
            {
                // Only UTC times are accepted, which keeps this value in the same kind as the
                // DateTime.UtcNow default.
                if (value.Kind != DateTimeKind.Utc)
                {
                    throw new ArgumentException("DateTimeKind must be Utc", "CalibrationDate");
                }
                this._calibrationDate = value;
            }
        }

        public string Calibrator
        {
            get
            {
                return _calibrator;
            }
            internal set
            {
                // Null is stored as an empty string, so Calibrator never returns null and ToString
                // always prints quotes around a value.
                if (value == null)
                {
                    _calibrator = "";
                    return;
                }
                _calibrator = value;
            }
        }

        public bool CalibrationIsValid
        {
            get
            {
                return _calibrationIsValid;
            }
            internal set
            {
                this._calibrationIsValid = value;
            }
        }

        public string CalibrationLocation
        {
            get
            {
                return _calibrationLocation;
            }
            internal set
            {
                this._calibrationLocation = value;
            }
        }

        /// <summary>
        /// Checks that the calibration info is withing reasonable bounds
        /// </summary>
        public bool Valid
        {
            get
            {
                // The bounds are built with DateTimeKind.Unspecified; DateTime comparison looks
                // only at ticks, so a UTC date is compared directly against these calendar dates.
                if (CalibrationDate < new DateTime(1994, 1, 1))
                {
                    // the ProVo-Graph was only developed after 1994, so there's no way calibration is from earlier
                    return false;
                }
                if (CalibrationDate > new DateTime(2100, 1, 1))
                {
                    // fair bet this one's from the far future and not valid
                    return false;
                }
                // Each pass reads AdcGain and AdcOffset through their getters, so every check
                // works on a fresh copy of the array.
                for (int i = 0; i < NoChannels; i++)
                {
                    // For example, the default gain of 0.2158 passes, while a gain of 0.05 or 0.6
                    // makes the whole calibration invalid.
                    if (AdcGain[i] < 0.1 || AdcGain[i] > 0.5)
                    {
                        return false;
                    }
                    // there are some 15-minute portables with offsets of -10, so hence +-20 as valid offset
                    if (AdcOffset[i] < -20 || AdcOffset[i] > +20)
                    {
                        return false;
                    }
                }

                return true;
            }
        }


        /// <summary>
        /// Converts an ADC value to a voltage.
        /// </summary>
        public double AdcToVoltage(Channel channel, int adc)
        {
            // The channel's numeric value indexes the gain array; for example, an ADC value of
            // 1000 at gain 0.2158 gives 215.8 V.
            return adc * AdcGain[(int)channel];
        }

        /// <summary>
        /// Converts a voltage to an ADC value.
        /// </summary>
        public int VoltageToAdc(Channel channel, double voltage)
        {
            // This is the inverse of AdcToVoltage: 215.8 V / 0.2158 gives 1000. Math.Round uses
            // banker's rounding by default, so an exact .5 goes to the nearest even number.
            return (int)Math.Round(voltage / AdcGain[(int)channel]);
        }

        /// <summary>
        /// Converts a set of ADC values to voltage (using the gains) and averages the result
        /// </summary>
        public double AdcsToVoltageAverage(int adcValue1, int adcValue2, int adcValue3)
        {
            // Each channel uses its own gain before the plain mean; for example, 1000, 1000 and
            // 1000 at 0.2158 average to 215.8.
            return (AdcToVoltage(Channel.Channel1, adcValue1) +
                AdcToVoltage(Channel.Channel2, adcValue2) +
                AdcToVoltage(Channel.Channel3, adcValue3))
                /
                3.0d;
        }

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();

            strb.AppendLine(string.Format("AdcGain[0]          : {0}", AdcGain[0]));
            strb.AppendLine(string.Format("AdcGain[1]          : {0}", AdcGain[1]));
            strb.AppendLine(string.Format("AdcGain[2]          : {0}", AdcGain[2]));
            strb.AppendLine(string.Format("AdcOffset[0]        : {0}", AdcOffset[0]));
            strb.AppendLine(string.Format("AdcOffset[1]        : {0}", AdcOffset[1]));
            strb.AppendLine(string.Format("AdcOffset[2]        : {0}", AdcOffset[2]));
            strb.AppendLine(string.Format("CalibrationDate     : {0}", CalibrationDate.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            strb.AppendLine(string.Format("Calibrator          : \"{0}\"", Calibrator));
            strb.AppendLine(string.Format("CalibrationIsValid  : {0}", CalibrationIsValid));
            strb.AppendLine(string.Format("CalibrationLocation : \"{0}\"", CalibrationLocation));

            return strb.ToString();
        }

        #endregion
    }
}
