// Stand-in for Telerik UI for WPF's predefined dialogs (not served): RadWindow.Alert/Confirm/Prompt with their
// DialogParameters, shown as plain WPF message boxes and a small prompt window.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class WindowClosedEventArgs : EventArgs
    {
        public bool? DialogResult { get; set; }
        public string PromptResult { get; set; }
    }

    public class DialogParameters
    {
        public object Header { get; set; }
        public object Content { get; set; }
        public object OkButtonContent { get; set; }
        public object CancelButtonContent { get; set; }
        public string DefaultPromptResultValue { get; set; }
        public EventHandler<WindowClosedEventArgs> Closed { get; set; }
    }

    public partial class RadWindow
    {
        /// <summary>
        /// Alert and Confirm ignore the button contents here; Telerik's dialogs show them on the
        /// buttons.
        /// </summary>
        public static void Alert(DialogParameters parameters)
        {
            MessageBox.Show(Convert.ToString(parameters.Content), Convert.ToString(parameters.Header), MessageBoxButton.OK);
            parameters.Closed?.Invoke(null, new WindowClosedEventArgs { DialogResult = true });
        }

        public static void Confirm(DialogParameters parameters)
        {
            var result = MessageBox.Show(Convert.ToString(parameters.Content), Convert.ToString(parameters.Header), MessageBoxButton.OKCancel);
            parameters.Closed?.Invoke(null, new WindowClosedEventArgs { DialogResult = result == MessageBoxResult.OK });
        }

        public static void Alert(object content) => Alert(new DialogParameters { Content = content });

        public static void Confirm(object content, EventHandler<WindowClosedEventArgs> closed) => Confirm(new DialogParameters { Content = content, Closed = closed });

        public static void Prompt(object content, EventHandler<WindowClosedEventArgs> closed) => Prompt(new DialogParameters { Content = content, Closed = closed });

        public static void Prompt(DialogParameters parameters)
        {
            var text = new TextBox { Text = parameters.DefaultPromptResultValue ?? string.Empty, Margin = new Thickness(8) };
            // No cancel button here, and CancelButtonContent is ignored; only closing the window
            // cancels.
            var ok = new Button { Content = parameters.OkButtonContent ?? "OK", IsDefault = true, Margin = new Thickness(8) };
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = Convert.ToString(parameters.Content), Margin = new Thickness(8) });
            panel.Children.Add(text);
            panel.Children.Add(ok);
            var window = new Window { Title = Convert.ToString(parameters.Header), Content = panel, SizeToContent = SizeToContent.WidthAndHeight };
            ok.Click += (s, e) => window.DialogResult = true;
            var result = window.ShowDialog();
            parameters.Closed?.Invoke(null, new WindowClosedEventArgs { DialogResult = result, PromptResult = result == true ? text.Text : null });
        }
    }
}
