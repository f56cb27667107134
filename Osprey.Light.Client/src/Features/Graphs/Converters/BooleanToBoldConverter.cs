/*
 * Maps a bound boolean to a font weight, true to bold and false to normal; ConvertBack throws, so
 * only one-way bindings are supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Osprey.Light.Client.Features.Graphs.Converters
{
    public class BooleanToBoldConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value ? FontWeights.Bold : FontWeights.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
