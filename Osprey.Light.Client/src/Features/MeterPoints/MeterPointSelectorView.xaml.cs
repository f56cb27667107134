using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Features.MeterPoints.Interfaces;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// Interaction logic for MeterPointSelectorView.xaml
    /// </summary>

    public partial class MeterPointSelectorView : UserControl, IMeterPointSelectorView
    {
        private MeterPointRegistry _meterPointRegistry;
        public MeterPointSelectorView()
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
        /// Any registry change that can alter which rows exist or how they look rebinds the grid so
        /// filters and cell templates are evaluated again.
        /// </summary>
        private void _meterPointRegistry_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // "Connected" is compared as a literal string, not through PropertyHelper, so renaming
            // that property will not be caught here.
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.HasOnlineMeters) || e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ActiveMeterPoint) || e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ActiveMeter) || e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.HasActiveMeterPoint) || e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.HasOnlineMeterPoints) || e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.MeterPoints)|| e.PropertyName == "Connected")
            {
                GrdMeterPoints.Rebind();
            }
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ShowOnline) || e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ShowHMILinks))
            {
                GrdMeterPoints.Rebind();
            }
        }

        /// <summary>
        /// Shows an image load failure, with its original exception, in the error window, so a
        /// missing status icon surfaces as an error.
        /// </summary>
        private void OnImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            ErrorHelper.ShowErrorDialog(e.ErrorException);
        }

        /// <summary>
        /// Applies the initial filters once the grid and its columns exist; the column unique names
        /// must match the XAML.
        /// </summary>
        private void GrdMeterPoints_Loaded(object sender, RoutedEventArgs e)
        {
            RadGridView grid = sender as RadGridView;
            GridViewColumn connectedGridViewColumn = grid.Columns["Connected"];
            IColumnFilterDescriptor grdMeterPointsConnectedFilterDescriptor = connectedGridViewColumn.ColumnFilterDescriptor;

            // Notifications stay suspended while the distinct values change, so the grid refilters
            // once at Resume rather than per value.
            grdMeterPointsConnectedFilterDescriptor.SuspendNotifications();
            if (_meterPointRegistry.ShowOnlyAttachedAndConnectedMeterPoints)
            {
                grdMeterPointsConnectedFilterDescriptor.DistinctFilter.AddDistinctValue(true);
            }
            else
            {
                // The distinct filter is cleared only when the checkbox is unchecked, so an
                // online-only choice the user already made is kept.
                if (!ShowOnlineOnly.IsChecked.Value)
                    grdMeterPointsConnectedFilterDescriptor.DistinctFilter.Clear();
            }

            grdMeterPointsConnectedFilterDescriptor.ResumeNotifications();

            GridViewColumn attachedMeterTypeGridViewColumn = grid.Columns["AttachedMeterType"];
            IColumnFilterDescriptor attachedMeterTypeFilterDescriptor = attachedMeterTypeGridViewColumn.ColumnFilterDescriptor;

            attachedMeterTypeFilterDescriptor.SuspendNotifications();

            // The meter-type filter works by inclusion: every enum value is added except Provo or
            // Vecto when the registry hides it. Hiding neither clears the filter so all types
            // show.
            if (_meterPointRegistry.HideProvoMeterPoints || _meterPointRegistry.HideVectoMeterPoints)
            {
                foreach (MeterTypeEnum value in Enum.GetValues(typeof(MeterTypeEnum)))
                {
                    if ((value == MeterTypeEnum.Provo && !_meterPointRegistry.HideProvoMeterPoints) ||
                        (value == MeterTypeEnum.Vecto && !_meterPointRegistry.HideVectoMeterPoints) ||
                        (value != MeterTypeEnum.Provo && value != MeterTypeEnum.Vecto))
                    {
                        attachedMeterTypeFilterDescriptor.DistinctFilter.AddDistinctValue(value);
                    }
                }
            }
            else
            {
                attachedMeterTypeFilterDescriptor.DistinctFilter.Clear();
            }

            attachedMeterTypeFilterDescriptor.ResumeNotifications();
            // Pushes the grid's current selection into the registry after filtering; a null
            // selection also clears the active point.
            _meterPointRegistry.ActiveMeterPoint = (MeterPoint)GrdMeterPoints.SelectedItem;
            grid.Rebind();

            DockingHelper.ResizeSelectors(this, sender as RadGridView);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_meterPointRegistry.ShowOnlyAttachedAndConnectedMeterPoints)
            {
                BottomBorder.Visibility = Visibility.Collapsed;
            }
            else
            {
                BottomBorder.Visibility = Visibility.Visible;
            }

            var shell = IoC.Get<IOspreyShell>() as ShellViewModel;
            // Throws if the shell is not a ShellViewModel or has no active item.
            if (shell.ActiveItem.ControlsViewPart!=null)
            {
              BottomBorder.BorderThickness=new Thickness(0,0,0,1);
            }
            else
            {
                BottomBorder.BorderThickness = new Thickness(0, 0, 0, 0); 
            }
        }

        /// <summary>
        /// Handles both Checked and Unchecked, so the filter always follows the checkbox state.
        /// </summary>
        private void ShowOnlineOnly_Checked(object sender, RoutedEventArgs e)
        {
            GridViewColumn connectedGridViewColumn = GrdMeterPoints.Columns["Connected"];
            IColumnFilterDescriptor grdMeterPointsConnectedFilterDescriptor = connectedGridViewColumn.ColumnFilterDescriptor;

            grdMeterPointsConnectedFilterDescriptor.SuspendNotifications();

            if (ShowOnlineOnly.IsChecked.Value)
                grdMeterPointsConnectedFilterDescriptor.DistinctFilter.AddDistinctValue(true);
            else
                grdMeterPointsConnectedFilterDescriptor.DistinctFilter.Clear();

            grdMeterPointsConnectedFilterDescriptor.ResumeNotifications();
            GrdMeterPoints.Rebind();
            DockingHelper.ResizeSelectors(this, GrdMeterPoints);
        }
    }
}
