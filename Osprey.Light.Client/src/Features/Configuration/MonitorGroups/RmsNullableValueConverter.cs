/*
 * Shows a stored peak value as RMS by dividing it by the square root of two, so 100 displays as
 * about 70.71. Typed text is turned back by multiplying and is returned as a string. Null passes
 * through, and blank text gives null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	
	public class RmsNullableValueConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{ 
			var nullableFloat = (float?)value;
			return nullableFloat.HasValue
				? (float?)(nullableFloat.Value / (float)Math.Sqrt(2))
				: (float?)null; 
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value == null || string.IsNullOrWhiteSpace(value.ToString())
				? null
				: ((float.Parse((string)value) * (float)Math.Sqrt(2)).ToString());
		}
	}
}
