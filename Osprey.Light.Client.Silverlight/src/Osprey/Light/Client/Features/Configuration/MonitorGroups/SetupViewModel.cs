/*
 * Provides the shared base for the dialogs that edit one monitor group's settings: hysteresis,
 * holdoff, signalling frequency, diagnostic recording durations, the cross trigger and an output
 * relay. The static Create picks a concrete subclass from the group type, links it to the
 * configuration workspace, builds the list of relays it may offer and then calls Assign. Assign
 * reads values from one monitor into validated properties. Apply writes them back to every monitor
 * the subclass names, and Cancel restores the relay choice held in the workspace's shared
 * MonitorRelays map. Subclasses decide which fields apply through a Fields bit mask and add their
 * own validation rules.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel.Composition;
   using System.ComponentModel.DataAnnotations;
   using System.Linq;
   using System.Collections.ObjectModel;

   using Caliburn.Micro;

   using Framework.UI;
   using Osprey.Common.DataContracts;
   using Osprey.Light.Client.Features.Configuration.MeterPoints;

   public abstract class SetupViewModel : DataErrorInfo
   {
      #region Fields

      /// <summary>
      /// Backing fields for the edited values; nullable numbers let a field stay blank until it is
      /// read from a monitor or typed in.
      /// </summary>
      private float? _hysteresis;
      private float? _holdoff;
      private int? _passbandFrequency;
      private int? _mainsSignallingFrequency;
      private float? _startPreDuration;
      private float? _startPostDuration;
      private float? _stopPreDuration;
      private float? _stopPostDuration;
      private bool _xTrigger;
      /// <summary>
      /// Selected relay, where -1 means the "None" entry of RelayNumbersSource.
      /// </summary>
      private int _relayNumber;
      private bool _isRelayNumberSet;
      private ObservableCollection<RelayNumbers> _relayNumbersSource;
      private bool _relayAutoReset;

      #endregion

      #region Properties

      [Import]
      private IEventAggregator EventAggregator { get; set; }

      /// <summary>
      /// Invoked first by Cancel, before the relay choice is restored.
      /// </summary>
      private System.Action OnCancelCallback { get; set; }

      protected IMonitorGroupViewModel MonitorGroup { get; set; }

      /// <summary>
      /// Bit mask from GetSupportedFields, set in Assign; IsFieldSupported tests against it, so
      /// every read and write of optional fields depends on Assign having run.
      /// </summary>
      protected Fields SupportedFields { get; set; }

      /// <summary>
      /// Reached through MonitorGroup.GetMonitor(), so this is usable only after Assign has set
      /// MonitorGroup.
      /// </summary>
      protected MeteringConfig MeteringConfig 
      {
         get
         {
            return this.MonitorGroup.GetMonitor().MeteringConfig;
         }
      }

      #endregion

      #region Validation methods which can be used by derived classes

      /// <summary>
      /// CustomValidation calls these static methods by name with the object being validated in
      /// context.ObjectInstance. Each one casts it back to this type and forwards to the matching
      /// virtual instance method, so a subclass can add checks by overriding without changing the
      /// attributes. RunValidators combines the returned checks into a single result.
      /// </summary>
      public static ValidationResult ValidateChannelLimit(float? value, ValidationContext context)
      {
         var viewModel = (SetupViewModel)context.ObjectInstance;
         return RunValidators(viewModel.ValidateChannelLimit(value, context.MemberName));
      }

      public static ValidationResult ValidateChannelLowerLimit(float? value, ValidationContext context)
      {
         var viewModel = (SetupViewModel)context.ObjectInstance;
         return RunValidators(viewModel.ValidateChannelLowerLimit(value, context.MemberName));
      }

      public static ValidationResult ValidateChannelUpperLimit(float? value, ValidationContext context)
      {
         var viewModel = (SetupViewModel)context.ObjectInstance;
         return RunValidators(viewModel.ValidateChannelUpperLimit(value, context.MemberName));
      }

      public static ValidationResult ValidateHysteresis(float? value, ValidationContext context)
      {
         var viewModel = (SetupViewModel)context.ObjectInstance;
         return RunValidators(viewModel.ValidateHysteresis(value, context.MemberName));
      }

      public static ValidationResult ValidateHoldoff(float? value, ValidationContext context)
      {
         var viewModel = (SetupViewModel)context.ObjectInstance;
         return RunValidators(viewModel.ValidateHoldoff(value, context.MemberName));
      }

      /// <summary>
      /// The int? value converts implicitly to the float? that the instance overload takes, so 50
      /// arrives as 50f.
      /// </summary>
      public static ValidationResult ValidateMainsSignallingFrequency(int? value, ValidationContext context)
      {
         var viewModel = (SetupViewModel)context.ObjectInstance;
         return RunValidators(viewModel.ValidateMainsSignallingFrequency(value, context.MemberName));
      }

      public static ValidationResult ValidateStartPreDuration(float? value, ValidationContext context)
      {
         var viewModel = (SetupViewModel)context.ObjectInstance;
         return RunValidators(viewModel.ValidateStartPreDuration(value, context.MemberName));
      }

      public static ValidationResult ValidateStartPostDuration(float? value, ValidationContext context)
      {
         var viewModel = (SetupViewModel)context.ObjectInstance;
         return RunValidators(viewModel.ValidateStartPostDuration(value, context.MemberName));
      }

      public static ValidationResult ValidateStopPreDuration(float? value, ValidationContext context)
      {
         var viewModel = (SetupViewModel)context.ObjectInstance;
         return RunValidators(viewModel.ValidateStopPreDuration(value, context.MemberName));
      }

      public static ValidationResult ValidateStopPostDuration(float? value, ValidationContext context)
      {
         var viewModel = (SetupViewModel)context.ObjectInstance;
         return RunValidators(viewModel.ValidateStopPostDuration(value, context.MemberName));
      }

      public static ValidationResult ValidateDetectionLimit(float? value, ValidationContext context)
      {
         var viewModel = (SetupViewModel)context.ObjectInstance;
         return RunValidators(viewModel.ValidateDetectionLimit(value, context.MemberName));
      }

      #endregion

      #region Validate functions avaliable to derived classes.

      /// <summary>
      /// Scales the CT ratio of the given channel by a factor chosen from its sensor type. For
      /// example, a ratio of 200 gives 1.5 × 200 = 300 for OneAmp and 6.5 × 200 = 1300 for FiveAmp.
      /// Any other sensor type throws ArgumentOutOfRangeException. The channel indexes both the
      /// sensor-type and ratio collections, so it must be valid for both.
      /// </summary>
      protected float GetMaxNetworkCurrent(int channel)
      {
         var currentSensorType = this.MeteringConfig.CurrentSensorTypes[channel];
         var ctRatio = this.MeteringConfig.CtRatios[channel];

         switch (currentSensorType)
         {
            case CurrentSensorTypes.OneAmp:
               return (float) (1.5*ctRatio);

            case CurrentSensorTypes.FiveAmp:
               return (float) (6.5*ctRatio);

            default:
               throw new ArgumentOutOfRangeException("MeteringConfig.CurrentSensorType");
         }
      }

      #endregion

      #region Virtual validation functions

      /// <summary>
      /// Each default check only demands a value. Overrides return a longer array, for example
      /// adding range checks that use GetMaxNetworkCurrent, and RunValidators evaluates every
      /// entry.
      /// </summary>
      protected virtual Func<ValidationResult>[] ValidateChannelLimit(float? value, string propertyName)
      {
         return new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName) };
      }

      protected virtual Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, string propertyName)
      {
         return new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName) };
      }

      protected virtual Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, string propertyName)
      {
         return new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName) };
      }

      protected virtual Func<ValidationResult>[] ValidateHysteresis(float? value, string propertyName)
      {
         return new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName) };
      }

      protected virtual Func<ValidationResult>[] ValidateHoldoff(float? value, string propertyName)
      {
         return new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName) };
      }

      /// <summary>
      /// Takes float? while the property is int?, so the same kind of check can be reused. A
      /// whole-number frequency converts to float? with its value unchanged.
      /// </summary>
      protected virtual Func<ValidationResult>[] ValidateMainsSignallingFrequency(float? value, string propertyName)
      {
         return new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName) };
      }

      protected virtual Func<ValidationResult>[] ValidateStartPreDuration(float? value, string propertyName)
      {
         return new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName) };
      }

      protected virtual Func<ValidationResult>[] ValidateStartPostDuration(float? value, string propertyName)
      {
         return new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName) };
      }

      protected virtual Func<ValidationResult>[] ValidateStopPreDuration(float? value, string propertyName)
      {
         return new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName) };
      }

      protected virtual Func<ValidationResult>[] ValidateStopPostDuration(float? value, string propertyName)
      {
         return new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName) };
      }

      protected virtual Func<ValidationResult>[] ValidateDetectionLimit(float? value, string propertyName)
      {
         return new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName) };
      }

      #endregion

      #region Properties

      [CustomValidation(typeof(SetupViewModel), "ValidateHysteresis")]
      public float? Hysteresis
      {
         get { return _hysteresis; }
         // A new value is stored and announced only when Validate accepts it and it differs from
         // the current one, so rejected input leaves the old value in place. The other validated
         // properties below follow the same pattern.
         set
         {   
            if (Validate(value, () => this.Hysteresis) && _hysteresis != value)
            {
               _hysteresis = value;
               this.NotifyOfPropertyChange(() => this.Hysteresis);
            }
         }
      }

      [CustomValidation(typeof(SetupViewModel), "ValidateHoldoff")]
      public float? Holdoff
      {
         get { return _holdoff; }
         set
         {
            if (Validate(value, () => this.Holdoff) && _holdoff != value)
            {
               _holdoff = value;
               this.NotifyOfPropertyChange(() => this.Holdoff);
            }
         }
      }

      [CustomValidation(typeof(SetupViewModel), "ValidateMainsSignallingFrequency")]
      public int? MainsSignallingFrequency
      {
         get { return _mainsSignallingFrequency; }
         set
         {
            if (Validate(value, () => this.MainsSignallingFrequency) && _mainsSignallingFrequency != value)
            {
               _mainsSignallingFrequency = value;
               this.NotifyOfPropertyChange(() => this.MainsSignallingFrequency);
            }
         }
      }

      /// <summary>
      /// These four recording flags have plain auto-properties and raise no change notification;
      /// they are read and written only when Fields.Diagnostics is supported.
      /// </summary>
      public bool IsWaveformRecordingEnabled { get; set; }
      public bool IsOneSixthCycleRmsAndPhasorRecordingEnabled { get; set; }
      public bool IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled { get; set; }
      public bool IsTenTwelveCycleBlockHarmonicRecordingEnabled { get; set; }

      [CustomValidation(typeof(SetupViewModel), "ValidateStartPreDuration")]
      public float? StartPreDuration
      {
         get { return _startPreDuration; }
         set
         {
            if (Validate(value, () => this.StartPreDuration) && _startPreDuration != value)
            {
               _startPreDuration = value;
               NotifyOfPropertyChange(() => this.StartPreDuration);
            }
         }
      }

      [CustomValidation(typeof(SetupViewModel), "ValidateStartPostDuration")]
      public float? StartPostDuration
      {
         get { return _startPostDuration; }
         set
         {
            if (Validate(value, () => this.StartPostDuration) && _startPostDuration != value)
            {
               _startPostDuration = value;
               NotifyOfPropertyChange(() => this.StartPostDuration);
            }
         }
      }

      [CustomValidation(typeof(SetupViewModel), "ValidateStopPreDuration")]
      public float? StopPreDuration
      {
         get { return _stopPreDuration; }
         set
         {
            if (Validate(value, () => this.StopPreDuration) && _stopPreDuration != value)
            {
               _stopPreDuration = value;
               NotifyOfPropertyChange(() => this.StopPreDuration);
            }
         }
      }

      [CustomValidation(typeof(SetupViewModel), "ValidateStopPostDuration")]
      public float? StopPostDuration
      {
         get { return _stopPostDuration; }
         set
         {
            if (Validate(value, () => this.StopPostDuration) && _stopPostDuration != value)
            {
               _stopPostDuration = value;
               NotifyOfPropertyChange(() => this.StopPostDuration);
            }
         }
      }

      /// <summary>
      /// Not tied to any Fields flag, so it is read from and written to every monitor regardless of
      /// SupportedFields.
      /// </summary>
      public bool XTrigger
      {
         get { return _xTrigger; }
         set
         {
            if (_xTrigger != value)
            {
               _xTrigger = value;
               NotifyOfPropertyChange(() => this.XTrigger);
            }
         }
      }

      public ObservableCollection<RelayNumbers> RelayNumbersSource
      {
         // Create replaces this collection after sorting, and ReadCommonFromMonitor checks
         // membership against it, so it must be filled before Assign runs.
         get { return _relayNumbersSource; }
         set { _relayNumbersSource = value; }
      }

      public int RelayNumber
      {
         get { return _relayNumber; }
         set
         {
            // When the value changes, IsRelayNumberSet becomes false only for 0, so -1 and any
            // real relay give true. The workspace map is also updated right away, keyed by group
            // name. Because AddRelayNumber reads that map, the next setup view created for another
            // group will not offer this relay. Parent must be a ConfigurationWorkspaceViewModel;
            // Create sets it before Assign for this reason.
            if (_relayNumber != value)
            {
               _relayNumber = value;

               if (_relayNumber == 0)
                  IsRelayNumberSet = false;
               else
                  IsRelayNumberSet = true;

               // Update the relay number stored in the configuration view model.
               (this.Parent as ConfigurationWorkspaceViewModel).MonitorRelays[this.MonitorGroup.Name] = _relayNumber;

               NotifyOfPropertyChange(() => this.RelayNumber);
            }
         }
      }

      public bool IsRelayNumberSet
      {
         get { return _isRelayNumberSet; }
         // Unlike the validated properties, this setter notifies on every assignment, even when
         // the value is unchanged.
         set
         {
            _isRelayNumberSet = value;
            NotifyOfPropertyChange(() => this.IsRelayNumberSet);
         }
      }

      public bool RelayAutoReset
      {
         get { return _relayAutoReset; }
         // Notifies on every assignment. The inverse of this value is written to
         // DisableAutoRelayReset, and only when a relay is chosen.
         set
         {
            _relayAutoReset = value;
            NotifyOfPropertyChange(() => this.RelayAutoReset);
         }
      }

      #endregion

      #region Methods

      public SetupViewModel()
      {
         // PropertyHasErrors reads Errors, so it must exist before any validated setter runs.
         Errors = new Dictionary<string, string>();
      }

      /// <summary>
      /// The steps must run in this order. Parent is set first because the RelayNumber setter
      /// writes through it. The relay list is built next because ReadCommonFromMonitor, called from
      /// Assign, keeps a stored relay only if the list contains it. Assign runs last. A group type
      /// with no case throws NotImplementedException.
      /// </summary>
      public static SetupViewModel Create(IMonitorGroupViewModel monitorGroup, System.Action onCancelCallback, ConfigurationWorkspaceViewModel configurationWorkspaceVM)
      {
         SetupViewModel setupViewModel = null;

         switch (monitorGroup.Type)
         {
            case MonitorGroupType.VoltageDipOrSwellVpnThreePhaseStrict:
            case MonitorGroupType.VoltageDipOrSwellVpnThreePhaseRelaxed:
            case MonitorGroupType.VoltageDipOrSwellVppThreePhaseStrict:
            case MonitorGroupType.VoltageDipOrSwellVppThreePhaseRelaxed:
               setupViewModel = new VoltageDipOrSwellThreePhaseViewModel();
               break;

            case MonitorGroupType.InterruptionVpnThreePhase:
            case MonitorGroupType.InterruptionVppThreePhase:
               setupViewModel = new ThreePhaseVoltageInterruptionViewModel();
               break;

            case MonitorGroupType.Frequency:
               setupViewModel = new BlockFrequencyViewModel();
               break;

            case MonitorGroupType.VoltageUnbalance:
               setupViewModel = new BlockVoltageUnbalanceViewModel();
               break;

            case MonitorGroupType.VoltageDipOrSwellVpnSinglePhaseStrict:
            case MonitorGroupType.VoltageDipOrSwellVpnSinglePhaseRelaxed:
               setupViewModel = new VoltageDipOrSwellSinglePhaseViewModel();
               break;

            case MonitorGroupType.VoltageDipOrSwellVppSinglePhaseStrict:
            case MonitorGroupType.VoltageDipOrSwellVppSinglePhaseRelaxed:
               setupViewModel = new VoltageDipOrSwellSinglePhaseViewModel();
               break;

            case MonitorGroupType.VoltageRegulation:
               setupViewModel = new TrendVoltageRegulationViewModel();
               break;

            case MonitorGroupType.RapidVoltageChange:
               setupViewModel = new RapidVoltageChangeViewModel();
               break;

            case MonitorGroupType.SignificantVoltageChange:
               setupViewModel = new SignificantVoltageChangeViewModel();
               break;

            case MonitorGroupType.CurrentExceedance:
               setupViewModel = new CurrentExceedanceViewModel();
               break;

            case MonitorGroupType.SignificantCurrentChange:
               setupViewModel = new SignificantCurrentChangeViewModel();
               break;

            case MonitorGroupType.Distortion:
               setupViewModel = new BlockVoltageDistortionViewModel();
               break;

            case MonitorGroupType.Spike:
               setupViewModel = new SpikeDetectionViewModel();
               break;

            case MonitorGroupType.Distortion3S:
               setupViewModel = new TrendVoltageDistortionViewModel();
               break;

            case MonitorGroupType.Unbalance3S:
               setupViewModel = new TrendVoltageUnbalanceViewModel();
               break;

            case MonitorGroupType.MainSignallingVoltage:
               setupViewModel = new MainsSignallingViewModel();
               break;

            case MonitorGroupType.FastTransientDetection:
               setupViewModel = new FastTransientViewModel();
               break;

            case MonitorGroupType.SignalDetection:
               setupViewModel = new SignalDetectionViewModel();
               break;
            case MonitorGroupType.DigitalIo:
               setupViewModel = new DigitalIOViewModel();
               break;
            default:
               throw new NotImplementedException();
         }

         // Parent is set here so that the RelayNumber setter and Cancel can reach the workspace's
         // MonitorRelays.
         setupViewModel.Parent = configurationWorkspaceVM;
         
         // Populate the list of relay numbers.
         setupViewModel.RelayNumbersSource = new ObservableCollection<RelayNumbers>();
         // "None" (-1) is always present, so a view for a meter without relays still offers one
         // choice.
         setupViewModel.RelayNumbersSource.Add(new RelayNumbers(-1, "None"));

         // With no meter point, or with a meter type that has no relays, the list holds only
         // "None".
         if (configurationWorkspaceVM.MeterPoint != null)
         {
            switch (configurationWorkspaceVM.MeterPoint.AttachedMeterType)
            {
               case MeterTypeEnum.Undefined:
               case MeterTypeEnum.Trident:
               case MeterTypeEnum.Spirit:
               case MeterTypeEnum.Triton:
                  break;
               case MeterTypeEnum.Drift:
                  AddRelayNumber(monitorGroup, configurationWorkspaceVM, setupViewModel, 4);
                  AddRelayNumber(monitorGroup, configurationWorkspaceVM, setupViewModel, 5);
                  break;
               case MeterTypeEnum.Javelin:
               case MeterTypeEnum.Luminary:
                  AddRelayNumber(monitorGroup, configurationWorkspaceVM, setupViewModel, 1);
                  break;
            }
         }

         // Relays 2 and 3 are considered only for meter types that have relays. They are still
         // added only when free.
         if (configurationWorkspaceVM.MeterPoint != null &&
             (configurationWorkspaceVM.MeterPoint.AttachedMeterType == MeterTypeEnum.Drift ||
              configurationWorkspaceVM.MeterPoint.AttachedMeterType == MeterTypeEnum.Javelin ||
              configurationWorkspaceVM.MeterPoint.AttachedMeterType == MeterTypeEnum.Luminary))
         {
            // Relays 2 and 3 are offered for the same three meter types handled above, in addition
            // to their type-specific relays.
            AddRelayNumber(monitorGroup, configurationWorkspaceVM, setupViewModel, 2);
            AddRelayNumber(monitorGroup, configurationWorkspaceVM, setupViewModel, 3);
         }

         // Sort the relay numbers nicely for display.
         setupViewModel.RelayNumbersSource = new ObservableCollection<RelayNumbers>(setupViewModel.RelayNumbersSource.OrderBy(r => r.Number));

         setupViewModel.Assign(monitorGroup, onCancelCallback);
         return setupViewModel;
      }
      
      /// <summary>
      /// Adds the relay if this group already holds it, or if no group in the map holds it. For
      /// example, with MonitorRelays = {A: 2}, group A sees 2 but group B does not, while 3 is
      /// offered to both. The first branch keeps the group's own choice visible even though
      /// ContainsValue would exclude it.
      /// </summary>
      private static void AddRelayNumber(IMonitorGroupViewModel monitorGroup, ConfigurationWorkspaceViewModel configurationWorkspaceVM, SetupViewModel setupViewModel, int number)
      {
         // Only add the selected relay number to the list (i.e. there should only be a single
         // instance of the selected relay number in the list).
         if (configurationWorkspaceVM.MonitorRelays.ContainsKey(monitorGroup.Name) && configurationWorkspaceVM.MonitorRelays[monitorGroup.Name] == number)
         {
            setupViewModel.RelayNumbersSource.Add(new RelayNumbers(number, null));
         }
         else if (!configurationWorkspaceVM.MonitorRelays.ContainsValue(number))
         {
            setupViewModel.RelayNumbersSource.Add(new RelayNumbers(number, null));
         }
      }

      public void Assign(IMonitorGroupViewModel monitorGroup, System.Action onCancelCallback)
      {
         // MonitorGroup is set first because GetSupportedFields and MeteringConfig may read it.
         // SupportedFields is set before reading because IsFieldSupported gates every optional
         // field.
         this.MonitorGroup = monitorGroup;
         this.SupportedFields = this.GetSupportedFields();
         this.ReadFromMonitorGroup();
         this.OnCancelCallback = onCancelCallback;
      }

      public void Apply()
      {
         // Writes to every target monitor before closing. Values go through the property setters
         // earlier, so only values that passed validation are written.
         this.WriteToMonitorGroup();
         this.TryClose();
      }

      public void Cancel()
      {
         // The relay to restore comes from the monitor's own ToggleRelay, which is left unchanged
         // until Apply.
         if (this.OnCancelCallback != null) this.OnCancelCallback();

         var originalRelayNumber = this.GetMonitorToReadCommonFrom().DTO.ToggleRelay;

         // Restore the original relay number in the configuration group.
         var configurationWorkspaceVM = this.Parent as ConfigurationWorkspaceViewModel;
         // Single throws if no group, or more than one group, in the workspace matches both the
         // name and the type.
         var monitorInConfig = configurationWorkspaceVM.MonitorGroups.Single(mg => mg.Name == this.MonitorGroup.Name && mg.Type == this.MonitorGroup.Type);
         if (monitorInConfig.IsIncluded)
         {
            // A missing stored relay is recorded as 0 rather than -1.
            configurationWorkspaceVM.MonitorRelays[this.MonitorGroup.Name] = originalRelayNumber ?? 0;
         }
         else if (!monitorInConfig.IsIncluded && configurationWorkspaceVM.MonitorRelays.ContainsKey(this.MonitorGroup.Name))
         {
            // If this is a new monitor that has been canceled we need to remove it from the dictionary.
            configurationWorkspaceVM.MonitorRelays.Remove(this.MonitorGroup.Name);
         }

         this.TryClose();
      }

      protected bool PropertyHasErrors(string propertyName)
      {
         // Errors maps a property name to a message string, and Any() on a string is true only
         // when it has characters, so a null or empty message counts as no error.
         return Errors.ContainsKey(propertyName) && Errors[propertyName] != null && Errors[propertyName].Any();
      }
      #endregion

      #region Read from MonitorGroup

      protected virtual void ReadFromMonitorGroup()
      {
         // The dialog title is the group name. Subclasses that override this method can read their
         // own fields before or after calling the base.
         DisplayName = this.MonitorGroup.Name;
         this.ReadCommonFromMonitor(this.GetMonitorToReadCommonFrom());
      }

      #endregion

      #region Utility Methods

      /// <summary>
      /// Converters between the UI's float values and the DTO's integer milliseconds.
      /// Identity(float?) truncates, so 12.7 becomes 12. MillisecondToSecond turns 2500 into 2.5,
      /// and SecondToMillisecond turns 1.5 into 1500, while 0.0015 s truncates to 1. Null stays
      /// null in every direction.
      /// </summary>
      static int? Identity(float? value) { return value.HasValue ? (int)value : (int?)null; }
      static float? Identity(int? value) { return value.HasValue ? (float)value : (float?)null; }
      static float? MillisecondToSecond(int? value) { return value.HasValue ? value / 1000f : null; }
      static int? SecondToMillisecond(float? value) { return value.HasValue ? (int)(value * 1000f) : (int?)null; }

      #endregion
      
      #region Monitor group field setup

      /// <summary>
      /// By default these pass limits through unchanged; subclasses can override them to convert
      /// between stored and displayed units.
      /// </summary>
      protected virtual float? ChannelLowerLimitToUI(float? value) { return value; }
      protected virtual float? ChannelUpperLimitToUI(float? value) { return value; }

      protected virtual float? ChannelLowerLimitFromUI(float? value) { return value; }
      protected virtual float? ChannelUpperLimitFromUI(float? value) { return value; }

      protected abstract Fields GetSupportedFields();

      /// <summary>
      /// A null monitor leaves every property as it is. Values go through the property setters, so
      /// they are validated and may raise change notifications. Only the fields allowed by
      /// SupportedFields are touched, except the cross trigger and relay settings, which are always
      /// read.
      /// </summary>
      protected virtual void ReadCommonFromMonitor(MonitorViewModel monitor)
      {
         if (monitor == null) return;

         // The converter matches the unit the subclass displays. For example, in seconds a stored
         // 2500 is shown as 2.5; in milliseconds it is shown as 2500.
         Func<int?, float?> durationToUI = (GetDurationDisplayUnit() == DurationDisplayUnit.Milliseconds) ? new Func<int?,float?>(Identity) : new Func<int?,float?>(MillisecondToSecond);

         if (IsFieldSupported(Fields.Hysteresis))
         {
            Hysteresis = monitor.DTO.Hysteresis;
         }

         if (IsFieldSupported(Fields.Holdoff))
         {
            Holdoff = durationToUI(monitor.DTO.HoldOff);
         }

         if (IsFieldSupported(Fields.MainsSignallingFrequency))
         {
            MainsSignallingFrequency = monitor.DTO.MainsSignallingFrequency;
         }

         if (IsFieldSupported(Fields.Diagnostics))
         {
            // Flags missing from the DTO are shown as unchecked.
            IsWaveformRecordingEnabled = monitor.DTO.Waveforms ?? false;
            IsOneSixthCycleRmsAndPhasorRecordingEnabled = monitor.DTO.OneSixCycleRmsAndPhasors ?? false;
            IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled = monitor.DTO.TenTwelveCycleBlockRmsAndPhasors ?? false;
            IsTenTwelveCycleBlockHarmonicRecordingEnabled = monitor.DTO.TenTwelveCycleBlockHarmonics ?? false;
            StartPreDuration = durationToUI(monitor.DTO.PreStartDuration);
            StartPostDuration = durationToUI(monitor.DTO.PostStartDuration);
            StopPreDuration = durationToUI(monitor.DTO.PreStopDuration);
            StopPostDuration = durationToUI(monitor.DTO.PostStopDuration);
         }
         
         this.XTrigger = monitor.DTO.XTrigger;

         // A missing relay maps to "None". A stored relay absent from the list, for example on a
         // meter type that offers no relays, also falls back to -1.
         var relayNumber = monitor.DTO.ToggleRelay.HasValue ? monitor.DTO.ToggleRelay.Value : -1;
         if (this.RelayNumbersSource.Any(s => s.Number == relayNumber))
            this.RelayNumber = relayNumber;
         else
            this.RelayNumber = -1;

         // With no stored value, auto reset defaults to on; otherwise it is the inverse of the DTO
         // flag, so DisableAutoRelayReset = true shows as false.
         this.RelayAutoReset = monitor.DTO.DisableAutoRelayReset == null ? true : !(bool)monitor.DTO.DisableAutoRelayReset;
      }

      #endregion

      #region Write to MonitorGroup

      protected virtual void WriteToMonitorGroup()
      {
         // Subclasses choose the monitors here, so one dialog can update several monitors that
         // share the same common settings.
         var targetMonitors = this.GetMonitorsToWriteCommonTo();
         foreach (var monitor in targetMonitors)
         {
            this.WriteCommonToMonitor(monitor);
         }
      }

      protected abstract MonitorViewModel GetMonitorToReadCommonFrom();

      protected abstract IEnumerable<MonitorViewModel> GetMonitorsToWriteCommonTo();

      protected virtual void WriteCommonToMonitor(MonitorViewModel monitor)
      {
         // This is the reverse of the read converter. For example, in seconds a value of 1.5 is
         // stored as 1500; in milliseconds a value of 12.7 is stored as 12.
         Func<float?, int?> durationFromUI = (GetDurationDisplayUnit() == DurationDisplayUnit.Milliseconds) ? new Func<float?,int?>(Identity) : new Func<float?,int?>(SecondToMillisecond);

         if (IsFieldSupported(Fields.Hysteresis))
         {
            monitor.DTO.Hysteresis = Hysteresis;
         }

         if (IsFieldSupported(Fields.Holdoff))
         {
            monitor.DTO.HoldOff = durationFromUI(Holdoff);
         }

         if (IsFieldSupported(Fields.MainsSignallingFrequency))
         {
            monitor.DTO.MainsSignallingFrequency = MainsSignallingFrequency;
         }

         if (IsFieldSupported(Fields.Diagnostics))
         {
            monitor.DTO.Waveforms = IsWaveformRecordingEnabled;
            monitor.DTO.OneSixCycleRmsAndPhasors = IsOneSixthCycleRmsAndPhasorRecordingEnabled;
            monitor.DTO.TenTwelveCycleBlockRmsAndPhasors = IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled;
            monitor.DTO.TenTwelveCycleBlockHarmonics = IsTenTwelveCycleBlockHarmonicRecordingEnabled;
            monitor.DTO.PreStartDuration = durationFromUI(StartPreDuration);
            monitor.DTO.PostStartDuration = durationFromUI(StartPostDuration);
            monitor.DTO.PreStopDuration = durationFromUI(StopPreDuration);
            monitor.DTO.PostStopDuration = durationFromUI(StopPostDuration);
         }

         // With a relay chosen, for example 3 with auto reset on, ToggleRelay becomes 3 and
         // DisableAutoRelayReset becomes false. With "None" (-1), both are cleared to null.
         monitor.DTO.ToggleRelay = this.RelayNumber > -1 ? this.RelayNumber : (int?)null;
         monitor.DTO.DisableAutoRelayReset = this.RelayNumber > -1 ? !this.RelayAutoReset : (bool?)null;
         monitor.DTO.XTrigger = this.XTrigger;
      }
      
      /// <summary>
      /// Milliseconds by default; subclasses return Seconds to have durations read and written
      /// through the second-based converters.
      /// </summary>
      protected virtual DurationDisplayUnit GetDurationDisplayUnit()
      {
         return DurationDisplayUnit.Milliseconds;
      }

      protected bool IsFieldSupported(Fields field)
      {
         // True only when every bit of the given flag is set. For example, SupportedFields =
         // Hysteresis | Holdoff = 8 | 16 = 24 gives 24 & 16 = 16 for Holdoff, which is true, and
         // 24 & 64 = 0 for Diagnostics, which is false. Passing None always gives true.
         return (SupportedFields & field) == field;
      }

      #endregion

      #region Enums

      public enum DurationDisplayUnit
      {
         Milliseconds,
         Seconds,
      }

      /// <summary>
      /// Each field has its own bit, so GetSupportedFields can return any combination of them
      /// joined with the | operator.
      /// </summary>
      [Flags]
      public enum Fields
      {
         None = 0,
         LowerLimit = 1 << 0,
         UpperLimit = 1 << 1,
         Limit = 1 << 2,
         Hysteresis = 1 << 3,
         Holdoff = 1 << 4,
         MainsSignallingFrequency = 1 << 5,
         Diagnostics = 1 << 6,
      }

      #endregion
   }
}
