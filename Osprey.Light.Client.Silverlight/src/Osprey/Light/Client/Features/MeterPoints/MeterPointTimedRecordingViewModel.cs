/*
 * Backs a form that schedules a timed recording on the currently selected meter point and sends it
 * to a service. When the screen activates, it subscribes to the event aggregator and resets the
 * form. After that, each ItemActivationEvent<MeterPoint> replaces the meter point, and that meter
 * point's Connected changes drive the CanCommit and CanStop guards. Commit runs Validate, turns
 * the form fields into a TimerConfig and returns a WebServiceResult that calls
 * WriteTimerConfigAsync, while Stop sends a fixed configuration without validation; both raise a
 * busy watch that their completion handlers remove. Deactivation detaches from the meter point and
 * unsubscribes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Services;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// MEF exports this under the contract name "TimedRecording.Detail", and NonShared gives every
    /// import its own instance, so the form state and the meter point subscription belong to one
    /// screen.
    /// </summary>
    [Export("TimedRecording.Detail", typeof (MeterPointTimedRecordingViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointTimedRecordingViewModel : Screen, IHandle<ItemActivationEvent<MeterPoint>>
    {
        #region Imports
        /// <summary>
        /// Field import that MEF fills in after the constructor runs; Commit and Stop read its Id
        /// only inside the service lambda, so it is not touched during construction.
        /// </summary>
        [Import]
        public OspreyClientService ClientService;
        #endregion Imports
        #region Properties

        #region Visible
        /// <summary>
        /// Hidden only when a meter point is set and its attached meter type is Unidentified; with
        /// no meter point it reports true. Validate also uses it to decide whether the diagnostic
        /// and interval checks run.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                if (_meterPoint != null && _meterPoint.AttachedMeterType == MeterTypeEnum.Unidentified)
                {
                    return false;
                }

                return true;
            }
        }
        #endregion Visible

        #region BusyWatcher
        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set
            {
                _busyWatcher = value;
                NotifyOfPropertyChange(() => BusyWatcher);
            }
        }
        #endregion BusyWatcher

        #region BusyMessage
        /// <summary>
        /// Set by Commit and Stop before the service call; the equality check avoids a change
        /// notification when the same text is assigned again.
        /// </summary>
        public string BusyMessage
        {
            get { return _busyMessage; }
            private set
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }
        #endregion BusyMessage

        /// <summary>
        /// Caliburn Micro uses this as the guard for the Commit action, so Commit, which
        /// dereferences MeterPoint, is offered only while a connected meter point is selected. The
        /// MeterPoint setter and MeterPoint_PropertyChanged raise it again.
        /// </summary>
        public bool CanCommit
        {
            get
            {
                return MeterPoint != null && MeterPoint.Connected;
            }
        }

        /// <summary>
        /// Same guard as CanCommit, applied to Stop.
        /// </summary>
        public bool CanStop
        {
            get
            {
                return MeterPoint != null && MeterPoint.Connected;
            }
        }

        /// <summary>
        /// Local time chosen in the form; null means no scheduled start, and Commit converts a set
        /// value to UTC.
        /// </summary>
        public DateTime? StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                _startDateTime = value;
                NotifyOfPropertyChange(() => StartDateTime);
            }
        }
        /// <summary>
        /// Paired with IsScheduled, since both derive from StartDateTime; setting true here clears
        /// the start time and setting false is ignored.
        /// </summary>
        public bool IsNotScheduled
        {
            get { return !StartDateTime.HasValue; }
            set
            {
                if (value)
                {
                    StartDateTime = null;
                }
            }
        }
        /// <summary>
        /// Setting true starts from the current local time; setting false is ignored and leaves the
        /// change to IsNotScheduled.
        /// </summary>
        public bool IsScheduled
        {
            get { return StartDateTime.HasValue; }
            set
            {
                if (value)
                {
                    StartDateTime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// The value is stored before the null check, so a cleared field keeps null and the thrown
        /// exception only reports it; Validate later rejects the null. The interval and repetition
        /// setters below follow the same pattern, and none of them raises a change notification.
        /// </summary>
        public int? DurationSeconds
        {
            get { return _durationSeconds; }
            set
            {
                _durationSeconds = value;
                ValidateValueIsRequired(value);
            }
        }

        public int? DurationMilliseconds
        {
            get { return _durationMilliseconds; }
            set
            {
                _durationMilliseconds = value;
                ValidateValueIsRequired(value);
            }
        }

        public int? IntervalHours
        {
            get { return _intervalHours; }
            set
            {
                _intervalHours = value;
                ValidateValueIsRequired(value);
            }
        }

        public int? IntervalMinutes
        {
            get { return _intervalMinutes; }
            set
            {
                _intervalMinutes = value;
                ValidateValueIsRequired(value);
            }
        }

        public int? IntervalSeconds
        {
            get { return _intervalSeconds; }
            set
            {
                _intervalSeconds = value;
                ValidateValueIsRequired(value);
            }
        }
        public int? Repetitions
        {
            get { return _repetitions; }
            set
            {
                _repetitions = value;
                ValidateValueIsRequired(value);
            }
        }

        /// <summary>
        /// The four recording flags are plain fields with no notification; ApplyDefaultValues
        /// announces them, and the first two also tighten the duration and gap checks.
        /// </summary>
        public bool IsWaveformRecordingEnabled
        {
            get { return _isWaveformRecordingEnabled; }
            set
            {
                _isWaveformRecordingEnabled = value;
            }
        }
        public bool IsOneSixthCycleRmsAndPhasorRecordingEnabled
        {
            get { return _isOneSixthCycleRmsAndPhasorRecordingEnabled; }
            set
            {
                _isOneSixthCycleRmsAndPhasorRecordingEnabled = value;
            }
        }
        public bool IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled
        {
            get { return _isTenTwelveCycleBlockRmsAndPhasorRecordingEnabled; }
            set
            {
                _isTenTwelveCycleBlockRmsAndPhasorRecordingEnabled = value;
            }
        }
        public bool IsTenTwelveCycleBlockHarmonicRecordingEnabled
        {
            get { return _isTenTwelveCycleBlockHarmonicRecordingEnabled; }
            set
            {
                _isTenTwelveCycleBlockHarmonicRecordingEnabled = value;
            }
        }

        /// <summary>
        /// Swapping the meter point moves the PropertyChanged subscription from the old instance to
        /// the new one, so only the current meter point can refresh the guards and the replaced one
        /// keeps no reference to this screen.
        /// </summary>
        private MeterPoint MeterPoint
        {
            get
            {
                return _meterPoint;
            }
            set
            {
                if (_meterPoint != null)
                {
                    _meterPoint.PropertyChanged -= MeterPoint_PropertyChanged;
                }

                _meterPoint = value;

                if (_meterPoint != null)
                {
                    _meterPoint.PropertyChanged += MeterPoint_PropertyChanged;
                }

                // With no meter point both format arguments are empty, matching the constructor's
                // title; otherwise a "-" separator and the meter point name are filled in.
                DisplayName = string.Format(ApplicationStrings.MeterPointTimedRecordingView_DisplayNameFormat,
                    _meterPoint != null ? "-" : string.Empty,
                    _meterPoint != null ? _meterPoint.Name : string.Empty);

                // The guards and IsVisible all read the meter point, so they must be raised again
                // after every swap, including the swap to null on deactivation.
                NotifyOfPropertyChange(() => CanCommit);
                NotifyOfPropertyChange(() => CanStop);
                NotifyOfPropertyChange(() => IsVisible);
            }
        }
        private IEventAggregator EventAggregator { get; set; }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// MEF supplies both dependencies; the title starts with empty format arguments because no
        /// meter point has been received yet.
        /// </summary>
        [ImportingConstructor]
        public MeterPointTimedRecordingViewModel(
            IEventAggregator eventAggregator,
            IBusyWatcher busyWatcher)
        {
            DisplayName =
                string.Format(ApplicationStrings.MeterPointTimedRecordingView_DisplayNameFormat,
                string.Empty, string.Empty);

            EventAggregator = eventAggregator;
            BusyWatcher = busyWatcher;
        }

        #endregion Constructors
        #region Public Methods
        /// <summary>
        /// Returns null after a failed Validate, which has already shown its alert, so no service
        /// call is made. The fields are read only after Validate has confirmed that all duration,
        /// interval and repetition values are non-null.
        /// </summary>
        public IResult Commit()
        {
            if (Validate())
            {
                var durationTimeSpan = GetDuration();
                // The service receives the gap between runs, not the period: with the defaults, a
                // 10 s interval minus a 200 ms duration sends Interval = 9800 ms.
                var intervalTimeSpan = GetInterval() - durationTimeSpan;
                // Repetitions is sent minus one, so the default of 1 becomes 0, and StartTimeUtc
                // stays null when no start is scheduled. The int casts truncate Duration and
                // Interval to whole milliseconds.
                var config = new TimerConfig
                {
                    StartTimeUtc = StartDateTime == null ? (DateTime?)null : StartDateTime.Value.ToUniversalTime(),
                    Duration = (int) durationTimeSpan.TotalMilliseconds,
                    Interval = (int) intervalTimeSpan.TotalMilliseconds,
                    Repetitions = (Repetitions ?? 0) - 1,
                    StoreWaves = IsWaveformRecordingEnabled,
                    StoreCycles = IsOneSixthCycleRmsAndPhasorRecordingEnabled,
                    StoreRms = IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled,
                    StoreHarmonics = IsTenTwelveCycleBlockHarmonicRecordingEnabled
                };

                // Each AddWatch here is balanced by RemoveWatch in OnCommitCompleted.
                BusyWatcher.AddWatch(false, 20 * 1000);
                BusyMessage = ApplicationStrings.MeterPointTimedRecordingView_StartBusyMessage; 

                // The lambda reads MeterPoint and ClientService when WebServiceResult invokes it,
                // not when Commit returns; MeterId must have a value by then or .Value throws.
                return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                    s => s.WriteTimerConfigAsync(ClientService.Id, (int)MeterPoint.MeterId.Value, MeterPoint.Name, config),
                    OnCommitCompleted);
            }

            return null;
        }
        /// <summary>
        /// Sends a fixed configuration without reading or validating the form: a start time five
        /// minutes before now, converted to UTC, a 200 ms duration, and every other TimerConfig
        /// field left at its default. It relies on the CanStop guard for a non-null meter point.
        /// </summary>
        public IResult Stop()
        {
            var config = new TimerConfig
            {
                StartTimeUtc = DateTime.Now.AddMinutes(-5).ToUniversalTime(),
                Duration = 200
            };

            BusyWatcher.AddWatch(false, 20 * 1000);
            BusyMessage = ApplicationStrings.MeterPointTimedRecordingView_StartBusyMessage;

            return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                s => s.WriteTimerConfigAsync(ClientService.Id, (int) MeterPoint.MeterId.Value, MeterPoint.Name, config),
                OnStopCompleted);
        }

        #region OnCommitCompleted
        /// <summary>
        /// The watch is removed before the error check, so the busy state clears whether the call
        /// failed or succeeded; the success alert appears only when ErrorHelper.EnsureExecuteOK
        /// accepts e.Error.
        /// </summary>
        private void OnCommitCompleted(AsyncCompletedEventArgs e)
        {
            BusyWatcher.RemoveWatch();

            if (ErrorHelper.EnsureExecuteOK(e.Error))
            {
                TelerikWindowManager.Alert(
                    ApplicationStrings.Information,
                    ApplicationStrings.MeterPointTimedRecordingView_StartSuccess,
                    ApplicationStrings.OkButton);
            }
        }
        #endregion

        #region OnStopCompleted 
        /// <summary>
        /// Mirrors OnCommitCompleted, but shows the stop success message.
        /// </summary>
        private void OnStopCompleted(AsyncCompletedEventArgs e)
        {
            BusyWatcher.RemoveWatch();

            if (ErrorHelper.EnsureExecuteOK(e.Error))
            {
                TelerikWindowManager.Alert(
                    ApplicationStrings.Information,
                    ApplicationStrings.MeterPointTimedRecordingView_StopSuccess,
                    ApplicationStrings.OkButton);
            }
        }
        #endregion OnStopCompleted

        /// <summary>
        /// Subscribing on every activation pairs with the unsubscribe in OnDeactivate, and
        /// resetting the fields here means a reopened screen never shows values from an earlier
        /// visit.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            EventAggregator.Subscribe(this);

            ApplyDefaultValues();
        }

        /// <summary>
        /// Clearing the meter point first detaches its PropertyChanged handler and blanks the title
        /// before the screen leaves the aggregator, so a later activation starts with no meter
        /// point until a new event arrives.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            MeterPoint = null;

            EventAggregator.Unsubscribe(this);

            base.OnDeactivate(close);
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Throws InvalidOperationException if either part is null, so it must only be called after
        /// Validate's null checks. Parts above 59 s or 999 ms roll over: 1 s and 1500 ms give 2.5
        /// s.
        /// </summary>
        private TimeSpan GetDuration()
        {
            return new TimeSpan(0, 0, 0, DurationSeconds.Value, DurationMilliseconds.Value);
        }
        /// <summary>
        /// Callers must ensure all three interval parts are non-null; Validate checks them before
        /// Commit builds the configuration.
        /// </summary>
        private TimeSpan GetInterval()
        {
            // Parts are normalised the same way: 0 h, 90 min, 0 s gives 1 h 30 min, and the
            // defaults 0, 0, 10 give 10 s.
            return new TimeSpan(IntervalHours.Value, IntervalMinutes.Value, IntervalSeconds.Value);
        }

        /// <summary>
        /// Throws with the localized required-value message; the calling setter has already stored
        /// the value, so the exception reports the problem without undoing it.
        /// </summary>
        private void ValidateValueIsRequired(int? value)
        {
            if (value == null)
            {
                throw new Exception(ApplicationStrings.MeterPointTimedRecordingView_ErrorValueIsRequired);
            }
        }

        /// <summary>
        /// Only waveform or one-sixth-cycle recording limits the duration, to between 200 ms and 60
        /// s inclusive; the default of 0 s 200 ms sits exactly on the lower bound. With neither
        /// flag set, any duration passes.
        /// </summary>
        private bool ValidateDuration()
        {
            if (IsWaveformRecordingEnabled ||
                IsOneSixthCycleRmsAndPhasorRecordingEnabled)
            {
                var durationTimeSpan = GetDuration();
                var valid = (durationTimeSpan.TotalSeconds <= 60) &&
                            (durationTimeSpan.TotalMilliseconds >= 200);

                if (!valid)
                {
                    TelerikWindowManager.Alert(
                        ApplicationStrings.MeterPointTimedRecordingView_Error,
                        ApplicationStrings.MeterPointTimedRecordingView_ErrorDurationValue,
                        ApplicationStrings.OkButton);
                }

                return valid;
            }

            return true;
        }
        /// <summary>
        /// Accepts a period from zero up to 24 hours inclusive; parts that sum below zero, such as
        /// -5 s, fail with an alert.
        /// </summary>
        private bool ValidateInterval()
        {
            var intervalTimeSpan = GetInterval();
            var valid = (intervalTimeSpan.TotalHours <= 24) &&
                        (intervalTimeSpan.TotalSeconds >= 0);

            if (!valid)
            {
                TelerikWindowManager.Alert(
                    ApplicationStrings.MeterPointTimedRecordingView_Error,
                    ApplicationStrings.MeterPointTimedRecordingView_ErrorIntervalValue,
                    ApplicationStrings.OkButton);
            }

            return valid;
        }

        /// <summary>
        /// Applies only when more than one run is requested. The period must be at least the
        /// duration; with waveform or one-sixth-cycle recording, the gap left after subtracting the
        /// duration must also be at least the duration, so the period must be at least twice it.
        /// For example, a 2 s duration with a 3 s period leaves a 1 s gap and fails, while a 4 s
        /// period passes.
        /// </summary>
        private bool ValidateIntervalGreaterThanOrEqualToDuration()
        {
            if ((Repetitions ?? 0) > 1)
            {
                var durationTimeSpan = GetDuration();
                var intervalTimeSpan = GetInterval();

                if (intervalTimeSpan < durationTimeSpan)
                {
                    TelerikWindowManager.Alert(
                        ApplicationStrings.MeterPointTimedRecordingView_Error,
                        ApplicationStrings.MeterPointTimedRecordingView_ErrorIntervalSmallerThanDurationValue,
                        ApplicationStrings.OkButton);

                    return false;
                }

                intervalTimeSpan -= durationTimeSpan;

                if (IsWaveformRecordingEnabled ||
                    IsOneSixthCycleRmsAndPhasorRecordingEnabled)
                {
                    if (intervalTimeSpan < durationTimeSpan)
                    {
                        TelerikWindowManager.Alert(
                            ApplicationStrings.MeterPointTimedRecordingView_Error,
                            ApplicationStrings.MeterPointTimedRecordingView_ErrorSmallerThanDurationValue,
                            ApplicationStrings.OkButton);

                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// At least one of the four recording flags must be set; otherwise an alert is shown and
        /// false is returned.
        /// </summary>
        private bool ValidateDiagnosticParameterSelected()
        {
            var hasDiagParamValues = IsWaveformRecordingEnabled || 
                IsOneSixthCycleRmsAndPhasorRecordingEnabled || 
                IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled || 
                IsTenTwelveCycleBlockHarmonicRecordingEnabled;

            if (!hasDiagParamValues)
            {
                TelerikWindowManager.Alert(
                    ApplicationStrings.MeterPointTimedRecordingView_Error,
                    ApplicationStrings.MeterPointTimedRecordingView_ErrorDiagnosticParameterSelected,
                    ApplicationStrings.OkButton);
            }

            return hasDiagParamValues;
        }

        /// <summary>
        /// Each step runs only while the earlier ones passed, so at most one alert appears per call
        /// and later checks never see null values. The required fields and the duration range are
        /// checked for every meter point, while the diagnostic-selection and interval checks run
        /// only while IsVisible is true.
        /// </summary>
        private bool Validate()
        {
            _isValid = DurationSeconds != null;
            if (_isValid)
            {
                _isValid = DurationMilliseconds != null;
            }
            if (_isValid)
            {
                // Interval parts and repetitions are required even for a single run, because
                // Commit builds the interval from them regardless.
                _isValid = Repetitions != null && IntervalHours != null &&
                           IntervalMinutes != null && IntervalSeconds != null;
            }
            if (_isValid)
            {
                _isValid = ValidateDuration();
            }

            if (IsVisible)
            {
                if (_isValid)
                {
                    _isValid = ValidateDiagnosticParameterSelected();
                }

                if (_isValid)
                {
                    // Interval values are range-checked only for more than one repetition, because a
                    // single recording has no gap between runs.
                    if (Repetitions != null)
                    {
                        if (Repetitions.Value > 1)
                        {
                            if (_isValid)
                            {
                                _isValid = IntervalHours != null;
                            }
                            if (_isValid)
                            {
                                _isValid = IntervalMinutes != null;
                            }
                            if (_isValid)
                            {
                                _isValid = IntervalSeconds != null;
                            }
                            if (_isValid)
                            {
                                _isValid = ValidateInterval();
                            }
                            if (_isValid)
                            {
                                _isValid = ValidateIntervalGreaterThanOrEqualToDuration();
                            }
                        }
                    }
                }
            }

            NotifyOfPropertyChange(() => CanCommit);
            return _isValid;
        } 

        /// <summary>
        /// Resets the schedule, duration, interval and repetitions to a single 200 ms recording
        /// with a 10 s period. The setters raise no notifications, so each property is announced
        /// here; the four recording flags keep their current values and are only announced again.
        /// </summary>
        private void ApplyDefaultValues()
        {
            StartDateTime = null;
            // Splitting the 10 s span gives 0 hours, 0 minutes and 10 seconds.
            var interval = TimeSpan.FromSeconds(10);

            DurationSeconds = 0;
            DurationMilliseconds = 200;
            IntervalHours = interval.Hours;
            IntervalMinutes = interval.Minutes;
            IntervalSeconds = interval.Seconds;
            Repetitions = 1;

            NotifyOfPropertyChange(() => IsNotScheduled);
            NotifyOfPropertyChange(() => IsScheduled);

            NotifyOfPropertyChange(() => DurationSeconds);
            NotifyOfPropertyChange(() => DurationMilliseconds);
            NotifyOfPropertyChange(() => IntervalHours);
            NotifyOfPropertyChange(() => IntervalMinutes);
            NotifyOfPropertyChange(() => IntervalSeconds);
            NotifyOfPropertyChange(() => Repetitions);
            NotifyOfPropertyChange(() => IsWaveformRecordingEnabled);
            NotifyOfPropertyChange(() => IsOneSixthCycleRmsAndPhasorRecordingEnabled);
            NotifyOfPropertyChange(() => IsTenTwelveCycleBlockRmsAndPhasorRecordingEnabled);
            NotifyOfPropertyChange(() => IsTenTwelveCycleBlockHarmonicRecordingEnabled);
        }

        #region IHandle<ItemActivationEvent<MeterPoint>> Members
        /// <summary>
        /// Each activation event replaces the current meter point through the setter, which rewires
        /// the Connected subscription and refreshes the title and guards. The subscription exists
        /// only between OnActivate and OnDeactivate.
        /// </summary>
        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> message)
        {
            MeterPoint = message.EventArgs.Item;
        }
        #endregion

        #region MeterPoint_PropertyChanged
        private void MeterPoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Compares against the name that GetPropertyName derives from the lambda rather than a
            // string literal; any other property change on the meter point is ignored.
            if(e.PropertyName == ((Expression<Func<bool>>)(() => _meterPoint.Connected)).GetPropertyName())
            {
                NotifyOfPropertyChange(() => CanCommit);
                NotifyOfPropertyChange(() => CanStop);
            }
        }
        #endregion MeterPoint_PropertyChanged

        #endregion Private Methods

        #region Fields
        /// <summary>
        /// Holds the outcome of the latest Validate call; it is written and read only inside
        /// Validate.
        /// </summary>
        private bool _isValid;
        private DateTime? _startDateTime;
        private MeterPoint _meterPoint;
        private int? _durationSeconds;
        private int? _durationMilliseconds;
        private int? _intervalHours;
        private int? _intervalMinutes;
        private int? _intervalSeconds;
        private int? _repetitions;
        private bool _isWaveformRecordingEnabled;
        private bool _isOneSixthCycleRmsAndPhasorRecordingEnabled;
        private bool _isTenTwelveCycleBlockRmsAndPhasorRecordingEnabled;
        private bool _isTenTwelveCycleBlockHarmonicRecordingEnabled;
        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        #endregion Fields
    }
}
