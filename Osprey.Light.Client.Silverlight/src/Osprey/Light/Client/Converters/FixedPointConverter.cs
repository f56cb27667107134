/*
 * Formats a number with a fixed count of decimals followed by an optional unit. The format string
 * is rebuilt whenever Precision or Unit is set, and once in the constructor, so Convert only
 * applies the cached pattern with the invariant culture.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Osprey.Light.Client.Converters
{
    public class FixedPointConverter : IValueConverter
    {
        /// <summary>
        /// Doubled braces survive the first Format: precision 3 and unit "V" give "{0:F3}V".
        /// </summary>
        private const string FormatCreator = "{{0:F{0}}}{1}";

        private string format;
        private string unit = string.Empty;
        /// <summary>
        /// Defaults to three decimals, so an unconfigured converter renders 2.5 as "2.500".
        /// </summary>
        private int precision = 3;

        public FixedPointConverter()
        {
            UpdateFormatString();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return value;
            }

            try
            {
                double val = System.Convert.ToDouble(value);
                string convertedValue = string.Format(CultureInfo.InvariantCulture, format, val);

                return convertedValue;
            }
            catch
            {
                // Inputs that cannot be converted to double are returned unchanged.
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private void UpdateFormatString()
        {
            // Trim strips whitespace at the ends of the unit, so a unit of " V " is written as
            // "{0:F3} V" and shows without the trailing space.
            format = string.Format(CultureInfo.InvariantCulture, FormatCreator, precision, unit).Trim();
        }

        public int Precision
        {
            get { return precision; }
            set
            {
                precision = value;
                UpdateFormatString();
            }
        }

        public string Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                UpdateFormatString();
            }
        }
    }
}
