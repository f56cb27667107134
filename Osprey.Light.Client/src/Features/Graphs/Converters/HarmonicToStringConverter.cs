/*
 * Formats a harmonic number as an ordinal label by adding a suffix to its string form; null stays
 * null, and converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace Osprey.Light.Client.Features.Graphs.Converters
{
    public class HarmonicToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;   
            string s = value.ToString();

            // Matches whole strings, so only 1, 2 and 3 get "st", "nd" and "rd"; 0 becomes "0th"
            // and 12 becomes "12th".
            switch (s)
            {
                case "0":
                    return (s + "th");
                case "1":
                    return (s + "st");
                case "2":
                    return (s + "nd");
                case "3":
                    return (s + "rd");
                default:
                    return (s + "th");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
