/*
 * Code-behind for a Silverlight user control; its Loaded handler sets a Telerik numeric up-down to
 * display one decimal place.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
	public partial class GraphParameterView : UserControl
	{
		public GraphParameterView()
		{
			this.InitializeComponent();
		}

        /// <summary>
        /// The sender is cast directly, so this handler must be attached to a RadNumericUpDown; any
        /// other sender throws InvalidCastException.
        /// </summary>
        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            // set the formatting for decimals to a single decimal for the display
            ((RadNumericUpDown)sender).NumberFormatInfo = new NumberFormatInfo
            {
                NumberDecimalDigits = 1
            };
        }
	}
}
