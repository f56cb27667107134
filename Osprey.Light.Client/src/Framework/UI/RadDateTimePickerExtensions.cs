/*
 * Declares attached properties that override the date and time patterns of a RadDateTimePicker.
 * Each property's change callback clones the picker's culture, or the current culture when none is
 * set, along with its DateTimeFormatInfo. It applies the one pattern that changed and assigns the
 * clone back as the picker's Culture. Because each change starts from the picker's current
 * Culture, patterns set through several properties build up on one another. The Get/Set pairs are
 * the standard accessors XAML uses for attached properties.
 */
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Framework.UI
{
    /// <summary>
    /// The properties are registered with RadDateTimePicker as owner and are used as attached
    /// properties. The string ones default to empty, which the callback treats as no change.
    /// </summary>
    public class RadDateTimePickerExtensions : RadDateTimePicker
    {
        #region fields
        // DateFormat
        public static readonly DependencyProperty ShortDateFormatProperty
            = DependencyProperty.RegisterAttached("ShortDateFormat", typeof(string), typeof(RadDateTimePicker)
            , new PropertyMetadata("", OnDateOrTimeFormatPropertyChanged));

        // TimeFormat
        public static readonly DependencyProperty ShortTimeFormatProperty
            = DependencyProperty.RegisterAttached("ShortTimeFormat", typeof(string), typeof(RadDateTimePicker)
            , new PropertyMetadata("", OnDateOrTimeFormatPropertyChanged));

        // LongDateFormat
        public static readonly DependencyProperty LongDateFormatProperty
            = DependencyProperty.RegisterAttached("LongDateFormat", typeof(string), typeof(RadDateTimePicker)
            , new PropertyMetadata("", OnDateOrTimeFormatPropertyChanged));

        // LongTimeFormat
        public static readonly DependencyProperty LongTimeFormatProperty
            = DependencyProperty.RegisterAttached("LongTimeFormat", typeof(string), typeof(RadDateTimePicker)
            , new PropertyMetadata("", OnDateOrTimeFormatPropertyChanged));

        // TimeFormat
        public static readonly DependencyProperty TwentyFourHourFormatProperty
            = DependencyProperty.RegisterAttached("TwentyFourHourFormat", typeof(bool), typeof(RadDateTimePicker)
            , new PropertyMetadata(false, OnDateOrTimeFormatPropertyChanged));


        #endregion fields

        #region getters,setters
        /// <summary>
        /// The accessors read and write the value on any DependencyObject, but the change callback
        /// acts only when that object is a RadDateTimePicker.
        /// </summary>
        public static string GetShortDateFormat(DependencyObject obj)
        {
            return (string)obj.GetValue(ShortDateFormatProperty);
        }

        public static void SetShortDateFormat(DependencyObject obj, string value)
        {
            obj.SetValue(ShortDateFormatProperty, value);
        }

        public static string GetShortTimeFormat(DependencyObject obj)
        {
            return (string)obj.GetValue(ShortTimeFormatProperty);
        }

        public static void SetShortTimeFormat(DependencyObject obj, string value)
        {
            obj.SetValue(ShortTimeFormatProperty, value);
        }

        public static string GetLongDateFormat(DependencyObject obj)
        {
            return (string)obj.GetValue(LongDateFormatProperty);
        }

        public static void SetLongDateFormat(DependencyObject obj, string value)
        {
            obj.SetValue(LongDateFormatProperty, value);
        }

        public static string GetLongTimeFormat(DependencyObject obj)
        {
            return (string)obj.GetValue(LongTimeFormatProperty);
        }

        public static void SetLongTimeFormat(DependencyObject obj, string value)
        {
            obj.SetValue(LongTimeFormatProperty, value);
        }

        /// <summary>
        /// Defaults to false. The callback ignores a false value, so turning the property off does
        /// not bring back an earlier time pattern.
        /// </summary>
        public static bool GetTwentyFourHourFormat(DependencyObject obj)
        {
            return (bool)obj.GetValue(TwentyFourHourFormatProperty);
        }

        public static void SetTwentyFourHourFormat(DependencyObject obj, bool value)
        {
            obj.SetValue(TwentyFourHourFormatProperty, value);
        }

        #endregion getters,setters



        /// <summary>
        /// Shared by all five properties. It tells them apart by e.Property.Name and rebuilds the
        /// picker's culture on every change.
        /// </summary>
        private static void OnDateOrTimeFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var radPicker = d as RadDateTimePicker;

            if (radPicker != null)
            {
                // Cloning both the culture and its format info means the current culture, or a
                // culture shared with other pickers, is never changed in place. A cloned
                // CultureInfo is writable even when its source is read-only.
                CultureInfo oldCultureInfo = radPicker.Culture ?? CultureInfo.CurrentCulture;
                var newCultureInfo = oldCultureInfo.Clone() as CultureInfo;
                var newFormats = newCultureInfo.DateTimeFormat.Clone() as DateTimeFormatInfo;

                // change formats
                if (e.Property.Name == "ShortDateFormat" && !string.IsNullOrEmpty((string)e.NewValue))
                {
                    newFormats.ShortDatePattern = (string)e.NewValue;
                }

                if (e.Property.Name == "ShortTimeFormat" && !string.IsNullOrEmpty((string)e.NewValue))
                {
                    newFormats.ShortTimePattern = (string)e.NewValue;
                }

                if (e.Property.Name == "LongDateFormat" && !string.IsNullOrEmpty((string)e.NewValue))
                {
                    newFormats.LongDatePattern = (string)e.NewValue;
                }

                if (e.Property.Name == "LongTimeFormat" && !string.IsNullOrEmpty((string)e.NewValue))
                {
                    newFormats.LongTimePattern = (string)e.NewValue;
                }

                // TimeFormat
                if (e.Property.Name == "TwentyFourHourFormat" && (bool)e.NewValue)
                {
                    newFormats.ShortTimePattern = "yyyy-MM-dd";

                    // ShortTimePattern ends up as HH:mm, two-digit 24-hour hours and minutes, so
                    // 2:05 PM shows as 14:05.
                    newFormats.ShortTimePattern = "HH:mm";
                }

                // The new formats are attached to the clone before the clone is given to the
                // picker, so the picker only receives a finished culture.
                newCultureInfo.DateTimeFormat = newFormats;
                radPicker.Culture = newCultureInfo;
            }
        }
    }
}
