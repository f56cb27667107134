/*
 * Abstract base for the setup panels that edit one monitor group. The static Create factory picks
 * the concrete panel for the group type and attaches it to the configuration workspace. It also
 * builds the relay and digital-input choice lists, then calls Assign, which copies one monitor's
 * DTO values into bindable, validated properties. Apply writes those properties back to every
 * monitor the subclass names, while Cancel writes nothing to the DTOs and only rebuilds this
 * group's entry in the workspace's shared MonitorRelays map. That map is also written live by the
 * RelayNumber setter. Durations are kept in milliseconds in the DTO and shown in the unit
 * GetDurationDisplayUnit picks.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Framework.UI;

#endregion

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    /// <summary>
    ///     Base class for setup panel ViewModel.
    /// </summary>
    public abstract class SetupViewModel : DataErrorInfo
    {
        #region Fields

        private float? _hysteresis;
        private float? _holdoff;
        private int? _mainsSignallingFrequency;
        private float? _startPreDuration;
        private float? _startPostDuration;
        private float? _stopPreDuration;
        private float? _stopPostDuration;
        private bool _xTrigger;
        private int _relayNumber;
        /// <summary>
        /// Derived state: the RelayNumber setter keeps it in step, and it is false only when the
        /// relay number is 0.
        /// </summary>
        private bool _isRelayNumberSet;
        private int _digitalInputNumber;
        /// <summary>
        /// Built by Create before Assign runs, so ReadCommonFromMonitor can check a DTO relay
        /// against the offered choices.
        /// </summary>
        private ObservableCollection<RelayNumbers> _relayNumbersSource;
        private ObservableCollection<DigitalInputNumbers> _digitalInputNumbersSource;
        private bool _relayAutoReset;
        private float? _phasorStartPreDuration;
        private float? _phasorStopPostDuration;
        private float? _phasorStopPreDuration;
        private float? _phasorStartPostDuration;
        private float? _waveStopPostDuration;
        private float? _waveStopPreDuration;
        private float? _waveStartPostDuration;
        private float? _waveStartPreDuration;
        private decimal? _activationVoltagePctDecl;
        private decimal? _activationCurrent;
        private double? _voltagePowerPhaseThreshold;
        /// <summary>
        /// These three oscillation-phasor values start as null and are only filled for monitors
        /// whose prototype type is OscillationPhasor.
        /// </summary>
        private double? _dipBlankingSeconds = null;
        private bool? _disableFreqDurationExt = null;
        private bool? _disableFreqBlanking = null;
        /// <summary>
        /// Raw band list in start, stop pairs; the setter spreads it into the eight band fields
        /// below, which WriteCommonToMonitor reads back pair by pair.
        /// </summary>
        private double[] _specialization = null;
        private double? _bandsStart1;
        private double? _bandsStart2;
        private double? _bandsStart3;
        private double? _bandsStart4;
        private double? _bandsStop1;
        private double? _bandsStop2;
        private double? _bandsStop3;
        private double? _bandsStop4;
        private InstrumentAbilities _insAbilities;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SetupViewModel()
        {
            // Keyed by property name; PropertyHasErrors reads its messages.
            Errors = new Dictionary<String, String>();
            InstrumentAbilities insAb = new InstrumentAbilities();
            // With no abilities supplied, the panel starts with an instance on which EnableAll has
            // been called.
            insAb.EnableAll();
            _insAbilities = insAb;
            // Raised during construction, before any view can have bound to the property.
            NotifyOfPropertyChange(() => InsAbilities);
        }

        /// <summary>
        /// Specialized constructor
        /// </summary>
        /// <param name="instrumentAbilities">Reference to InstrumentAbilities class with supported instrument capabilities</param>
        public SetupViewModel(InstrumentAbilities instrumentAbilities)
        {
            Errors = new Dictionary<String, String>();
            // A null argument is replaced by a fully enabled instance, so after either constructor
            // _insAbilities is not null.
            if (instrumentAbilities == null)
            {
                instrumentAbilities = new InstrumentAbilities();
                instrumentAbilities.EnableAll();
            }
            _insAbilities = instrumentAbilities;
            NotifyOfPropertyChange(() => InsAbilities);
        }
        #endregion

        /// <summary>
        /// Instrument abilities class
        /// </summary>
        public InstrumentAbilities InsAbilities
        {
            get
            {
                // The setter can still store null; the getter then hands out a new fully enabled
                // instance on each call without storing it, so changes made to that instance are
                // not kept.
                if (_insAbilities != null)
                {
                    return _insAbilities;
                }
                else
                {
                    var insAb = new InstrumentAbilities();
                    insAb.EnableAll();
                    return insAb;
                }
            }
            set
            {
                _insAbilities = value;
                NotifyOfPropertyChange(() => InsAbilities);
            }
        }

        #region Event Aggregator

        /// <summary>
        /// Filled by MEF composition through the Import attribute; neither constructor sets it.
        /// </summary>
        [Import]
        private IEventAggregator EventAggregator { get; set; }

        #endregion

        #region Create
        /// <summary>
        /// Main creation method.
        /// </summary>
        /// <param name="monitorGroup">Monitor group view model.</param>
        /// <param name="onCancelCallback">A callback function called when the setup window is closed with cancel action.</param>
        /// <param name="configurationWorkspaceVM">Configuration workspace view model</param>
        /// <returns>A setup panel corresponding to specified monitor group view model.</returns>
        public static SetupViewModel Create(IMonitorGroupViewModel monitorGroup, Action onCancelCallback, ConfigurationWorkspaceViewModel configurationWorkspaceVM)
        {
            SetupViewModel retval;
            // Several group types share one panel class, including the Alt and moving-average
            // variants. Each panel gets the workspace's InsAbilities, and any type not listed here
            // throws NotImplementedException.
            switch (monitorGroup.Type)
            {
                case MonitorGroupType.ThreePhaseVoltageDipOrSwell:
                case MonitorGroupType.ThreePhaseVoltageDipOrSwellAlt:
                case MonitorGroupType.ThreePhaseMovingAverageVoltageDipOrSwell:
                case MonitorGroupType.ThreePhaseMovingAverageVoltageDipOrSwellAlt:
                    retval = new VoltageDipOrSwellThreePhaseViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.ThreePhaseVoltageInterruption:
                case MonitorGroupType.TwoOutOfThreePhaseVoltageInterruption:
                    retval = new ThreePhaseVoltageInterruptionViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.OverUnderFreqOnBlock:
                    retval = new BlockFrequencyViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.VoltageUnbalance:
                    retval = new BlockVoltageUnbalanceViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.VoltageDipOrSwell:
                case MonitorGroupType.VoltageDipOrSwellAlt:
                    retval = new VoltageDipOrSwellSinglePhaseViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.MovingAverageVoltageDipOrSwell:
                case MonitorGroupType.MovingAverageVoltageDipOrSwellAlt:
                    retval = new VoltageDipOrSwellSinglePhaseViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.VoltageRegulation:
                    retval = new TrendVoltageRegulationViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.RapidVoltageChange:
                    retval = new RapidVoltageChangeViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.SignificantVoltageChange:
                    retval = new SignificantVoltageChangeViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.CurrentExceedance:
                    retval = new CurrentExceedanceViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.SignificantCurrentChange:
                    retval = new SignificantCurrentChangeViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.VoltageDistortion:
                    retval = new BlockVoltageDistortionViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.VoltageSpike:
                    retval = new SpikeDetectionViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.TrendVoltageDistortion:
                    retval = new TrendVoltageDistortionViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.TrendVoltageUnbalance:
                    retval = new TrendVoltageUnbalanceViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.MainsSignalling:
                    retval = new MainsSignallingViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.VoltageFastTransient:
                    retval = new FastTransientViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.SignalDetection:
                    retval = new SignalDetectionViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.DigitalIO:
                    retval = new DigitalIOViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.SynchroPhasorRawFrequency:
                    retval = new SynchroFrequencyViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                case MonitorGroupType.OscillationPhasorVoltage:
                    retval = new OscillationPhasorViewModel(configurationWorkspaceVM.InsAbilities);
                    break;
                default:
                    throw new NotImplementedException();
            }
            // Must come before Assign, because ReadCommonFromMonitor sets RelayNumber and that
            // setter casts Parent to ConfigurationWorkspaceViewModel.
            retval.Parent = configurationWorkspaceVM;
            retval.RelayNumbersSource = new ObservableCollection<RelayNumbers>();
            // Number -1 means no relay; WriteCommonToMonitor turns any number below 0 into a null
            // ToggleRelay.
            retval.RelayNumbersSource.Add(new RelayNumbers(-1, "None"));

            retval.DigitalInputNumbersSource = new ObservableCollection<DigitalInputNumbers>();
            // Choices -1 to 3; WriteCommonToMonitor stores the chosen number as
            // DigitalInclusionMask and maps -1 to null.
            retval.DigitalInputNumbersSource.Add(new DigitalInputNumbers(-1, "All"));
            retval.DigitalInputNumbersSource.Add(new DigitalInputNumbers(0, "IN1"));
            retval.DigitalInputNumbersSource.Add(new DigitalInputNumbers(1, "IN2"));
            retval.DigitalInputNumbersSource.Add(new DigitalInputNumbers(2, "IN3"));
            retval.DigitalInputNumbersSource.Add(new DigitalInputNumbers(3, "IN4"));

            // With no meter point, no meter-specific relays are offered. ImpedoDuo adds relays 4
            // and 5, the Vecto II, III and Transient types add relay 1, and the other listed types
            // add none.
            if (configurationWorkspaceVM.MeterPoint != null)
                switch (configurationWorkspaceVM.MeterPoint.AttachedMeterType)
                {
                    // Attached meter type: 0 - VA5, 1 - QOC, 2 - LVA, 3 - VA4000, 4 - QuadVA4000
                    case MeterTypeEnum.Undefined:
                    case MeterTypeEnum.Provo:
                    case MeterTypeEnum.Vecto:
                    case MeterTypeEnum.Impedo:
                        break;
                    case MeterTypeEnum.ImpedoDuo:
                        AddRelayNumber(monitorGroup, configurationWorkspaceVM, retval, 4);
                        AddRelayNumber(monitorGroup, configurationWorkspaceVM, retval, 5);
                        break;
                    case MeterTypeEnum.VectoII:
                    case MeterTypeEnum.VectoIII:
                    case MeterTypeEnum.VectoTransient:
                        AddRelayNumber(monitorGroup, configurationWorkspaceVM, retval, 1);
                        break;
                }

            // The list already holds the -1 "None" entry, so this test passes here and relays 2
            // and 3 are put forward for every meter type, each still subject to AddRelayNumber's
            // availability rule.
            if (retval.RelayNumbersSource.Any())
            {
                AddRelayNumber(monitorGroup, configurationWorkspaceVM, retval, 2);
                AddRelayNumber(monitorGroup, configurationWorkspaceVM, retval, 3);
            }

            // Rebuilt in ascending Number order so "None" comes first; for example, adding 4, 5,
            // 2, 3 after -1 gives -1, 2, 3, 4, 5.
            retval.RelayNumbersSource = new ObservableCollection<RelayNumbers>(retval.RelayNumbersSource.OrderBy(r => r.Number));
            retval.DigitalInputNumbersSource = new ObservableCollection<DigitalInputNumbers>(retval.DigitalInputNumbersSource.OrderBy(r => r.Number));

            // Runs last so the read step sees the finished relay and input lists and the Parent
            // link.
            retval.Assign(monitorGroup, onCancelCallback);
            return retval;
        }

        /// <summary>
        /// Offers a relay number unless another group already holds it in the workspace's
        /// MonitorRelays map; a relay this group holds itself is always offered.
        /// </summary>
        private static void AddRelayNumber(IMonitorGroupViewModel monitorGroup, ConfigurationWorkspaceViewModel configurationWorkspaceVM, SetupViewModel setupViewModel, int number)
        {
            // Example: with MonitorRelays {"A": 2}, group "A" gets relay 2, while group "B" skips
            // relay 2 and can still get relay 3.
            if (configurationWorkspaceVM.MonitorRelays.ContainsKey(monitorGroup.GroupName) && configurationWorkspaceVM.MonitorRelays[monitorGroup.GroupName] == number)
            {
                // Added with a null label; only the -1 and digital-input entries are given text.
                setupViewModel.RelayNumbersSource.Add(new RelayNumbers(number, null));
                return;
            }
            if (configurationWorkspaceVM.MonitorRelays.ContainsValue(number))
                return;
            setupViewModel.RelayNumbersSource.Add(new RelayNumbers(number, null));
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Assigns values associated with monitor group to the setup panel fields
        /// </summary>
        /// <param name="monitorGroup">Monitor group</param>
        /// <param name="onCancelCallback">Callback function called when the cancel option is selected</param>
        public void Assign(IMonitorGroupViewModel monitorGroup, Action onCancelCallback)
        {
            // The order matters: MonitorGroup must be set before SupportedFields and the read,
            // because both use it, and SupportedFields must be set before the read, because
            // IsFieldSupported tests it.
            MonitorGroup = monitorGroup;
            SupportedFields = GetSupportedFields();
            ReadFromMonitorGroup();
            OnCancelCallback = onCancelCallback;
        }

        /// <summary>
        /// Applies currenlty entered fields to all monitors contained in monitor group.
        /// </summary>
        public void Apply()
        {
            // Copies the panel values into each monitor returned by GetMonitorsToWriteCommonTo,
            // then closes the panel through the Caliburn.Micro screen.
            WriteToMonitorGroup();
            TryClose();
        }

        /// <summary>
        /// Applies Canceled changes to the available fields
        /// </summary>
        public void Cancel()
        {
            // The callback runs first. The DTO's ToggleRelay is then read; Apply was not called,
            // so it still holds the relay from before editing, while the RelayNumber setter may
            // already have changed MonitorRelays.
            if (OnCancelCallback != null) OnCancelCallback();
            int? toggleRelay = (int?) GetMonitorToReadCommonFrom().DTO.ToggleRelay;
            var item = Parent as ConfigurationWorkspaceViewModel;
            // Single throws if no group, or more than one group, matches this group's name,
            // replicate number and type.
            var monitorGroup = item.MonitorGroups.Single(mg => mg.GroupName == this.MonitorGroup.GroupName &&
                                                                mg.ReplicateNum == this.MonitorGroup.ReplicateNum &&
                                                                mg.Type == this.MonitorGroup.Type);

            // For an included group, this group's map entry goes back to the DTO relay, with null
            // stored as 0. For an excluded group the entry is removed.
            if (monitorGroup.IsIncluded)
                item.MonitorRelays[this.MonitorGroup.GroupName] = (toggleRelay.HasValue) ? toggleRelay.Value : 0;
            else if (monitorGroup.IsIncluded==false && item.MonitorRelays.ContainsKey(this.MonitorGroup.GroupName))
                item.MonitorRelays.Remove(this.MonitorGroup.GroupName);

            TryClose();
        }

        /// <summary>
        /// Check if values has Error for specified field
        /// </summary>
        /// <param name="propertyName">Name of field</param>
        /// <returns></returns>
        protected bool PropertyHasErrors(string propertyName)
        {
            // True only when the key exists and its message is non-null and has at least one
            // character.
            return Errors.ContainsKey(propertyName) && Errors[propertyName]!=null && Errors[propertyName].Any();
        }

        /// <summary>
        /// Creates view model for monitor passed in the argument an reads values from monitor group. This method specifically calls other methods
        /// to read specific parameters.
        /// </summary>
        protected virtual void ReadFromMonitorGroup()
        {
            // A group with a replicate number shows its Name; otherwise the replicate monitor's
            // name is shown.
            DisplayName = MonitorGroup.ReplicateNum != null
                                   ? MonitorGroup.Name
                                   : MonitorGroup.ReplicateMonitorName;
            // The subclass chooses the source monitor; a null result leaves every field at its
            // current value, because ReadCommonFromMonitor returns at once.
            ReadCommonFromMonitor(GetMonitorToReadCommonFrom());
        }

        #endregion

        #region Helper Methods
        
        /// <summary>
        /// Converts from float to int by casting, which truncates toward zero: 12.7 becomes 12.
        /// Null stays null.
        /// </summary>
        private static int? Identity(float? value)
        {
            return value != null ? (int?)value : null;
        }

        /// <summary>
        /// Widens a millisecond count to float unchanged and keeps null as null.
        /// </summary>
        private static float? Identity(int? value)
        {
            return value != null ? (float?)value : null;
        }

        /// <summary>
        /// Turns DTO milliseconds into seconds for display: 1500 becomes 1.5.
        /// </summary>
        private static float? MillisecondToSecond(int? value)
        {
            return value != null ? value.Value / 1000.0f : (float?)null;
        }

        /// <summary>
        /// Lifted multiplication keeps null as null; otherwise the product is truncated by the
        /// cast, so 1.5 becomes 1500 and 0.0125 becomes 12.
        /// </summary>
        private static int? SecondToMillisecond(float? value)
        {
            return (int?) (value * 1000.0f);
        }

        /// <summary>
        /// Subclass hooks for scaling channel limits between DTO and screen; the base passes values
        /// through unchanged.
        /// </summary>
        protected virtual float? ChannelLowerLimitToUI(float? value)
        {
            return value;
        }

        protected virtual float? ChannelUpperLimitToUI(float? value)
        {
            return value;
        }

        protected virtual float? ChannelLowerLimitFromUI(float? value)
        {
            return value;
        }

        protected virtual float? ChannelUpperLimitFromUI(float? value)
        {
            return value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Plain auto-properties with no change notification; ReadCommonFromMonitor and
        /// WriteCommonToMonitor map them to the DTO diagnostic flags.
        /// </summary>
        public bool IsWaveformRecordingEnabled { get; set; }
        public bool IsSynchrophasorRecordingEnabled { get; set; }
        public bool IsOscillationphasorRecordingEnabled { get; set; }
        public bool IsOneSixthCycleRmsAndPhasorRecordingEnabled { get; set; }
        public bool IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled { get; set; }
        public bool IsTenTwelveCycleBlockHarmonicRecordingEnabled { get; set; }

        protected IMonitorGroupViewModel MonitorGroup { get; set; }
        /// <summary>
        /// Bit mask from GetSupportedFields, set in Assign and tested by IsFieldSupported.
        /// </summary>
        protected Fields SupportedFields { get; set; }
        private Action OnCancelCallback { get; set; }

        /// <summary>
        /// ReplicateNum counts from 1, so replicate 2 reads the monitor at index 1; with no
        /// replicate number the group's single monitor is used.
        /// </summary>
        protected MeteringConfigExt MeteringConfig
        {
            get
            {
                return (MonitorGroup.ReplicateNum != null
                           ? MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1)
                           : MonitorGroup.GetMonitor()).MeteringConfig;
            }
        }

        /// <summary>
        /// The DataAnnotations CustomValidation attribute names the public static
        /// ValidateHysteresis below, which sends the check on to the virtual instance overload.
        /// </summary>
        [CustomValidation(typeof(SetupViewModel), "ValidateHysteresis")]
        public float? Hysteresis
        {
            get { return _hysteresis; }
            set
            {
                // The value is stored and notified only if Validate returns true and the value
                // differs; a rejected value leaves the previous one in place.
                if (Validate(value, () => Hysteresis) && _hysteresis != value)
                {
                    _hysteresis = value;
                    NotifyOfPropertyChange(() => Hysteresis);
                }
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateHoldoff")]
        public float? Holdoff
        {
            get { return _holdoff; }
            set
            {
                if (Validate(value, () => Holdoff) && _holdoff != value)
                {
                    _holdoff = value;
                    NotifyOfPropertyChange(() => Holdoff);
                }
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateMainsSignallingFrequency")]
        public int? MainsSignallingFrequency
        {
            get { return _mainsSignallingFrequency; }
            set
            {
                if (Validate(value, () => MainsSignallingFrequency) && _mainsSignallingFrequency != value)
                {
                    _mainsSignallingFrequency = value;
                    NotifyOfPropertyChange(() => MainsSignallingFrequency);
                }
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateStartPreDuration")]
        public float? StartPreDuration
        {
            get { return _startPreDuration; }
            set
            {
                if (Validate(value, () => StartPreDuration) && _startPreDuration != value)
                {
                    _startPreDuration = value;
                    NotifyOfPropertyChange(() => StartPreDuration);
                }
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateStartPostDuration")]
        public float? StartPostDuration
        {
            get { return _startPostDuration; }
            set
            {
                if (Validate(value, () => StartPostDuration) && _startPostDuration != value)
                {
                    _startPostDuration = value;
                    NotifyOfPropertyChange(() => StartPostDuration);
                }
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateStopPreDuration")]
        public float? StopPreDuration
        {
            get { return _stopPreDuration; }
            set
            {
                if (Validate(value, () => StopPreDuration) && _stopPreDuration != value)
                {
                    _stopPreDuration = value;
                    NotifyOfPropertyChange(() => StopPreDuration);
                }
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateStopPostDuration")]
        public float? StopPostDuration
        {
            get { return _stopPostDuration; }
            set
            {
                if (Validate(value, () => StopPostDuration) && _stopPostDuration != value)
                {
                    _stopPostDuration = value;
                    NotifyOfPropertyChange(() => StopPostDuration);
                }
            }
        }

        /// <summary>
        /// The Wave and Activation properties carry no CustomValidation attribute but still pass
        /// through Validate before being stored.
        /// </summary>
        public float? WaveStartPreDuration
        {
            get { return _waveStartPreDuration; }
            set
            {
                if (Validate(value, () => WaveStartPreDuration) && _waveStartPreDuration != value)
                {
                    _waveStartPreDuration = value;
                    NotifyOfPropertyChange(() => WaveStartPreDuration);
                }
            }
        }

        public float? WaveStartPostDuration
        {
            get { return _waveStartPostDuration; }
            set
            {
                if (Validate(value, () => WaveStartPostDuration) && _waveStartPostDuration != value)
                {
                    _waveStartPostDuration = value;
                    NotifyOfPropertyChange(() => WaveStartPostDuration);
                }
            }
        }

        public float? WaveStopPreDuration
        {
            get { return _waveStopPreDuration; }
            set
            {
                if (Validate(value, () => WaveStopPreDuration) && _waveStopPreDuration != value)
                {
                    _waveStopPreDuration = value;
                    NotifyOfPropertyChange(() => WaveStopPreDuration);
                }
            }
        }

        public float? WaveStopPostDuration
        {
            get { return _waveStopPostDuration; }
            set
            {
                if (Validate(value, () => WaveStopPostDuration) && _waveStopPostDuration != value)
                {
                    _waveStopPostDuration = value;
                    NotifyOfPropertyChange(() => WaveStopPostDuration);
                }
            }
        }

        /// <summary>
        /// Copied between DTO and panel as is, with no unit conversion, and only when the
        /// Diagnostics field is supported.
        /// </summary>
        public decimal? ActivationVoltagePctDecl
        {
            get { return _activationVoltagePctDecl; }
            set
            {
                if (Validate(value, () => ActivationVoltagePctDecl) && _activationVoltagePctDecl != value)
                {
                    _activationVoltagePctDecl = value;
                    NotifyOfPropertyChange(() => ActivationVoltagePctDecl);
                }
            }
        }

        public decimal? ActivationCurrent
        {
            get { return _activationCurrent; }
            set
            {
                if (Validate(value, () => ActivationCurrent) && _activationCurrent != value)
                {
                    _activationCurrent = value;
                    NotifyOfPropertyChange(() => ActivationCurrent);
                }
            }
        }

        public double? VoltagePowerPhaseThreshold
        {
            get
            {
                return _voltagePowerPhaseThreshold;
            }
            set
            {
                if (Validate(value, () => VoltagePowerPhaseThreshold) && _voltagePowerPhaseThreshold != value)
                {
                    _voltagePowerPhaseThreshold = value;
                    NotifyOfPropertyChange(() => VoltagePowerPhaseThreshold);
                }
            }
        }

        /// <summary>
        /// Like the other oscillation-phasor values, only read and written for OscillationPhasor
        /// monitors.
        /// </summary>
        public double? DipBlankingSeconds
        {
            get
            {
                return _dipBlankingSeconds;
            }
            set
            {
                if (Validate(value, () => DipBlankingSeconds) && _dipBlankingSeconds != value)
                {
                    _dipBlankingSeconds = value;
                    NotifyOfPropertyChange(() => DipBlankingSeconds);
                }
            }
        }

        /// <summary>
        /// Both this and EnableFreqDurationExt are notified, because they share one field.
        /// </summary>
        public bool? DisableFreqDurationExt
        {
            set
            {
                if (Validate(value, () => DisableFreqDurationExt) && _disableFreqDurationExt != value)
                {
                    _disableFreqDurationExt = value;
                    NotifyOfPropertyChange(() => DisableFreqDurationExt);
                    NotifyOfPropertyChange(() => EnableFreqDurationExt);
                }
            }
            get
            {
                return (_disableFreqDurationExt);
            }
        }

        /// <summary>
        /// This is the inverse view of DisableFreqDurationExt and shares its field. A non-null
        /// value is applied only when its inverted value differs from the stored disable flag.
        /// Null always applies and stores null.
        /// </summary>
        public bool? EnableFreqDurationExt
        {
            set
            {
                if (Validate(value, () => EnableFreqDurationExt) && (value == null || _disableFreqDurationExt != !value))
                {
                    _disableFreqDurationExt = !value;
                    NotifyOfPropertyChange(() => DisableFreqDurationExt);
                    NotifyOfPropertyChange(() => EnableFreqDurationExt);
                }
            }
            get
            {
                // The lifted negation keeps null as null, so an unset flag reads as null from both
                // properties.
                return (!_disableFreqDurationExt);
            }
        }
        public bool? DisableFreqBlanking
        {
            set
            {
                if (Validate(value, () => DisableFreqBlanking) && _disableFreqBlanking != value)
                {
                    _disableFreqBlanking = value;
                    NotifyOfPropertyChange(() => DisableFreqBlanking);
                }
            }
            get
            {
                return (_disableFreqBlanking);
            }
        }
        /// <summary>
        /// This is the inverse view of DisableFreqBlanking, with the same null and apply rule as
        /// EnableFreqDurationExt.
        /// </summary>
        public bool? EnableFreqBlanking
        {
            set
            {
                if (Validate(value, () => EnableFreqBlanking) && (value == null || _disableFreqBlanking != !value))
                {
                    _disableFreqBlanking = !value;
                    NotifyOfPropertyChange(() => DisableFreqBlanking);
                    NotifyOfPropertyChange(() => EnableFreqBlanking);
                }
            }
            get
            {
                return (!_disableFreqBlanking);
            }
        }

        /// <summary>
        /// Holds the raw pairs and spreads them into the band properties. The bands are set through
        /// the fields, not their setters, so no per-band validation runs.
        /// </summary>
        public double[] Specialization
        {
            set
            {
                if (Validate(value, () => Specialization) && _specialization != value)
                {
                    _specialization = value;
                    // Bands are only spread for a non-empty array of even length. Otherwise only
                    // Specialization changes, and the eight band fields keep their earlier values.
                    if (value != null && value.Length > 0 && (value.Length % 2) == 0)
                    {
                        int index = 0;
                        while (index < value.Length)
                        {
                            // Only indices 0, 2, 4 and 6 map to bands, so pairs past the fourth
                            // are kept in the array but not shown. For example, [5, 10, 20, 30]
                            // sets band 1 to 5 to 10 and band 2 to 20 to 30, while bands 3 and 4
                            // keep what they held.
                            switch (index)
                            {
                                case 0:
                                    _bandsStart1 = value[index];
                                    _bandsStop1 = value[index + 1];
                                    break;
                                case 2:
                                    _bandsStart2 = value[index];
                                    _bandsStop2 = value[index + 1];
                                    break;
                                case 4:
                                    _bandsStart3 = value[index];
                                    _bandsStop3 = value[index + 1];
                                    break;
                                case 6:
                                    _bandsStart4 = value[index];
                                    _bandsStop4 = value[index + 1];
                                    break;
                            }
                            index = index+2;
                        }
                        // All eight are notified even when fewer pairs were given.
                        NotifyOfPropertyChange(() => BandsStart1);
                        NotifyOfPropertyChange(() => BandsStart2);
                        NotifyOfPropertyChange(() => BandsStart3);
                        NotifyOfPropertyChange(() => BandsStart4);
                        NotifyOfPropertyChange(() => BandsStop1);
                        NotifyOfPropertyChange(() => BandsStop2);
                        NotifyOfPropertyChange(() => BandsStop3);
                        NotifyOfPropertyChange(() => BandsStop4);
                    }
                    NotifyOfPropertyChange(() => Specialization);
                }
            }
            get
            {
                return (_specialization);
            }
        }

        /// <summary>
        /// Editing a band here does not change the Specialization array; WriteCommonToMonitor
        /// builds the DTO list from the band properties alone.
        /// </summary>
        public double? BandsStart1
        {
            set
            {
                if (Validate(value, () => BandsStart1) && _bandsStart1 != value)
                {
                    _bandsStart1 = value;
                    NotifyOfPropertyChange(() => BandsStart1);
                }
            }
            get
            {
                return (_bandsStart1);
            }
        }

        public double? BandsStop1
        {
            set
            {
                if (Validate(value, () => BandsStop1) && _bandsStop1 != value)
                {
                    _bandsStop1 = value;
                    NotifyOfPropertyChange(() => BandsStop1);
                }
            }
            get
            {
                return (_bandsStop1);
            }
        }

        public double? BandsStart2
        {
            set
            {
                if (Validate(value, () => BandsStart2) && _bandsStart2 != value)
                {
                    _bandsStart2 = value;
                    NotifyOfPropertyChange(() => BandsStart2);
                }
            }
            get
            {
                return (_bandsStart2);
            }
        }

        public double? BandsStop2
        {
            set
            {
                if (Validate(value, () => BandsStop2) && _bandsStop2 != value)
                {
                    _bandsStop2 = value;
                    NotifyOfPropertyChange(() => BandsStop2);
                }
            }
            get
            {
                return (_bandsStop2);
            }
        }

        public double? BandsStart3
        {
            set
            {
                if (Validate(value, () => BandsStart3) && _bandsStart3 != value)
                {
                    _bandsStart3 = value;
                    NotifyOfPropertyChange(() => BandsStart3);
                }
            }
            get
            {
                return (_bandsStart3);
            }
        }

        public double? BandsStop3
        {
            set
            {
                if (Validate(value, () => BandsStop3) && _bandsStop3 != value)
                {
                    _bandsStop3 = value;
                    NotifyOfPropertyChange(() => BandsStop3);
                }
            }
            get
            {
                return (_bandsStop3);
            }
        }

        public double? BandsStart4
        {
            set
            {
                if (Validate(value, () => BandsStart4) && _bandsStart4 != value)
                {
                    _bandsStart4 = value;
                    NotifyOfPropertyChange(() => BandsStart4);
                }
            }
            get
            {
                return (_bandsStart4);
            }
        }

        public double? BandsStop4
        {
            set
            {
                if (Validate(value, () => BandsStop4) && _bandsStop4 != value)
                {
                    _bandsStop4 = value;
                    NotifyOfPropertyChange(() => BandsStop4);
                }
            }
            get
            {
                return (_bandsStop4);
            }
        }

        public float? PhasorStartPreDuration
        {
            get { return _phasorStartPreDuration; }
            set
            {
                // The equality check comes first, so Validate is skipped when the value is
                // unchanged.
                if (_phasorStartPreDuration != value && Validate(value, () => PhasorStartPreDuration))
                {
                    _phasorStartPreDuration = value;
                    NotifyOfPropertyChange(() => PhasorStartPreDuration);
                }
            }
        }

        public float? PhasorStartPostDuration
        {
            get { return _phasorStartPostDuration; }
            set
            {
                if (_phasorStartPostDuration != value && Validate(value, () => PhasorStartPostDuration))
                {
                    _phasorStartPostDuration = value;
                    NotifyOfPropertyChange(() => PhasorStartPostDuration);
                }
            }
        }

        public float? PhasorStopPreDuration
        {
            get { return _phasorStopPreDuration; }
            set
            {
                if (_phasorStopPreDuration != value && Validate(value, () => PhasorStopPreDuration))
                {
                    _phasorStopPreDuration = value;
                    NotifyOfPropertyChange(() => PhasorStopPreDuration);
                }
            }
        }

        public float? PhasorStopPostDuration
        {
            get { return _phasorStopPostDuration; }
            set
            {
                if (_phasorStopPostDuration != value && Validate(value, () => PhasorStopPostDuration))
                {
                    _phasorStopPostDuration = value;
                    NotifyOfPropertyChange(() => PhasorStopPostDuration);
                }
            }
        }

        /// <summary>
        /// Not validated; only a change raises notification.
        /// </summary>
        public bool XTrigger
        {
            get { return _xTrigger; }
            set
            {
                if (_xTrigger != value)
                {
                    _xTrigger = value;
                    NotifyOfPropertyChange(() => XTrigger);
                }
            }
        }

        /// <summary>
        /// The setter raises no notification; Create replaces this collection before Assign, so the
        /// sorted list is in place before the read step.
        /// </summary>
        public ObservableCollection<RelayNumbers> RelayNumbersSource
        {
            get { return _relayNumbersSource; }
            set { _relayNumbersSource = value; }
        }

        /// <summary>
        /// A change is written at once into the parent workspace's MonitorRelays under this group's
        /// name, including during ReadCommonFromMonitor. Cancel later rebuilds that entry.
        /// </summary>
        public int RelayNumber
        {
            get { return _relayNumber; }
            set
            {
                if (_relayNumber != value)
                {
                    _relayNumber = value;
                    // Only 0 clears IsRelayNumberSet; any other value, including -1, sets it.
                    if (_relayNumber == 0)
                        IsRelayNumberSet = false;
                    else
                        IsRelayNumberSet = true;

                    ((ConfigurationWorkspaceViewModel) Parent).MonitorRelays[MonitorGroup.GroupName] = _relayNumber;
                    
                    NotifyOfPropertyChange(() => RelayNumber);
                }
            }
        }

        /// <summary>
        /// Notifies on every assignment, even when the value is the same.
        /// </summary>
        public bool IsRelayNumberSet
        {
            get { return _isRelayNumberSet; }
            set
            {
                _isRelayNumberSet = value;
                NotifyOfPropertyChange(() => IsRelayNumberSet);
            }
        }

        /// <summary>
        /// WriteCommonToMonitor stores it inverted as DisableAutoRelayReset, and only when a relay
        /// number of 0 or more is chosen.
        /// </summary>
        public bool RelayAutoReset
        {
            get { return _relayAutoReset; }
            set
            {
                _relayAutoReset = value;
                NotifyOfPropertyChange(() => RelayAutoReset);
            }
        }

        /// <summary>
        /// Holds -1 for all inputs or 0 to 3 for one input, matching the numbers in
        /// DigitalInputNumbersSource.
        /// </summary>
        public int DigitalInputNumber
        {
            get { return _digitalInputNumber; }
            set
            {
                if (_digitalInputNumber != value)
                {
                    _digitalInputNumber = value;
                    NotifyOfPropertyChange(() => DigitalInputNumber);
                }
            }
        }

        public ObservableCollection<DigitalInputNumbers> DigitalInputNumbersSource
        {
            get { return _digitalInputNumbersSource; }
            set { _digitalInputNumbersSource = value; }
        }
        #endregion

        #region Validation

        /// <summary>
        /// These public static methods are what the DataAnnotations CustomValidation attributes
        /// call by name. Each casts the validated object to SetupViewModel and passes the instance
        /// overload's checks to RunValidators.
        /// </summary>
        public static ValidationResult ValidateChannelLimit(float? value, ValidationContext context)
        {
            return RunValidators((context.ObjectInstance as SetupViewModel).ValidateChannelLimit(value, context.MemberName));
        }

        public static ValidationResult ValidateChannelLowerLimit(float? value, ValidationContext context)
        {
            return RunValidators((context.ObjectInstance as SetupViewModel).ValidateChannelLowerLimit(value, context.MemberName));
        }

        public static ValidationResult ValidateChannelUpperLimit(float? value, ValidationContext context)
        {
            return RunValidators((context.ObjectInstance as SetupViewModel).ValidateChannelUpperLimit(value, context.MemberName));
        }

        public static ValidationResult ValidateHysteresis(float? value, ValidationContext context)
        {
            return RunValidators((context.ObjectInstance as SetupViewModel).ValidateHysteresis(value, context.MemberName));
        }

        public static ValidationResult ValidateHoldoff(float? value, ValidationContext context)
        {
            return RunValidators((context.ObjectInstance as SetupViewModel).ValidateHoldoff(value, context.MemberName));
        }

        /// <summary>
        /// The int? argument converts to float? to match the instance overload, which takes a
        /// float? and a property name.
        /// </summary>
        public static ValidationResult ValidateMainsSignallingFrequency(int? value, ValidationContext context)
        {
            return
                RunValidators((context.ObjectInstance as SetupViewModel).ValidateMainsSignallingFrequency(value, context.MemberName));
        }

        public static ValidationResult ValidateStartPreDuration(float? value, ValidationContext context)
        {
            return RunValidators((context.ObjectInstance as SetupViewModel).ValidateStartPreDuration(value, context.MemberName));
        }

        public static ValidationResult ValidateStartPostDuration(float? value, ValidationContext context)
        {
            return
                RunValidators((context.ObjectInstance as SetupViewModel).ValidateStartPostDuration(value, context.MemberName));
        }

        public static ValidationResult ValidateStopPreDuration(float? value, ValidationContext context)
        {
            return RunValidators((context.ObjectInstance as SetupViewModel).ValidateStopPreDuration(value, context.MemberName));
        }

        public static ValidationResult ValidateStopPostDuration(float? value, ValidationContext context)
        {
            return RunValidators((context.ObjectInstance as SetupViewModel).ValidateStopPostDuration(value, context.MemberName));
        }

        public static ValidationResult ValidateDetectionLimit(float? value, ValidationContext context)
        {
            return RunValidators((context.ObjectInstance as SetupViewModel).ValidateDetectionLimit(value, context.MemberName));
        }

        #endregion

        #region Custom Validation

        /// <summary>
        /// Example: a CurrentSensor on channel 0 with FullScaleCurrentSensor13 of 5 and a CT ratio
        /// of 200 gives 1000. The channel index must be in range for both metering arrays.
        /// </summary>
        protected float GetMaxNetworkCurrent(int channel)
        {
            var sensorType = MeteringConfig.CurrentSensorTypes[channel];
            var ctRatio = MeteringConfig.CtRatios[channel];
            switch (sensorType)
            {
                case CurrentSensorTypes.CurrentSensor:
                    // Channel index 3 uses the "4" full-scale value, and every other index uses
                    // the "13" value.
                    return (float)((channel == 3 ? MeteringConfig.FullScaleCurrentSensor4 : MeteringConfig.FullScaleCurrentSensor13) * ctRatio);
                case CurrentSensorTypes.CurrentTransducer:
                    return (float)((channel == 3 ? MeteringConfig.FullScaleCurrentTransducer4 : MeteringConfig.FullScaleCurrentTransducer13) * ctRatio);
                default:
                    // Any sensor type other than sensor or transducer throws.
                    throw new ArgumentOutOfRangeException("MeteringConfig.CurrentSensorType");
            }
        }

        #endregion

        #region Property Level Validators

        /// <summary>
        /// Each overload returns a list of checks that the static wrapper passes to RunValidators;
        /// the base versions only require a value, and subclasses override them to add range
        /// checks.
        /// </summary>
        protected virtual Func<ValidationResult>[] ValidateChannelLimit(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {() => ValidateValueIsRequired(value, propertyName)};
        }

        protected virtual Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {() => ValidateValueIsRequired(value, propertyName)};
        }

        protected virtual Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {() => ValidateValueIsRequired(value, propertyName)};
        }

        protected virtual Func<ValidationResult>[] ValidateHysteresis(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {() => ValidateValueIsRequired(value, propertyName)};
        }

        protected virtual Func<ValidationResult>[] ValidateHoldoff(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {() => ValidateValueIsRequired(value, propertyName)};
        }

        protected virtual Func<ValidationResult>[] ValidateMainsSignallingFrequency(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {() => ValidateValueIsRequired(value, propertyName)};
        }

        protected virtual Func<ValidationResult>[] ValidateStartPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {() => ValidateValueIsRequired(value, propertyName)};
        }

        protected virtual Func<ValidationResult>[] ValidateStartPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {() => ValidateValueIsRequired(value, propertyName)};
        }

        protected virtual Func<ValidationResult>[] ValidateStopPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {() => ValidateValueIsRequired(value, propertyName)};
        }

        protected virtual Func<ValidationResult>[] ValidateStopPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {() => ValidateValueIsRequired(value, propertyName)};
        }

        /// <summary>
        /// The activation, phasor and wave checks accept any value in the base class.
        /// </summary>
        protected virtual Func<ValidationResult>[] ValidateActivationVoltagePctDecl(decimal? value, string propertyName)
        {
            return new Func<ValidationResult>[] { () => ValidationResult.Success };
        }

        protected virtual Func<ValidationResult>[] ValidateActivationCurrent(decimal? value, string propertyName)
        {
            return new Func<ValidationResult>[] { () => ValidationResult.Success };
        }

        protected virtual Func<ValidationResult>[] ValidatePhasorStartPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] { () => ValidationResult.Success };
        }

        protected virtual Func<ValidationResult>[] ValidatePhasorStartPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] { () => ValidationResult.Success };
        }

        protected virtual Func<ValidationResult>[] ValidatePhasorStopPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] { () => ValidationResult.Success };
        }

        protected virtual Func<ValidationResult>[] ValidatePhasorStopPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] { () => ValidationResult.Success };
        }

        protected virtual Func<ValidationResult>[] ValidateWaveStartPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] { () => ValidationResult.Success };
        }

        protected virtual Func<ValidationResult>[] ValidateWaveStartPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] { () => ValidationResult.Success };
        }

        protected virtual Func<ValidationResult>[] ValidateWaveStopPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] { () => ValidationResult.Success };
        }

        protected virtual Func<ValidationResult>[] ValidateWaveStopPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] { () => ValidationResult.Success };
        }

        protected virtual Func<ValidationResult>[] ValidateDetectionLimit(float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {() => ValidateValueIsRequired(value, propertyName)};
        }

        #endregion

        #region Methods Specific to Monitor Group

        /// <summary>
        /// Fills the fields of passed monitor from values of the parameters.
        /// </summary>
        /// <param name="monitor">Monitor to be filled with data.</param>
        protected virtual void ReadCommonFromMonitor(MonitorViewModel monitor)
        {
            if (monitor == null) return;

            // In Milliseconds mode DTO values pass through as is; in Seconds mode they are divided
            // by 1000 for display.
            var convert = GetDurationDisplayUnit() == DurationDisplayUnit.Milliseconds
                              ? (Func<int?, float?>) Identity
                              : MillisecondToSecond;

            // Hysteresis is copied without conversion, while Holdoff goes through the duration
            // conversion.
            if (IsFieldSupported(Fields.Hysteresis)) Hysteresis = monitor.DTO.Hysteresis;
            if (IsFieldSupported(Fields.Holdoff)) Holdoff = convert(monitor.DTO.HoldOff);
            if (IsFieldSupported(Fields.MainsSignallingFrequency)) MainsSignallingFrequency = monitor.DTO.MainsSignallingFrequency;
            // These values are only handled for OscillationPhasor prototypes, whatever
            // SupportedFields holds.
            if ((monitor.Prototype.MonitorType == MonitorTypes.OscillationPhasor))
            {
                DipBlankingSeconds = monitor.DTO.DipBlankingSeconds;
                // Only prototype ids 99, 100, 101 and 102 carry a threshold; for any other id the
                // panel value is cleared to null.
                if (monitor.Prototype.MonitorId == 99 || monitor.Prototype.MonitorId == 101 || monitor.Prototype.MonitorId == 100 || monitor.Prototype.MonitorId == 102)
                {
                    VoltagePowerPhaseThreshold = monitor.DTO.VoltagePowerPhaseThreshold;
                }
                else
                {
                    VoltagePowerPhaseThreshold = null;
                }
                DisableFreqDurationExt = monitor.DTO.DisableFreqDurationExt;
                DisableFreqBlanking = monitor.DTO.DisableFreqBlanking;
                // ToArray gives the view model its own array, separate from the DTO list that
                // WriteCommonToMonitor replaces.
                Specialization = monitor.DTO.Specialization!=null ? monitor.DTO.Specialization.ToArray() : null;
            }
                    
            if (IsFieldSupported(Fields.Diagnostics))
            {
                // Only a DTO value of true turns a flag on; null and false both give false.
                IsWaveformRecordingEnabled = (monitor.DTO.Waveforms == true) ? true : false;
                IsSynchrophasorRecordingEnabled = (monitor.DTO.Phasors == true) ? true : false;
                // The DTO has one Phasors flag, so this flag and the synchrophasor flag read the
                // same value.
                IsOscillationphasorRecordingEnabled = (monitor.DTO.Phasors == true) ? true : false;
                IsOneSixthCycleRmsAndPhasorRecordingEnabled = (monitor.DTO.OneSixCycleRmsAndPhasors == true) ? true : false;
                IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled = (monitor.DTO.TenTwelveCycleBlockRmsAndPhasors == true) ? true : false;
                IsTenTwelveCycleBlockHarmonicRecordingEnabled = (monitor.DTO.TenTwelveCycleBlockHarmonics == true) ? true : false;
                StartPreDuration = convert(monitor.DTO.PreStartDuration);
                StartPostDuration = convert(monitor.DTO.PostStartDuration);
                StopPreDuration = convert(monitor.DTO.PreStopDuration);
                StopPostDuration = convert(monitor.DTO.PostStopDuration);
                ActivationVoltagePctDecl = monitor.DTO.ActivationVoltagePctDecl;
                ActivationCurrent = monitor.DTO.ActivationCurrent;

                // With phasors on, the phasor store periods feed the phasor durations and, if
                // waveforms are also on, the wave durations. With only waveforms on, the wave
                // durations come from the general pre and post durations.
                if (IsSynchrophasorRecordingEnabled)
                {
                    PhasorStartPreDuration = convert(monitor.DTO.PhasorStartPreStorePeriod);
                    PhasorStartPostDuration = convert(monitor.DTO.PhasorStartPostStorePeriod);
                    PhasorStopPreDuration = convert(monitor.DTO.PhasorStopPreStorePeriod);
                    PhasorStopPostDuration = convert(monitor.DTO.PhasorStopPostStorePeriod);
                    if (IsWaveformRecordingEnabled)
                    {
                        WaveStartPreDuration = convert(monitor.DTO.PhasorStartPreStorePeriod);
                        WaveStartPostDuration = convert(monitor.DTO.PhasorStartPostStorePeriod);
                        WaveStopPreDuration = convert(monitor.DTO.PhasorStopPreStorePeriod);
                        WaveStopPostDuration = convert(monitor.DTO.PhasorStopPostStorePeriod);
                    }
                }
                else if (IsWaveformRecordingEnabled)
                {
                    WaveStartPreDuration = convert(monitor.DTO.PreStartDuration);
                    WaveStartPostDuration = convert(monitor.DTO.PostStartDuration);
                    WaveStopPreDuration = convert(monitor.DTO.PreStopDuration);
                    WaveStopPostDuration = convert(monitor.DTO.PostStopDuration);
                }
            }

            // XTrigger and the relay and input choices are read for every panel, outside the field
            // checks.
            XTrigger = monitor.DTO.XTrigger;

            // A null ToggleRelay reads as -1. A stored relay missing from RelayNumbersSource, for
            // example one now held by another group, also falls back to -1.
            var relayNumber = monitor.DTO.ToggleRelay.HasValue ? monitor.DTO.ToggleRelay.Value : -1;
            if (RelayNumbersSource.Any(s => s.Number == relayNumber))
                RelayNumber = relayNumber;
            else
                RelayNumber = -1;
            // A null DisableAutoRelayReset reads as auto reset on.
            RelayAutoReset = monitor.DTO.DisableAutoRelayReset.HasValue ? !monitor.DTO.DisableAutoRelayReset.Value : true;

            // A mask outside -1 to 3 falls back to -1, the "All" entry.
            var digitalInputNumber = monitor.DTO.DigitalInclusionMask.HasValue ? monitor.DTO.DigitalInclusionMask.Value : -1;
            if (DigitalInputNumbersSource.Any(s => s.Number == digitalInputNumber))
                DigitalInputNumber = digitalInputNumber;
            else
                DigitalInputNumber = -1;
        }

        /// <summary>
        /// Writes the monitors of the group from the fields.
        /// </summary>
        protected virtual void WriteToMonitorGroup()
        {
            // Every monitor the subclass returns gets the same panel values.
            foreach (MonitorViewModel monitor in GetMonitorsToWriteCommonTo())
            {
                WriteCommonToMonitor(monitor);
            }
        }

        /// <summary>
        /// Writes the specified monitor from the screen
        /// </summary>
        /// <param name="monitor">Monitor to me written from the screen.</param>
        protected virtual void WriteCommonToMonitor(MonitorViewModel monitor)
        {
            // Mirrors the read step: Milliseconds mode truncates to int, and Seconds mode
            // multiplies by 1000 before truncating.
            var convert = GetDurationDisplayUnit() == DurationDisplayUnit.Milliseconds
                              ? (Func<float?, int?>) Identity
                              : SecondToMillisecond;

            if (IsFieldSupported(Fields.Hysteresis)) monitor.DTO.Hysteresis = Hysteresis;
            if (IsFieldSupported(Fields.Holdoff)) monitor.DTO.HoldOff = convert(Holdoff);
            if (IsFieldSupported(Fields.MainsSignallingFrequency)) monitor.DTO.MainsSignallingFrequency = MainsSignallingFrequency;
            if ((monitor.Prototype.MonitorType == MonitorTypes.OscillationPhasor))
            {
                monitor.DTO.DipBlankingSeconds = DipBlankingSeconds;
                if (monitor.Prototype.MonitorId == 99 || monitor.Prototype.MonitorId == 101 || monitor.Prototype.MonitorId == 100 || monitor.Prototype.MonitorId == 102)
                {
                    monitor.DTO.VoltagePowerPhaseThreshold = VoltagePowerPhaseThreshold;
                }
                else
                {
                    monitor.DTO.VoltagePowerPhaseThreshold = null;
                }
                monitor.DTO.DisableFreqDurationExt = DisableFreqDurationExt;
                monitor.DTO.DisableFreqBlanking = DisableFreqBlanking;
                // A band is written only if both ends are non-null and greater than zero, so a
                // zero start drops the whole pair. Any existing Specialization list is replaced
                // by the pairs written here.
                monitor.DTO.Specialization = null;
                // Example: bands 5 to 10, 0 to 20 and 30 to 40 write the list [5, 10, 30, 40]. If
                // no band qualifies, Specialization stays null.
                if ((BandsStart1 != null) && (BandsStop1 != null) && (BandsStart1 > 0.0) && (BandsStop1 > 0.0))
                {
                    if (monitor.DTO.Specialization == null)
                    {
                        monitor.DTO.Specialization = new List<double>();
                    }
                    monitor.DTO.Specialization.Add((double)BandsStart1);
                    monitor.DTO.Specialization.Add((double)BandsStop1);
                }
                if ((BandsStart2 != null) && (BandsStop2 != null) && (BandsStart2 > 0.0) && (BandsStop2 > 0.0))
                {
                    if (monitor.DTO.Specialization == null)
                    {
                        monitor.DTO.Specialization = new List<double>();
                    }
                    monitor.DTO.Specialization.Add((double)BandsStart2);
                    monitor.DTO.Specialization.Add((double)BandsStop2);
                }
                if ((BandsStart3 != null) && (BandsStop3 != null) && (BandsStart3 > 0.0) && (BandsStop3 > 0.0))
                {
                    if (monitor.DTO.Specialization == null)
                    {
                        monitor.DTO.Specialization = new List<double>();
                    }
                    monitor.DTO.Specialization.Add((double)BandsStart3);
                    monitor.DTO.Specialization.Add((double)BandsStop3);
                }
                if ((BandsStart4 != null) && (BandsStop4 != null) && (BandsStart4 > 0.0) && (BandsStop4 > 0.0))
                {
                    if (monitor.DTO.Specialization == null)
                    {
                        monitor.DTO.Specialization = new List<double>();
                    }
                    monitor.DTO.Specialization.Add((double)BandsStart4);
                    monitor.DTO.Specialization.Add((double)BandsStop4);
                }
            }
            if (IsFieldSupported(Fields.Diagnostics))
            {
                // Set MeterMonitor flags for waveform and phasor data recording
                monitor.DTO.Waveforms = new bool?(IsWaveformRecordingEnabled);
                // Either phasor flag sets the one DTO Phasors flag.
                monitor.DTO.Phasors = new bool?(IsSynchrophasorRecordingEnabled || IsOscillationphasorRecordingEnabled);
                monitor.DTO.OneSixCycleRmsAndPhasors = new bool?(IsOneSixthCycleRmsAndPhasorRecordingEnabled);
                monitor.DTO.TenTwelveCycleBlockRmsAndPhasors = new bool?(IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled);
                monitor.DTO.TenTwelveCycleBlockHarmonics = new bool?(IsTenTwelveCycleBlockHarmonicRecordingEnabled);

                // The general durations are written whenever Diagnostics is supported, whichever
                // recording flags are on.
                monitor.DTO.PreStartDuration = convert(StartPreDuration);
                monitor.DTO.PostStartDuration =convert(StartPostDuration);
                monitor.DTO.PreStopDuration = convert(StopPreDuration);
                monitor.DTO.PostStopDuration = convert(StopPostDuration);
                monitor.DTO.ActivationVoltagePctDecl = ActivationVoltagePctDecl;
                monitor.DTO.ActivationCurrent = ActivationCurrent;

                // With phasor recording on, the wave store periods are copied from the phasor
                // durations, not from the wave properties. The wave properties are only used when
                // waveforms alone are on.
                if (IsSynchrophasorRecordingEnabled||IsOscillationphasorRecordingEnabled)
                {
                    monitor.DTO.PhasorStartPreStorePeriod = convert(PhasorStartPreDuration);
                    monitor.DTO.PhasorStartPostStorePeriod = convert(PhasorStartPostDuration);
                    monitor.DTO.PhasorStopPreStorePeriod = convert(PhasorStopPreDuration);
                    monitor.DTO.PhasorStopPostStorePeriod = convert(PhasorStopPostDuration);
                    if (IsWaveformRecordingEnabled)
                    {
                        monitor.DTO.WaveStartPreStorePeriod = convert(PhasorStartPreDuration);
                        monitor.DTO.WaveStartPostStorePeriod = convert(PhasorStartPostDuration);
                        monitor.DTO.WaveStopPreStorePeriod = convert(PhasorStopPreDuration);
                        monitor.DTO.WaveStopPostStorePeriod = convert(PhasorStopPostDuration);
                    }
                }
                else if (IsWaveformRecordingEnabled)
                {
                    monitor.DTO.WaveStartPreStorePeriod = convert(WaveStartPreDuration);
                    monitor.DTO.WaveStartPostStorePeriod = convert(WaveStartPostDuration);
                    monitor.DTO.WaveStopPreStorePeriod = convert(WaveStopPreDuration);
                    monitor.DTO.WaveStopPostStorePeriod = convert(WaveStopPostDuration);
                }
            }
            
            // A relay number of -1 clears both ToggleRelay and DisableAutoRelayReset. Any number
            // of 0 or more is stored, with the reset flag written as the inverse of
            // RelayAutoReset.
            monitor.DTO.ToggleRelay = RelayNumber > -1 ? RelayNumber : (int?) null;
            monitor.DTO.DisableAutoRelayReset = RelayNumber > -1 ? !RelayAutoReset : (bool?) null;
            // XTrigger and the digital input are written for every monitor, whatever
            // SupportedFields holds.
            monitor.DTO.DigitalInclusionMask = DigitalInputNumber > -1 ? DigitalInputNumber : (int?) null;
            monitor.DTO.XTrigger = XTrigger;
        }

        /// <summary>
        /// Gets the units in which the duration fields should be displayed. This allows binding the field value to unit value
        /// computed monitor group.
        /// </summary>
        /// <returns>Unit in which the field values should be displayed.</returns>
        protected virtual DurationDisplayUnit GetDurationDisplayUnit()
        {
            // The base shows milliseconds, so both directions use the Identity conversions; a
            // subclass returning Seconds switches both the read and the write to the ×1000
            // conversions.
            return DurationDisplayUnit.Milliseconds;
        }

        #endregion

        /// <summary>
        /// Gets if the specified fields are supported
        /// </summary>
        /// <param name="field">Field to check.</param>
        /// <returns>True if the specified field is supported, false otherwise.</returns>
        protected bool IsFieldSupported(Fields field)
        {
            // Example: with SupportedFields = Hysteresis | Holdoff (24), Holdoff gives 24 & 16 =
            // 16 and is supported, while Limit gives 24 & 4 = 0 and is not. Fields.None always
            // tests as supported.
            return ((SupportedFields & field) == field);
        }

        #region Abstract Methods

        /// <summary>
        /// Called once per Assign; the result decides which common fields the read and write steps
        /// touch.
        /// </summary>
        protected abstract Fields GetSupportedFields();

        /// <summary>
        /// Gets the Monitor to read initial common values from.
        /// </summary>
        /// <returns>Monitor to read initial common values from.</returns>
        protected abstract MonitorViewModel GetMonitorToReadCommonFrom();

        /// <summary>
        /// Gets the Monitors to write common values to.
        /// </summary>
        /// <returns>Monitors to write common values to.</returns>
        protected abstract IEnumerable<MonitorViewModel> GetMonitorsToWriteCommonTo();

        #endregion

        #region Nested Types

        /// <summary>
        /// Values are distinct powers of two, so subclasses can combine fields with | into one
        /// SupportedFields mask.
        /// </summary>
        [Flags]
        public enum Fields
        {
            None = 0,
            LowerLimit = 1,
            UpperLimit = 2,
            Limit = 4,
            Hysteresis = 8,
            Holdoff = 16,
            MainsSignallingFrequency = 32,
            Diagnostics = 64
        }

        /// <summary>
        /// Chooses how ReadCommonFromMonitor and WriteCommonToMonitor convert between DTO
        /// milliseconds and the shown value.
        /// </summary>
        public enum DurationDisplayUnit
        {
            Milliseconds,
            Seconds,
        }

        #endregion

    }
}
