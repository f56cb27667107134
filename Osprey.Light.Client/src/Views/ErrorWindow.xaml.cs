/*
 * Shows an exception, or a page that was not found, in a dialog whose text box holds a headline
 * and a detail. Its buttons close the dialog, toggle the text box, copy the text or open an issue
 * report page.
 */
using System;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Views
{
	public partial class ErrorWindow : RadWindow
	{
        public ErrorWindow(Exception e)
        {
            this.InitializeComponent();
            if (e != null)
            {
                // A multi-line message is split at its first newline, so "Timeout\nretry failed"
                // gives the headline "Timeout" and the detail "retry failed" in place of the stack
                // trace. With no newline, or one at index 0, the detail stays the stack trace.
                string text, message = e.StackTrace;
                text = e.Message ?? "";
                int x = text.IndexOf('\n');
                if (x > 0)
                {
                    message = text.Substring(x + 1);
                    text = text.Substring(0, x);
                }
                this.ErrorTextBox.Text = text + Environment.NewLine + Environment.NewLine + "Detail:" + Environment.NewLine + message;
            }
        }

        public ErrorWindow(Uri uri)
        {
            this.InitializeComponent();
            if (uri != null)
            {
                this.ErrorTextBox.Text = "Page not found: \"" + uri.ToString() + "\"";
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            Close();
        }

		private void btnSHowHideError_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (this.ErrorTextBox.Visibility == System.Windows.Visibility.Collapsed)
			{
				this.ErrorTextBox.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				this.ErrorTextBox.Visibility = System.Windows.Visibility.Collapsed;
			}
		}
		
		private void CopyToClipboard_Click(object sender, RoutedEventArgs e)
		{
			// Copies the full headline and detail even while the box is collapsed.
			Clipboard.SetText(this.ErrorTextBox.Text);
		}
		
		private void ReportIssue_Click(object sender, RoutedEventArgs e)
		{
			HyperlinkHelper.Show("http://qa.bugtracker.example/bug_report_page.php");
		}
	}
}
