/*
 * Shows the registry's meter points in a Telerik grid and keeps the grid's filters in step with
 * registry settings and the online-only check box. The registry is taken from the IoC container in
 * the constructor, and its PropertyChanged events drive rebinds. The grid's Loaded handler applies
 * the Connected and AttachedMeterType column filters, while the check box handler reapplies only
 * the Connected filter. Each filter change is wrapped in SuspendNotifications and
 * ResumeNotifications, then the grid is rebound and the selector resized by DockingHelper.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using Caliburn.Micro;
using Osprey.Light.Client.Framework;
using Osprey.Common.DataContracts;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Features.MeterPoints.Interfaces;
using Osprey.Light.Client.Interfaces;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// Description for MeterPointSelectorView.
    /// </summary>
    public partial class MeterPointSelectorView : UserControl, IMeterPointSelectorView
    {
        private readonly MeterPointRegistry _meterPointRegistry;

        /// <summary>
        /// Initializes a new instance of the MeterPointSelectorView class.
        /// </summary>
        public MeterPointSelectorView()
        {
            InitializeComponent();

            _meterPointRegistry = IoC.Get<MeterPointRegistry>();

            _meterPointRegistry.PropertyChanged += _meterPointRegistry_PropertyChanged;
        }

        /// <summary>
        /// Rebinds the grid when any of the listed registry properties changes, or when a property
        /// named "Connected" is reported; other property names are ignored.
        /// </summary>
        private void _meterPointRegistry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.HasOnlineMeters) ||
                e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ActiveMeterPoint) ||
                e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ActiveMeter) ||
                e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.HasActiveMeterPoint) ||
                e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.HasOnlineMeterPoints) ||
                e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.MeterPoints) ||
                e.PropertyName == "Connected")
            {
                GrdMeterPoints.Rebind();
            }
        }

        private void OnImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            ErrorHelper.ShowErrorDialog(e.ErrorException);
        }

        private void GrdMeterPoints_Loaded(object sender, RoutedEventArgs e)
        {
            RadGridView gridView = sender as RadGridView;

            // Apply IsConnected filter
            IColumnFilterDescriptor columnFilterDescriptor = gridView.Columns["Connected"].ColumnFilterDescriptor;
            // Suspending notifications lets the distinct-value change apply as one update when
            // ResumeNotifications runs.
            columnFilterDescriptor.SuspendNotifications();

            // In only-attached-and-connected mode, just connected rows pass. Otherwise an
            // unchecked online-only box clears the filter, and a checked one leaves whatever
            // values the filter already holds.
            if (_meterPointRegistry.ShowOnlyAttachedAndConnectedMeterPoints)
            {
                columnFilterDescriptor.DistinctFilter.AddDistinctValue(true);
            }
            else
            {
                if (!ShowOnlineOnly.IsChecked.Value)
                {
                    columnFilterDescriptor.DistinctFilter.Clear();
                }
            }

            columnFilterDescriptor.ResumeNotifications();

            // Apply MeterType filter
            IColumnFilterDescriptor columnFilterDescriptorMeterType = gridView.Columns["AttachedMeterType"].ColumnFilterDescriptor;
            columnFilterDescriptorMeterType.SuspendNotifications();

            // When either hide flag is set, the filter allows every MeterTypeEnum value except the
            // hidden ones. For example, HideVectoMeterPoints true and HideProvoMeterPoints false
            // adds Prov and every value that is neither Prov nor Vecto, but not Vecto. With
            // neither flag set, the filter is cleared so all types show.
            if (_meterPointRegistry.HideProvoMeterPoints || _meterPointRegistry.HideVectoMeterPoints)
            {
                foreach (MeterTypeEnum meterType in Enum.GetValues(typeof(MeterTypeEnum)))
                {
                    if ((meterType == MeterTypeEnum.Prov && !_meterPointRegistry.HideProvoMeterPoints) ||
                        (meterType == MeterTypeEnum.Vecto && !_meterPointRegistry.HideVectoMeterPoints) ||
                        (meterType != MeterTypeEnum.Prov && meterType != MeterTypeEnum.Vecto))
                    {
                        columnFilterDescriptorMeterType.DistinctFilter.AddDistinctValue(meterType);
                    }
                }
            }
            else
            {
                columnFilterDescriptorMeterType.DistinctFilter.Clear();
            }
                
            columnFilterDescriptorMeterType.ResumeNotifications();

            // The grid is rebound after both filters are set, so it shows the new filter state
            // before DockingHelper adjusts the selector's size.
            gridView.Rebind();

            DockingHelper.ResizeSelectors(this, sender as RadGridView);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The bottom border is hidden in only-attached-and-connected mode and shown otherwise.
            if (_meterPointRegistry.ShowOnlyAttachedAndConnectedMeterPoints)
                BottomBorder.Visibility = Visibility.Collapsed;
            else
                BottomBorder.Visibility = Visibility.Visible;

            // A one-pixel bottom line is drawn only when the shell's active item has a controls
            // view part; otherwise the border has zero thickness.
            if ((IoC.Get<IOspreyShell>() as Features.Shell.ShellViewModel).ActiveItem.ControlsViewPart != null)
                this.BottomBorder.BorderThickness = new Thickness(0,0,0,1.0);
            else
                this.BottomBorder.BorderThickness = new Thickness(0,0,0,0);
        }

        private void ShowOnlineOnly_Checked(object sender, RoutedEventArgs e)
        {
            IColumnFilterDescriptor columnFilterDescriptor = GrdMeterPoints.Columns["Connected"].ColumnFilterDescriptor;
            columnFilterDescriptor.SuspendNotifications();

            // IsChecked.Value is read, so this handler sets the filter for either check state:
            // true keeps only connected rows, and false clears the filter.
            if (ShowOnlineOnly.IsChecked.Value)
            {
                columnFilterDescriptor.DistinctFilter.AddDistinctValue(true);
            }
            else
            {
                columnFilterDescriptor.DistinctFilter.Clear();
            }

            columnFilterDescriptor.ResumeNotifications();

            GrdMeterPoints.Rebind();

            DockingHelper.ResizeSelectors(this, GrdMeterPoints);
        }
    }
}
