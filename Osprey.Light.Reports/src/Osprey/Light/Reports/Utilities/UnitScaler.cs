/*
 * Scales a number to an SI-style prefix: it divides by a power of 1000, or 1024 for information
 * rates, and picks the matching suffix from a prefix table. FormattedValue returns the scaled
 * number and sets Suffix and ScalingFactor as side effects, so those properties only reflect the
 * most recent call. Convert formats a decimal as fixed-width text with its suffix and leaves that
 * state untouched.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Reports.Utilities
{
    public class UnitScaler
    {
        private string _suffix;
        private readonly string[] _suffixList = {"n", "u", "m", "", "k", "M", "G", "T", "P", "E", "Z", "Y"};
        /// <summary>
        /// The first part prints a space for zero or positive values and "-" for negatives. The
        /// second part right-aligns the magnitude in 7 characters with three decimals, because its
        /// negative section omits the sign. The suffix follows.
        /// </summary>
        const string _formatWithOutUnit = "{0: ;-}{0,7:###.000;###.000;0.000}{1}";
        private double _scalingFactor = 1.0;

        public UnitScaler(MonitorParameterTypes unit)
        {
            Unit = unit;
        }

        public MonitorParameterTypes Unit { get; private set; }

        /// <summary>
        ///   Returns List containing the the list of valid suffixes
        /// </summary>
        public List<string> SuffixList
        {
            get { return _suffixList.ToList(); }
        }

        /// <summary>
        ///   Returns Unit Suffix
        /// </summary>
        public string Suffix
        {
            get { return _suffix; }
            private set { _suffix = value; }
        }


        /// <summary>
        ///   Returns Scaling Factor 
        /// </summary>
        public double ScalingFactor
        {
            get { return _scalingFactor; }
            private set { _scalingFactor = value; }
        }

        /// <summary>
        ///   Returns value as a double scaled according to Unit
        /// </summary>
        /// <param name = "value">Value to conver</param>
        public double FormattedValue(double value)
        {
            var scaledValue = 0.0;

            if (Unit == MonitorParameterTypes.InformationRate)
            {
                var unitValue = Math.Abs(System.Convert.ToDouble(value, CultureInfo.InvariantCulture));
                // Example: 5000 gives log base 1024 of about 1.23, floored to 1, so the factor is
                // 1024, the result is about 4.88 and the suffix is "k"; the sign is dropped.
                var expMultiple = unitValue == 0 ? 0 : System.Convert.ToInt32(Math.Floor(Math.Log(unitValue, 1024)));
                ScalingFactor = Math.Pow(1024, expMultiple);
                scaledValue = unitValue/ScalingFactor;
                Suffix = _suffixList[expMultiple + 3];
            }
            else
            {
                var unitValue = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                // Rounds the decimal exponent down to a multiple of 3. Example: -0.0025 gives
                // log10 of about -2.6, and -2.6/3 floors to -1, so exp is -3, the result is -2.5
                // and the index is 2, which gives "m".
                var exp = unitValue == 0 ? 0 : (int) (Math.Floor(Math.Log10(Math.Abs(unitValue))/3.0)*3.0);
                ScalingFactor = Math.Pow(10, exp);
                scaledValue = unitValue/ScalingFactor;
                var index = exp/3 + 3;
                Suffix = _suffixList[index];
            }
            return scaledValue;
        }

        /// <summary>
        ///   Converts decimal to scaled value and units
        /// </summary>
        /// <param name = "value">Decimal</param>
        /// <returns>Scaled Value</returns>
        public string Convert(decimal value)
        {
            try
            {
                var unitValue = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                var exp = unitValue == 0 ? 0 : (int) (Math.Floor(Math.Log10(Math.Abs(unitValue))/3.0)*3.0);
                var scaledValue = unitValue/Math.Pow(10, exp);
                var index = exp/3 + 3; //For Kilo(k) = exp/3 + 3, that is Library based index shifted by 3
                // An exponent outside the table's range shows "?" instead of throwing.
                return string.Format(CultureInfo.InvariantCulture, _formatWithOutUnit, scaledValue,
                                     index >= 0 && index < SuffixList.Count ? SuffixList[index] : "?").Trim();
            }
            catch
            {
                // On any failure, falls back to the decimal's own unscaled text.
                return value.ToString();
            }
        }
    }
}
