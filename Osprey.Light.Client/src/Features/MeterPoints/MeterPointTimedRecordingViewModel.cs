/*
 * Lets the user set up and send a timed recording for the meter point most recently activated
 * through the event aggregator, or send a short configuration through Stop. Activation subscribes
 * to events and resets the form to defaults. An ItemActivationEvent then sets MeterPoint, whose
 * setter hooks the meter point's change events, updates the title and guards, and loads instrument
 * abilities from the web service. Commit runs Validate, which stops at the first failing check and
 * shows an alert. It then turns the entered values into a TimerConfig and returns a
 * WebServiceResult for the caller to execute. A long duration postpones the send behind a
 * confirmation whose Yes handler calls Commit again with a flag set, and deactivation clears the
 * meter point and unsubscribes.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Services;

namespace Osprey.Light.Client.Features.MeterPoints {
    /// <summary>
    /// MEF exports this under the contract name "TimedRecording.Detail". The Shared policy gives
    /// one instance, so values such as the five recording flags persist between activations.
    /// </summary>
    [Export("TimedRecording.Detail", typeof(MeterPointTimedRecordingViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MeterPointTimedRecordingViewModel : Screen, IHandle<ItemActivationEvent<MeterPoint>> {
        #region Fields

        /// <summary>
        /// Used only for its Id, which is passed with each WriteTimerConfig call from Commit and
        /// Stop.
        /// </summary>
        [Import]
        public OspreyClientService ClientService;
        /// <summary>
        /// Holds the outcome of the most recent Validate run; it is read and written only inside
        /// Validate.
        /// </summary>
        private bool _isValid;
        /// <summary>
        /// True only while the confirmation's Yes handler reruns Commit, which lets
        /// ValidateDuration skip the long-duration question that one time.
        /// </summary>
        private bool _isLongDurationConfirmed;

        #endregion

        #region Constructors

        [ImportingConstructor]
        public MeterPointTimedRecordingViewModel(IEventAggregator eventAggregator, IBusyWatcher busyWatcher) {
            // The title starts with both format arguments empty; the MeterPoint setter later fills
            // them with a dash and the meter point's name.
            DisplayName = string.Format(ApplicationStrings.MeterPointTimedRecordingView_DisplayNameFormat, string.Empty, string.Empty);
            EventAggregator = eventAggregator;
            BusyWatcher = busyWatcher;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Called from the MeterPoint setter. With no meter point or no MeterId nothing is
        /// requested, and the abilities loaded earlier stay in place.
        /// </summary>
        public void RefreshAbilities()
        {
            InstrumentAbilities instrumentAbilities = null;
            var meterId = MeterPoint?.MeterId;
            if (meterId != null) {
                var result = new WebServiceResult<InstrumentAbilities>(s => s.GetInstrumentAbilities(meterId.Value), e =>
                {
                    // An error and a null result both fall back to an instance with every ability
                    // enabled, the same default that InsAbilities returns before anything is
                    // loaded.
                    if (e.Error == null) {
                        instrumentAbilities = e.Result;
                    }

                    if (instrumentAbilities == null)
                    {
                        instrumentAbilities = new InstrumentAbilities();
                        instrumentAbilities.EnableAll();
                    }

                    // Writes the backing field and raises the notification itself, which has the
                    // same effect as going through the InsAbilities setter.
                    _insAbilities = instrumentAbilities;
                    NotifyOfPropertyChange(() => InsAbilities);
                });

                // Started here rather than returned like Commit's result, because the property
                // setter that calls this has no caller to run it.
                result.BeginExecute();
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Returns a Caliburn result for the caller to run, or null when validation fails or waits
        /// for the answer about a long duration, so that nothing is sent.
        /// </summary>
        public IResult Commit() {
            if (Validate()) {
                //When the logger has been instructed to start, it immediately counts the first iteration (ie the new start time)
                //We need to start the next iteration based on the provided duration and interval
                //So we add the new interval and subtract the duration from it, so that the FIRST iteration, when added to the start time will use the appropriate interval.
                //Once this is done, the logger will add the second iteration to ITS OWN TIME and not the new start time. For that we subtract the duration so as to effectively
                //revert the first iteration. This is done automatically by the logger.
                var duration = GetDuration();
                // With the defaults, an interval of 10 s minus a duration of 200 ms gives 9.8 s,
                // sent as Interval 9800. Validate compares interval with duration only when
                // Repetitions is above 1, so with one repetition this difference can be negative:
                // a zero interval gives -200.
                var newInterval = GetInterval() - duration;

                // Repetitions is sent one lower because the first iteration is already counted at
                // start. Example: 3 entered gives 2 sent. Validate refuses a null value.
                var timerConfig = new TimerConfig {
                    StartTimeUtc = StartDateTime?.ToUniversalTime(),
                    Duration = (int)duration.TotalMilliseconds,
                    Interval = (int)newInterval.TotalMilliseconds,
                    Repetitions = Repetitions.GetValueOrDefault() - 1,
                    StoreWaves = IsWaveformRecordingEnabled,
                    StoreHyperWaves = IsHyperWaveformRecordingEnabled,
                    StoreCycles = IsOneSixthCycleRmsAndPhasorRecordingEnabled,
                    StoreRms = IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled,
                    StoreHarmonics = IsTenTwelveCycleBlockHarmonicRecordingEnabled
                };

                // The watch added here is removed at the start of the callback, before the error
                // is checked, so the busy state ends on either outcome.
                BusyWatcher.AddWatch(false, 20000);
                BusyMessage = ApplicationStrings.MeterPointTimedRecordingView_StartBusyMessage;
                return new WebServiceResult(s => s.WriteTimerConfig(ClientService.Id, MeterPoint.MeterId.Value, MeterPoint.Name, timerConfig), e =>
                {
                    BusyWatcher.RemoveWatch();

                    // The success alert appears only when EnsureExecuteOK accepts e.Error.
                    if (ErrorHelper.EnsureExecuteOK(e.Error)) {
                        TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.MeterPointTimedRecordingView_StartSuccess, ApplicationStrings.OkButton);
                    }
                });
            }
            // Reached both when validation fails and when it waits for the long-duration answer;
            // in either case Validate has already shown the alert or question.
            return null;
        }

        /// <summary>
        /// Sends a TimerConfig that sets only a start time five minutes before now, in UTC, and a
        /// 200 ms duration, with no validation and no recording flags. Caliburn enables it through
        /// CanStop.
        /// </summary>
        public IResult Stop() {
            var timerConfig = new TimerConfig {
                StartTimeUtc = DateTime.Now.AddMinutes(-5).ToUniversalTime(),
                Duration = 200
            };

            BusyWatcher.AddWatch(false, 20000);
            // Reuses the start busy message; only the success alert differs from Commit.
            BusyMessage = ApplicationStrings.MeterPointTimedRecordingView_StartBusyMessage;
            return new WebServiceResult(s => s.WriteTimerConfig(ClientService.Id, MeterPoint.MeterId.Value, MeterPoint.Name, timerConfig), e =>
            {
                BusyWatcher.RemoveWatch();

                if (ErrorHelper.EnsureExecuteOK(e.Error)) {
                    TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.MeterPointTimedRecordingView_StopSuccess, ApplicationStrings.OkButton);
                }
            });
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Subscribing here and unsubscribing in OnDeactivate means meter point activations reach
        /// this screen only while it is active. Every activation resets the form through
        /// ApplyDefaultValues.
        /// </summary>
        protected override void OnActivate() {
            base.OnActivate();

            EventAggregator.Subscribe(this);

            ApplyDefaultValues();
        }

        protected override void OnDeactivate(bool close) {

            // Going through the setter unhooks PropertyChanged from the old meter point and resets
            // the title. The RefreshAbilities it triggers requests nothing, because there is no
            // MeterId.
            MeterPoint = null;

            EventAggregator.Unsubscribe(this);

            base.OnDeactivate(close);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// TimeSpan adds the parts, so milliseconds above 999 carry into seconds: 1 s and 1500 ms
        /// give 2.5 s. Reading Value throws on null, which is why Validate checks HasValue first.
        /// </summary>
        private TimeSpan GetDuration() {
            return new TimeSpan(0, 0, 0, DurationSeconds.Value, DurationMilliseconds.Value);
        }

        /// <summary>
        /// TimeSpan sums the parts, so 0 h and 90 min give an interval of 1.5 h, which
        /// ValidateInterval then judges as a whole.
        /// </summary>
        private TimeSpan GetInterval() {
            // The interval parts are read with .Value; Validate checks that they are set before
            // Commit builds the configuration.
            return new TimeSpan(IntervalHours.Value, IntervalMinutes.Value, IntervalSeconds.Value);
        }

        /// <summary>
        /// Each numeric setter stores the value before calling this, so a cleared field keeps null
        /// and the required-value exception is thrown. Validate's HasValue checks catch the same
        /// null on commit.
        /// </summary>
        private void ValidateValueIsRequired(int? value) {
            if (value == null) {
                throw new Exception(ApplicationStrings.MeterPointTimedRecordingView_ErrorValueIsRequired);
            }
        }

        private bool ValidateDuration() {
            // With hyper waveform recording the duration may be at most 10 s: 10 s 0 ms passes and
            // 10 s 1 ms fails. A failure here returns before the waveform check below.
            if (IsHyperWaveformRecordingEnabled) {
                var duration = GetDuration();
                var isValid = duration.TotalSeconds <= 10;

                if (!isValid) {
                    TelerikWindowManager.Alert(ApplicationStrings.MeterPointTimedRecordingView_Error, ApplicationStrings.MeterPointTimedRecordingView_ErrorDurationValueHyper, ApplicationStrings.OkButton);
                    return false;
                }
            }

            // When both groups are enabled, a duration must pass both checks: at most 10 s from
            // the check above and at least 200 ms from this one. For example, 0 s 199 ms fails, 0
            // s 200 ms passes, and 75 s is in range but asks for confirmation.
            if (IsWaveformRecordingEnabled || IsOneSixthCycleRmsAndPhasorRecordingEnabled) {
                var duration = GetDuration();
                var isValid = duration.TotalSeconds <= 1800 && duration.TotalMilliseconds >= 200;
                var isMoreThanOneMinute = duration.TotalSeconds >= 60;

                if (!isValid) {
                    TelerikWindowManager.Alert(ApplicationStrings.MeterPointTimedRecordingView_Error,
                                          ApplicationStrings.MeterPointTimedRecordingView_ErrorDurationValue,
                                          ApplicationStrings.OkButton);
                } else if (isMoreThanOneMinute && !_isLongDurationConfirmed) {
                    // A valid duration of a minute or more asks the user to confirm. The answer
                    // comes after this returns, so nothing is sent now: Yes commits again past this
                    // question and sends the recording; No sends nothing.
                    isValid = false;
                    TelerikWindowManager.Confirm(ApplicationStrings.MeterPointTimedRecordingView_Excessive,
                                          ApplicationStrings.MeterPointTimedRecordingView_ExcessiveDurationValue,
                                          () => {
                                              _isLongDurationConfirmed = true;
                                              var send = Commit();
                                              // The flag is cleared right after Commit returns and
                                              // before the result runs, so the next commit by the
                                              // user asks the question again.
                                              _isLongDurationConfirmed = false;
                                              // The rerun of Commit repeats every check, including
                                              // the diagnostic selection and interval checks that
                                              // the question had postponed. If one of them fails,
                                              // send is null and nothing runs.
                                              send?.Execute(new CoroutineExecutionContext());
                                          });
                }
                // False here means either an out-of-range duration or a pending confirmation; in
                // both cases Validate skips every later check.
                return isValid;
            } else {
                return true;
            }
        }

        private bool ValidateInterval() {
            var interval = GetInterval();
            // Accepts 0 s up to exactly 24 h, so 24 h 0 min 1 s fails. A negative part is rejected
            // only when it makes the whole sum negative.
            var isValid = interval.TotalHours <= 24 && interval.TotalSeconds >= 0;
            if (!isValid) {
                TelerikWindowManager.Alert(ApplicationStrings.MeterPointTimedRecordingView_Error, ApplicationStrings.MeterPointTimedRecordingView_ErrorIntervalValue, ApplicationStrings.OkButton);
            }

            return isValid;
        }

        private bool ValidateIntervalGreaterThanOrEqualToDuration() {
            // When Repetitions is null, the lifted comparison is false and the method returns
            // true.
            if (Repetitions > 1) {
                var duration = GetDuration();

                var interval = GetInterval();
                if (interval < duration) {
                    TelerikWindowManager.Alert(ApplicationStrings.MeterPointTimedRecordingView_Error, ApplicationStrings.MeterPointTimedRecordingView_ErrorIntervalSmallerThanDurationValue, ApplicationStrings.OkButton);
                    return false;
                }

                // What remains is the gap between the end of one recording and the start of the
                // next. With a 2 s duration, a 3 s interval passes the test above but leaves a 1 s
                // gap, which fails when waveform or one-sixth cycle recording is on. A 4 s
                // interval leaves a 2 s gap and passes.
                interval -= duration;

                if ((IsWaveformRecordingEnabled || IsOneSixthCycleRmsAndPhasorRecordingEnabled) && interval < duration) {
                    TelerikWindowManager.Alert(ApplicationStrings.MeterPointTimedRecordingView_Error, ApplicationStrings.MeterPointTimedRecordingView_ErrorSmallerThanDurationValue, ApplicationStrings.OkButton);
                    return false;
                }
            }

            return true;
        }

        private bool ValidateDiagnosticParameterSelected() {
            // At least one of the five recording flags must be set.
            var isValid = IsWaveformRecordingEnabled || IsHyperWaveformRecordingEnabled || IsOneSixthCycleRmsAndPhasorRecordingEnabled || IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled || IsTenTwelveCycleBlockHarmonicRecordingEnabled;
            if (!isValid) {
                TelerikWindowManager.Alert(ApplicationStrings.MeterPointTimedRecordingView_Error, ApplicationStrings.MeterPointTimedRecordingView_ErrorDiagnosticParameterSelected, ApplicationStrings.OkButton);
            }

            return isValid;
        }

        /// <summary>
        /// Each step runs only while _isValid is still true, so each call shows at most one alert
        /// or question. The order is: duration parts present, repetitions and interval parts
        /// present, duration ranges, then the checks that apply only when IsVisible is true.
        /// </summary>
        private bool Validate() {
            _isValid = DurationSeconds.HasValue;
            if (_isValid)
                _isValid = DurationMilliseconds.HasValue;
            if (_isValid)
                _isValid = Repetitions.HasValue && IntervalHours.HasValue && IntervalMinutes.HasValue && IntervalSeconds.HasValue;
            if (_isValid)
                _isValid = ValidateDuration();
            // When the meter point's attached type is Undefined, the diagnostic selection and
            // interval checks are skipped, but the duration limits still apply.
            if (IsVisible) {
                if (_isValid)
                    _isValid = ValidateDiagnosticParameterSelected();
                if (_isValid && Repetitions.HasValue && Repetitions > 1) {
                    if (_isValid)
                        _isValid = IntervalHours.HasValue;
                    if (_isValid)
                        _isValid = IntervalMinutes.HasValue;
                    if (_isValid)
                        _isValid = IntervalSeconds.HasValue;
                    if (_isValid)
                        _isValid = ValidateInterval();
                    if (_isValid)
                        _isValid = ValidateIntervalGreaterThanOrEqualToDuration();
                }
            }

            // CanCommit depends only on the meter point, not on this result, so the guard stays
            // enabled after a failed validation.
            NotifyOfPropertyChange(() => CanCommit);

            return _isValid;
        }

        #endregion

        #region IHandle methods

        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> message) {
            // The MeterPoint setter does the rest: rehooking change events, updating the title and
            // guards, and loading abilities.
            MeterPoint = message.EventArgs.Item;
        }

        #endregion

        #region Private event handlers

        private void MeterPoint_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // Only a change of Connected matters here, since CanCommit and CanStop read nothing
            // else from the meter point.
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPoint.Connected)) {
                NotifyOfPropertyChange(() => CanCommit);
                NotifyOfPropertyChange(() => CanStop);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Before any abilities are loaded, each read returns a new all-enabled instance that is
        /// not stored.
        /// </summary>
        public InstrumentAbilities InsAbilities {
            get {
                if (_insAbilities != null) {
                    return _insAbilities;
                }
                else {
                    var insAbilities = new InstrumentAbilities();
                    insAbilities.EnableAll();
                    return insAbilities;
                }
            }

            set
            {
                _insAbilities = value;
                NotifyOfPropertyChange(() => InsAbilities);
            }
        }
        private InstrumentAbilities _insAbilities;

        public bool IsVisible {
            get {
                // True when no meter point is selected; false only for a selected meter point
                // whose attached type is Undefined.
                if (_meterPoint != null && _meterPoint.AttachedMeterType == MeterTypeEnum.Undefined) {
                    return false;
                }
                else {
                    return true;
                }
            }
        }

        #endregion

        #region IValidatableViewModel - public properties

        public IBusyWatcher BusyWatcher {
            get { return _busyWatcher; }
            set {
                _busyWatcher = value;
                NotifyOfPropertyChange(() => BusyWatcher);
            }
        }
        private IBusyWatcher _busyWatcher;

        /// <summary>
        /// The setter raises a notification only when the text changes; Commit and Stop set the
        /// same text, so repeated calls raise it once.
        /// </summary>
        public string BusyMessage {
            get { return _busyMessage; }
            private set {
                if (_busyMessage != value) {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }
        private string _busyMessage;

        #endregion

        #region Public Properties

        /// <summary>
        /// Caliburn's guard for the Commit action, matched by name. It is true for any connected
        /// meter point, whatever values are entered; Validate checks those only on commit.
        /// </summary>
        public bool CanCommit {
            get {
                return MeterPoint != null && MeterPoint.Connected;
            }
        }

        public bool CanStop {
            get {
                return MeterPoint != null && MeterPoint.Connected;
            }
        }

        /// <summary>
        /// Changing this raises only its own notification; the IsScheduled and IsNotScheduled
        /// notifications are raised by ApplyDefaultValues.
        /// </summary>
        public DateTime? StartDateTime {
            get { return _startDateTime; }
            set {
                _startDateTime = value;
                NotifyOfPropertyChange(() => StartDateTime);
            }
        }
        private DateTime? _startDateTime;

        /// <summary>
        /// Setting true clears the start time; setting false is ignored.
        /// </summary>
        public bool IsNotScheduled {
            get { return StartDateTime == null; }
            set {
                if (value)
                    StartDateTime = null;
            }
        }

        /// <summary>
        /// Setting true schedules the start at the current local time, which Commit converts to
        /// UTC.
        /// </summary>
        public bool IsScheduled {
            get { return StartDateTime != null; }
            set {
                if (value)
                    StartDateTime = DateTime.Now;
            }
        }

        /// <summary>
        /// These numeric setters raise no change notification; ApplyDefaultValues raises the
        /// notifications after assigning.
        /// </summary>
        public int? DurationSeconds {
            get { return _durationSeconds; }
            set {
                _durationSeconds = value;
                ValidateValueIsRequired(value);
            }
        }
        private int? _durationSeconds;

        public int? DurationMilliseconds {
            get { return _durationMilliseconds; }
            set {
                _durationMilliseconds = value;
                ValidateValueIsRequired(value);
            }
        }
        private int? _durationMilliseconds;

        public int? IntervalHours {
            get { return _intervalHours; }
            set {
                _intervalHours = value;
                ValidateValueIsRequired(value);
            }
        }
        private int? _intervalHours;

        public int? IntervalMinutes {
            get { return _intervalMinutes; }
            set {
                _intervalMinutes = value;
                ValidateValueIsRequired(value);
            }
        }
        private int? _intervalMinutes;

        public int? IntervalSeconds {
            get { return _intervalSeconds; }
            set {
                _intervalSeconds = value;
                ValidateValueIsRequired(value);
            }
        }
        private int? _intervalSeconds;

        public int? Repetitions {
            get { return _repetitions; }
            set {
                _repetitions = value;

                ValidateValueIsRequired(value);
            }
        }
        private int? _repetitions;

        /// <summary>
        /// The five recording flags map one to one onto TimerConfig's Store fields in Commit, and
        /// ApplyDefaultValues does not reset them.
        /// </summary>
        public bool IsWaveformRecordingEnabled {
            get { return _isWaveformRecordingEnabled; }
            set {
                _isWaveformRecordingEnabled = value;
            }
        }
        private bool _isWaveformRecordingEnabled;

        public bool IsHyperWaveformRecordingEnabled {
            get { return _isHyperWaveformRecordingEnabled; }
            set {
                _isHyperWaveformRecordingEnabled = value;
            }
        }
        private bool _isHyperWaveformRecordingEnabled;

        public bool IsOneSixthCycleRmsAndPhasorRecordingEnabled {
            get { return _isOneSixthCycleRmsAndPhasorRecordingEnabled; }
            set {
                _isOneSixthCycleRmsAndPhasorRecordingEnabled = value;
            }
        }
        private bool _isOneSixthCycleRmsAndPhasorRecordingEnabled;

        public bool IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled {
            get { return _isTenTwelveCycleBlockRmsAndPhasorRecordingEnabled; }
            set {
                _isTenTwelveCycleBlockRmsAndPhasorRecordingEnabled = value;
            }
        }
        private bool _isTenTwelveCycleBlockRmsAndPhasorRecordingEnabled;

        public bool IsTenTwelveCycleBlockHarmonicRecordingEnabled {
            get { return _isTenTwelveCycleBlockHarmonicRecordingEnabled; }
            set {
                _isTenTwelveCycleBlockHarmonicRecordingEnabled = value;
            }
        }
        private bool _isTenTwelveCycleBlockHarmonicRecordingEnabled;

        #endregion

        #region Dependencies

        private IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// The setter unhooks the old meter point before storing the new one, so a replaced meter
        /// point no longer updates this screen's guards.
        /// </summary>
        private MeterPoint MeterPoint {
            get { return _meterPoint; }
            set {
                if (_meterPoint != null)
                    _meterPoint.PropertyChanged -= MeterPoint_PropertyChanged;
                _meterPoint = value;
                if (_meterPoint != null)
                    _meterPoint.PropertyChanged += MeterPoint_PropertyChanged;
                // With a meter point the title gets a dash and its name; without one, both
                // arguments are empty as in the constructor.
                DisplayName = string.Format(ApplicationStrings.MeterPointTimedRecordingView_DisplayNameFormat, _meterPoint != null ? "-" : string.Empty, _meterPoint != null ? _meterPoint.Name : string.Empty);
                NotifyOfPropertyChange(() => CanCommit);
                NotifyOfPropertyChange(() => CanStop);
                NotifyOfPropertyChange(() => IsVisible);
                NotifyOfPropertyChange(() => MeterPoint);
                RefreshAbilities();
            }
        }
        private MeterPoint _meterPoint;

        #endregion
        /// <summary>
        /// Called on each activation. A duration of 0 s 200 ms is the smallest accepted when
        /// waveform or one-sixth cycle recording is on. The 10 s interval splits into 0 h, 0 min
        /// and 10 s, and one repetition means the interval checks are skipped.
        /// </summary>
        private void ApplyDefaultValues()
        {
            StartDateTime = null;

            var interval = TimeSpan.FromSeconds(10);

            DurationSeconds = 0;
            DurationMilliseconds = 200;
            IntervalHours = interval.Hours;
            IntervalMinutes = interval.Minutes;
            IntervalSeconds = interval.Seconds;

            Repetitions = 1;

            // The setters above notify only StartDateTime, so every bound field is refreshed here,
            // including the recording flags whose values are kept.
            NotifyOfPropertyChange(() => IsNotScheduled);
            NotifyOfPropertyChange(() => IsScheduled);
            NotifyOfPropertyChange(() => DurationSeconds);
            NotifyOfPropertyChange(() => DurationMilliseconds);
            NotifyOfPropertyChange(() => IntervalHours);
            NotifyOfPropertyChange(() => IntervalMinutes);
            NotifyOfPropertyChange(() => IntervalSeconds);
            NotifyOfPropertyChange(() => Repetitions);
            NotifyOfPropertyChange(() => IsWaveformRecordingEnabled);
            NotifyOfPropertyChange(() => IsHyperWaveformRecordingEnabled);
            NotifyOfPropertyChange(() => IsOneSixthCycleRmsAndPhasorRecordingEnabled);
            NotifyOfPropertyChange(() => IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled);
            NotifyOfPropertyChange(() => IsTenTwelveCycleBlockHarmonicRecordingEnabled);
        }
    }
}
