/*
 * Collects the settings for a new measurement point on one meter, checks them as the user edits,
 * and sends them to MeterPointRegistry as a MeterPoint plus a MeteringConfigExt. On initialization
 * three service calls fill the topology, transducer and sensor-type lists one after another.
 * Defaults are then assigned through the property setters, so those setters also recompute labels,
 * rebuild sensor lists and set validity flags. Full-scale values are stored per unit of ratio and
 * scaled on read, so a ratio change rescales them with no write. Paired settings (wiring flag and
 * wiring id, the frequency flags, channel 4 linked to channels 1–3) are kept in step by their
 * setters. Create checks the flags and may ask for confirmation; DoCreate builds four-channel
 * arrays, and CreateAsync runs the registry's actions as a coroutine.
 */
using Caliburn.Micro;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Converters;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.Validation;
using Osprey.Light.Client.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Osprey.Light.Client.Framework.Validation.Attributes;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// Dialog model for creating a measurement point on one instrument. Options are loaded from the
    /// service on initialization, and the collected settings are sent to MeterPointRegistry.
    /// </summary>
    public class CreateMeterPointViewModel : NotifyDataErrorInfoModel
    {
        #region Fields

        /// <summary>
        /// Backing fields for the properties below. Most setters notify only on a real change; the
        /// exceptions are noted on the properties themselves.
        /// </summary>
        private string _meterPointName;
        private string _description;
        private int _voltageLevel;

        /// <summary>
        /// Full-scale values stored per unit of ratio. The ...ByRatio properties multiply them by
        /// VtRatio13, VtRatio4, CtRatio13 or CtRatio4 on read and divide by the same ratio on
        /// write.
        /// </summary>
        private double? _fullScaleVoltage13;
        private double? _fullScaleVoltage4;
        private double? _fullScaleCurrentSensor13;
        private double? _fullScaleCurrentSensor4;
        private double? _fullScaleCurrentTransducer13;
        private double? _fullScaleCurrentTransducer4;
        /// <summary>
        /// Validity flags for the six full-scale values. The Set...Valid helpers write them on
        /// every full-scale write, and Create reads them.
        /// </summary>
        private bool _isFullScaleVoltage13Valid;
        private bool _isFullScaleVoltage4Valid;
        private bool _isFullScaleCurrentSensor13Valid;
        private bool _isFullScaleCurrentSensor4Valid;
        private bool _isFullScaleCurrentTransducer13Valid;
        private bool _isFullScaleCurrentTransducer4Valid;
        /// <summary>
        /// Null until the second service call in LoadMetaDataAsync succeeds. The sensor type
        /// setters read it.
        /// </summary>
        private List<HarmonicLinearization> _transducerTypes = null;
        /// <summary>
        /// When false, Create skips the full-scale checks and DoCreate leaves the full-scale values
        /// unset.
        /// </summary>
        public bool EnableWriteFullScaleValues = true;
        public bool EnableReadFullScaleValues = true;

        private float? _declaredVoltage;
        private SupplyFrequenciesEnum _supplyFrequency;
        private int _topologyId;
        private int _deltaWiringId;
        private bool _isVoltageChannel4Linked;
        private float? _vtRatio13;

        private float? _vtRatio4;

        private int _current13SensorTypeId;
        private string _current13SensorTypeTooltip;
        private int _current4SensorTypeId;
        private string _current4SensorTypeTooltip;
        private float? _ctRatio13;

        private float? _ctRatio4;

        private int _derivedCurrentChannelId;
        /// <summary>
        /// Starts true, so the current checks in Create and the current arrays in DoCreate apply
        /// unless the user turns current off.
        /// </summary>
        private bool _isCurrentEnabled = true;
        private bool _isDifferenceValid;
        private string _voltageDifference;
        private string _secondaryVoltage;
        private bool _isSecondaryVoltageValid;
        private float? _ratedCurrent13;

        private float? _ratedCurrent4;

        /// <summary>
        /// Starts true while _deltaWiringId starts at 0, which already matches the three-wire
        /// equals id 0 mapping.
        /// </summary>
        private bool _isThreeWireV = true;
        private bool _invertcurrentChannel1;
        private bool _invertcurrentChannel2;
        private bool _invertcurrentChannel3;
        private bool _invertcurrentChannel4;
        private Meter _instrument;
        private bool _allow400Hz;
        private bool _allow_16_6Hz;
        private BindableCollection<HarmonicLinearization> _currentSensors13;
        private BindableCollection<HarmonicLinearization> _currentSensors4;
        private bool _duplicateV0ToV12;
        private bool _duplicateV0ToV3;
        /// <summary>
        /// Built lazily by DeltaWiringOptions on first read.
        /// </summary>
        private BindableCollection<DeltaWiringOption> _deltaWiringOptions;
        /// <summary>
        /// Written by RefreshAbilities' callback. While it is null, InsAbilities hands out an
        /// all-enabled instance.
        /// </summary>
        private InstrumentAbilities _insAbilities;
        private HarmonicLinearization _selectedCurrent13Sensor;
        private HarmonicLinearization _selectedCurrent4Sensor;
        /// <summary>
        /// Set only after a successful create, just before the dialog closes.
        /// </summary>
        public bool meterPointCreatedSuccess = false;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Called with the registry, busy watcher, meter and meter index. Service data is not
        /// loaded here; that starts in OnInitialize.
        /// </summary>
        public CreateMeterPointViewModel(MeterPointRegistry meterPointRegistry, IBusyWatcher busyWatcher,
            Meter instrument, MeterIndex meterIndex)
        {
            // Caliburn's IoC.BuildUp injects dependencies into this instance before any property
            // is touched.
            IoC.BuildUp(this);
            // The four lists are created once here and later only filled, so bindings keep the
            // same instances.
            Topologies = new BindableCollection<MeterPointTopology>();
            VoltageLevels = new BindableCollection<Tuple<int, string>>();
            CurrentSensorTypes = new BindableCollection<CurrentSensorType>();
            CurrentChannelDescriptors = new BindableCollection<CurrentChannelDescriptor>();
            DisplayName = ApplicationStrings.CreateMeterPointView_DisplayName;
            MeterPointRegistry = meterPointRegistry;
            BusyWatcher = busyWatcher;
            // The Instrument setter also sets Allow400Hz and Allow16_6Hz. It has to run before the
            // description and RefreshAbilities, because both read Instrument.
            Instrument = instrument;
            MeterIndex = meterIndex;
            InstrumentDescription = new MeterPointExtensionProperties().GetInstrumentDescription(Instrument, MeterIndex);
            // Starts the abilities request without waiting for it. InsAbilities stays all-enabled
            // until the callback runs.
            RefreshAbilities();
            // The ratio fields are still null at this point, so 660 * null is null and each setter
            // stores null / null = null. The full-scale values therefore start null and their
            // validity flags false. LoadMetaDataAsync later assigns the real defaults.
            FullScaleVoltage13ByRatio = (double?)(660 * VtRatio13);
            FullScaleVoltage4ByRatio = (double?)(660 * VtRatio13);
            if (IsCurrentEnabled)
            {
                // Multipliers for the default full-scale current: 6.5 for sensors and 1.5 for
                // transducers, per unit of CT ratio, the same figures LoadMetaDataAsync uses.
                var fs = 6.5;
                FullScaleCurrentSensor13ByRatio = (double?)(fs * CtRatio13);
                FullScaleCurrentSensor4ByRatio = (double?)(fs * CtRatio4);
                fs = 1.5;
                FullScaleCurrentTransducer13ByRatio = (double?)(fs * CtRatio13);
                FullScaleCurrentTransducer4ByRatio = (double?)(fs * CtRatio4);
            }
        }

        /// <summary>
        /// The call is asynchronous, so the abilities arrive after the constructor returns. An
        /// error or a null result falls back to everything enabled. Without an instrument Id no
        /// call is made.
        /// </summary>
        public void RefreshAbilities()
        {
            // Captured by the callback below, which fills it only after the call completes.
            InstrumentAbilities mInstrumentAbilities = null;
            var meterId = Instrument?.Id;
            if(meterId != null)
            {
                // WebServiceResult takes the service call and a completion callback; BeginExecute
                // starts it. The callback writes the field directly and then notifies
                // InsAbilities.
                new WebServiceResult<InstrumentAbilities>(s => s.GetInstrumentAbilities(meterId.Value), e =>
                {
                    // A failed call leaves the local null, so it reaches the fallback just as a
                    // null result does.
                    if (e.Error == null)
                    {
                        mInstrumentAbilities = e.Result;
                    }

                    if(mInstrumentAbilities == null)
                    {
                        mInstrumentAbilities = new InstrumentAbilities();
                        mInstrumentAbilities.EnableAll();
                    }

                    _insAbilities = mInstrumentAbilities;
                    NotifyOfPropertyChange(() => InsAbilities);
                }).BeginExecute();
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Full-scale checks apply only when full-scale values are written. Channel 4 voltage is
        /// checked only when it is not linked, and current values only when current is enabled. Any
        /// failed check asks the user to confirm and then saves anyway through the same DoCreate.
        /// </summary>
        public void Create()
        {
            // IsDifferenceValid is always required. IsSecondaryVoltageValid is not part of this
            // check. Example: with EnableWriteFullScaleValues true, channel 4 linked and current
            // disabled, only the difference and the channel 1–3 voltage flag decide the branch.
            if (IsDifferenceValid
                && (EnableWriteFullScaleValues == false ||
                    (IsFullScaleVoltage13Valid && (!IsVoltageChannel4Enabled || IsFullScaleVoltage4Valid) &&
                     (!IsCurrentEnabled || (IsFullScaleCurrentSensor13Valid && IsFullScaleCurrentSensor4Valid &&
                                           IsFullScaleCurrentTransducer13Valid &&
                                           IsFullScaleCurrentTransducer4Valid)))))
            {
                DoCreate();
            }
            else
            {
                // DoCreate is passed as the action for the confirm dialog, so this branch saves
                // nothing until that action runs.
                TelerikWindowManager.Confirm(ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm,
                    ApplicationStrings.ConfigurationWorkspaceViewModel_Message, DoCreate);
            }
        }

        private void DoCreate()
        {
            // Name, description, frequency, topology and level come straight from the properties.
            // The instrument's legacy flag and meter type travel with the point.
            var meterPoint = new MeterPoint
            {
                Name = MeterPointName,
                Description = Description,
                SupplyFrequency = SupplyFrequency,
                TopologyId = TopologyId,
                VoltageLevel = VoltageLevel,
                AttachedInstrumentIsLegacy = Instrument.IsLegacyInstrument,
                AttachedMeterType = Instrument.MeterType
            };

            // Channels 1–3 share one setting and channel 4 has its own. Index 3 of every
            // four-element array below is channel 4.
            var currentSensorTypes = new[]
            {
                (CurrentSensorTypes) Current13SensorTypeId, (CurrentSensorTypes) Current13SensorTypeId,
                (CurrentSensorTypes) Current13SensorTypeId, (CurrentSensorTypes) Current4SensorTypeId
            };

            // DeclaredVoltage is read with .Value, so it has to hold a value by this point.
            var meteringConfig = new MeteringConfigExt
            {
                DeclaredVoltage = DeclaredVoltage.Value,
                CurrentSensorTypes = currentSensorTypes
            };
            // The wiring flag is sent only for the delta topologies, 2 and 5.
            if(IsDelta)
            {
                meteringConfig.IsThreeWireV = IsThreeWireV;
            }
            // When channel 4 is linked, VtRatio4 was copied from VtRatio13, so all four entries
            // are equal. Example: VtRatio13 = 100 and VtRatio4 = 50 unlinked gives {100, 100, 100,
            // 50}.
            meteringConfig.VtRatios = new[] { VtRatio13.Value, VtRatio13.Value, VtRatio13.Value, VtRatio4.Value };
            // With current disabled, the rated currents, CT ratios and inversion flags are all
            // sent as null rather than as arrays.
            meteringConfig.RatedCurrents = IsCurrentEnabled ? new[] { RatedCurrent13.Value, RatedCurrent13.Value, RatedCurrent13.Value, RatedCurrent4.Value } : null;
            meteringConfig.CtRatios = IsCurrentEnabled ? new[] { CtRatio13.Value, CtRatio13.Value, CtRatio13.Value, CtRatio4.Value } : null;
            meteringConfig.InvertCurrentChannel = IsCurrentEnabled ? new[] { InvertCurrentChannel1, InvertCurrentChannel2, InvertCurrentChannel3, InvertCurrentChannel4 } : null;
            // The id comes from the CurrentChannelDescriptors list, whose Ids are CurrentChannel
            // values stored as int, so the cast restores the channel.
            meteringConfig.DerivedCurrentChannel = (CurrentChannel) DerivedCurrentChannelId;
            // Waveform compression is always requested.
            meteringConfig.CompressWaveForms = true;
            // The duplicate flags are sent only for topologies 3 and 4. Topology 1 forces them off
            // whatever the fields hold.
            if(EnableSinglePhaseOptions)
            {
                // Copied from the fields as they stand. The TopologyId setter clears both flags on
                // every topology change, so only values set after the last topology change are
                // sent.
                meteringConfig.DuplicateV0ToV12 = DuplicateV0ToV12;
                meteringConfig.DuplicateV0ToV3 = DuplicateV0ToV3;
            }

            if (TopologyId == 1)
            {
                meteringConfig.DuplicateV0ToV12 = false;
                meteringConfig.DuplicateV0ToV3 = false;
            }

            if (EnableWriteFullScaleValues)
            {
                // Dividing by the ratio again gives the per-ratio value that is sent. For example,
                // 66000 / 100 = 660. Every value read with .Value here must be non-null, which the
                // confirm path in Create does not guarantee.
                meteringConfig.FullScaleVoltage13 = FullScaleVoltage13ByRatio.Value / VtRatio13.Value;
                // Channel 4 divides by its own ratio. Example: FullScaleVoltage4ByRatio 33000 with
                // VtRatio4 50 sends 660.
                meteringConfig.FullScaleVoltage4 = FullScaleVoltage4ByRatio.Value / VtRatio4.Value;
                if(IsCurrentEnabled)
                {
                    // Sensor and transducer values both go out for each channel group, whichever
                    // sensor type is selected.
                    meteringConfig.FullScaleCurrentSensor13 = FullScaleCurrentSensor13ByRatio.Value / CtRatio13.Value;
                    meteringConfig.FullScaleCurrentSensor4 = FullScaleCurrentSensor4ByRatio.Value / CtRatio4.Value;
                    meteringConfig.FullScaleCurrentTransducer13 = FullScaleCurrentTransducer13ByRatio.Value / CtRatio13.Value;
                    meteringConfig.FullScaleCurrentTransducer4 = FullScaleCurrentTransducer4ByRatio.Value / CtRatio4.Value;
                }
            }

            // Each chosen sensor goes into the CS or CT slot that matches its InputType, and the
            // other slot stays unset. A selection is required here, because a null one throws on
            // InputType.
            if (IsCurrentEnabled)
            {
                // An InputType matching neither case leaves both linearization slots for that
                // channel group unset.
                switch (SelectedCurrent13Sensor.InputType)
                {
                    case HarmonicLinearization.InputTypes.CurrentSensor:
                        meteringConfig.CSLinearization = SelectedCurrent13Sensor;
                        break;
                    case HarmonicLinearization.InputTypes.CurrentTransducer:
                        meteringConfig.CTLinearization = SelectedCurrent13Sensor;
                        break;
                }

                switch (SelectedCurrent4Sensor.InputType)
                {
                    case HarmonicLinearization.InputTypes.CurrentSensor:
                        meteringConfig.CSLinearization4 = SelectedCurrent4Sensor;
                        break;
                    case HarmonicLinearization.InputTypes.CurrentTransducer:
                        meteringConfig.CTLinearization4 = SelectedCurrent4Sensor;
                        break;
                }
            }

            // Caliburn's IoC.BuildUp injects dependencies into both contracts before they are
            // passed to the registry.
            IoC.BuildUp(meterPoint);
            IoC.BuildUp(meteringConfig);
            // Run starts the coroutine and returns at once, so DoCreate ends before the registry
            // has answered.
            CreateAsync(meterPoint, meteringConfig).Run();
        }

        /// <summary>
        /// This is a Caliburn coroutine: each yielded action completes before the next step runs,
        /// so the result checks below see the Id that the registry set.
        /// </summary>
        private IEnumerable<IResult> CreateAsync(MeterPoint meterPoint, MeteringConfigExt meteringConfig)
        {
            // Marks the view busy while the registry works. RemoveWatch below runs only once every
            // yielded action has completed.
            BusyWatcher.AddWatch(false, 20 * 1000);
            // The name is changed in place, so the alerts below show it without apostrophes.
            // Description must be non-null here.
            meterPoint.Name = meterPoint.Name.Replace("'", "");
            // A description ending in "]" gets a newline appended, so "Feed [A]" is sent as "Feed
            // [A]\n".
            if (meterPoint.Description.EndsWith("]"))
                meterPoint.Description = meterPoint.Description + "\n";
            // The registry receives the meter, both contracts and the meter index as an int, and
            // returns its steps as Caliburn results. The existing comment below relies on it
            // writing the outcome into meterPoint.Id.
            var actions = MeterPointRegistry.CreateMeterPointAsync(Instrument, meterPoint, meteringConfig, (int) MeterIndex);
            // Yielding each action lets the coroutine runner finish it before asking for the next
            // one.
            foreach (IResult action in actions)
                yield return action;
            BusyWatcher.RemoveWatch();

            // An Id of -1 means the name already exists on the instrument. Any other non-zero Id
            // means success, which closes the dialog. An Id of 0 shows nothing and leaves the
            // dialog open.
            if (meterPoint.Id == -1)
            {
                TelerikWindowManager.Alert(ApplicationStrings.Error,
                    string.Format(ApplicationStrings.Configuration_CreateMeterPoint_Exists_Message, meterPoint.Name, Instrument.SerialNumber),
                    ApplicationStrings.OkButton);
            }
            else if (meterPoint.Id != 0)
            {
                TelerikWindowManager.Alert(ApplicationStrings.Done,
                    string.Format(ApplicationStrings.Configuration_CreateMeterPoint_Success_Message, meterPoint.Name, Instrument.SerialNumber),
                    ApplicationStrings.OkButton);
                // Set before TryClose, so code that runs when the dialog closes already sees the
                // success flag.
                meterPointCreatedSuccess = true;
                TryClose();
            }
        }

        /// <summary>
        /// Setting Current4SensorTypeId resets SelectedCurrent4Sensor to the first entry of the
        /// rebuilt list, so the copied sensor has to be assigned after it.
        /// </summary>
        public void CopyToChannel4()
        {
            // Assigned through the properties, so CtRatio4 and RatedCurrent4 run their own
            // validation and notification.
            CtRatio4 = CtRatio13;
            RatedCurrent4 = RatedCurrent13;
            Current4SensorTypeId = Current13SensorTypeId;
            SelectedCurrent4Sensor = SelectedCurrent13Sensor;
        }
        /// <summary>
        /// The calculator's result is applied only if it reports success when it deactivates.
        /// </summary>
        public void CTRatio13Calculate()
        {
            // A fresh window manager is created for each calculator dialog.
            var windowManager = new TelerikWindowManager();
            var viewModel = IoC.Get<RatioCalculatorViewModel>();
            // The handler is attached before ShowDialog so that it is in place when the calculator
            // deactivates. A cancelled calculator, with IsSuccess false, leaves CtRatio13 as it
            // was.
            viewModel.Deactivated += (s, e) =>
            {
                if (viewModel.IsSuccess)
                {
                    // Goes through the CtRatio13 setter, so the channel 1–3 full-scale displays
                    // rescale to the new ratio.
                    CtRatio13 = viewModel.Result;
                }
            };
            windowManager.ShowDialog(viewModel);
        }
        /// <summary>
        /// Same as CTRatio13Calculate, but the result goes into CtRatio4 and rescales the channel 4
        /// full-scale displays.
        /// </summary>
        public void CTRatio4Calculate()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = IoC.Get<RatioCalculatorViewModel>();
            viewModel.Deactivated += (s, e) =>
            {
                if (viewModel.IsSuccess)
                {
                    CtRatio4 = viewModel.Result;
                }
            };
            windowManager.ShowDialog(viewModel);
        }

        /// <summary>
        /// Closes without saving; meterPointCreatedSuccess stays false.
        /// </summary>
        public void Cancel()
        {
            TryClose();
        }

        /// <summary>
        /// The base initialization runs first. Loading then starts as a coroutine and is not waited
        /// on, so the lists fill after OnInitialize returns.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            LoadMetaDataAsync().Run();
        }

        /// <summary>
        /// The three service calls run one after another. Each later call and the default values
        /// run only if the previous call succeeded. A failed topology call still adds an empty
        /// range, so the list stays empty but usable.
        /// </summary>
        private IEnumerable<IResult> LoadMetaDataAsync()
        {
            // Shared by all three callbacks. Each callback overwrites it, and the check after each
            // yield reads the latest result.
            bool isOK = false;

            var result1 = new WebServiceResult<List<MeterPointTopology>>(
                s => s.GetMeterPointTopologies(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e.Error);
                    // The cast gives both branches of the conditional the same type, so AddRange
                    // accepts either the result list or the empty array.
                    Topologies.AddRange(isOK ? (IEnumerable<MeterPointTopology>)e.Result : new MeterPointTopology[0]);
                });
            // The coroutine resumes only after the callback above has run, so isOK already holds
            // this call's outcome.
            yield return result1;

            if (isOK == false)
            {
                yield break;
            }

            var result2 = new WebServiceResult<List<HarmonicLinearization>>(
                s => s.GetTransducerTypes(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e.Error);
                    if (isOK)
                    {
                        // ToList stores a separate list, which the sensor type setters filter by
                        // InputType.
                        TransducerTypes = e.Result.ToList();
                    }
                });

            yield return result2;

            if (isOK == false)
            {
                yield break;
            }

            var result3 = new WebServiceResult<List<CurrentSensorType>>(
                s => s.ListCurrentSensorTypes(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e.Error);
                    if (isOK)
                    {
                        // The "None" sensor type is left out of the choices.
                        var items = e.Result.Where(t => t.Name != "None").ToList();
                        // Added to the existing collection with no emptiness check, unlike the
                        // voltage levels and channel descriptors below.
                        CurrentSensorTypes.AddRange(items);
                    }
                });

            yield return result3;

            if (isOK == false)
            {
                yield break;
            }

            // Lists are filled only when empty, so initializing again does not duplicate entries.
            if (VoltageLevels.Count == 0)
                VoltageLevels.AddRange(CreateVoltageLevels());

            if (CurrentChannelDescriptors.Count == 0)
                CurrentChannelDescriptors.AddRange(CreateCurrentChannelDescriptors());

            // Ratios are assigned before the full-scale values because each full-scale setter
            // divides by the ratio current at that moment. With all ratios at 1 the defaults
            // become 660 V, 6.5 for sensors and 1.5 for transducers. This block runs only after
            // all three service calls succeeded, because the sensor type setters read
            // TransducerTypes.
            VoltageLevel = 11000;
            // Each assignment runs its setter. VoltageLevel and TopologyId recompute the
            // difference and secondary labels, and TopologyId also clears both duplicate flags.
            TopologyId = 1;
            // Goes through the radio-style flag, which sets SupplyFrequency and notifies all four
            // frequency flags.
            Is50Hertz= true;
            VtRatio13 = 1;
            VtRatio4 = 1;
            CtRatio13 = 1;
            CtRatio4 = 1;
            RatedCurrent13 = 1;
            RatedCurrent4 = 1;
            // Setting a sensor type id rebuilds that group's sensor list from TransducerTypes and
            // selects its first entry when the id is sensor or transducer, so TransducerTypes has
            // to be loaded by now.
            Current13SensorTypeId = 2;
            Current4SensorTypeId = 2;
            // Zero is not the copy id 4, so this assignment does not trigger CopyToChannel4.
            DerivedCurrentChannelId = 0;
            // With the ratios now 1, each full-scale setter stores the plain number: 660 * 1 =
            // 660, stored as 660 / 1 = 660, and the validity flag becomes true.
            FullScaleVoltage13ByRatio = (double?)(660 * VtRatio13);
            FullScaleVoltage4ByRatio = (double?)(660 * VtRatio4);
            FullScaleCurrentSensor13ByRatio = 6.5 * (double?)CtRatio13;
            FullScaleCurrentSensor4ByRatio = 6.5 * (double?)CtRatio4;
            FullScaleCurrentTransducer13ByRatio = 1.5 * (double?)CtRatio13;
            FullScaleCurrentTransducer4ByRatio = 1.5 * (double?)CtRatio4;
        }

        /// <summary>
        /// -1 becomes the "other" entry. Other levels are converted to engineering units, and
        /// trailing zeros and the point are trimmed, so "11.000" becomes "11" and "11.500" becomes
        /// "11.5".
        /// </summary>
        private IList<Tuple<int, string>> CreateVoltageLevels()
        {
            // The converter turns a number into number, prefix and unit strings, with the unit set
            // to the localized volt text.
            var converter = new EngineeringUnitsConverter { Unit = ApplicationStrings.Volt };
            var list = Osprey.Common.DataContracts.Constants.VoltageLevels.Select(e =>
            {
                // Tuple deconstruction needs all three parts, so the "other" entry supplies empty
                // prefix and unit strings.
                var (number, prefix, unit) = e != -1
                    ? converter.ConvertToStrings(e)
                    : Tuple.Create(ApplicationStrings.VoltageLevelOther, string.Empty, string.Empty);
                var text = $"{number.Trim().TrimEnd('0').TrimEnd('.')} {prefix}{unit}";
                // The outer Trim removes the trailing space left when prefix and unit are empty,
                // so the "other" entry shows only its text. Each tuple pairs the raw level with
                // its display text.
                return Tuple.Create(e, text.Trim());
            }).ToList();
            return list;
        }

        /// <summary>
        /// Returns an empty string when the id is unknown or the list is not loaded.
        /// </summary>
        private string GetCurrentSensorTypeUnit(int sensorTypeId)
        {
            // A linear search over the loaded sensor types; the first entry with a matching Id
            // wins.
            var type = CurrentSensorTypes == null
                ? null
                : CurrentSensorTypes.FirstOrDefault(s => s.Id == sensorTypeId);
            return type != null ? type.MeasurementUnit : string.Empty;
        }

        /// <summary>
        /// Any unknown id gets the no-current tooltip.
        /// </summary>
        private string GetCurrentSensorTypeTooltip(int sensorTypeId)
        {
            switch ((CurrentSensorTypes) sensorTypeId)
            {
                case Osprey.Common.DataContracts.CurrentSensorTypes.CurrentTransducer:
                    return ApplicationStrings.CurrentTransducerTooltip;

                case Osprey.Common.DataContracts.CurrentSensorTypes.CurrentSensor:
                    return ApplicationStrings.CurrentSensorTooltip;

                case Osprey.Common.DataContracts.CurrentSensorTypes.None:
                default:
                    return ApplicationStrings.NoneCurrentSensorTooltip;
            }
        }

        private IList<CurrentChannelDescriptor> CreateCurrentChannelDescriptors()
        {
            // Built in display order None, I1, I2, I3, I4. Each Id is the channel's enum value.
            return new List<CurrentChannelDescriptor>
            {
                new CurrentChannelDescriptor(CurrentChannel.None,
                    ApplicationStrings.CurrentChannel_None),
                new CurrentChannelDescriptor(CurrentChannel.I1,
                    ApplicationStrings.CurrentChannel_I1),
                new CurrentChannelDescriptor(CurrentChannel.I2,
                    ApplicationStrings.CurrentChannel_I2),
                new CurrentChannelDescriptor(CurrentChannel.I3,
                    ApplicationStrings.CurrentChannel_I3),
                new CurrentChannelDescriptor(CurrentChannel.I4,
                    ApplicationStrings.CurrentChannel_I4)
            };
        }

        /// <summary>
        /// IsThreeWireV and DeltaWiringId mirror each other: three-wire is id 0 and four-wire is id
        /// 1. Each setter writes the other's field directly rather than its property, so the two
        /// setters never call each other.
        /// </summary>
        public bool IsThreeWireV
        {
            get { return _isThreeWireV; }
            set
            {
                if (_isThreeWireV != value)
                {
                    _isThreeWireV = value;
                    NotifyOfPropertyChange(() => IsThreeWireV);
                }
                // Runs even when the value is unchanged, so a set always re-syncs the wiring id to
                // the flag.
                if (_isThreeWireV && _deltaWiringId != 0)
                {
                    _deltaWiringId = 0;
                    NotifyOfPropertyChange(() => DeltaWiringId);
                }
                else if (_isThreeWireV == false && _deltaWiringId != 1)
                {
                    _deltaWiringId = 1;
                    NotifyOfPropertyChange(() => DeltaWiringId);
                }
            }
        }
        /// <summary>
        /// Built once on first read. Its ids 0 and 1 match the DeltaWiringId mapping.
        /// </summary>
        public BindableCollection<DeltaWiringOption> DeltaWiringOptions
        {
            // Built on the first read and reused afterwards; nothing rebuilds it.
            get
            {
                if (_deltaWiringOptions == null)
                {
                    _deltaWiringOptions = new BindableCollection<DeltaWiringOption>();
                    _deltaWiringOptions.Add(
                        new DeltaWiringOption
                        {
                            Id = 0,
                            Name = ApplicationStrings.VoltageChannelsViewSetup_DeltaWiringThreeWire
                        });
                    _deltaWiringOptions.Add(
                        new DeltaWiringOption
                        {
                            Id = 1,
                            Name = ApplicationStrings.VoltageChannelsViewSetup_DeltaWiringFourWire
                        });
                }
                return _deltaWiringOptions;
            }
        }
        public int DeltaWiringId
        {
            get { return _deltaWiringId; }
            set
            {
                // The id is stored as given. Any value other than 1 counts as three-wire, so an id
                // of 2 stays 2 while IsThreeWireV reads true.
                if (_deltaWiringId != value)
                {
                    _deltaWiringId = value;
                    NotifyOfPropertyChange(() => DeltaWiringId);
                }
                if (value == 1 && _isThreeWireV)
                {
                    _isThreeWireV = false;
                    NotifyOfPropertyChange(() => IsThreeWireV);
                }
                else if (value != 1 && _isThreeWireV == false)
                {
                    _isThreeWireV = true;
                    NotifyOfPropertyChange(() => IsThreeWireV);
                }
            }
        }
        /// <summary>
        /// Topologies 2 and 5 are treated as delta.
        /// </summary>
        public bool IsDelta => _topologyId == 2 || _topologyId == 5;

        /// <summary>
        /// A magnitude above 15 fails, and exactly 15 still passes.
        /// </summary>
        private void SetVoltageDifferenceLabel()
        {
            // The helper returns the label text as Item1 and the number that is checked as Item2.
            // Example: Item2 = -15 passes and 15.1 fails.
            var result = DataContractHelper.CalculateVoltageDifference(DeclaredVoltage, VoltageLevel, TopologyId);
            VoltageDifference = result.Item1;
            if (Math.Abs(result.Item2) > 15)
            {
                IsDifferenceValid = false;
            }
            else
            {
                IsDifferenceValid = true;
            }
        }

        /// <summary>
        /// Only values strictly between 60 and 600 pass; 60 and 600 themselves fail.
        /// </summary>
        private void SetSecondaryVoltageLabel()
        {
            // Only VtRatio13 takes part, never VtRatio4. Example: Item2 = 61 passes and 600 fails.
            var result = DataContractHelper.CalculateSecondaryVoltage(VoltageLevel, VtRatio13, TopologyId);
            SecondaryVoltage = result.Item1;
            if (Math.Abs(result.Item2) >= 600 || Math.Abs(result.Item2) <= 60)
            {
                IsSecondaryVoltageValid = false;
            }
            else
            {
                IsSecondaryVoltageValid = true;
            }
        }

        /// <summary>
        /// A null value fails, because a lifted comparison with null is false. Zero and negative
        /// values fail too.
        /// </summary>
        private void SetFullScaleVoltage13Valid()
        {
            // The check reads the scaled value. A positive stored value times a positive ratio
            // stays positive, so the ratio does not change the outcome.
            if(FullScaleVoltage13ByRatio > 0)
            {
                IsFullScaleVoltage13Valid = true;
            }
            else
            {
                IsFullScaleVoltage13Valid = false;
            }
        }

        /// <summary>
        /// Same rule as channel 1–3. Create consults the result only when channel 4 is not linked.
        /// </summary>
        private void SetFullScaleVoltage4Valid()
        {
            if (FullScaleVoltage4ByRatio > 0)
            {
                IsFullScaleVoltage4Valid = true;
            }
            else
            {
                IsFullScaleVoltage4Valid = false;
            }
        }

        /// <summary>
        /// The four current helpers below apply the same positive-only rule to their own scaled
        /// values.
        /// </summary>
        private void SetFullScaleCurrentSensor13Valid()
        {
            if (FullScaleCurrentSensor13ByRatio > 0)
            {
                IsFullScaleCurrentSensor13Valid = true;
            }
            else
            {
                IsFullScaleCurrentSensor13Valid = false;
            }
        }

        private void SetFullScaleCurrentSensor4Valid()
        {
            if (FullScaleCurrentSensor4ByRatio > 0)
            {
                IsFullScaleCurrentSensor4Valid = true;
            }
            else
            {
                IsFullScaleCurrentSensor4Valid = false;
            }
        }

        private void SetFullScaleCurrentTransducer13Valid()
        {
            if (FullScaleCurrentTransducer13ByRatio > 0)
            {
                IsFullScaleCurrentTransducer13Valid = true;
            }
            else
            {
                IsFullScaleCurrentTransducer13Valid = false;
            }
        }

        private void SetFullScaleCurrentTransducer4Valid()
        {
            if (FullScaleCurrentTransducer4ByRatio > 0)
            {
                IsFullScaleCurrentTransducer4Valid = true;
            }
            else
            {
                IsFullScaleCurrentTransducer4Valid = false;
            }
        }

        /// <summary>
        /// Until the service answers, every read returns a new all-enabled instance that is not
        /// cached.
        /// </summary>
        public InstrumentAbilities InsAbilities
        {
            get
            {
                // Once the service has answered, the cached instance is returned every time.
                if (_insAbilities != null)
                {
                    return _insAbilities;
                }
                var abilities = new InstrumentAbilities();
                abilities.EnableAll();
                return abilities;
            }

            // Public setter that replaces the service result and notifies any binding.
            set
            {
                _insAbilities = value;
                NotifyOfPropertyChange(() => InsAbilities);
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Level paired with its display text, as built by CreateVoltageLevels.
        /// </summary>
        public BindableCollection<Tuple<int, string>> VoltageLevels { get; private set; }

        public BindableCollection<MeterPointTopology> Topologies { get; private set; }

        public BindableCollection<CurrentSensorType> CurrentSensorTypes { get; private set; }

        public BindableCollection<CurrentChannelDescriptor> CurrentChannelDescriptors { get; private set; }

        /// <summary>
        /// Set once in the constructor from the instrument and meter index.
        /// </summary>
        public string InstrumentDescription { get; set; }

        /// <summary>
        /// Required and at most 100 characters, through the attributes that the base model's
        /// validation reads.
        /// </summary>
        [CustomRequired]
        [StringLength(100)]
        public string MeterPointName
        {
            get { return _meterPointName; }
            set
            {
                if (_meterPointName != value)
                {
                    _meterPointName = value;
                    // CanCreate mirrors IsValid, so it is notified after each validated change.
                    ValidateNotifyOfPropertyChange(() => MeterPointName);
                    // CanCreate mirrors IsValid, so it is notified after each validated change.
                    NotifyOfPropertyChange(() => CanCreate);
                }
            }
        }

        /// <summary>
        /// Required and at most 2000 characters. CreateAsync appends a newline to a value ending in
        /// "]".
        /// </summary>
        [CustomRequired]
        [StringLength(2000)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    ValidateNotifyOfPropertyChange(() => Description);
                    NotifyOfPropertyChange(() => CanCreate);
                }
            }
        }

        /// <summary>
        /// Has no validation attribute. A change recomputes both labels, because both helpers take
        /// the level.
        /// </summary>
        public int VoltageLevel
        {
            get { return _voltageLevel; }
            set
            {
                if (_voltageLevel != value)
                {
                    _voltageLevel = value;
                    NotifyOfPropertyChange(() => VoltageLevel);
                    SetVoltageDifferenceLabel();
                    SetSecondaryVoltageLabel();
                }
            }
        }

        /// <summary>
        /// True only for topology 5. The TopologyId setter notifies it.
        /// </summary>
        public bool WarnDeltaWithPhaseCurrent
        {
            get { return _topologyId == 5; }
        }

        /// <summary>
        /// Plain flags with change guards. They are sent only for topologies 3 and 4, and every
        /// topology change clears them.
        /// </summary>
        public bool DuplicateV0ToV12
        {
            get { return _duplicateV0ToV12; }
            set
            {
                if(_duplicateV0ToV12 != value)
                {
                    _duplicateV0ToV12 = value;
                    NotifyOfPropertyChange(() => DuplicateV0ToV12);
                }
            }
        }
        public bool DuplicateV0ToV3
        {
            get { return _duplicateV0ToV3; }
            set
            {
                if (_duplicateV0ToV3 != value)
                {
                    _duplicateV0ToV3 = value;
                    NotifyOfPropertyChange(() => DuplicateV0ToV3);
                }
            }
        }
        /// <summary>
        /// Computed from the topology on each read. DoCreate uses it to decide whether the
        /// duplicate flags are sent.
        /// </summary>
        public bool EnableSinglePhaseOptions { get { return _topologyId == 3 || _topologyId == 4; } }

        /// <summary>
        /// The field holds the value per unit of ratio: the setter divides by VtRatio13 and the
        /// getter multiplies it back. With VtRatio13 = 1, setting 660 stores 660; changing
        /// VtRatio13 to 100 then shows 66000 without any write. The ratio must be set before this
        /// value, because a null ratio stores null.
        /// </summary>
        public double? FullScaleVoltage13ByRatio
        {
            get { return _fullScaleVoltage13 * VtRatio13; }
            set
            {
                // A null ratio stores null. A zero ratio makes the stored value infinite, or NaN
                // when the value is also zero.
                _fullScaleVoltage13 = value / VtRatio13;
                NotifyOfPropertyChange(() => FullScaleVoltage13ByRatio);
                // While linked, VtRatio4 equals VtRatio13, so channel 4 stores the same per-ratio
                // value.
                if(IsVoltageChannel4Linked)
                {
                    // Goes through the channel 4 setter, which divides by VtRatio4 and revalidates
                    // channel 4.
                    FullScaleVoltage4ByRatio = value;
                }

                SetFullScaleVoltage13Valid();
            }
        }

        /// <summary>
        /// Same per-ratio scheme as channel 1–3, using VtRatio4. Example: with VtRatio4 = 50,
        /// setting 33000 stores 660 and shows 33000.
        /// </summary>
        public double? FullScaleVoltage4ByRatio
        {
            get { return _fullScaleVoltage4 * VtRatio4; }
            set
            {
                _fullScaleVoltage4 = value / VtRatio4;
                NotifyOfPropertyChange(() => FullScaleVoltage4ByRatio);
                SetFullScaleVoltage4Valid();
            }
        }

        /// <summary>
        /// Stored per unit of CtRatio13. Example: with CtRatio13 = 200, setting 1300 stores 6.5;
        /// IsCurrentEnabled resetting the ratio to 1 then shows 6.5.
        /// </summary>
        public double? FullScaleCurrentSensor13ByRatio
        {
            get { return _fullScaleCurrentSensor13 * CtRatio13; }
            set
            {
                _fullScaleCurrentSensor13 = value / CtRatio13;
                NotifyOfPropertyChange(() => FullScaleCurrentSensor13ByRatio);
                SetFullScaleCurrentSensor13Valid();
            }
        }

        /// <summary>
        /// Channel 4 sensor full scale, stored per unit of CtRatio4.
        /// </summary>
        public double? FullScaleCurrentSensor4ByRatio
        {
            get { return _fullScaleCurrentSensor4 * CtRatio4; }
            set
            {
                _fullScaleCurrentSensor4 = value / CtRatio4;
                NotifyOfPropertyChange(() => FullScaleCurrentSensor4ByRatio);
                SetFullScaleCurrentSensor4Valid();
            }
        }

        /// <summary>
        /// Transducer full scale for channels 1–3, stored per unit of CtRatio13. Example: 1.5 at
        /// ratio 1 shows 300 once the ratio is 200.
        /// </summary>
        public double? FullScaleCurrentTransducer13ByRatio
        {
            get { return _fullScaleCurrentTransducer13 * CtRatio13; }
            set
            {
                _fullScaleCurrentTransducer13 = value / CtRatio13;
                NotifyOfPropertyChange(() => FullScaleCurrentTransducer13ByRatio);
                SetFullScaleCurrentTransducer13Valid();
            }
        }

        /// <summary>
        /// Channel 4 transducer full scale, stored per unit of CtRatio4.
        /// </summary>
        public double? FullScaleCurrentTransducer4ByRatio
        {
            get { return _fullScaleCurrentTransducer4 * CtRatio4; }
            set
            {
                _fullScaleCurrentTransducer4 = value / CtRatio4;
                NotifyOfPropertyChange(() => FullScaleCurrentTransducer4ByRatio);
                SetFullScaleCurrentTransducer4Valid();
            }
        }

        /// <summary>
        /// Required. A change recomputes only the difference label, because the secondary voltage
        /// does not depend on it.
        /// </summary>
        [CustomRequired]
        public float? DeclaredVoltage
        {
            get { return _declaredVoltage; }
            set
            {
                if (_declaredVoltage != value)
                {
                    _declaredVoltage = value;
                    ValidateNotifyOfPropertyChange(() => DeclaredVoltage);
                    NotifyOfPropertyChange(() => CanCreate);
                    SetVoltageDifferenceLabel();
                }
            }
        }

        /// <summary>
        /// The frequency flags act as radio buttons: only a true value changes the frequency, so
        /// clearing one never leaves no frequency set.
        /// </summary>
        public bool Is50Hertz
        {
            get { return SupplyFrequency == SupplyFrequenciesEnum.Hertz50; }
            set { if (value) SupplyFrequency = SupplyFrequenciesEnum.Hertz50; }
        }

        /// <summary>
        /// Same radio-style rule as Is50Hertz.
        /// </summary>
        public bool Is60Hertz
        {
            get { return SupplyFrequency == SupplyFrequenciesEnum.Hertz60; }
            set { if (value) SupplyFrequency = SupplyFrequenciesEnum.Hertz60; }
        }

        /// <summary>
        /// Compared against the raw value 400 through a cast.
        /// </summary>
        public bool Is400Hertz
        {
            get { return (int) SupplyFrequency == 400; }
            set { if (value) SupplyFrequency = (SupplyFrequenciesEnum) 400; }
        }

        /// <summary>
        /// Offered only when Allow16_6Hz is true, which the Instrument setter decides.
        /// </summary>
        public bool Is16_6Hertz
        {
            get { return SupplyFrequency == SupplyFrequenciesEnum.Hertz16_6; }
            set { if (value) SupplyFrequency = SupplyFrequenciesEnum.Hertz16_6; }
        }

        /// <summary>
        /// Both duplicate flags are written to their fields and then notified. Between the two
        /// branches below, every topology change clears them.
        /// </summary>
        public int TopologyId
        {
            get { return _topologyId; }
            set
            {
                if (_topologyId != value)
                {
                    _topologyId = value;
                    if (_topologyId == 1)
                    {
                        _duplicateV0ToV12 = false;
                        _duplicateV0ToV3 = false;
                    }
                    if (_topologyId == 3 || _topologyId == 4 || _topologyId != 1)
                    {
                        _duplicateV0ToV12 = false;
                        _duplicateV0ToV3 = false;
                    }
                    NotifyOfPropertyChange(() => DuplicateV0ToV12);
                    NotifyOfPropertyChange(() => DuplicateV0ToV3);

                    // The dependent computed flags are notified together, and both labels are
                    // recomputed because the helpers take the topology.
                    NotifyOfPropertyChange(() => TopologyId);
                    NotifyOfPropertyChange(() => EnableSinglePhaseOptions);
                    NotifyOfPropertyChange(() => WarnDeltaWithPhaseCurrent);
                    NotifyOfPropertyChange(() => IsDelta);
                    SetVoltageDifferenceLabel();
                    SetSecondaryVoltageLabel();
                }
            }
        }

        /// <summary>
        /// Both linking and unlinking copy the channel 1–3 ratio and full-scale value into channel
        /// 4. The ratio is copied first so that the full-scale setter divides by the new VtRatio4.
        /// </summary>
        public bool IsVoltageChannel4Linked
        {
            get { return _isVoltageChannel4Linked; }
            set
            {
                // No change guard: every set, even with the same value, copies the ratio and
                // full-scale value and revalidates channel 4.
                _isVoltageChannel4Linked = value;
                VtRatio4 = VtRatio13;
                FullScaleVoltage4ByRatio = FullScaleVoltage13ByRatio;
                NotifyOfPropertyChange(() => IsVoltageChannel4Linked);
                NotifyOfPropertyChange(() => IsVoltageChannel4Enabled);
                // Validation errors on the channel 4 fields refresh when the fields switch between
                // enabled and disabled.
                ValidateNotifyOfPropertyChange(() => VtRatio4);
                ValidateNotifyOfPropertyChange(() => FullScaleVoltage4ByRatio);
            }
        }

        public bool IsVoltageChannel4Enabled
        {
            // The inverse of the link flag, notified by the link setter. Create uses it to decide
            // whether channel 4 voltage is checked.
            get { return !IsVoltageChannel4Linked; }
        }

        /// <summary>
        /// The full-scale value is revalidated because its getter depends on this ratio. While
        /// channel 4 is linked the ratio is copied into it. The secondary voltage label depends on
        /// this ratio.
        /// </summary>
        [CustomRequired]
        public float? VtRatio13
        {
            get { return _vtRatio13; }
            set
            {
                if (_vtRatio13 != value)
                {
                    _vtRatio13 = value;
                    ValidateNotifyOfPropertyChange(() => VtRatio13);
                    ValidateNotifyOfPropertyChange(() => FullScaleVoltage13ByRatio);
                    NotifyOfPropertyChange(() => CanCreate);
                    if (IsVoltageChannel4Linked)
                    {
                        // Goes through the VtRatio4 setter, so a linked null ratio is only
                        // notified there and raises no required-field error.
                        VtRatio4 = value;
                    }
                    else if (VtRatio4 != null)
                    {
                        // An unlinked channel 4 ratio is revalidated too, so its validation
                        // refreshes with every channel 1–3 change.
                        ValidateNotifyOfPropertyChange(() => VtRatio4);
                    }
                    SetSecondaryVoltageLabel();
                }
            }
        }

        [CustomRequired]
        public float? VtRatio4
        {
            get { return _vtRatio4; }
            set
            {
                if (_vtRatio4 != value)
                {
                    _vtRatio4 = value;
                    // While channel 4 is linked, a null ratio is only notified, not validated, so
                    // the disabled field raises no required-field error.
                    if (IsVoltageChannel4Linked && VtRatio4 == null)
                    {
                        NotifyOfPropertyChange(() => VtRatio4);
                    }
                    else
                    {
                        ValidateNotifyOfPropertyChange(() => VtRatio4);
                    }
                    // The channel 4 full-scale value shown depends on this ratio, so it is
                    // revalidated with every ratio change.
                    ValidateNotifyOfPropertyChange(() => FullScaleVoltage4ByRatio);
                    NotifyOfPropertyChange(() => CanCreate);
                }
            }
        }

        /// <summary>
        /// Every set, on or off, resets both CT ratios to 1 and the derived channel to 0.
        /// Full-scale current values are stored per unit of ratio, so a value shown as 1300 at
        /// ratio 200 shows as 6.5 afterwards.
        /// </summary>
        public bool IsCurrentEnabled
        {
            get { return _isCurrentEnabled; }
            set
            {
                _isCurrentEnabled = value;
                // These go through the ratio setters, so the full-scale current displays are
                // notified as well.
                CtRatio13 = 1;
                CtRatio4 = 1;
                DerivedCurrentChannelId = 0;
                NotifyOfPropertyChange(() => IsCurrentEnabled);
                NotifyOfPropertyChange(() => IsCtRatioReadonly);
                NotifyOfPropertyChange(() => IsCurrentSensor13Enabled);
                NotifyOfPropertyChange(() => IsCurrentSensor13ReadOnly);
                NotifyOfPropertyChange(() => IsCurrentSensor4Enabled);
                NotifyOfPropertyChange(() => IsCurrentSensor4ReadOnly);
                NotifyOfPropertyChange(() => IsCurrentTransducer13Enabled);
                NotifyOfPropertyChange(() => IsCurrentTransducer13ReadOnly);
                NotifyOfPropertyChange(() => IsCurrentTransducer4Enabled);
                NotifyOfPropertyChange(() => IsCurrentTransducer4ReadOnly);
            }
        }

        /// <summary>
        /// The inverse of IsCurrentEnabled, notified by its setter.
        /// </summary>
        public bool IsCtRatioReadonly { get { return !IsCurrentEnabled; } }

        public bool IsCurrentSensor13Enabled
        {
            get
            {
                // True only when current is on and channels 1–3 use a sensor. The four Enabled
                // flags below follow the same pattern per channel group and input type.
                return IsCurrentEnabled && Current13SensorTypeId == (int)Osprey.Common.DataContracts.CurrentSensorTypes.CurrentSensor;
            }
        }

        public bool IsCurrentSensor4Enabled
        {
            get
            {
                return IsCurrentEnabled && Current4SensorTypeId == (int)Osprey.Common.DataContracts.CurrentSensorTypes.CurrentSensor;
            }
        }

        public bool IsCurrentTransducer13Enabled
        {
            get
            {
                return IsCurrentEnabled && Current13SensorTypeId == (int)Osprey.Common.DataContracts.CurrentSensorTypes.CurrentTransducer;
            }
        }

        public bool IsCurrentTransducer4Enabled
        {
            get
            {
                return IsCurrentEnabled && Current4SensorTypeId == (int)Osprey.Common.DataContracts.CurrentSensorTypes.CurrentTransducer;
            }
        }

        /// <summary>
        /// The ReadOnly flags are the inverses of the matching Enabled flags. They are notified
        /// alongside them by the IsCurrentEnabled and sensor type setters.
        /// </summary>
        public bool IsCurrentSensor13ReadOnly { get { return !IsCurrentSensor13Enabled; } }

        public bool IsCurrentSensor4ReadOnly { get { return !IsCurrentSensor4Enabled; } }

        public bool IsCurrentTransducer13ReadOnly { get { return !IsCurrentTransducer13Enabled; } }

        public bool IsCurrentTransducer4ReadOnly { get { return !IsCurrentTransducer4Enabled; } }

        /// <summary>
        /// Required. Sent for channels 1–3 only when current is enabled.
        /// </summary>
        [CustomRequired]
        public float? RatedCurrent13
        {
            get { return _ratedCurrent13; }
            set
            {
                if (_ratedCurrent13 != value)
                {
                    _ratedCurrent13 = value;
                    ValidateNotifyOfPropertyChange(() => RatedCurrent13);
                    NotifyOfPropertyChange(() => CanCreate);
                }
            }
        }

        /// <summary>
        /// It notifies even when the value is unchanged. A null value is only notified, not
        /// validated.
        /// </summary>
        [CustomRequired]
        public float? RatedCurrent4
        {
            get { return _ratedCurrent4; }
            set
            {
                if (_ratedCurrent4 != value)
                {
                    _ratedCurrent4 = value;
                }
                // Reads the property after the store, so the check sees the new value.
                if (RatedCurrent4 != null)
                {
                    ValidateNotifyOfPropertyChange(() => RatedCurrent4);
                }
                else
                {
                    NotifyOfPropertyChange(() => RatedCurrent4);
                }
                NotifyOfPropertyChange(() => CanCreate);
            }
        }

        /// <summary>
        /// The full-scale values are notified because their getters multiply by this ratio, so the
        /// shown values rescale with it.
        /// </summary>
        [CustomRequired]
        public float? CtRatio13
        {
            get => _ctRatio13;
            set
            {
                if (_ctRatio13 != value)
                {
                    _ctRatio13 = value;
                    ValidateNotifyOfPropertyChange(() => CtRatio13);
                    NotifyOfPropertyChange(() => FullScaleCurrentSensor13ByRatio);
                    NotifyOfPropertyChange(() => FullScaleCurrentTransducer13ByRatio);
                    NotifyOfPropertyChange(() => CanCreate);
                }
            }
        }

        /// <summary>
        /// It notifies even when the value is unchanged. A null value skips validation. The
        /// full-scale displays are notified because their getters multiply by this ratio.
        /// </summary>
        [CustomRequired]
        public float? CtRatio4
        {
            get => _ctRatio4;
            set
            {
                if (_ctRatio4 != value)
                {
                    _ctRatio4 = value;
                }
                // Checked after the store, so the new value decides between validating and only
                // notifying.
                if (CtRatio4 != null)
                {
                    ValidateNotifyOfPropertyChange(() => CtRatio4);
                }
                else
                {
                    NotifyOfPropertyChange(() => CtRatio4);
                } 
                NotifyOfPropertyChange(() => FullScaleCurrentSensor4ByRatio);
                NotifyOfPropertyChange(() => FullScaleCurrentTransducer4ByRatio);
                NotifyOfPropertyChange(() => CanCreate);
            }
        }

        /// <summary>
        /// No equality guard: setting the same id again rebuilds the sensor list and reselects its
        /// first entry. Ids other than sensor or transducer leave the previous list and selection
        /// as they were.
        /// </summary>
        public int Current13SensorTypeId
        {
            get { return _current13SensorTypeId; }
            set
            {
                _current13SensorTypeId = value;
                NotifyOfPropertyChange(() => Current13SensorTypeId);
                NotifyOfPropertyChange(() => CurrentRatio13Unit);
                NotifyOfPropertyChange(() => IsCurrentSensor13Enabled);
                NotifyOfPropertyChange(() => IsCurrentSensor13ReadOnly);
                NotifyOfPropertyChange(() => IsCurrentTransducer13Enabled);
                NotifyOfPropertyChange(() => IsCurrentTransducer13ReadOnly);
                // The tooltip follows the id, with unknown ids getting the no-current text.
                Current13SensorTypeTooltip = GetCurrentSensorTypeTooltip(value);
                switch (_current13SensorTypeId)
                {
                    case (int) Osprey.Common.DataContracts.CurrentSensorTypes.CurrentSensor:
                    {
                        // TransducerTypes must already be loaded and hold at least one entry of
                        // this input type. If it is null, Where throws; if it is empty, the [0]
                        // index throws.
                        var currentSensors =
                            TransducerTypes.Where(t => t.InputType == HarmonicLinearization.InputTypes.CurrentSensor);
                        CurrentSensors13 = new BindableCollection<HarmonicLinearization>(currentSensors);
                        SelectedCurrent13Sensor = CurrentSensors13[0];
                        break;
                    }
                    case (int) Osprey.Common.DataContracts.CurrentSensorTypes.CurrentTransducer:
                    {
                        var currentSensors =
                            TransducerTypes.Where(t => t.InputType == HarmonicLinearization.InputTypes.CurrentTransducer);
                        CurrentSensors13 = new BindableCollection<HarmonicLinearization>(currentSensors);
                        SelectedCurrent13Sensor = CurrentSensors13[0];
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Written only by the sensor type setter, through the private setter.
        /// </summary>
        public string Current13SensorTypeTooltip
        {
            get { return _current13SensorTypeTooltip; }
            private set
            {
                if (_current13SensorTypeTooltip != value)
                {
                    _current13SensorTypeTooltip = value;
                    NotifyOfPropertyChange(() => Current13SensorTypeTooltip);
                }
            }
        }

        /// <summary>
        /// Same as Current13SensorTypeId for channel 4. CopyToChannel4 sets it and then overrides
        /// the selection it makes.
        /// </summary>
        public int Current4SensorTypeId
        {
            get { return _current4SensorTypeId; }
            set
            {
                // No change guard here either, so repeating the id rebuilds the list and reselects
                // its first entry.
                _current4SensorTypeId = value;
                NotifyOfPropertyChange(() => Current4SensorTypeId);
                NotifyOfPropertyChange(() => CurrentRatio4Unit);
                NotifyOfPropertyChange(() => IsCurrentSensor4Enabled);
                NotifyOfPropertyChange(() => IsCurrentSensor4ReadOnly);
                NotifyOfPropertyChange(() => IsCurrentTransducer4Enabled);
                NotifyOfPropertyChange(() => IsCurrentTransducer4ReadOnly);
                Current4SensorTypeTooltip = GetCurrentSensorTypeTooltip(value);
                switch (_current4SensorTypeId)
                {
                    case (int)Osprey.Common.DataContracts.CurrentSensorTypes.CurrentSensor:
                    {
                        // As on channels 1–3, TransducerTypes must be loaded and hold an entry of
                        // this input type.
                        var currentSensors =
                            TransducerTypes.Where(t => t.InputType == HarmonicLinearization.InputTypes.CurrentSensor);
                        CurrentSensors4 = new BindableCollection<HarmonicLinearization>(currentSensors);
                        SelectedCurrent4Sensor = CurrentSensors4[0];
                        break;
                    }
                    case (int)Osprey.Common.DataContracts.CurrentSensorTypes.CurrentTransducer:
                    {
                        var currentSensors =
                            TransducerTypes.Where(t => t.InputType == HarmonicLinearization.InputTypes.CurrentTransducer);
                        CurrentSensors4 = new BindableCollection<HarmonicLinearization>(currentSensors);
                        SelectedCurrent4Sensor = CurrentSensors4[0];
                        break;
                    }
                }
            }
        }

        public string Current4SensorTypeTooltip
        {
            get { return _current4SensorTypeTooltip; }
            private set
            {
                if (_current4SensorTypeTooltip != value)
                {
                    _current4SensorTypeTooltip = value;
                    NotifyOfPropertyChange(() => Current4SensorTypeTooltip);
                }
            }
        }

        /// <summary>
        /// Looked up on every read. Empty until CurrentSensorTypes is loaded or when the id matches
        /// no entry.
        /// </summary>
        public string CurrentRatio13Unit
        {
            get { return GetCurrentSensorTypeUnit(Current13SensorTypeId); }
        }

        public string CurrentRatio4Unit
        {
            get { return GetCurrentSensorTypeUnit(Current4SensorTypeId); }
        }

        /// <summary>
        /// Id 4 copies the channel 1–3 current settings into channel 4 before the id is stored.
        /// </summary>
        public int DerivedCurrentChannelId
        {
            get { return _derivedCurrentChannelId; }
            set
            {
                if (value == 4)
                {
                    CopyToChannel4();
                }
                _derivedCurrentChannelId = value;
                NotifyOfPropertyChange(() => DerivedCurrentChannelId);
            }
        }

        /// <summary>
        /// Set once in the constructor. CreateAsync uses it to mark the view busy around the
        /// registry call.
        /// </summary>
        public IBusyWatcher BusyWatcher { get; private set; }

        /// <summary>
        /// Reads the base model's IsValid. The required fields' setters notify this property after
        /// each change.
        /// </summary>
        public bool CanCreate { get { return IsValid; } }

        /// <summary>
        /// Label text from the voltage difference helper; SetVoltageDifferenceLabel is its only
        /// writer.
        /// </summary>
        public string VoltageDifference
        {
            get { return _voltageDifference; }
            set
            {
                if (_voltageDifference != value)
                {
                    _voltageDifference = value;
                    NotifyOfPropertyChange(() => VoltageDifference);
                }
            }
        }

        /// <summary>
        /// Label text from the secondary voltage helper; SetSecondaryVoltageLabel is its only
        /// writer.
        /// </summary>
        public string SecondaryVoltage
        {
            get { return _secondaryVoltage; }
            set
            {
                if (_secondaryVoltage != value)
                {
                    _secondaryVoltage = value;
                    NotifyOfPropertyChange(() => SecondaryVoltage);
                }
            }
        }

        /// <summary>
        /// Written by SetFullScaleVoltage13Valid and read by Create. Public setters let bindings
        /// observe the state.
        /// </summary>
        public bool IsFullScaleVoltage13Valid
        {
            get { return _isFullScaleVoltage13Valid; }
            set
            {
                if (_isFullScaleVoltage13Valid != value)
                {
                    _isFullScaleVoltage13Valid = value;
                    NotifyOfPropertyChange(() => IsFullScaleVoltage13Valid);
                }
            }
        }

        public bool IsFullScaleVoltage4Valid
        {
            get { return _isFullScaleVoltage4Valid; }
            set
            {
                if (_isFullScaleVoltage4Valid != value)
                {
                    _isFullScaleVoltage4Valid = value;
                    NotifyOfPropertyChange(() => IsFullScaleVoltage4Valid);
                }
            }
        }

        public bool IsFullScaleCurrentSensor13Valid
        {
            get { return _isFullScaleCurrentSensor13Valid; }
            set
            {
                if (_isFullScaleCurrentSensor13Valid != value)
                {
                    _isFullScaleCurrentSensor13Valid = value;
                    NotifyOfPropertyChange(() => IsFullScaleCurrentSensor13Valid);
                }
            }
        }

        public bool IsFullScaleCurrentSensor4Valid
        {
            get { return _isFullScaleCurrentSensor4Valid; }
            set
            {
                if (_isFullScaleCurrentSensor4Valid != value)
                {
                    _isFullScaleCurrentSensor4Valid = value;
                    NotifyOfPropertyChange(() => IsFullScaleCurrentSensor4Valid);
                }
            }
        }

        public bool IsFullScaleCurrentTransducer13Valid
        {
            get { return _isFullScaleCurrentTransducer13Valid; }
            set
            {
                if (_isFullScaleCurrentTransducer13Valid != value)
                {
                    _isFullScaleCurrentTransducer13Valid = value;
                    NotifyOfPropertyChange(() => IsFullScaleCurrentTransducer13Valid);
                }
            }
        }
        public bool IsFullScaleCurrentTransducer4Valid
        {
            get { return _isFullScaleCurrentTransducer4Valid; }
            set
            {
                if (_isFullScaleCurrentTransducer4Valid != value)
                {
                    _isFullScaleCurrentTransducer4Valid = value;
                    NotifyOfPropertyChange(() => IsFullScaleCurrentTransducer4Valid);
                }
            }
        }
        /// <summary>
        /// Written by SetVoltageDifferenceLabel. It starts false, so Create asks for confirmation
        /// until the difference has been computed as valid.
        /// </summary>
        public bool IsDifferenceValid
        {
            get { return _isDifferenceValid; }
            set
            {
                if (_isDifferenceValid != value)
                {
                    _isDifferenceValid = value;
                    NotifyOfPropertyChange(() => IsDifferenceValid);
                }
            }
        }

        /// <summary>
        /// Written by SetSecondaryVoltageLabel. Create does not read it.
        /// </summary>
        public bool IsSecondaryVoltageValid
        {
            get { return _isSecondaryVoltageValid; }
            set
            {
                if (_isSecondaryVoltageValid != value)
                {
                    _isSecondaryVoltageValid = value;
                    NotifyOfPropertyChange(() => IsSecondaryVoltageValid);
                }
            }
        }

        /// <summary>
        /// No change guard: every set notifies. The four inversion flags are sent as one array, and
        /// only when current is enabled.
        /// </summary>
        public bool InvertCurrentChannel1
        {
            get { return _invertcurrentChannel1; }
            set
            {
                _invertcurrentChannel1 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel1);
            }
        }

        public bool InvertCurrentChannel2
        {
            get { return _invertcurrentChannel2; }
            set
            {
                _invertcurrentChannel2 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel2);
            }
        }

        public bool InvertCurrentChannel3
        {
            get { return _invertcurrentChannel3; }
            set
            {
                _invertcurrentChannel3 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel3);
            }
        }

        public bool InvertCurrentChannel4
        {
            get { return _invertcurrentChannel4; }
            set
            {
                _invertcurrentChannel4 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel4);
            }
        }

        /// <summary>
        /// Replaced by a new collection whenever the channel 1–3 sensor type id is set to sensor or
        /// transducer.
        /// </summary>
        public BindableCollection<HarmonicLinearization> CurrentSensors13
        {
            get { return _currentSensors13; }
            set
            {
                _currentSensors13 = value;
                NotifyOfPropertyChange(() => CurrentSensors13);
            }
        }

        /// <summary>
        /// Read by DoCreate, which files it as the CS or CT linearization by its InputType.
        /// </summary>
        public HarmonicLinearization SelectedCurrent13Sensor
        {
            get { return _selectedCurrent13Sensor; }
            set
            {
                _selectedCurrent13Sensor = value;
                NotifyOfPropertyChange(() => SelectedCurrent13Sensor);
            }
        }

        public BindableCollection<HarmonicLinearization> CurrentSensors4
        {
            get { return _currentSensors4; }
            set
            {
                _currentSensors4 = value;
                NotifyOfPropertyChange(() => CurrentSensors4);
            }
        }

        /// <summary>
        /// Read by DoCreate for the channel 4 linearization slots. CopyToChannel4 assigns it after
        /// the sensor type id.
        /// </summary>
        public HarmonicLinearization SelectedCurrent4Sensor
        {
            get { return _selectedCurrent4Sensor; }
            set
            {
                _selectedCurrent4Sensor = value;
                NotifyOfPropertyChange(() => SelectedCurrent4Sensor);
            }
        }

        /// <summary>
        /// Set once in the constructor. CreateAsync hands it the contracts to create.
        /// </summary>
        private MeterPointRegistry MeterPointRegistry { get; set; }

        /// <summary>
        /// 400 Hz and 16.6 Hz are allowed only for the three listed meter types. The instrument
        /// must be non-null.
        /// </summary>
        private Meter Instrument
        {
            get { return _instrument; }
            set
            {
                _instrument = value;
                // Both flags get the same value from one expression, so 400 Hz and 16.6 Hz are
                // always allowed together.
                Allow400Hz = Allow16_6Hz = _instrument.MeterType == Osprey.Common.DataContracts.MeterTypeEnum.VectoII ||
                                           _instrument.MeterType == Osprey.Common.DataContracts.MeterTypeEnum.VectoIII ||
                                           _instrument.MeterType == Osprey.Common.DataContracts.MeterTypeEnum.VectoTransient;
            }
        }
        
        public bool Allow400Hz
        {
            get { return _allow400Hz; }
            set
            {
                _allow400Hz = value;
                NotifyOfPropertyChange(() => Allow400Hz);
            }
        }

        public bool Allow16_6Hz
        {
            get { return _allow_16_6Hz; }
            set
            {
                _allow_16_6Hz = value;
                NotifyOfPropertyChange(() => Allow16_6Hz);
            }
        }
        /// <summary>
        /// Passed to the description helper and, as an int, to the registry.
        /// </summary>
        private MeterIndex MeterIndex { get; set; }

        /// <summary>
        /// Any change notifies all four frequency flags so that the radio group refreshes together.
        /// </summary>
        private SupplyFrequenciesEnum SupplyFrequency
        {
            get { return _supplyFrequency; }
            set
            {
                if (_supplyFrequency != value)
                {
                    _supplyFrequency = value;
                    NotifyOfPropertyChange(() => Is50Hertz);
                    NotifyOfPropertyChange(() => Is60Hertz);
                    NotifyOfPropertyChange(() => Is400Hertz);
                    NotifyOfPropertyChange(() => Is16_6Hertz);
                }
            }
        }

        /// <summary>
        /// Private so that only LoadMetaDataAsync fills it. The sensor type setters read it.
        /// </summary>
        private List<HarmonicLinearization> TransducerTypes
        {
            get { return _transducerTypes; }
            set { _transducerTypes = value; }
        }

        /// <summary>
        /// Id holds the CurrentChannel value as an int, which DoCreate casts back.
        /// </summary>
        public class CurrentChannelDescriptor
        {
            public CurrentChannelDescriptor(CurrentChannel channel, string description)
            {
                // Stores the enum as its integer value, which is the form that
                // DerivedCurrentChannelId binds to.
                Id = (int)channel;
                Description = description;
            }

            public int Id { get; private set; }

            public string Description { get; private set; }
        }

        #endregion Properties
    }
}
