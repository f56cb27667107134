/*
 * Turns a bound string into a row background brush: text starting with "Duo" gets a faint green
 * (alpha 50 of 255), anything else stays transparent.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Osprey.Light.Client.Features.SystemLog
{
    public class SystemLogRowFormatter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value passes the cast and then throws on StartsWith, and a non-string value
            // throws on the cast.
            if (((string)value).StartsWith("Duo"))
                return new SolidColorBrush(Color.FromArgb(50, 0, 128, 0));

            return new SolidColorBrush(Colors.Transparent);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
