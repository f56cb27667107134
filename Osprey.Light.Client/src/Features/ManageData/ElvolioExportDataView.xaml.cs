/*
 * Code-behind for a WPF user control whose constructor does nothing but load the layout defined in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;

using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Common.Helpers;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.ManageData
{
    /// <summary>
    /// Interaction logic for ElvolioExportDataView.xaml
    /// </summary>
    public partial class ElvolioExportDataView : UserControl
    {
        public ElvolioExportDataView()
        {
            // Builds the control from its XAML markup; without this call the control shows nothing
            // and its named elements stay null.
            InitializeComponent();
        }
    }
}
