/*
 * Dialog that turns an exception, or a page address that was not found, into text in ErrorTextBox,
 * with buttons to close, toggle that text's visibility, copy it to the clipboard and open an issue
 * page. For WCF faults carrying ExceptionDetail it shows the server's message and strips the
 * framework's wrapper prefix from the detail; for other exceptions it shows the message with the
 * stack trace.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Telerik.Windows.Controls;
using System.ServiceModel;
using System.Diagnostics;
using System.Windows.Browser;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Views
{
	public partial class ErrorWindow : RadWindow
	{
		public ErrorWindow(Exception e)
		{
			InitializeComponent();

			if (e != null)
			{
				FaultException<ExceptionDetail> edetail = e as FaultException<ExceptionDetail>;
				string msg;
				string detail = e.StackTrace;
				if (edetail != null)
				{
					msg = edetail.Detail.Message ?? "";
					detail = edetail.Detail.ToString();
					// The detail text may arrive with or without an opening brace before the
					// prefix; only the braced form also drops a trailing brace.
					if (detail.StartsWith("{An ExceptionDetail, likely created by IncludeExceptionDetailInFaults=true, whose value is:"))
					{
						detail = detail.Replace("{An ExceptionDetail, likely created by IncludeExceptionDetailInFaults=true, whose value is:", "");
						if (detail.EndsWith("}"))
						{
							detail = detail.Substring(0, detail.Length - 1);
						}
					}
					else if (detail.StartsWith("An ExceptionDetail, likely created by IncludeExceptionDetailInFaults=true, whose value is:"))
					{
						detail = detail.Replace("An ExceptionDetail, likely created by IncludeExceptionDetailInFaults=true, whose value is:", "");
					}

					detail = detail.TrimStart('\n');
				}
				else
				{
					msg = e.Message ?? "";
				}

				// A multi-line message keeps only its first line as the message and moves the rest
				// into detail, replacing the stack trace or fault detail; "A\nB" gives message "A"
				// and detail "B". A newline at index 0 leaves both unchanged.
				int index = msg.IndexOf('\n');
				if (index > 0)
				{
					detail = msg.Substring(index + 1);
					msg = msg.Substring(0, index);
				}

				ErrorTextBox.Text = msg + Environment.NewLine + Environment.NewLine + "Detail:" + Environment.NewLine + detail;
			}
		}

		public ErrorWindow(Uri uri)
		{
			InitializeComponent();

			if (uri != null)
			{
				ErrorTextBox.Text = "Page not found: \"" + uri.ToString() + "\"";
			}
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void btnSHowHideError_Click(object sender, RoutedEventArgs e)
		{
			if (ErrorTextBox.Visibility == Visibility.Collapsed)
				ErrorTextBox.Visibility = Visibility.Visible;
			else
				ErrorTextBox.Visibility = Visibility.Collapsed;
		}

		private void CopyToClipboard_Click(object sender, RoutedEventArgs e)
		{
			Clipboard.SetText(ErrorTextBox.Text);
		}

		private void ReportIssue_Click(object sender, RoutedEventArgs e)
		{
			HyperlinkHelper.Show("http://bugs.example/bug_report_page.php");
		}
	}
}
