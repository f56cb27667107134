/*
 * Code-behind for the instrument selection view that only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;

namespace Osprey.Light.Client.Features.Meters
{
    public partial class SelectInstrumentView : UserControl
    {
        public SelectInstrumentView()
        {
            InitializeComponent();
        }
    }
}
