/*
 * Drives a dialog where the user picks a connected instrument and then one of its free slots, A or
 * B, and Select passes that pair to a caller-supplied callback. The Instruments getter filters the
 * registry's connected meters, and when exactly one remains it sets Instrument, whose setter makes
 * the view re-read Meters. The Meters getter lists the instrument's unused slots and, if only one
 * is left, selects it and focuses the Select button. Setting Meter re-raises CanSelect, which
 * gates Select.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Configuration;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Interfaces;
using Caliburn.Micro;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Meters
{
    public class SelectInstrumentViewModel : Screen
    {
        private MeterPointRegistry MeterPointRegistry { get; set; }
        private Meter _instrument;
        private Tuple<Meter, MeterIndex> _meter;
        private bool _showLegacy;
        private bool _isCreate;

        /// <summary>
        /// onSelect may be null; showLegacy admits legacy instruments, and isCreate skips the
        /// workspace check in Instruments.
        /// </summary>
        public SelectInstrumentViewModel(MeterPointRegistry meterPointRegistry, Action<Meter, MeterIndex> onSelect, bool showLegacy, bool isCreate)
        {
            MeterPointRegistry = meterPointRegistry;
            OnSelect = onSelect;
            _showLegacy = showLegacy;
            _isCreate = isCreate;
        }

        public void Cancel()
        {
            TryClose();
        }

        public void Select()
        {
            // The dialog closes before the callback runs; Meter is read here on the premise that
            // CanSelect only allowed Select once a slot was set.
            TryClose();
            if (OnSelect != null)
                OnSelect(Meter.Item1, Meter.Item2);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            DisplayName = ApplicationStrings.SelectInstrumentView_Title;
        }

        public IList<Meter> Instruments
        {
            get
            {
                // Outside create mode, a configuration workspace reporting Is16_6Hertz or
                // Is400Hertz restricts the list to VectoII and VectoII1A instruments.
                var vectoIIOnly = false;
                if (!_isCreate)
                {
                    // Requires the shell's active item to be a WorkspaceViewModel whose detail
                    // part is a ConfigurationWrapperViewModel.
                    var configurationWrapperViewModel = ((Caliburn.Micro.IoC.Get<IOspreyShell>() as ShellViewModel).ActiveItem as WorkspaceViewModel).DetailViewPart as ConfigurationWrapperViewModel;
                    if (configurationWrapperViewModel.ActiveItem is ConfigurationWorkspaceViewModel)
                    {
                        var configurationWorkspaceViewModel = configurationWrapperViewModel.ActiveItem as ConfigurationWorkspaceViewModel;
                        vectoIIOnly = configurationWorkspaceViewModel.Is16_6Hertz || configurationWorkspaceViewModel.Is400Hertz;
                    }
                }
                var connectedMeters = (from m in MeterPointRegistry.FindConnectedMeters()
                                       where !m.IsLegacyInstrument || _showLegacy
                                       where !vectoIIOnly || m.MeterType == MeterTypeEnum.VectoII || m.MeterType == MeterTypeEnum.VectoII1A
                                       select m).ToList();

                // A single candidate is chosen automatically, and choosing it also refreshes
                // Meters.
                if (connectedMeters.Count == 1)
                    Instrument = connectedMeters[0];

                return connectedMeters;
            }
        }

        public Meter Instrument
        {
            get { return _instrument; }
            set
            {
                _instrument = value;
                NotifyOfPropertyChange(() => Meters);
            }
        }

        public IList<Tuple<Meter, MeterIndex>> Meters
        {
            get
            {
                if (Instrument == null)
                    return null;

                // Starts with both slots and removes each slot already used by a meter point on
                // this instrument, matched by integer index.
                var meters = new List<Tuple<Meter, MeterIndex>> { Tuple.Create(Instrument, MeterIndex.A), Tuple.Create(Instrument, MeterIndex.B) };
                foreach (var connectedMeterPoint in MeterPointRegistry.FindMeterPointsForMeter(Instrument))
                {
                    var index = MeterPointRegistry.FindMeterIndexForConnectedMeterPoint(connectedMeterPoint);
                    var meter = meters.FirstOrDefault(pair => (int)pair.Item2 == index);
                    if (meter != null)
                        meters.Remove(meter);
                }
                // Only instruments whose serial number starts with duo, in any letter case, keep
                // slot B; for example, a non-duo instrument with a point on A ends with no slots.
                if (!Instrument.SerialNumber.ToLower().StartsWith("duo"))
                {
                    var meterB = meters.FirstOrDefault(pair => pair.Item2 == MeterIndex.B);
                    if (meterB != null)
                        meters.Remove(meterB);
                }

                // When one slot is left, it is selected for the user: Meter is set, the list
                // control highlights the slot and focus moves to Select on the UI thread. This
                // needs GetView to return a RadWindow hosting a SelectInstrumentView.
                if (meters.Count == 1)
                {
                    Meter = meters[0];

                    ((GetView() as RadWindow).Content as SelectInstrumentView).MeterList.SelectionHelper.SelectItems(meters);
                    Caliburn.Micro.Execute.OnUIThread(() => ((GetView() as RadWindow).Content as SelectInstrumentView).Select.Focus());
                }

                return meters;
            }
        }

        public bool CanSelect
        {
            get { return _meter != null; }
        }

        public Tuple<Meter, MeterIndex> Meter
        {
            get { return _meter; }
            set
            {
                _meter = value;
                // Re-raising CanSelect enables Select as soon as a slot is chosen.
                NotifyOfPropertyChange(() => CanSelect);
            }
        }

        public Action<Meter, MeterIndex> OnSelect { get; private set; }
    }
}
