/*
 * Turns a log message string into a row background brush: messages beginning with "Duo" get a
 * faint green and all others are transparent.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Osprey.Light.Client.Features.SystemLog
{
    public class SystemLogRowFormatter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var message = (string)value;
            if (message.StartsWith("Duo"))
            {
                // Alpha 50 of 255 makes the green about 20 percent opaque, so the row text stays
                // readable over it.
                return new SolidColorBrush(System.Windows.Media.Color.FromArgb(50, 0, 128, 0));
            }
            else

            return new SolidColorBrush(Colors.Transparent);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack throws, so this converter only works in one-way bindings.
            throw new NotSupportedException();
        }
    }
}
