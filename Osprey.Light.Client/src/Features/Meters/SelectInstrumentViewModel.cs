/*
 * Dialog that picks a connected instrument, then one of its channels (index A or B), and hands the
 * pair to a caller-supplied callback. The view reads Instruments to fill the instrument list.
 * Setting Instrument raises a change on Meters, whose getter builds the free channels for it;
 * choosing a channel sets Meter, which drives CanSelect. Both list getters also preselect when a
 * single candidate remains, so reading them can change Instrument, Meter and the view's selection
 * and focus. Select closes the dialog before invoking OnSelect with the chosen pair.
 */
using Osprey.Light.Client.Interfaces;
using System;
using System.Linq;
using System.Collections.Generic;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.Configuration;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Shell;

namespace Osprey.Light.Client.Features.Meters
{
    public class SelectInstrumentViewModel : Screen
    {
        private Meter _instrument;
        private Tuple<Meter, MeterIndex> _meter;
        /// <summary>
        /// Lets legacy instruments through the filter in Instruments.
        /// </summary>
        private bool _showLegacy;
        /// <summary>
        /// When true, the workspace lookup in Instruments is skipped, so no frequency restriction
        /// applies.
        /// </summary>
        private bool _isCreate;
        /// <summary>
        /// When true, Instruments narrows its result to the registry's active meter.
        /// </summary>
        public bool _showOnlyActiveMeter;
        public SelectInstrumentViewModel(MeterPointRegistry meterPointRegistry,
            Action<Meter, MeterIndex> onSelect, bool showLegacy, bool isCreate, bool showOnlyActiveMeter = false)
        {
            MeterPointRegistry = meterPointRegistry;
            OnSelect = onSelect;
            _showLegacy = showLegacy;
            _isCreate = isCreate;
            _showOnlyActiveMeter = showOnlyActiveMeter;
        }

        public void Cancel()
        {
            TryClose();
        }

        public void Select()
        {
            // The dialog closes first and Meter is read afterwards, so a null Meter here would
            // fail on Item1.
            TryClose();

            if(OnSelect != null)
            {
                OnSelect(Meter.Item1, Meter.Item2);
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            DisplayName = Assets.Resources.ApplicationStrings.SelectInstrumentView_Title;
        }

        public IList<Meter> Instruments
        {
            get
            {
                bool VectoIIOnly = false;

                if (this._isCreate == false)
                {
                    // Walks from the shell to the active workspace, then its detail part, then the
                    // active configuration item. Each step casts whatever is currently shown.
                    ShellViewModel sh = IoC.Get<Osprey.Light.Client.Interfaces.IOspreyShell>() as ShellViewModel;
                    WorkspaceViewModel wvm = sh.ActiveItem as WorkspaceViewModel;
                    ConfigurationWrapperViewModel cwvm = wvm.DetailViewPart as ConfigurationWrapperViewModel;
                    if (cwvm.ActiveItem is ConfigurationWorkspaceViewModel)
                    {
                        ConfigurationWorkspaceViewModel c = cwvm.ActiveItem as ConfigurationWorkspaceViewModel;
                        // A configuration reporting 16.6 Hz or 400 Hz restricts the list to the
                        // types checked below.
                        VectoIIOnly = c.Is16_6Hertz || c.Is400Hertz;
                    }
                }
                List<Meter> result = MeterPointRegistry.FindConnectedMeters().Where(m =>
                {
                    bool mMeter = !m.IsLegacyInstrument || _showLegacy;
                    if(mMeter == true)
                    {
                        if(VectoIIOnly == true)
                        {
                            // Keeps VectoII, VectoIII, VectoTransient and ImpedoDuo and drops
                            // every other type. This check only applies after the legacy check has
                            // passed.
                            mMeter = !(m.MeterType != MeterTypeEnum.VectoII && m.MeterType != MeterTypeEnum.VectoIII &&
                                m.MeterType != MeterTypeEnum.VectoTransient) || m.MeterType == MeterTypeEnum.ImpedoDuo;
                        }
                    }
                    return mMeter;
                }
                ).ToList();


                // With a single candidate it is preselected, which also raises the Meters
                // notification for the channel list; one the active-meter filter below removes is
                // not.
                if (result.Count == 1 && (!_showOnlyActiveMeter || result[0].SerialNumber == MeterPointRegistry.ActiveMeter.SerialNumber))
                {
                    Instrument = result[0];
                }

                // This filter runs after the single-candidate preselect.
                if (_showOnlyActiveMeter)
                {
                    result = result.Where(a => a.SerialNumber == MeterPointRegistry.ActiveMeter.SerialNumber).ToList();
                }

                    return result;
            }
        }

        public Meter Instrument
        {
            get
            {
                return _instrument;
            }
            set
            {
                _instrument = value;
                // Meter is not cleared here; only the channel list is refreshed.
                NotifyOfPropertyChange(() => Meters);
            }
        }

        public IList<Tuple<Meter, MeterIndex>> Meters
        {
            get
            {
                if (Instrument == null)
                {
                    return null;
                }

                // Starts with both channels and removes each one already bound to a meter point of
                // this instrument.
                List<Tuple<Meter, MeterIndex>> meters = new List<Tuple<Meter, MeterIndex>>
                {
                    Tuple.Create(Instrument, MeterIndex.A),
                    Tuple.Create(Instrument, MeterIndex.B)
                };
                var meterPoints = MeterPointRegistry.FindMeterPointsForMeter(Instrument);

                foreach (var meterPoint in meterPoints)
                {
                    var index = MeterPointRegistry.FindMeterIndexForConnectedMeterPoint(meterPoint);
                    // Indices are compared as ints, so an index matching neither A nor B removes
                    // nothing.
                    var temp = meters.FirstOrDefault(pair => (int)pair.Item2 == index);
                    if (temp != null)
                        meters.Remove(temp);
                }

                // Only serial numbers beginning with "duo", in any letter case, keep channel B.
                // For example, "DUO123" keeps it and "X123" loses it.
                if (!Instrument.SerialNumber.ToLower().StartsWith("duo"))
                {
                    var temp = meters.FirstOrDefault(pair => pair.Item2 == MeterIndex.B);
                    if (temp != null)
                        meters.Remove(temp);
                }

                // A single remaining channel is chosen automatically: Meter is set, the list box
                // shows it as selected, and focus moves to the Select button on the UI thread.
                if (meters.Count == 1)
                {
                    Meter = meters[0];

                    ((this.GetView() as Telerik.Windows.Controls.RadWindow).Content as SelectInstrumentView).MeterList.SelectionHelper.SelectItems(meters);
                    Execute.OnUIThread(() => ((this.GetView() as Telerik.Windows.Controls.RadWindow).Content as SelectInstrumentView).Select.Focus());
                }

                return meters;
            }
        }

        public bool CanSelect
        {
            get
            {
                // True once a channel pair has been chosen, either by the user or by the
                // single-channel preselect in Meters.
                return this._meter != null;
            }
        }

        public Tuple<Meter, MeterIndex> Meter
        {
            get
            {
                return _meter;
            }
            set
            {
                _meter = value;
                NotifyOfPropertyChange(() => CanSelect);
            }
        }

        public Action<Meter, MeterIndex> OnSelect { get; private set; }
        private MeterPointRegistry MeterPointRegistry { get; set; }
    }
}
