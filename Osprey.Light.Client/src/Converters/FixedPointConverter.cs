/*
 * Formats a number with a fixed count of decimals followed by optional unit text. The format
 * string is rebuilt each time Precision or Unit is set.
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
        /// The doubled braces survive the first String.Format. Precision 3 with unit "V" gives
        /// "{0:F3}V", which turns 1.23456 into "1.235V".
        /// </summary>
        private const string FormatCreator = "{{0:F{0}}}{1}";
        private string format;
        private string unit = string.Empty;
        private int precision = 3;

        public FixedPointConverter()
        {
            // Builds the default "{0:F3}" so that Convert works before any property is set.
            UpdateFormatString();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return value;

            try
            {
                Double dValue = System.Convert.ToDouble(value);

                return String.Format(CultureInfo.InvariantCulture, format, dValue);
            }
            catch
            {
                // Values that cannot be converted to double, or that fail to format, are returned
                // unchanged.
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private void UpdateFormatString()
        {
            format = String.Format(CultureInfo.InvariantCulture, FormatCreator, precision, unit).Trim();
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
