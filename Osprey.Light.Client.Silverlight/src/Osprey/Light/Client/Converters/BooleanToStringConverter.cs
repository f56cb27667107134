/*
 * Maps a boolean to one of two configurable strings for one-way XAML binding. TrueValue and
 * FalseValue both start as empty strings. Convert unboxes the value as a bool and returns the
 * matching string; ConvertBack throws, so this converter cannot be used for two-way binding.
 */
namespace Osprey.Light.Client.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class BooleanToStringConverter : IValueConverter
    {
        private string _trueValue = "";
        private string _falseValue = "";

        public string TrueValue
        {
            get { return _trueValue; }
            set { _trueValue = value; }
        }

        public string FalseValue
        {
            get { return _falseValue; }
            set { _falseValue = value; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = "Error";

            // The value must be a boxed bool; any other type fails the cast here.
            if ((bool)value == true)
            {
                result = TrueValue;
            }
            else if ((bool)value == false)
            {
                result = FalseValue;
            }
            else
            {
                result = "";
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
