/*
 * Inverts a bool for WPF bindings, in one direction only. If the binding target isn't bool, it
 * returns false without reading the value; otherwise the value is unboxed as bool, so any non-bool
 * input throws.
 */
using System;
using System.Windows.Data;

namespace Osprey.Bootstrapper.UI.Converters
{
    public class BooleanInverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(bool)) return false;
            return !((bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
