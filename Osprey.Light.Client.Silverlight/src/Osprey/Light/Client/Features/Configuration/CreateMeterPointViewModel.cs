/*
 * Collects the settings for a new meter point on an instrument and submits them to be created. On
 * initialization, LoadMetaDataAsync fetches topologies, transducer types and current sensor types
 * one after another, then builds the voltage-level and derived-channel lists and sets the defaults
 * through the property setters. The setters update one another: voltage level, topology, declared
 * voltage and the channel 1-3 VT ratio recompute the difference and secondary-voltage labels,
 * channel 4 mirrors or copies channel 1-3 values, and a sensor type id rebuilds its sensor list.
 * Create asks for confirmation when the voltage difference is out of range. DoCreate then builds a
 * MeterPoint and a four-channel MeteringConfigExt, and CreateAsync sends them through
 * MeterPointRegistry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Converters;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.Validation.Attributes;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// Every validated setter calls ValidateNotifyOfPropertyChange and then re-raises CanCreate, so
    /// the Create button follows the base class's IsValid state.
    /// </summary>
    public class CreateMeterPointViewModel : NotifyDataErrorInfoModel
    {
        /// <summary>
        /// Pairs a CurrentChannel value with a display text for the derived-channel picker; its Id
        /// is the enum's integer, which is what DerivedCurrentChannelId stores.
        /// </summary>
        public class CurrentChannelDescriptor
        {
            public CurrentChannelDescriptor(CurrentChannel channel, string description)
            {
                Id = (int)channel;
                Description = description;
            }

            public int Id { get; private set; }
            public string Description { get; private set; }
        }

        private string _name;
        private string _description;
        private int _voltageLevel;
        private float? _declaredVoltage;
        private SupplyFrequenciesEnum _supplyFrequency;
        private int _topologyId;
        private bool _isVoltageChannel4Linked;
        private float? _vtRatio13;
        private float? _vtRatio4;
        /// <summary>
        /// Current inputs start enabled, so at creation the rated-current, CT-ratio and inversion
        /// arrays are sent unless the user turns them off.
        /// </summary>
        private bool _isCurrentEnabled = true;
        private int _current13SensorTypeId;
        private string _current13SensorTypeTooltip;
        private int _current4SensorTypeId;
        private string _current4SensorTypeTooltip;
        private float? _ctRatio13;
        private float? _ctRatio4;
        private int _derivedCurrentChannelId;
        private bool _isDifferenceValid;
        private string _voltageDifference;
        private string _secondaryVoltage;
        private bool _isSecondaryVoltageValid;
        private float? _ratedCurrent13;
        private float? _ratedCurrent4;
        private bool _invertcurrentChannel1;
        private bool _invertcurrentChannel2;
        private bool _invertcurrentChannel3;
        private bool _invertcurrentChannel4;
        private Meter _instrument;
        private bool _allow400Hz;
        private bool _allow_16_6Hz;
        private BindableCollection<HarmonicLinearization> _currentSensors13;
        private BindableCollection<HarmonicLinearization> _currentSensors4;
        /// <summary>
        /// Stays null until LoadMetaDataAsync receives the transducer types; the sensor type id
        /// setters filter it and need it loaded first.
        /// </summary>
        private List<HarmonicLinearization> _transducerTypes;
        private HarmonicLinearization _selectedCurrent13Sensor;
        private HarmonicLinearization _selectedCurrent4Sensor;

        /// <summary>
        /// IoC.BuildUp runs first so injected members exist before anything else is set. The bound
        /// collections are created here so the view never sees null lists; LoadMetaDataAsync fills
        /// them later. The instrument must be non-null because its setter reads MeterType.
        /// </summary>
        public CreateMeterPointViewModel(MeterPointRegistry meterPointRegistry, IBusyWatcher busyWatcher, Meter instrument, MeterIndex meterIndex)
        {
            IoC.BuildUp(this);

            Topologies = new BindableCollection<MeterPointTopology>();
            VoltageLevels = new BindableCollection<Tuple<int, string>>();
            CurrentSensorTypes = new BindableCollection<CurrentSensorType>();
            CurrentChannelDescriptors = new BindableCollection<CurrentChannelDescriptor>();

            DisplayName = ApplicationStrings.CreateMeterPointView_DisplayName;

            MeterPointRegistry = meterPointRegistry;
            BusyWatcher = busyWatcher;

            Instrument = instrument;
            MeterIndex = meterIndex;

            // The instrument description is computed once from the instrument and meter index and
            // is not refreshed later.
            InstrumentDescription = new MeterPointExtensionProperties().GetInstrumentDescription(Instrument, MeterIndex);
        }

        public BindableCollection<Tuple<int, string>> VoltageLevels { get; private set; }
        public BindableCollection<MeterPointTopology> Topologies { get; private set; }
        public BindableCollection<CurrentSensorType> CurrentSensorTypes { get; private set; }
        public BindableCollection<CurrentChannelDescriptor> CurrentChannelDescriptors { get; private set; }

        public string InstrumentDescription { get; set; }

        [CustomRequired]
        [StringLength(100)]
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // Only a real change revalidates and re-raises CanCreate; assigning the same text
                // does nothing.
                if (_name != value)
                {
                    _name = value;
                    ValidateNotifyOfPropertyChange(() => Name);
                    NotifyOfPropertyChange(() => CanCreate);
                }
            }
        }

        [CustomRequired]
        [StringLength(2000)]
        public string Description
        {
            get
            {
                return _description;
            }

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

        public int VoltageLevel
        {
            get
            {
                return _voltageLevel;
            }

            set
            {
                if (_voltageLevel != value)
                {
                    _voltageLevel = value;
                    NotifyOfPropertyChange(() => VoltageLevel);

                    // A new voltage level changes both derived labels. The difference label also
                    // depends on declared voltage and topology, and the secondary label also
                    // depends on the VT ratio.
                    SetVoltageDifferenceLabel();
                    SetSecondaryVoltageLabel();
                }
            }
        }

        [CustomRequired]
        public float? DeclaredVoltage
        {
            get
            {
                return _declaredVoltage;
            }

            set
            {
                if (_declaredVoltage != value)
                {
                    _declaredVoltage = value;
                    // Only the difference label depends on declared voltage, so the
                    // secondary-voltage label is not recomputed here.
                    ValidateNotifyOfPropertyChange(() => DeclaredVoltage);
                    NotifyOfPropertyChange(() => CanCreate);
                    SetVoltageDifferenceLabel();
                }
            }
        }

        /// <summary>
        /// The four IsXxxHertz properties act as radio buttons over one SupplyFrequency. A setter
        /// acts only on true, so the false that a radio button gets when it is unchecked cannot
        /// clear the choice that another button just made.
        /// </summary>
        public bool Is50Hertz
        {
            get
            {
                return SupplyFrequency == SupplyFrequenciesEnum.Fifty;
            }

            set
            {
                if (value)
                {
                    SupplyFrequency = SupplyFrequenciesEnum.Fifty;
                }
            }
        }

        public bool Is60Hertz
        {
            get
            {
                return SupplyFrequency == SupplyFrequenciesEnum.Sixty;
            }

            set
            {
                if (value)
                {
                    SupplyFrequency = SupplyFrequenciesEnum.Sixty;
                }
            }
        }

        public bool Is400Hertz
        {
            get
            {
                // This compares the integer values of both sides, which gives the same result as
                // comparing the enum values directly.
                return (int)SupplyFrequency == (int)SupplyFrequenciesEnum.FourHundred;
            }

            set
            {
                if (value)
                {
                    SupplyFrequency = SupplyFrequenciesEnum.FourHundred;
                }
            }
        }

        public bool Is16_6Hertz
        {
            get
            {
                return SupplyFrequency == SupplyFrequenciesEnum.Seventeen;
            }

            set
            {
                if (value)
                {
                    SupplyFrequency = SupplyFrequenciesEnum.Seventeen;
                }
            }
        }

        public int TopologyId
        {
            get
            {
                return _topologyId;
            }

            set
            {
                if (_topologyId != value)
                {
                    _topologyId = value;
                    NotifyOfPropertyChange(() => TopologyId);

                    // A topology change recomputes both labels, because both helper calculations
                    // take TopologyId as an input.
                    SetVoltageDifferenceLabel();
                    SetSecondaryVoltageLabel();
                }
            }
        }

        public bool IsVoltageChannel4Linked
        {
            get
            {
                return _isVoltageChannel4Linked;
            }

            set
            {
                // The flag is set first so the assignment below sees the new state. VtRatio4 takes
                // the channel 1-3 ratio on either toggle, and the explicit revalidation refreshes
                // its error state even when the copy changed nothing.
                _isVoltageChannel4Linked = value;
                VtRatio4 = VtRatio13;
                NotifyOfPropertyChange(() => IsVoltageChannel4Linked);
                NotifyOfPropertyChange(() => IsVoltageChannel4Enabled);
                ValidateNotifyOfPropertyChange(() => VtRatio4);
            }
        }

        public bool IsVoltageChannel4Enabled
        {
            get
            {
                return !IsVoltageChannel4Linked;
            }
        }

        [CustomRequired]
        public float? VtRatio13
        {
            get
            {
                return _vtRatio13;
            }

            set
            {
                if (_vtRatio13 != value)
                {
                    _vtRatio13 = value;
                    ValidateNotifyOfPropertyChange(() => VtRatio13);
                    NotifyOfPropertyChange(() => CanCreate);

                    // When linked, channel 4 follows every change. When not linked, a filled
                    // channel-4 value is revalidated, because its validity can depend on the other
                    // ratio.
                    if (IsVoltageChannel4Linked)
                    {
                        VtRatio4 = value;
                    }
                    else if (VtRatio4 != null)
                    {
                        ValidateNotifyOfPropertyChange(() => VtRatio4);
                    }

                    // The secondary voltage is derived from the channel 1-3 ratio only, so the
                    // channel-4 ratio never changes this label.
                    SetSecondaryVoltageLabel();
                }
            }
        }

        [CustomRequired]
        public float? VtRatio4
        {
            get
            {
                return _vtRatio4;
            }

            set
            {
                if (_vtRatio4 != value)
                {
                    _vtRatio4 = value;
                    // A linked, empty channel-4 ratio only raises change notification, so no
                    // required-field error appears for a value the user cannot edit.
                    if (!IsVoltageChannel4Linked || VtRatio4.HasValue)
                    {
                        ValidateNotifyOfPropertyChange(() => VtRatio4);
                    }
                    else
                    {
                        NotifyOfPropertyChange(() => VtRatio4);
                    }

                    NotifyOfPropertyChange(() => CanCreate);
                }
            }
        }

        public bool IsCurrentEnabled
        {
            get
            {
                return _isCurrentEnabled;
            }

            set
            {
                // Any toggle resets both CT ratios to 1 and the derived channel to 0, so values
                // entered before the toggle are discarded.
                _isCurrentEnabled = value;
                CtRatio13 = 1f;
                CtRatio4 = 1f;
                DerivedCurrentChannelId = 0;
                NotifyOfPropertyChange(() => IsCurrentEnabled);
                // The CT ratio fields are read-only exactly when current is disabled.
                NotifyOfPropertyChange(() => IsCtRatioReadonly);
            }
        }

        public bool IsCtRatioReadonly
        {
            get
            {
                return !IsCurrentEnabled;
            }
        }

        [CustomRequired]
        public float? RatedCurrent13
        {
            get
            {
                return _ratedCurrent13;
            }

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

        [CustomRequired]
        public float? RatedCurrent4
        {
            get
            {
                return _ratedCurrent4;
            }

            set
            {
                // Unlike the channel 1-3 setter, this one always notifies and re-raises CanCreate,
                // even when the value is unchanged.
                if (_ratedCurrent4 != value)
                {
                    _ratedCurrent4 = value;
                }

                // Validation runs only for a non-null value; clearing the field only raises change
                // notification, so no required error is raised at that point.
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

        [CustomRequired]
        public float? CtRatio13
        {
            get
            {
                return _ctRatio13;
            }

            set
            {
                if (_ctRatio13 != value)
                {
                    _ctRatio13 = value;
                    ValidateNotifyOfPropertyChange(() => CtRatio13);
                    NotifyOfPropertyChange(() => CanCreate);
                }
            }
        }

        [CustomRequired]
        public float? CtRatio4
        {
            get
            {
                return _ctRatio4;
            }

            set
            {
                if (_ctRatio4 != value)
                {
                    _ctRatio4 = value;
                }

                // As with RatedCurrent4, a null channel-4 CT ratio is announced without
                // validation, and CanCreate is re-raised on every assignment.
                if (CtRatio4 != null)
                {
                    ValidateNotifyOfPropertyChange(() => CtRatio4);
                }
                else
                {
                    NotifyOfPropertyChange(() => CtRatio4);
                }

                NotifyOfPropertyChange(() => CanCreate);
            }
        }

        public int Current13SensorTypeId
        {
            get
            {
                return _current13SensorTypeId;
            }

            set
            {
                // The unit text is looked up from the id, so CurrentRatio13Unit is re-raised
                // together with the id. The tooltip is recomputed from the same id.
                _current13SensorTypeId = value;
                NotifyOfPropertyChange(() => Current13SensorTypeId);
                NotifyOfPropertyChange(() => CurrentRatio13Unit);
                Current13SensorTypeTooltip = GetCurrentSensorTypeTooltip(value);

                // Choosing a transducer or a sensor type replaces the sensor list with the
                // transducer types of the matching input type (CT or CS) and selects the first
                // one. This needs TransducerTypes to be loaded and to contain at least one
                // matching entry. Any other id leaves the current list and selection as they are.
                switch (_current13SensorTypeId)
                {
                    case (int)Osprey.Common.DataContracts.CurrentSensorTypes.CurrentTransducer:
                        var tt13 = TransducerTypes.Where(t => t.InputType == HarmonicLinearization.InputTypes.CT);
                        CurrentSensors13 = new BindableCollection<HarmonicLinearization>(tt13);
                        SelectedCurrent13Sensor = CurrentSensors13[0];
                        break;
                    case (int)Osprey.Common.DataContracts.CurrentSensorTypes.CurrentSensor:
                        var ss13 = TransducerTypes.Where(t => t.InputType == HarmonicLinearization.InputTypes.CS);
                        CurrentSensors13 = new BindableCollection<HarmonicLinearization>(ss13);
                        SelectedCurrent13Sensor = CurrentSensors13[0];
                        break;
                }
            }
        }

        public string Current13SensorTypeTooltip
        {
            get
            {
                return _current13SensorTypeTooltip;
            }

            private set
            {
                if (_current13SensorTypeTooltip != value)
                {
                    _current13SensorTypeTooltip = value;
                    NotifyOfPropertyChange(() => Current13SensorTypeTooltip);
                }
            }
        }

        public int Current4SensorTypeId
        {
            get
            {
                return _current4SensorTypeId;
            }

            set
            {
                // This mirrors Current13SensorTypeId for channel 4, filling CurrentSensors4 and
                // SelectedCurrent4Sensor instead.
                _current4SensorTypeId = value;
                NotifyOfPropertyChange(() => Current4SensorTypeId);
                NotifyOfPropertyChange(() => CurrentRatio4Unit);
                Current4SensorTypeTooltip = GetCurrentSensorTypeTooltip(value);

                switch (_current4SensorTypeId)
                {
                    case (int)Osprey.Common.DataContracts.CurrentSensorTypes.CurrentTransducer:
                        var tt4 = TransducerTypes.Where(t => t.InputType == HarmonicLinearization.InputTypes.CT);
                        CurrentSensors4 = new BindableCollection<HarmonicLinearization>(tt4);
                        SelectedCurrent4Sensor = CurrentSensors4[0];
                        break;
                    case (int)Osprey.Common.DataContracts.CurrentSensorTypes.CurrentSensor:
                        var ss4 = TransducerTypes.Where(t => t.InputType == HarmonicLinearization.InputTypes.CS);
                        CurrentSensors4 = new BindableCollection<HarmonicLinearization>(ss4);
                        SelectedCurrent4Sensor = CurrentSensors4[0];

                        break;
                }
            }
        }

        public string Current4SensorTypeTooltip
        {
            get
            {
                return _current4SensorTypeTooltip;
            }

            private set
            {
                if (_current4SensorTypeTooltip != value)
                {
                    _current4SensorTypeTooltip = value;
                    NotifyOfPropertyChange(() => Current4SensorTypeTooltip);
                }
            }
        }

        public string CurrentRatio13Unit
        {
            get
            {
                // Returns an empty string when the id matches no loaded sensor type, for example
                // before the types arrive.
                return GetCurrentSensorTypeUnit(Current13SensorTypeId);
            }
        }

        public string CurrentRatio4Unit
        {
            get
            {
                return GetCurrentSensorTypeUnit(Current4SensorTypeId);
            }
        }

        public int DerivedCurrentChannelId
        {
            get
            {
                return _derivedCurrentChannelId;
            }

            set
            {
                // Choosing 4 copies the channel 1-3 current settings onto channel 4 before the id
                // is stored. Any other value stores the id without touching channel 4.
                if (value == 4)
                {
                    CopyToChannel4();
                }

                _derivedCurrentChannelId = value;
                NotifyOfPropertyChange(() => DerivedCurrentChannelId);
            }
        }

        public IBusyWatcher BusyWatcher { get; private set; }

        public bool CanCreate
        {
            get
            {
                // Reflects only attribute validation through IsValid. The voltage-difference and
                // secondary-voltage checks are not part of it.
                return IsValid;
            }
        }

        public string VoltageDifference
        {
            get
            {
                return _voltageDifference;
            }

            set
            {
                if (_voltageDifference != value)
                {
                    _voltageDifference = value;
                    NotifyOfPropertyChange(() => VoltageDifference);
                }
            }
        }

        public string SecondaryVoltage
        {
            get
            {
                return _secondaryVoltage;
            }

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
        /// Set by SetVoltageDifferenceLabel. When false, Create asks for confirmation before
        /// creating.
        /// </summary>
        public bool IsDifferenceValid
        {
            get
            {
                return _isDifferenceValid;
            }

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
        /// Set by SetSecondaryVoltageLabel for display; creation does not check it.
        /// </summary>
        public bool IsSecondaryVoltageValid
        {
            get
            {
                return _isSecondaryVoltageValid;
            }

            set
            {
                if (_isSecondaryVoltageValid != value)
                {
                    _isSecondaryVoltageValid = value;
                    NotifyOfPropertyChange(() => IsSecondaryVoltageValid);
                }
            }
        }

        public bool InvertCurrentChannel1
        {
            get
            {
                return _invertcurrentChannel1;
            }

            set
            {
                _invertcurrentChannel1 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel1);
            }
        }

        public bool InvertCurrentChannel2
        {
            get
            {
                return _invertcurrentChannel2;
            }

            set
            {
                _invertcurrentChannel2 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel2);
            }
        }

        public bool InvertCurrentChannel3
        {
            get
            {
                return _invertcurrentChannel3;
            }

            set
            {
                _invertcurrentChannel3 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel3);
            }
        }

        public bool InvertCurrentChannel4
        {
            get
            {
                return _invertcurrentChannel4;
            }

            set
            {
                _invertcurrentChannel4 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel4);
            }
        }

        public BindableCollection<HarmonicLinearization> CurrentSensors13
        {
            get
            {
                return _currentSensors13;
            }

            set
            {
                _currentSensors13 = value;
                NotifyOfPropertyChange(() => CurrentSensors13);
            }
        }

        /// <summary>
        /// Set automatically to the first filtered entry when a sensor type is chosen. DoCreate
        /// reads its InputType to decide which linearization slot it fills.
        /// </summary>
        public HarmonicLinearization SelectedCurrent13Sensor
        {
            get
            {
                return _selectedCurrent13Sensor;
            }

            set
            {
                _selectedCurrent13Sensor = value;
                NotifyOfPropertyChange(() => SelectedCurrent13Sensor);
            }
        }

        public BindableCollection<HarmonicLinearization> CurrentSensors4
        {
            get
            {
                return _currentSensors4;
            }

            set
            {
                _currentSensors4 = value;
                NotifyOfPropertyChange(() => CurrentSensors4);
            }
        }

        public HarmonicLinearization SelectedCurrent4Sensor
        {
            get
            {
                return _selectedCurrent4Sensor;
            }

            set
            {
                _selectedCurrent4Sensor = value;
                NotifyOfPropertyChange(() => SelectedCurrent4Sensor);
            }
        }


        private MeterPointRegistry MeterPointRegistry { get; set; }

        private Meter Instrument
        {
            get
            {
                return _instrument;
            }

            // The 400 Hz and 16.6 Hz options are offered together, and only for the two Arrhythmia
            // meter types; every other type disables both.
            set
            {
                _instrument = value;
                var is400Hz = _instrument.MeterType == MeterTypeEnum.Arrhythmia || _instrument.MeterType == MeterTypeEnum.ArrhythmiaII ? true : false;
                Allow16_6Hz = is400Hz;
                Allow400Hz = is400Hz;
            }
        }

        public bool Allow400Hz
        {
            get
            {
                return _allow400Hz;
            }

            set
            {
                _allow400Hz = value;
                NotifyOfPropertyChange(() => Allow400Hz);
            }
        }

        public bool Allow16_6Hz
        {
            get
            {
                return _allow_16_6Hz;
            }

            set
            {
                _allow_16_6Hz = value;
                NotifyOfPropertyChange(() => Allow16_6Hz);
            }
        }

        private MeterIndex MeterIndex { get; set; }

        /// <summary>
        /// Private backing value for the four frequency flags. On a change it re-raises all four so
        /// that the flag that was previously true is refreshed too.
        /// </summary>
        private SupplyFrequenciesEnum SupplyFrequency
        {
            get
            {
                return _supplyFrequency;
            }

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

        private List<HarmonicLinearization> TransducerTypes
        {
            get
            {
                return _transducerTypes;
            }

            set
            {
                _transducerTypes = value;
            }
        }

        /// <summary>
        /// Passes DoCreate as the confirmation's callback, so an out-of-range difference creates
        /// the meter point only through that dialog; a valid difference creates it directly.
        /// </summary>
        public void Create()
        {
            if (!IsDifferenceValid)
            {
                // show confirmation dialog for incorrect difference configuration
                TelerikWindowManager.Confirm(ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm, ApplicationStrings.ConfigurationWorkspaceViewModel_Message, DoCreate);
            }
            else
            {
                DoCreate();
            }
        }

        /// <summary>
        /// Each .Value read needs the nullable to be set. Rated currents, CT ratios and inversion
        /// flags are read only when IsCurrentEnabled is true and are otherwise sent as null.
        /// </summary>
        private void DoCreate()
        {
            var meterPoint = new MeterPoint
            {
                Name = Name,
                Description = Description,
                SupplyFrequency = SupplyFrequency,
                TopologyId = TopologyId,
                VoltageLevel = VoltageLevel,
                AttachedInstrumentIsLegacy = Instrument.IsLegacyInstrument,
                AttachedMeterType = Instrument.MeterType
            };

            // Channels 1, 2 and 3 share one sensor type and channel 4 has its own, so every
            // per-channel array is four entries long in channel order.
            var currentSensorTypes = new[]
            {
                    (CurrentSensorTypes)Current13SensorTypeId,
                    (CurrentSensorTypes)Current13SensorTypeId,
                    (CurrentSensorTypes)Current13SensorTypeId,
                    (CurrentSensorTypes)Current4SensorTypeId
                };

            var meteringConfig = new MeteringConfigExt
            {
                DeclaredVoltage = DeclaredVoltage.Value,
                CurrentSensorTypes = currentSensorTypes,
                VtRatios = new[] { VtRatio13.Value, VtRatio13.Value, VtRatio13.Value, VtRatio4.Value },
                RatedCurrents = IsCurrentEnabled ? new[] { RatedCurrent13.Value, RatedCurrent13.Value, RatedCurrent13.Value, RatedCurrent4.Value } : null,
                CtRatios = IsCurrentEnabled ? new[] { CtRatio13.Value, CtRatio13.Value, CtRatio13.Value, CtRatio4.Value } : null,
                InvertCurrentChannel = IsCurrentEnabled ? new[] { InvertCurrentChannel1, InvertCurrentChannel2, InvertCurrentChannel3, InvertCurrentChannel4 } : null,
                DerivedCurrentChannel = (CurrentChannel)DerivedCurrentChannelId,
                CompressWaveForms = true
            };

            // Each selected sensor fills either the CS or the CT linearization slot according to
            // its input type, and channel 4 uses its own pair of slots. Any other input type
            // leaves both slots unset.
            if (IsCurrentEnabled)
            {
                // Both selections must be non-null here. They are set whenever a sensor type id is
                // set, which LoadMetaDataAsync does before the user can create.
                switch (SelectedCurrent13Sensor.InputType)
                {
                    case HarmonicLinearization.InputTypes.CS:
                        meteringConfig.CSLinearization = SelectedCurrent13Sensor;
                        break;
                    case HarmonicLinearization.InputTypes.CT:
                        meteringConfig.CTLinearization = SelectedCurrent13Sensor;
                        break;
                    default:
                        break;
                }

                switch (SelectedCurrent4Sensor.InputType)
                {
                    case HarmonicLinearization.InputTypes.CS:
                        meteringConfig.CSLinearization4 = SelectedCurrent4Sensor;
                        break;
                    case HarmonicLinearization.InputTypes.CT:
                        meteringConfig.CTLinearization4 = SelectedCurrent4Sensor;
                        break;
                    default:
                        break;
                }
            }

            // Both objects are built up through the container before they are handed to the
            // registry.
            IoC.BuildUp(meterPoint);
            IoC.BuildUp(meteringConfig);

            CreateAsync(meterPoint, meteringConfig).Run();
        }

        private IEnumerable<IResult> CreateAsync(MeterPoint meterPoint, MeteringConfigExt meteringConfig)
        {
            // Starts the busy indicator, which is cleared only after the registry enumeration
            // completes.
            BusyWatcher.AddWatch(false, 20000);

            // Apostrophes are stripped from the name before sending, so, for example, Feeder 'A'
            // becomes Feeder A.
            meterPoint.Name = meterPoint.Name.Replace("'", string.Empty);

            // A description that ends in a closing bracket gets a trailing newline, so the text
            // sent no longer ends with that bracket.
            if (meterPoint.Description.EndsWith("]"))
            {
                meterPoint.Description += "\n";
            }

            // Yields each registry result so the coroutine runner waits for every step. The
            // registry reports the outcome by setting meterPoint.Id.
            foreach (var result in MeterPointRegistry.CreateMeterPointAsync(Instrument, meterPoint, meteringConfig, (int)MeterIndex))
            {
                yield return result;
            }

            BusyWatcher.RemoveWatch();

            // -1 already exists, 0 creation failed
            if (meterPoint.Id == -1)
            {
                // An Id of -1 shows an error naming the meter point and the instrument's serial
                // number, and the dialog stays open for the user to change the name.
                TelerikWindowManager.Alert(ApplicationStrings.Error, string.Format(ApplicationStrings.Configuration_CreateMeterPoint_Exists_Message, meterPoint.Name, Instrument.SerialNumber), ApplicationStrings.OkButton);
            }
            else if (meterPoint.Id != 0)
            {
                TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.Configuration_CreateMeterPoint_Success_Message, meterPoint.Name, Instrument.SerialNumber), ApplicationStrings.OkButton);
                TryClose();
            }
        }

        /// <summary>
        /// Order matters here. Setting Current4SensorTypeId rebuilds CurrentSensors4 and selects
        /// its first entry, and the last assignment then overrides that choice with the channel 1-3
        /// selection.
        /// </summary>
        public void CopyToChannel4()
        {
            CtRatio4 = CtRatio13;
            RatedCurrent4 = RatedCurrent13;
            Current4SensorTypeId = Current13SensorTypeId;
            SelectedCurrent4Sensor = SelectedCurrent13Sensor;
        }

        /// <summary>
        /// The calculator's result is written to the channel 1-3 CT ratio only when the calculator
        /// reports success. The handler is attached after the dialog is shown and runs when the
        /// dialog deactivates.
        /// </summary>
        public void CTRatio13Calculate()
        {
            TelerikWindowManager winManager = new TelerikWindowManager();
            var viewModel = IoC.Get<RatioCalculatorViewModel>();
            winManager.ShowDialog(viewModel);

            viewModel.Deactivated += (s, e) =>
            {
                if (viewModel.IsSuccess)
                {
                    CtRatio13 = viewModel.Result;
                }
            };
        }

        /// <summary>
        /// Same as CTRatio13Calculate, but the calculated result goes to the channel-4 CT ratio.
        /// </summary>
        public void CTRatio4Calculate()
        {
            TelerikWindowManager winManager = new TelerikWindowManager();
            var viewModel = IoC.Get<RatioCalculatorViewModel>();
            winManager.ShowDialog(viewModel);

            viewModel.Deactivated += (s, e) =>
            {
                if (viewModel.IsSuccess)
                {
                    CtRatio4 = viewModel.Result;
                }
            };
        }

        public void Cancel()
        {
            TryClose();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Starts the metadata coroutine without waiting for it. The defaults are applied only
            // when it reaches its end.
            LoadMetaDataAsync().Run();
        }

        private IEnumerable<IResult> LoadMetaDataAsync()
        {
            // Shared by the three response callbacks. After each call it decides whether the
            // sequence continues, so one failed service call stops everything after it, including
            // the defaults.
            bool isOK = false;

            //   get meter point topoogies

            var topologiesResult = new WebServiceResult<MeterPointServiceClient, GetMeterPointTopologiesCompletedEventArgs>(
                s => s.GetMeterPointTopologiesAsync(),
                e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e.Error);
                    // On failure an empty array is added, so the topology list stays valid but
                    // empty.
                    Topologies.AddRange(isOK ? e.Result : new MeterPointTopology[0]);
                });

            yield return topologiesResult;

            if (!isOK)
            {
                yield break;
            }

            //  get transducer types

            var transducerTypesResult = new WebServiceResult<MeterPointServiceClient, GetTransducerTypesCompletedEventArgs>(
                s => s.GetTransducerTypesAsync(),
                e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e.Error);

                    if (isOK)
                    {
                        // Replaced only on success. The sensor type id setters later depend on
                        // this list.
                        TransducerTypes = e.Result;
                    }
                });

            yield return transducerTypesResult;

            if (!isOK)
            {
                yield break;
            }

            // get current sensor types

            var currentSensorTypesResult = new WebServiceResult<MeteringConfigServiceClient, ListCurrentSensorTypesCompletedEventArgs>(
                s => s.ListCurrentSensorTypesAsync(),
                e =>
                {
                    // Assigns isOK and tests it in one step, so the check after this call sees the
                    // outcome.
                    if (isOK = ErrorHelper.EnsureExecuteOK(e.Error))
                    {
                        // filter NONE current sensor type
                        var sensorTypes = e.Result.Where(t => t.Name != "None").ToList();

                        CurrentSensorTypes.AddRange(sensorTypes);
                    }
                });

            yield return currentSensorTypesResult;

            if (!isOK)
            {
                yield break;
            }

            // create voltage levels descriptions

            if (VoltageLevels.Count == 0)
            {
                VoltageLevels.AddRange(CreateVoltageLevels());
            }

            // create current channels descriptions

            if (CurrentChannelDescriptors.Count == 0)
            {
                CurrentChannelDescriptors.AddRange(CreateCurrentChannelDescriptors());
            }

            // set default values

            VoltageLevel = 11000;
            TopologyId = 1;
            Is50Hertz = true;

            // Setting VtRatio13 recomputes the secondary-voltage label with a ratio present.
            // Setting VtRatio4 explicitly covers the unlinked default.
            VtRatio13 = 1;
            VtRatio4 = 1;

            CtRatio13 = 1;
            CtRatio4 = 1;

            RatedCurrent13 = 1;
            RatedCurrent4 = 1;

            // Both sensor types default to current sensor, which filters TransducerTypes and
            // selects the first CS entry. This is why transducer types must be loaded before this
            // point.
            Current13SensorTypeId = (int)(Osprey.Common.DataContracts.CurrentSensorTypes.CurrentSensor);
            Current4SensorTypeId = (int)(Osprey.Common.DataContracts.CurrentSensorTypes.CurrentSensor);

            // Resets the derived channel to None after the channel-4 defaults; a value of 4 would
            // copy the channel 1-3 settings.
            DerivedCurrentChannelId = (int)CurrentChannel.None;
        }

        /// <summary>
        /// Builds (value, label) pairs from Osprey.Common.Constants.VoltageLevels for the
        /// voltage-level picker. A value of -1 gets the Other label, and any other value is split
        /// into three strings by the engineering-units converter in volts.
        /// </summary>
        private IList<Tuple<int, string>> CreateVoltageLevels()
        {
            var converter = new EngineeringUnitsConverter() { Unit = ApplicationStrings.Volt };

            return Osprey.Common.Constants.VoltageLevels.Select(e =>
            {
                Tuple<string, string, string> tuple;

                if (e == -1)
                {
                    tuple = Tuple.Create(ApplicationStrings.VoltageLevelOther, string.Empty, string.Empty);
                }
                else
                {
                    tuple = (Tuple<string, string, string>)converter.ConvertToStrings(e);
                }

                // Trailing zeros and then a trailing dot are cut from the number part before the
                // other two parts are joined. For example, a number part of 11.000 becomes 11.
                // with the zeros removed and then 11.
                var description = string.Format("{0} {1}{2}", tuple.Item1.Trim().TrimEnd('0').TrimEnd('.'), tuple.Item2, tuple.Item3);

                return Tuple.Create(e, description.Trim());
            })
            .ToList();
        }

        private string GetCurrentSensorTypeUnit(int sensorTypeId)
        {
            // The null check covers a missing collection, and FirstOrDefault covers an id that has
            // not been loaded.
            var sensorType = CurrentSensorTypes == null ? null : CurrentSensorTypes.FirstOrDefault(s => s.Id == sensorTypeId);

            return sensorType == null ? string.Empty : sensorType.MeasurementUnit;
        }

        private string GetCurrentSensorTypeTooltip(int sensorTypeId)
        {
            // Any id other than the two known sensor types, including 0, gets the no-sensor
            // tooltip.
            switch ((CurrentSensorTypes)sensorTypeId)
            {
                case Osprey.Common.DataContracts.CurrentSensorTypes.CurrentTransducer:
                    return ApplicationStrings.CurrentTransducerTooltip;
                case Osprey.Common.DataContracts.CurrentSensorTypes.CurrentSensor:
                    return ApplicationStrings.CurrentSensorTooltip;
                default:
                    return ApplicationStrings.NoneCurrentSensorTooltip;
            }
        }

        private IList<CurrentChannelDescriptor> CreateCurrentChannelDescriptors()
        {
            // Five fixed entries, None and channels I1 to I4, each keyed by its enum value for
            // DerivedCurrentChannelId.
            return new[]
                {
                    new CurrentChannelDescriptor(CurrentChannel.None, ApplicationStrings.CurrentChannel_None),
                    new CurrentChannelDescriptor(CurrentChannel.I1, ApplicationStrings.CurrentChannel_I1),
                    new CurrentChannelDescriptor(CurrentChannel.I2, ApplicationStrings.CurrentChannel_I2),
                    new CurrentChannelDescriptor(CurrentChannel.I3, ApplicationStrings.CurrentChannel_I3),
                    new CurrentChannelDescriptor(CurrentChannel.I4, ApplicationStrings.CurrentChannel_I4)
                };
        }

        /// <summary>
        /// Uses the helper's text for the label and its numeric part for validity. A magnitude
        /// above 15 marks the difference invalid: for example, -20 is invalid, while 15 and -15 are
        /// still valid.
        /// </summary>
        private void SetVoltageDifferenceLabel()
        {
            var res = DataContractHelper.CalculateVoltageDifference(DeclaredVoltage, VoltageLevel, TopologyId);
            VoltageDifference = res.Item1;

            if (Math.Abs(res.Item2) > 15)
            {
                IsDifferenceValid = false;
                return;
            }
            else
            {
                IsDifferenceValid = true;
            }
        }

        /// <summary>
        /// The secondary voltage is valid only when its magnitude is strictly between 60 and 600.
        /// For example, 110 is valid, while 60 and 600 are both invalid.
        /// </summary>
        private void SetSecondaryVoltageLabel()
        {
            var res = DataContractHelper.CalculateSecondaryVoltage(VoltageLevel, VtRatio13, TopologyId);
            SecondaryVoltage = res.Item1;

            if (Math.Abs(res.Item2) >= 600 || Math.Abs(res.Item2) <= 60)
            {
                IsSecondaryVoltageValid = false;
                return;
            }
            else
            {
                IsSecondaryVoltageValid = true;
            }
        }
    }
}
