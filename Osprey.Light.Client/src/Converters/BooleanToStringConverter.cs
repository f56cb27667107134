/*
 * Maps a bool to one of two configurable strings for one-way WPF binding. TrueValue and FalseValue
 * both start empty, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Osprey.Light.Client.Converters
{
    public class BooleanToStringConverter : IValueConverter
    {
        #region Construction

        public BooleanToStringConverter() { }

        #endregion

        #region fields

        private String _trueValue = "";
        private String _falseValue = "";
        #endregion

        #region Properties

        public String TrueValue
        {
            get
            {
                return _trueValue;
            }
            set
            {
                _trueValue = value;
            }
        }

        public String FalseValue
        {
            get
            {
                return _falseValue;
            }
            set
            {
                _falseValue = value;
            }
        }

        #endregion

        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = "Error";

            // The value must be a boxed bool, because the cast throws for null or any other type.
            // True returns TrueValue and false returns FalseValue, so the other assigned results
            // are overwritten.
            if ((bool)value)
                result = TrueValue;
            else
            {
                if ((bool)value == false)
                    result = FalseValue;
                else
                    result = "";

            }

            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

}
