/*
 * Code-behind for the save-to-instrument dialog. When a row checkbox is clicked, it unchecks the
 * header checkbox of the first grid column if any listed meter is not selected.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Templates
{
    public partial class SaveToInstrumentView
    {
        public SaveToInstrumentView()
        {
            InitializeComponent();
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // This only acts when the grid is bound to a collection of OnlineMetersModel. It can
            // clear the header but never sets it back to checked.
            if (GrdMeters.ItemsSource is Caliburn.Micro.BindableCollection<OnlineMetersModel>)
            {
                var find =
                    (GrdMeters.ItemsSource as Caliburn.Micro.BindableCollection<OnlineMetersModel>).FirstOrDefault(
                        i => i.IsSelected == false);
                if (find != null)
                {
                    ((GrdMeters.Columns[0].Header as CheckBox)).IsChecked = false;
                }
            }
        }
    }
}
