/*
 * Shows meters in a Telerik RadGridView and keeps the grid's column filters and bindings in step
 * with a shared meter point registry. The constructor subscribes to the registry's
 * PropertyChanged. Loaded and Unloaded then attach and detach that handler, and each relevant
 * registry change rebinds the grid. When the grid loads, the Connected and MeterType column
 * filters are seeded from registry settings. After that, the ShowOnlineOnly check box toggles the
 * Connected filter.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Interfaces;

namespace Osprey.Light.Client.Features.Meters
{
    public partial class MeterSelectorView
    {
        /// <summary>
        /// Shared registry taken from the container; its PropertyChanged subscription is held
        /// only while this view is loaded.
        /// </summary>
        private readonly MeterPointRegistry _meterPointRegistry;
        #region Construction and destruction

        public MeterSelectorView()
        {
            // Required to initialize variables
            InitializeComponent();

            _meterPointRegistry = IoC.Get<MeterPointRegistry>();
            _meterPointRegistry.PropertyChanged += _meterPointRegistry_PropertyChanged;
            Loaded += (s, e) =>
            {
                // Removing before adding leaves exactly one subscription even though the
                // constructor already added one. Without the removal, the first Loaded would
                // attach the handler twice and every change would rebind twice.
                _meterPointRegistry.PropertyChanged -= _meterPointRegistry_PropertyChanged;
                _meterPointRegistry.PropertyChanged += _meterPointRegistry_PropertyChanged;
            };
            Unloaded += (s, e) => _meterPointRegistry.PropertyChanged -= _meterPointRegistry_PropertyChanged;
        }

        #endregion

        #region Event handlers

        private void _meterPointRegistry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Three names are read from the registry's properties by expression, so they follow
            // the property names. "Connected" is matched as a plain string.
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.HasOnlineMeters)
                || e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ActiveMeterPoint)
                || e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ActiveMeter)
                || e.PropertyName == "Connected")
            {
                // Rebind makes the grid re-read rows and re-apply filters, so changed online or
                // active state shows up.
                GrdMeters.Rebind();
            }
        }

        private void OnImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            ErrorHelper.ShowErrorDialog(e.ErrorException);
        }

        #endregion

        private void GrdMeters_Loaded(object sender, RoutedEventArgs e)
        {
            var grid = sender as Telerik.Windows.Controls.RadGridView;
            // Suspend and Resume bracket the changes so the filter reports once. Adding true keeps
            // only rows whose Connected value is true, and Clear removes the column filter.
            var connected = grid.Columns["Connected"].ColumnFilterDescriptor;
            connected.SuspendNotifications();
            // The registry setting takes precedence. Otherwise the filter is cleared only when the
            // check box is unchecked, and a checked box leaves the filter as it is.
            if (_meterPointRegistry.ShowOnlyAttachedAndConnectedMeters)
            {
                connected.DistinctFilter.AddDistinctValue(true);
            }
            else if (!(ShowOnlineOnly.IsChecked.Value))
            {
                connected.DistinctFilter.Clear();
            }
            connected.ResumeNotifications();

            var meterType = grid.Columns["MeterType"].ColumnFilterDescriptor;
            meterType.SuspendNotifications();
            // Builds a list of allowed types: every MeterTypeEnum value is added except a hidden
            // Provo or Vecto. For example, with only HideVectoInstruments set, Provo and all other
            // types are added but Vecto is not, so Vecto rows drop out.
            if (_meterPointRegistry.HideProvoInstruments || _meterPointRegistry.HideVectoInstruments)
            {
                var enums = Enum.GetValues(typeof (MeterTypeEnum));
                foreach (var item in enums)
                {
                    if (((MeterTypeEnum)item == MeterTypeEnum.Provo && !_meterPointRegistry.HideProvoInstruments) ||
                        ((MeterTypeEnum)item == MeterTypeEnum.Vecto && !_meterPointRegistry.HideVectoInstruments) ||
                        ((MeterTypeEnum)item != MeterTypeEnum.Provo && (MeterTypeEnum)item != MeterTypeEnum.Vecto))
                    {
                        meterType.DistinctFilter.AddDistinctValue((MeterTypeEnum)item);
                    }
                }
            }
            else
            {
                meterType.DistinctFilter.Clear();
            } 
            meterType.ResumeNotifications();

            // Rebinding runs after both filters have resumed, so the grid applies both at once.
            grid.Rebind();

            DockingHelper.ResizeSelectors(this, sender as Telerik.Windows.Controls.RadGridView);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The bottom border is hidden while the registry limits the list to attached and
            // connected meters.
            if (_meterPointRegistry.ShowOnlyAttachedAndConnectedMeters)
            {
                BottomBorder.Visibility = Visibility.Collapsed;
            }
            else
            {
                BottomBorder.Visibility = Visibility.Visible;
            }

            // If we have "opposite" view innor left, update border
            if ((IoC.Get<IOspreyShell>() as ShellViewModel).ActiveItem.ControlsViewPart != null)
            {
                // A one-pixel bottom line is drawn only when the shell's active item has a
                // ControlsViewPart.
                BottomBorder.BorderThickness = new Thickness(0, 0, 0, 1);
            }
            else
            {
                BottomBorder.BorderThickness = new Thickness(0, 0, 0, 0);
            }
        }

        private void ShowOnlineOnly_Checked(object sender, RoutedEventArgs e)
        {
            var connected = GrdMeters.Columns["Connected"].ColumnFilterDescriptor;
            connected.SuspendNotifications();
            // Reading IsChecked, rather than assuming the box was checked, lets this handler set
            // either state: checked adds true to the Connected filter, unchecked clears it.
            if (ShowOnlineOnly.IsChecked.Value)
            {
                connected.DistinctFilter.AddDistinctValue(true);
            }
            else
            {
                connected.DistinctFilter.Clear();
            }
            connected.ResumeNotifications();

            GrdMeters.Rebind();
        }
    }
}
