/*
 * Shows a bound control only when the value is TrendPeriod.Variable; null or any other period
 * collapses it, and ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Graphs.Converters
{
    public class IsSelectedPeriodVariableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null is checked first because unboxing null to the enum would throw.
            if (value == null) 
                return Visibility.Collapsed;
            if ((TrendPeriod)value == TrendPeriod.Variable)
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
