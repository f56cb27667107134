/*
 * Provides a row-count model for binding and the code-behind for a meter import view. The model
 * raises change notification through Caliburn.Micro when its count is set and formats the count as
 * text. The view loads its XAML and, when its items control changes size, walks the view models
 * the control holds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

using Microsoft.Win32;
using Caliburn.Micro;
using Telerik.Windows.Data;


using Osprey.Common.Interfaces;

namespace Osprey.Light.Client.Features.Meters
{
    /// <summary>
    /// Holds a row count; the constructor writes the field directly, so no notification is raised
    /// at construction.
    /// </summary>
    public class DownloadSizeModel : PropertyChangedBase
    {
        int _rows;

        public DownloadSizeModel(int rows)
        {
            _rows = rows;
        }

        public int Rows
        {
            get => _rows;
            set
            {
                _rows = value;
                // The lambda lets Caliburn.Micro take the property name from the expression; only
                // Rows is announced.
                NotifyOfPropertyChange<int>(() => Rows);
            }
        }
        public string RowsDisplay
        {
            // Built from the field on each read, so 250 gives "250 records".
            get => $"{_rows} records";
        }
    }

    /// <summary>
    /// Interaction logic for MeterImportDataView.xaml
    /// </summary>
    public partial class MeterImportDataView : UserControl
    {
        public MeterImportDataView()
        {
            // Builds the XAML tree, which must happen before named elements such as
            // HarmonicsItemsControl are used.
            InitializeComponent();
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private void UCScrollViewer_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private void ItemsControl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            foreach (object item in HarmonicsItemsControl.Items)
            {
                // Every item must be a Caliburn.Micro Screen or this cast throws
                // InvalidCastException; the as-cast below leaves uc null when the attached view is
                // not a UserControl.
                Screen vm = (Screen)item;
                UserControl uc = vm.GetView() as UserControl;
            }
        }
    }
}
