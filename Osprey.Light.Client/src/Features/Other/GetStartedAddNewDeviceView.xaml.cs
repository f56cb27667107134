/*
 * Code-behind for another WPF user control, with no logic beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Other
{
    public partial class GetStartedAddNewDeviceView : UserControl
    {

        #region Construction
        public GetStartedAddNewDeviceView()
        {
            InitializeComponent();
        }
        #endregion Construction
    }
}
