/*
 * Converts a bound value to a double and subtracts the converter parameter from it: value 10 with
 * parameter "0.5" gives 9.5.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Osprey.Light.Client.Converters
{
    public class VariableFloatValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double subtractValue = 0;
            double originalValue = 0;
            if (parameter != null)
            {
                // Parsed with the invariant culture, so "0.5" reads the same in every locale.
                double.TryParse(System.Convert.ToString(parameter, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out subtractValue);
            }
            if (value != null)
            {
                // Parsed with the current thread culture, not the binding's culture; a null or
                // unparseable value counts as 0.
                double.TryParse(value.ToString(), out originalValue);
            }
            return originalValue - subtractValue;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }        
    }
}
