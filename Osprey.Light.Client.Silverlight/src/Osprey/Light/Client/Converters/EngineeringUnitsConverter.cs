/*
 * Formats a number in engineering notation: it scales the value to a power of ten that is a
 * multiple of three, prints a sign column, a right-aligned magnitude with three decimals and an SI
 * prefix letter, then appends the optional Unit. Unit is a dependency property, which is why the
 * class derives from DependencyObject. Convert returns the formatted string, while
 * ConvertToStrings returns the number, prefix and unit separately. Both methods catch failed
 * conversions.
 */
namespace Osprey.Light.Client.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;

    #region Nonpublic Members

    /// <summary>
    /// Engineering units <see cref="Convert"/>er for use in XAML.
    /// </summary>
    public class EngineeringUnitsConverter : DependencyObject, IValueConverter
    {
        /// <summary>
        /// First item prints a space for positive or zero and "-" for negative; the second prints
        /// the magnitude without sign, padded to 7 characters.
        /// </summary>
        private const string FormatWithUnit = "{0: ;-}{0,7:###.000;###.000;0.000}{1}{2}";
        private const string FormatWithOutUnit = "{0: ;-}{0,7:###.000;###.000;0.000}{1}";

        /// <summary>
        /// Index 3 is the unscaled case; each step either way is a factor of 1000, from nano at 0
        /// to tera at 7.
        /// </summary>
        private static readonly string[] Suffix = new string[] { "n", "u", "m", " ", "k", "M", "G", "T" };

        #endregion Nonpublic Members

        #region Public Members

        #region Properties

        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register(
            "Unit",
            typeof(string),
            typeof(EngineeringUnitsConverter),
            new PropertyMetadata(null));

        public string Unit
        {
            get { return (string)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        /// <summary>
        /// When true, the leading padding and the sign space are removed from the result.
        /// </summary>
        public bool Trim { get; set; }

        #endregion Properties

        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes straight through unformatted.
            if (value == null)
            {
                return value;
            }

            try
            {
                var val = System.Convert.ToDouble(value);

                // Example: 1234 gives log10 3.09, floor of 3.09/3 is 1, so power 3; 0.005 gives
                // floor(-0.77) = -1, so power -3. Zero is special-cased because Log10(0) is
                // negative infinity.
                int powerValue = val == 0 ? 0 : (int)(Math.Floor(Math.Log10(Math.Abs(val))/3)*3);

                double displayVal = val / Math.Pow(10, powerValue);

                // Power 3 gives index 4 ("k"), power -3 gives index 2 ("m"); values outside nano
                // to tera get "?".
                int suffixIndex = powerValue / 3 + 3;
                string format = string.IsNullOrWhiteSpace(Unit) ? FormatWithOutUnit : FormatWithUnit;
                // Example: 1234 with Unit "V" yields "   1.234kV", and Trim makes it "1.234kV".
                string convertedValue = string.Format(CultureInfo.InvariantCulture, format, displayVal,
                    suffixIndex >= 0 && suffixIndex < Suffix.Length ? Suffix[suffixIndex] : "?", Unit);

                if (Trim == true)
                {
                    convertedValue = convertedValue.Trim();
                }

                return convertedValue;
            }
            catch
            {
                // Values that cannot be converted to double are returned unchanged.
                return value;
            }
        }

        /// <summary>
        /// Runs the same scaling as Convert but returns number, prefix and Unit as three separate
        /// strings, or three empty strings on failure.
        /// </summary>
        public Tuple<string, string, string> ConvertToStrings(object value)
        {
            try
            {
                var val = System.Convert.ToDouble(value);

                int powerValue = val == 0 ? 0 : (int)(Math.Floor(Math.Log10(Math.Abs(val)) / 3) * 3);

                double displayVal = val / Math.Pow(10, powerValue);

                int suffixIndex = powerValue / 3 + 3;

                return Tuple.Create(string.Format("{0: ;-}{0,7:###.000;###.000;0.000}", displayVal), suffixIndex >= 0 && suffixIndex < Suffix.Length ? Suffix[suffixIndex] : "?", Unit);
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

        #endregion Methods

        #endregion Public Members
    }
}
