/*
 * Silverlight code-behind whose constructor loads the XAML layout, and which, whenever the
 * harmonics list changes size, asks each of its items, as a Caliburn.Micro Screen, for its view.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Caliburn.Micro;

namespace Osprey.Light.Client.Features.Meters
{
    public partial class MeterImportDataView : UserControl
    {
        public MeterImportDataView()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        private void UCScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void ItemsControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if(HarmonicsItemsControl.Items.Any())
                foreach (var item in HarmonicsItemsControl.Items)
                {
                    ((Screen)item).GetView();
                }
        }
    }
}
