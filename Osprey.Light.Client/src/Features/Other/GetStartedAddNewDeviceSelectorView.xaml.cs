/*
 * Code-behind for a WPF user control; its constructor only loads the layout declared in its
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;


namespace Osprey.Light.Client.Features.Other
{
    public partial class GetStartedAddNewDeviceSelectorView : UserControl
    {
        #region Construction
        public GetStartedAddNewDeviceSelectorView()
        {
            // Named elements from the markup stay null until this call builds them.
            InitializeComponent();
        }
        #endregion Construction
    }
}
