/*
 * Defines an attached bool property that can be set on a RadDateTimePicker. When it changes, the
 * picker gets a copy of its culture in which the short time pattern is replaced by the long time
 * pattern.
 */
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Framework.UI
{
    public static class RadDateTimePickerExtensions
    {
        /// <summary>
        /// The owner type is RadDatePicker, but the change handler acts only on RadDateTimePicker
        /// instances.
        /// </summary>
        public static readonly DependencyProperty ShortDateFormatProperty =
            DependencyProperty.RegisterAttached("ShortDateFormat",
                                                typeof (bool), typeof (RadDatePicker),
                                                new PropertyMetadata(false, OnShortDateFormatPropertyChanged));

        public static bool GetShortDateFormat(DependencyObject obj)
        {
            return (bool) obj.GetValue(ShortDateFormatProperty);
        }

        public static void SetShortDateFormat(DependencyObject obj, bool value)
        {
            obj.SetValue(ShortDateFormatProperty, value);
        }

        /// <summary>
        /// The same change is applied whatever the new value is. The callback fires only on an
        /// actual change, so setting the default false does nothing.
        /// </summary>
        private static void OnShortDateFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var raddateTimePicker = d as RadDateTimePicker;

            if (raddateTimePicker != null)
            {
                // The culture and its DateTimeFormat are cloned so the patterns can be edited
                // without touching the original objects; the current culture's format is
                // read-only.
                var myCulture = ((CultureInfo) (raddateTimePicker.Culture ?? CultureInfo.CurrentCulture)).Clone() as
                                CultureInfo;
                var myDateTimeFormat = (myCulture.DateTimeFormat.Clone() as DateTimeFormatInfo);

                myDateTimeFormat.ShortTimePattern = myDateTimeFormat.LongTimePattern;
                myCulture.DateTimeFormat = myDateTimeFormat;

                raddateTimePicker.Culture = myCulture;
            }
        }
    }
}
