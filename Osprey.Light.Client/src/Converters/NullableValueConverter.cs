/*
 * Passes values to the view unchanged. On the way back it turns blank text into null and parses
 * text into decimal, double or float targets, including their nullable forms. Before parsing, the
 * text is normalised so either a comma or a period works as the decimal mark in the binding's
 * culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Osprey.Light.Client.Converters
{
    public class NullableValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
        private string CleanDecimalString(string decimalString, System.Globalization.CultureInfo culture)
        {
            // Spaces are dropped and commas become periods, then only the first period survives:
            // "1 234,5" becomes "1234.5", and the final step swaps in the culture's separator,
            // giving "1234,5" for a comma culture.
            var retValue = decimalString.Replace(" ", "").Replace(",", ".");

            var initialPeriodLocation = retValue.IndexOf(".");
            if (initialPeriodLocation >= 0)
            {
                retValue = retValue.Substring(0, initialPeriodLocation + 1) + retValue.Substring(initialPeriodLocation + 1).Replace(".", "");
            }

            return retValue.Replace(".", System.Globalization.NumberFormatInfo.GetInstance(culture).NumberDecimalSeparator);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || string.IsNullOrWhiteSpace(value.ToString()))
            {
                return null;
            }

            var tCode = Type.GetTypeCode(targetType);
            var typeFullName = targetType.FullName;

            var typeParts = typeFullName.Split('.');
            // For Nullable<decimal> the generic argument's name "Decimal" is used; for plain
            // decimal, the last part of "System.Decimal" gives the same name.
            var typeName = targetType.GenericTypeArguments.Length > 0 ? targetType.GenericTypeArguments[0].Name : typeParts.Length > 0 ? typeParts.Last() : "object";
            switch (typeName)
            {
                case "Decimal":
                    decimal returnDecimalValue;
                    // A failed parse leaves the out value at zero, so unparseable text is written
                    // back as 0.
                    decimal.TryParse(CleanDecimalString(value.ToString(), culture), NumberStyles.Number, culture, out returnDecimalValue);
                    return returnDecimalValue;
                case "Double":
                    double returnDoubleValue;
                    double.TryParse(CleanDecimalString(value.ToString(), culture), NumberStyles.Float | NumberStyles.AllowThousands, culture, out returnDoubleValue);
                    return returnDoubleValue;
                case "Single":
                    float returnFloatValue;
                    float.TryParse(CleanDecimalString(value.ToString(), culture), NumberStyles.Float | NumberStyles.AllowThousands, culture, out returnFloatValue);
                    return returnFloatValue;
            }

            return value;
        }
    }
}
