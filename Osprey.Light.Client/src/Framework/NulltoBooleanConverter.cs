using System;
using System.Globalization;
using System.Windows.Data;

namespace Osprey.Light.Client.Framework
{
    /// <summary>
    /// One-way converter: true when the bound value is not null; the parameter "not" turns the result round
    /// (true when it is null). ConvertBack throws.
    /// </summary>
    public class NulltoBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = value != null;
            return string.Equals(parameter as string, "not", StringComparison.OrdinalIgnoreCase) ? !result : result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
