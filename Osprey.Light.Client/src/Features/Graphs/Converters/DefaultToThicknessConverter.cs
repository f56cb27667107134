/*
 * Turns a bound boolean into a border thickness: true gives a one-unit line on the left and bottom
 * edges only, and false gives no border. ConvertBack throws, so use one-way bindings.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Osprey.Light.Client.Features.Graphs.Converters
{
    public class DefaultToThicknessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
                return new Thickness(1.0, 0.0, 0.0, 1.0);
            return new Thickness(0.0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
