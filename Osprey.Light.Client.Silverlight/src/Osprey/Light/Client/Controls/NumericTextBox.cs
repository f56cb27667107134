/*
 * Restricts a TextBox to numeric entry by filtering key presses. OnKeyDown first marks every key
 * as handled, then the switch clears that flag only for digits, the decimal keys and a few editing
 * and navigation keys, so any key not listed stays swallowed before the base TextBox sees it. The
 * constructor applies a Telerik Office_Black theme, a margin of 5 and a width of 100.
 */
namespace Osprey.Light.Client.Controls
{
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Numeric Text Box <see cref="TextBox"/> for use in XAML.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        private const int PlatformCodeForDecimalOnWindows = 190;

        public NumericTextBox()
        {
            Telerik.Windows.Controls.StyleManager.SetTheme(this, new Office_BlackTheme());
            Margin = new System.Windows.Thickness(5);
            Width = 100;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Handled is set up front so that letters, symbols and every other unlisted key are
            // blocked by default.
            e.Handled = true;

            switch (e.Key)
            {
                case Key.Back:
                case Key.Left:
                case Key.Right:
                case Key.Delete:
                case Key.D0:
                case Key.D1:
                case Key.D2:
                case Key.D3:
                case Key.D4:
                case Key.D5:
                case Key.D6:
                case Key.D7:
                case Key.D8:
                case Key.D9:
                case Key.NumPad0:
                case Key.NumPad1:
                case Key.NumPad2:
                case Key.NumPad3:
                case Key.NumPad4:
                case Key.NumPad5:
                case Key.NumPad6:
                case Key.NumPad7:
                case Key.NumPad8:
                case Key.NumPad9:
                case Key.Decimal:
                    // Digits, the keypad decimal and the editing keys pass only with no modifier
                    // held, so Shift+D1 or Ctrl+V stays blocked.
                    e.Handled = Keyboard.Modifiers != ModifierKeys.None;
                    break;

                // Tab, End and Home pass even with modifiers, so Shift+Tab and Shift+Home still
                // work.
                case Key.Tab:
                case Key.End:
                case Key.Home:
                    e.Handled = false;
                    break;

                case Key.OemPeriod:
                    // The decimal point key: only the code in PlatformCodeForDecimalOnWindows gets
                    // through, and again only without modifiers.
                    e.Handled = KeyInterop.VirtualKeyFromKey(e.Key) != PlatformCodeForDecimalOnWindows || Keyboard.Modifiers != ModifierKeys.None;
                    break;

                // These keys leave Handled as true, so they are blocked exactly as unlisted keys
                // are.
                case Key.Enter:
                case Key.LeftShift: case Key.RightShift:
                case Key.LeftCtrl: case Key.RightCtrl:
                case Key.LeftAlt: case Key.RightAlt:
                case Key.CapsLock:
                case Key.Escape:
                case Key.Space:
                case Key.PageUp:
                case Key.PageDown:
                case Key.Up:
                case Key.Down:
                case Key.Insert:
                case Key.Multiply:
                case Key.Add:
                case Key.Subtract:
                    break;
            }

            // The base handler always runs, receiving the Handled value chosen above.
            base.OnKeyDown(e);
        }
    }
}
