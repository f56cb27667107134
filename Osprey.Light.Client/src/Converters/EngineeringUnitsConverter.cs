/*
 * Formats a number in engineering notation. The exponent is rounded down to a multiple of three,
 * the value is scaled to match, and an SI prefix letter and an optional bindable Unit are
 * appended. Convert returns one string for bindings, while ConvertToStrings returns the number,
 * prefix and unit as separate items.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Osprey.Light.Client.Converters
{
    public class EngineeringUnitsConverter : DependencyObject, IValueConverter
    {
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register(nameof(Unit), typeof(string), typeof(EngineeringUnitsConverter), new PropertyMetadata(null));
        public string Unit { get { return (string)GetValue(UnitProperty); } set { SetValue(UnitProperty, value); } }

        public bool Trim { get; set; }

        /// <summary>
        /// Indexed by exponent/3 + 3, so index 3 (a space) means 10^0 and the table covers 10^-9 up
        /// to 10^12.
        /// </summary>
        private static readonly string[] Suffix = new string[] { "n", "u", "m", " ", "k", "M", "G", "T" };
        /// <summary>
        /// The first item prints a space for positive or zero and a minus for negative. The second
        /// right-aligns the unsigned value in seven characters with three decimals.
        /// </summary>
        private const string FormatWithUnit = "{0: ;-}{0,7:###.000;###.000;0.000}{1}{2}";
        private const string FormatWithOutUnit = "{0: ;-}{0,7:###.000;###.000;0.000}{1}";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return value;

            try
            {
                Double dValue = System.Convert.ToDouble(value);
                // Example: 12345 has Log10 4.09, floor(4.09/3)=1 and pow10 3, giving scale 12.345
                // and index 4, "k". For 0.0025, pow10 is -3, giving scale 2.5 and "m". Zero is
                // handled separately because Log10(0) is negative infinity.
                int pow10 = dValue == 0 ? 0 : (int)(Math.Floor(Math.Log10(Math.Abs(dValue)) / 3) * 3);
                Double scaleValue = dValue / Math.Pow(10, pow10);
                int idxSuffix = (pow10 / 3) + 3;
                var result = String.Format(CultureInfo.InvariantCulture,
                    String.IsNullOrWhiteSpace(Unit) ? FormatWithOutUnit : FormatWithUnit,
                    scaleValue,
                    (idxSuffix >= 0 && idxSuffix < Suffix.Length) ? Suffix[idxSuffix] : "?",
                    Unit);
                if (Trim)
                {
                    // Drops the sign space and width padding, so "  12.345kV" becomes "12.345kV".
                    result = result.Trim();
                }

                return result;
            }
            catch
            {
                // Any conversion or formatting failure returns the input unchanged.
                return value;
            }
        }

        public Tuple<string, string, string> ConvertToStrings(object value)
        {
            try
            {
                Double dValue = System.Convert.ToDouble(value);
                int pow10 = dValue == 0 ? 0 : (int)(Math.Floor(Math.Log10(Math.Abs(dValue)) / 3) * 3);
                Double scaleValue = dValue / Math.Pow(10, pow10);
                int idxSuffix = (pow10 / 3) + 3;

                // Uses the current culture, unlike Convert, and leaves the padding in place. A
                // failure returns three empty strings.
                return Tuple.Create(String.Format("{0: ;-}{0,7:###.000;###.000;0.000}",
                    scaleValue), (idxSuffix >= 0 && idxSuffix < Suffix.Length) ? Suffix[idxSuffix] : "?", Unit);
            }
            catch
            {
                return Tuple.Create(string.Empty, string.Empty, string.Empty);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
