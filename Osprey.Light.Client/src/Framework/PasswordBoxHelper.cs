/*
 * Attached boolean property that, once set to true on a PasswordBox, recolours the box's
 * background by password strength on every change. There are three levels. Fewer than 8 characters
 * gets the first brush. Eight or more with an uppercase letter, a digit and a symbol gets the
 * second. Any other password gets the third. The colour appears only after the first edit, because
 * nothing runs when the property is first set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using System.Text.RegularExpressions;

namespace Osprey.Light.Client.Framework
{
    public class PasswordBoxHelper
    {
        public static readonly DependencyProperty ShowPasswordStrengthProperty =
            DependencyProperty.RegisterAttached("ShowPasswordStrength", typeof(bool), typeof(PasswordBoxHelper), new PropertyMetadata(false, ShowPasswordStrengthUpdated));

        public static bool GetShowPasswordStrength(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowPasswordStrengthProperty);
        }

        public static void SetShowPasswordStrength(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowPasswordStrengthProperty, value);
        }

        /// <summary>
        /// d is cast to PasswordBox, so this property only works on that control. Only a change to
        /// true attaches a handler, and nothing is ever detached, so later changes to false leave
        /// the colouring active.
        /// </summary>
        private static void ShowPasswordStrengthUpdated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox passwordBox = (PasswordBox)d;
            if ((bool)e.NewValue)
            {
                passwordBox.PasswordChanged += (ps, pe) =>
                {
                    // Length counts UTF-16 characters, so "abc123!" with 7 characters takes this
                    // branch whatever it contains.
                    if (passwordBox.Password.Length < 8)
                    {
                        passwordBox.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xC0, 0x50, 0x4D));
                    }
                    else
                    {
                        // All three tests must match: an uppercase letter in any script, a digit,
                        // and a non-word character or underscore. For example "Passw0rd!" passes,
                        // while "password1!" takes the else branch because it has no uppercase
                        // letter.
                        if (Regex.IsMatch(passwordBox.Password, @"\p{Lu}") && Regex.IsMatch(passwordBox.Password, @"\d+") && Regex.IsMatch(passwordBox.Password, @"\W|_"))
                        {
                            passwordBox.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x9B, 0xBB, 0x59));
                        }
                        else
                        {
                            passwordBox.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xF7, 0x96, 0x46));
                        }
                    }
                };
            }
        }
    }
}
