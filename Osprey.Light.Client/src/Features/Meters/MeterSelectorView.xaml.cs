using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Meters
{
    public partial class MeterSelectorView
    {
        /// <summary>
        /// Resolved through the IoC container rather than injected, because the view is created by
        /// XAML and has no importing constructor.
        /// </summary>
        private readonly MeterPointRegistry _meterPointRegistry;

        public MeterSelectorView()
        {
            InitializeComponent();
            _meterPointRegistry = IoC.Get<MeterPointRegistry>();
            // The handler is held only while this view is loaded, so the registry does not keep a
            // closed view alive.
            _meterPointRegistry.PropertyChanged += _meterPointRegistry_PropertyChanged;
            Loaded += (s, e) =>
            {
                _meterPointRegistry.PropertyChanged -= _meterPointRegistry_PropertyChanged;
                _meterPointRegistry.PropertyChanged += _meterPointRegistry_PropertyChanged;
            };
            Unloaded += (s, e) => _meterPointRegistry.PropertyChanged -= _meterPointRegistry_PropertyChanged;

        }

        /// <summary>
        /// Rebinds the grid whenever a registry property changes that affects which rows pass the
        /// Connected and MeterType column filters.
        /// </summary>
        void _meterPointRegistry_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if((e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.HasOnlineMeters)) ||
                (e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ActiveMeterPoint)) ||
                (e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ActiveMeter)) ||
                (e.PropertyName == "Connected"))
            {
                GrdMeters.Rebind();
            }

            // ShowOnline and ShowHMILinks are handled separately from the properties above, but
            // they trigger the same rebind.
            if ((e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ShowOnline)) ||
                (e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ShowHMILinks)))
            {
                GrdMeters.Rebind();
            }
        }

        private void OnImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            ErrorHelper.ShowErrorDialog(e.ErrorException);
        }

        /// <summary>
        /// Applies the initial column filters once the grid exists. The Connected and MeterType
        /// columns are looked up by the UniqueName values set in the XAML, so renaming either
        /// column there breaks these lookups.
        /// </summary>
        private void GrdMeters_Loaded(object sender, RoutedEventArgs e)
        {
            var grid = sender as RadGridView;
            var connectedFilter = grid.Columns["Connected"];
            var connectedFilterDescriptor = connectedFilter.ColumnFilterDescriptor;
            // Notifications are suspended while distinct values are added or cleared, so the grid
            // filters once on resume instead of once per change.
            connectedFilterDescriptor.SuspendNotifications();
            // When the registry is limited to attached and connected meters, only rows whose
            // Connected value is true are shown, whatever the checkbox says.
            if(_meterPointRegistry.ShowOnlyAttachedAndConnectedMeters)
            {
                connectedFilterDescriptor.DistinctFilter.AddDistinctValue(true);
            }
            else if(!ShowOnlineOnly.IsChecked.Value)
            {
                connectedFilterDescriptor.DistinctFilter.Clear();
            }
            connectedFilterDescriptor.ResumeNotifications();

            var meterTypeFilter = grid.Columns["MeterType"];
            var meterTypeFilterDescriptor = meterTypeFilter.ColumnFilterDescriptor;
            meterTypeFilterDescriptor.SuspendNotifications();
            // The MeterType filter is a whitelist. Every enum value is added except the hidden
            // ones, so with Provo hidden, all types other than Provo remain visible.
            if(_meterPointRegistry.HideProvoInstruments || _meterPointRegistry.HideVectoInstruments)
            {
                foreach(MeterTypeEnum mte in Enum.GetValues(typeof(MeterTypeEnum)))
                {
                    // HideVectoInstruments controls the MeterTypeEnum.Vecto value.
                    if(!((mte == MeterTypeEnum.Provo && _meterPointRegistry.HideProvoInstruments) ||
                        (mte == MeterTypeEnum.Vecto && _meterPointRegistry.HideVectoInstruments)))
                    {
                        meterTypeFilterDescriptor.DistinctFilter.AddDistinctValue(mte);
                    }
                }
            }
            else
            {
                meterTypeFilterDescriptor.DistinctFilter.Clear();
            }
            meterTypeFilterDescriptor.ResumeNotifications();

            grid.Rebind();
        }

        /// <summary>
        /// The checkbox sits inside BottomBorder, so collapsing the border also hides the
        /// online-only toggle when the registry already forces connected-only.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_meterPointRegistry.ShowOnlyAttachedAndConnectedMeters)
            {
                // Hide the bottom border line on the grid of the MeterSelector view.
                BottomBorder.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Show the bottom border line on the grid of the MeterSelector view.
                BottomBorder.Visibility = Visibility.Visible;
            }

            // Assumes the shell service is a ShellViewModel with an active item. If the cast
            // yields null or ActiveItem is null, this throws.
            var shell = IoC.Get<Osprey.Light.Client.Interfaces.IOspreyShell>() as Shell.ShellViewModel;
            if (shell.ActiveItem.ControlsViewPart != null)
            {
                // A one-pixel bottom line is drawn only when the active item has a controls part
                // below the selector.
                BottomBorder.BorderThickness = new Thickness(0, 0, 0, 1);
            }
            else
            {
                BottomBorder.BorderThickness = new Thickness(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Handles both Checked and Unchecked. A checked box limits rows to Connected == true, and
        /// an unchecked box removes every Connected filter value.
        /// </summary>
        private void ShowOnlineOnly_Checked(object sender, RoutedEventArgs e)
        {
            var connectedFilter = GrdMeters.Columns["Connected"];
            var connectedFilterDescriptor = connectedFilter.ColumnFilterDescriptor;
            
            connectedFilterDescriptor.SuspendNotifications();
            if (ShowOnlineOnly.IsChecked.Value)
            {
                connectedFilterDescriptor.DistinctFilter.AddDistinctValue(true);
            }
            else
            {
                connectedFilterDescriptor.DistinctFilter.Clear();
            }
            connectedFilterDescriptor.ResumeNotifications();

            GrdMeters.Rebind();
        }
    }
}
