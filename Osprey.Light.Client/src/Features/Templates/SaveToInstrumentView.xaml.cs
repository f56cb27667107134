/*
 * Code-behind for a view whose meter grid has a checkbox in its first column header. Clicking a
 * row checkbox clears that header checkbox whenever any meter in the grid remains unselected.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Telerik.Windows.Controls.GridView;

namespace Osprey.Light.Client.Features.Templates
{
    /// <summary>
    /// Interaction logic for SaveToInstrumentView.xaml
    /// </summary>
    public partial class SaveToInstrumentView : UserControl
    {
        public SaveToInstrumentView()
        {
            InitializeComponent();
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            BindableCollection<OnlineMetersModel> models = this.GrdMeters.ItemsSource as BindableCollection<OnlineMetersModel>;
            // FirstOrDefault yields null only when every meter is selected, and then the header
            // checkbox is left as it was rather than set to checked.
            OnlineMetersModel nonChecked = models.FirstOrDefault(i => !i.IsSelected);
            if (nonChecked != null)
            {
                var headerCheckbox = GrdMeters.Columns[0].Header as CheckBox;
                headerCheckbox.IsChecked = false;
            }
        }
    }
}
