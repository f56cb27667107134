/*
 * Edits the channel, sensor and monitoring settings of one meter point, or of a template, inside a
 * Caliburn.Micro screen that MEF creates new for each import. Once the screen is active it
 * subscribes to the event aggregator, and each meter point activation event starts LoadAsync.
 * ReadFrom then copies the meter point and its MeteringConfigExt into bindable fields. Commit
 * writes those fields back through WriteToMeterPoint and WriteToConfiguration before CommitAsync
 * runs. SaveAsTemplate and SelectTemplate move settings to and from stored templates. Every
 * asynchronous step disables the meter point selector controls first and re-enables them in its
 * completion callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Converters;
using Osprey.Light.Client.Features.Configuration.MonitorGroups;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Templates;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Interfaces;

namespace Osprey.Light.Client.Features.Configuration
{
    [Export(typeof(ConfigurationWorkspaceViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ConfigurationWorkspaceViewModel : DataErrorInfo, IHandle<ItemActivationEvent<Osprey.Common.DataContracts.MeterPoint>>
    {
        #region Part 1 - Variables and Properties

        private bool _isDifferenceValid = true;

        private string _busyMessage;
        /// <summary>
        /// Backing field for MeterPoint. ReadFrom and ReadFromMeterPoint dereference it without a
        /// null check, so a load must set it first.
        /// </summary>
        private Osprey.Common.DataContracts.MeterPoint _meterPoint;

        private TelerikWindowManager _telerikWindowManager;
        private MeterPointSelectorViewModel _meterPointSelectorVM;
        private MeterPointSelectorControlsViewModel _meterPointSelectorControlsVM;

        private bool _elvolioExportEnabled;
        TemplatesViewModel _templatesVM;
        private int _selectedTabIndex;

        private MeteringTemplates _currentTemplate;
        
        /// <summary>
        /// The meter point whose activation-triggered load is running, or null when none is. It is
        /// read and written only under _locker, and its Name is used to drop repeated activations
        /// of the same meter point.
        /// </summary>
        private Osprey.Common.DataContracts.MeterPoint _currentMeterPointLoading;

        private bool _formatDescription;
        private string _name;
        private string _description;
        private int _voltageLevel;
        private float? _declaredVoltage;
        private string _voltageDifference;
        private SupplyFrequenciesEnum _supplyFrequency;
        private int _topologyId;
        private bool _isVoltageChannel4Linked;
        private float? _vtRatio13;
        private float? _vtRatio4;
        private int _current13SensorTypeId;
        private string _current13SensorTypeTooltip;
        private int _current4SensorTypeId;
        private string _current4SensorTypeTooltip;
        private bool _isCurrentEnabled;
        private float? _ctRatio13;
        private float? _ctRatio4;
        private float? _ratedCurrent13;
        private float? _ratedCurrent4;
        private int _derivedCurrentChannelId;
        private string _secondaryVoltage;
        private bool _isSecondaryVoltageValid;
        private bool _invertcurrentChannel1;
        private bool _invertcurrentChannel2;
        private bool _invertcurrentChannel3;
        private bool _invertcurrentChannel4;
        private string _metaDataAuxilarySupply;
        private bool _allow400Hz;
        private bool _allow_16_6Hz;
        private List<HarmonicLinearization> _transducerTypes;
        private BindableCollection<HarmonicLinearization> _currentSensors13;
        private BindableCollection<HarmonicLinearization> _currentSensors4;
        private HarmonicLinearization _selectedCurrent13Sensor;
        private HarmonicLinearization _selectedCurrent4Sensor;
        /// <summary>
        /// Updates to these fields go through the bindable properties, whose setters can raise
        /// change and validation notifications.
        /// </summary>
        private bool _updateDescription;

        #region Meta Data

        private string _metaDataOtherFields;
        private string _metaDataTemplateName;
        private string _metaDataMPK;
        private string _metaDataSubstation;
        private string _metaDataVTConnectionPoint;
        private string _metaDataPanel;
        private string _metaDataContactPerson;
        private string _metaDataContactNumber;

        #endregion

        #region Monitor Groups & Relays

        private IList<IMonitorGroupViewModel> _monitorDisplayGroups;
        private ObservableCollection<RelayNumbers> _allowedRelayNumbers;

        #endregion

        #region Waveform Sub-Sampling Frequency

        private const int SamplingFrequency = 50000;
        private int _waveformSubSampleRate;

        #endregion

        #region Selection Helpers

        private string _templateName;
        private string _templateType;
        private string _templateDescription;

        #endregion

        private bool _is10MinuteTrendEnabled;
        private bool _is10MinuteTrendHarmonicsEnabled;
        private bool _isMinMaxEnabled;
        private bool _isMinMaxCycle;
        private bool _computeEmmissionHarmonics;
        private bool _isGridFlickerEnabled;
        private bool _isFreqBands10MEnabled;
        private bool _isFreqBands3sEnabled;
        private bool _isFreqBandsVarBlockEnabled;
        private bool _isFreqBandsVarTimeEnabled;
        private bool _is3SecondTrendEnabled;
        private bool _is3SecondTrendHarmonicsEnabled;
        private bool _isBillingEnabled;
        private bool _isBlockIntervalTrendEnabled;
        private bool _isBlockIntervalTrendHarmonicsEnabled;
        private int _blockPerPeriod;
        private bool _isTimeIntervalTrendEnabled;
        private int _timeInterval;
        private bool _isTimeIntervalTrendHarmonicsEnabled;
        private bool _isSynchroPhasorTrendEnabled;
        private int _synchroPhasorTrendCycleInterval;
        private bool _isFrequencyTrendEnabled;
        private IList<int> _timeIntervalTrendIntervalOptions;
        private IList<int> _synchroPhasorTrendCycleIntervalOptions;
        private int _contWaveVResolution;
        private int _contWaveIResolution;
        private int _contWaveMaxChannel;
        private bool _isContWaveCurrentEnabled;
        private bool _isContCyclesEnabled;
        private bool _isContWavesEnabled;

        #endregion

        #region Part 2 - Example getter/setters of simple properties and references

        /// <summary>
        /// The setter stores the value with no equality check and does not raise a change for
        /// MeterPoint itself. It raises IsValid, CanRevert, CanUpdateHighwaterMarks and the
        /// NotifyButtons guards, so every button bound to these guards re-evaluates after a new
        /// meter point is assigned.
        /// </summary>
        public Osprey.Common.DataContracts.MeterPoint MeterPoint
        {
            get { return _meterPoint; }
            set
            {
                _meterPoint = value;
                NotifyOfPropertyChange(() => IsValid);
                NotifyOfPropertyChange(() => CanRevert);
                NotifyOfPropertyChange(() => CanUpdateHighwaterMarks);
                NotifyButtons();
            }
        }

        /// <summary>
        /// Raises a change on every assignment, even when the index is unchanged.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                _selectedTabIndex = value;
                NotifyOfPropertyChange(() => SelectedTabIndex);
            }
        }

        /// <summary>
        /// The setter is private and raises a change only when the text differs. SaveAsTemplate
        /// sets it to the template-saving text before its web call.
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

        /// <summary>
        /// Injected through the constructor. SaveAsTemplate brackets its web call with AddWatch and
        /// RemoveWatch on it.
        /// </summary>
        public IBusyWatcher BusyWatcher { get; private set; }

        /// <summary>
        /// Needs only a loaded meter point, so Revert stays available while the meter point is
        /// disconnected, unlike CanCommit and CanSelectTemplate.
        /// </summary>
        public bool CanRevert { get { return MeterPoint != null; } }
        public bool CanUpdateHighwaterMarks
        {
            get
            {
                return MeterPoint != null && MeterPoint.Connected;
            }

        }
        /// <summary>
        /// Depends on Configuration, not on MeterPoint. Configuration raises no change when it is
        /// assigned, so a button bound to this guard refreshes only when NotifyButtons runs.
        /// </summary>
        public bool CanSaveAsTemplate { get { return (Configuration != null); } }
        public bool CanSelectTemplate { get { return MeterPoint != null && MeterPoint.Connected; } }

		public bool CanCommit { get { return (MeterPoint != null && MeterPoint.Connected); } }

        /// <summary>
        /// In meter point mode (WrapperViewModel.IsMeterPointConfig) the screen is valid only if
        /// base validation passes, a meter point is loaded and it is connected. In any other mode
        /// only base validation counts. For example, no errors and a loaded but disconnected meter
        /// point gives false in meter point mode and true otherwise. WrapperViewModel must be
        /// assigned before this is read.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (WrapperViewModel.IsMeterPointConfig)
                {
                    if (!base.IsValid || MeterPoint == null)
                        return false;

                    return MeterPoint.Connected;
                }
                return base.IsValid;
            }

        }

        /// <summary>
        /// ReadFrom writes this wrapper's DisplayName, and IsValid reads its IsMeterPointConfig
        /// flag.
        /// </summary>
        public ConfigurationWrapperViewModel WrapperViewModel { get; set; }

        /// <summary>
        /// Assigned from the web call started in the constructor. It raises a change only when the
        /// value actually differs.
        /// </summary>
        public bool ElvolioExportEnabled
        {
            get
            {
                return _elvolioExportEnabled;
            }
            set
            {
                if (value != _elvolioExportEnabled)
                {
                    _elvolioExportEnabled = value;
                    NotifyOfPropertyChange(() => ElvolioExportEnabled);
                }
            }
        }
        /// <summary>
        /// The injected window manager. Commit and SaveAsTemplate use it, while SelectTemplate and
        /// the ratio calculators each create their own TelerikWindowManager.
        /// </summary>
        public TelerikWindowManager TelerikWindowManager
        {
            get
            {
                return _telerikWindowManager;
            }
        }

		/// <summary>
		/// The configuration being edited. ReadFromMeterPoint reads it by array index, and
		/// WriteToConfiguration fills it before a commit or a template save.
		/// </summary>
		private Osprey.Common.DataContracts.MeteringConfigExt Configuration { get; set; }

        /// <summary>
        /// Each group supplies its selected monitors to GetMonitorsToApply, and ReadFrom builds the
        /// display groups from this list.
        /// </summary>
        public IList<MonitorGroupViewModel> MonitorGroups { get; set; }

	    private IEventAggregator EventAggregator { get; set; }

        #endregion

        #region Part 3 - Constructors

        [ImportingConstructor]
        public ConfigurationWorkspaceViewModel(IEventAggregator eventAggregator, IBusyWatcher busyWatcher, TelerikWindowManager telerikWindowManager)
        {
            // Resolves the TemplatesViewModel registered under the "Templates.Selector" contract.
            // SaveAsTemplate asks it to reload its template list after an insert.
            _templatesVM = IoC.Get<TemplatesViewModel>("Templates.Selector");

			_telerikWindowManager = telerikWindowManager;

            EventAggregator = eventAggregator;
            BusyWatcher = busyWatcher;

            // Creates empty bindable collections up front so that bindings always have a non-null
            // source before any data arrives.
            Topologies = new BindableCollection<MeterPointTopology>();
            VoltageLevels = new BindableCollection<Tuple<int, string>>();
            CurrentSensorTypes = new BindableCollection<CurrentSensorType>();
            CurrentChannelDescriptors = new BindableCollection<CurrentChannelDescriptor>();

            EngineeringUnitsConverter = new EngineeringUnitsConverter();

            // The engineering units converter is set to Hertz for displaying frequency values.
            var freqUnit = ApplicationStrings.Hertz;
            EngineeringUnitsConverter.Unit = freqUnit;

            // Asks the web service whether Elvolio export is enabled and applies the answer when
            // the call returns. The constructor finishes without waiting for the result, so
            // ElvolioExportEnabled stays false until then.
            new WebServiceResult<bool>(s => s.GetElvolioExportEnabled(), (s) =>
            {
                ElvolioExportEnabled = s.Result;
            }).BeginExecute(null);
        }

        #endregion
        
        #region Part 4 - Public methods, these are the functions that wired to controls

        /// <summary>
        /// A configuration that passes the difference check is committed at once. Otherwise
        /// DoCommit runs only from the confirm callback, so cancelling the prompt leaves the screen
        /// unchanged.
        /// </summary>
        public void Commit()
        {
            if (IsDifferenceValid)
            {
                DoCommit();
            }
            else
            {
                // prompt the user before committing a configuration that failed the difference check
                TelerikWindowManager.Confirm(ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm,
                                             ApplicationStrings.ConfigurationWorkspaceViewModel_Message,
                                             () => DoCommit());
            }


        }

        /// <summary>
        /// Runs LoadAsync again for the meter point already loaded, with the selector controls
        /// disabled. The completion callback passed to Run re-enables them.
        /// </summary>
        public void Revert()
        {
            DisableControls();
            this.Run(LoadAsync(MeterPoint), null, (s, e) => 
            {
                EnableControls();
            });
        }

        /// <summary>
        /// The Deactivated handler is attached after ShowDialog, and all of the work happens inside
        /// it once the dialog closes with IsSuccess set.
        /// </summary>
        public void SaveAsTemplate()
        {
            var viewModel = IoC.Get<SaveToTemplateViewModel>();

            TelerikWindowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                if (!viewModel.IsSuccess)
                    return;

                // The screen's template settings are stored as a new template with the monitors chosen; the copy sent
                // belongs to no meter point, so the meter point's own configuration stays its latest.
                viewModel.MeteringTemplate.TemplateType = MeteringTemplateTypeEnum.ImpedoDuoVectoII;
                WriteToConfiguration(true);
                // Serialising Configuration to JSON and reading it back gives an independent copy,
                // so clearing MeterPointID on the copy leaves Configuration unchanged.
                var configuration = Newtonsoft.Json.JsonConvert.DeserializeObject<MeteringConfigExt>(Newtonsoft.Json.JsonConvert.SerializeObject(Configuration));
                configuration.MeterPointID = null;
                DisableControls();
                BusyMessage = ApplicationStrings.TemplateSaving;
                BusyWatcher.AddWatch(false, 20000);
                // A new list is built from the selected monitors of every group and sent along
                // with the copied configuration and the dialog's template.
                new WebServiceResult(s => s.InsertMeteringTemplate(configuration, new List<MeterMonitor>(GetMonitorsToApply()), viewModel.MeteringTemplate), e =>
                {
                    // The busy watch is removed and the controls are re-enabled before the error
                    // check, so both happen whether or not the insert succeeded.
                    BusyWatcher.RemoveWatch();
                    EnableControls();
                    if (ErrorHelper.EnsureExecuteOK(e.Error))
                    {
                        TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.ConfigSaveTemplate_Success, ApplicationStrings.OkButton);
                    }

                    // The template list is reloaded with the new template's name after every
                    // insert, successful or not.
                    _templatesVM.GetTemplates(viewModel.MeteringTemplate.TemplateName);
                }).BeginExecute(null);
            };
        }

        /// <summary>
        /// Lets outside code deliver an activation message, because the explicit interface
        /// implementation can only be called through a cast to IHandle.
        /// </summary>
        public void HandleWrapper(ItemActivationEvent<Osprey.Common.DataContracts.MeterPoint> message)
        {
            ((IHandle<ItemActivationEvent<Osprey.Common.DataContracts.MeterPoint>>)this).Handle(message);
        }
        #endregion

        #region Part 5 - non-public and non wired methods
        /// <summary>
        /// Activation subscribes to the event aggregator and deactivation unsubscribes, so
        /// aggregator events reach the Handle method only while this screen is active.
        /// </summary>
        protected override void OnActivate()
        {

            base.OnActivate(); EventAggregator.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        /// <summary>
        /// Expects the shell to be a ShellViewModel whose active item is a WorkspaceViewModel, or
        /// the member accesses after the as-casts throw. The selector view model is null when
        /// SelectorViewPart has another type, which is why EnableControls and DisableControls check
        /// both fields for null.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            var shellViewModel = IoC.Get<IOspreyShell>() as ShellViewModel;
            var shellActiveItem = shellViewModel.ActiveItem as WorkspaceViewModel;

            _meterPointSelectorVM = shellActiveItem.SelectorViewPart as MeterPointSelectorViewModel;
            _meterPointSelectorControlsVM = IoC.Get<MeterPointSelectorControlsViewModel>("Config.Controls");
        }

        /// <summary>
        /// Screen values are written into MeterPoint and Configuration first, so CommitAsync sends
        /// the edited values rather than the last loaded ones.
        /// </summary>
        private void DoCommit()
        {
            WriteToMeterPoint();
            WriteToConfiguration(false);

            DisableControls();
            this.Run(CommitAsync(MeterPoint, Configuration, new List<MeterMonitor>(GetMonitorsToApply())), null, (s, e) =>
            {
                EnableControls();
            });
        }
        /// <summary>
        /// The dialog only lists ImpedoDuoVectoII templates. The selected template is loaded only
        /// if the dialog closes with IsSuccess set.
        /// </summary>
        public void SelectTemplate()
        {
            TelerikWindowManager dwm = new TelerikWindowManager();
            LoadFromTemplateViewModel templatesVM = IoC.Get<LoadFromTemplateViewModel>();
            templatesVM.MeteringTemplateType = MeteringTemplateTypeEnum.ImpedoDuoVectoII;

            dwm.ShowDialog(templatesVM);
            templatesVM.Deactivated += (sender, args) =>
            {
                if (templatesVM.IsSuccess)
                {
                    FetchTemplateConfig(templatesVM.SelectedTemplate);                    
                }
            };            
        }

        /// <summary>
        /// Stores the template's name, type and description for display, and keeps the template in
        /// _currentTemplate. It then runs LoadFromTemplate with the selector controls disabled
        /// until completion.
        /// </summary>
        public void FetchTemplateConfig(MeteringTemplates template)
        {
            DisableControls();
            TemplateName = template.TemplateName;
            TemplateType = template.TemplateTypeName;
            TemplateDescription = template.TemplateDescription;
            _currentTemplate = template;
            this.Run(LoadFromTemplate(template), null, (s, e) =>
            {
                EnableControls();
            });
        }

        /// <summary>
        /// Both fields are assigned only in OnViewAttached, so before the view is attached this and
        /// DisableControls do nothing.
        /// </summary>
        private void EnableControls()
        {
            if (_meterPointSelectorVM != null)
            {
                _meterPointSelectorVM.IsEnabled = true;
            }
            if (_meterPointSelectorControlsVM != null)
            {
                _meterPointSelectorControlsVM.Enabled = true;
            }
        }

        private void DisableControls()
        {
            if (_meterPointSelectorVM != null)
            {
                _meterPointSelectorVM.IsEnabled = false;
            }
            if (_meterPointSelectorControlsVM != null)
            {
                _meterPointSelectorControlsVM.Enabled = false;
            }
        }

        /// <summary>
        /// Reacts only to changes of Connected, the property that IsValid and the connection-based
        /// button guards read.
        /// </summary>
        void MeterPoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => MeterPoint.Connected))
            {
                NotifyOfPropertyChange(() => IsValid);
                NotifyButtons();
            }
        }
  
        /// <summary>
        /// Requires MeterPoint and Configuration to be loaded. Meter point values are read first,
        /// then configuration values, and the monitor display groups are rebuilt last from
        /// MonitorGroups.
        /// </summary>
        private void ReadFrom()
        {
            // Display name. NOTE: We do this here because of an edge-case where a location could be
            // renamed from the site config tree
            WrapperViewModel.DisplayName = string.Format(ApplicationStrings.ConfigurationWorkspaceView_DisplayNameFormat, MeterPoint.Name);

            ReadFromMeterPoint();
            ReadFromConfiguration(false);

            MonitorDisplayGroups = CreateDisplayMonitorGroups(MonitorGroups);
        }

        /// <summary>
        /// Raises changes for the Can guards that Caliburn.Micro binds to the Commit,
        /// SelectTemplate and save-template actions.
        /// </summary>
        private void NotifyButtons()
        {
            NotifyOfPropertyChange(() => CanSaveAsTemplate);
            NotifyOfPropertyChange(() => CanCommit);
            NotifyOfPropertyChange(() => CanSelectTemplate);
			NotifyOfPropertyChange(() => CanSaveTemplate);
        }

        void IHandle<ItemActivationEvent<Osprey.Common.DataContracts.MeterPoint>>.Handle(
            ItemActivationEvent<Osprey.Common.DataContracts.MeterPoint> message)
        {
            // Activation events without an item are ignored.
            if (message.EventArgs.Item != null)
            {
                // The lock makes the check and the update of _currentMeterPointLoading one step.
                // C# locks are reentrant, so the completion callback does not deadlock if Run
                // invokes it on the same thread. Trace: activating A records A and starts a load,
                // activating A again returns, and A is loaded again only after the callback has
                // reset the field to null.
                lock (_locker)
                {
                    Osprey.Common.DataContracts.MeterPoint item = message.EventArgs.Item;

                    if (_currentMeterPointLoading == null)
                    {
                        _currentMeterPointLoading = item;
                    }
                    else
                    {
                        // Matching is by Name, not by reference. If a different meter point
                        // arrives during a load, it still loads, but the field keeps the first
                        // one.
                        if (_currentMeterPointLoading.Name == item.Name)
                            return; //already loading this meterpoint
                    }

                    // Meter points attached to a legacy instrument are not loaded into this
                    // screen.
                    if (item != null && item.AttachedInstrumentIsLegacy)
                        return;

                    DisableControls();
                    this.Run(LoadAsync(message.EventArgs.Item), null, (s, e) =>
                    {
                        EnableControls();
                        lock (_locker)
                        {
                            _currentMeterPointLoading = null;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Flattens the monitors each group chooses into their DTOs, and returns an empty list when
        /// no group chooses any. MonitorGroups itself must not be null.
        /// </summary>
        private IList<MeterMonitor> GetMonitorsToApply()
        {
            return MonitorGroups
                .SelectMany(mg => mg.GetMonitorsToApply())
                .Select(m => m.DTO)
                .ToList();
        }

        #endregion

        #region Channel configuration

        #region Command handlers

        /// <summary>
        /// These static overloads have the (value, ValidationContext) signature that
        /// DataAnnotations' CustomValidationAttribute expects. Each one casts ObjectInstance to
        /// this view model and passes MemberName to the instance overload, so the validated object
        /// must be a ConfigurationWorkspaceViewModel.
        /// </summary>
        public static ValidationResult ValidateDescription(string value, ValidationContext context)
        {
            return
                (context.ObjectInstance as ConfigurationWorkspaceViewModel).ValidateDescription(value,
                                                                                                context.
                                                                                                    MemberName);
        }

        /// <summary>
        /// Passes the declared voltage to the instance check under the validated member's name.
        /// </summary>
        public static ValidationResult ValidateDeclaredVoltage(float? value, ValidationContext context)
        {
            return
                (context.ObjectInstance as ConfigurationWorkspaceViewModel).ValidateDeclaredVoltage(value,
                                                                                                        context.
                                                                                                            MemberName);
        }

        public static ValidationResult ValidateVtRatio13(float? value, ValidationContext context)
        {
            return
                (context.ObjectInstance as ConfigurationWorkspaceViewModel).ValidateVtRatio13(value,
                                                                                                  context.MemberName);
        }

        public static ValidationResult ValidateVtRatio4(float? value, ValidationContext context)
        {
            return
                (context.ObjectInstance as ConfigurationWorkspaceViewModel).ValidateVtRatio4(value,
                                                                                                 context.MemberName);
        }

        /// <summary>
        /// Channels 1 to 3 share one CT ratio, while channel 4 has its own ratio validated by
        /// ValidateCtRatio4.
        /// </summary>
        public static ValidationResult ValidateCtRatio13(float? value, ValidationContext context)
        {
            return
                (context.ObjectInstance as ConfigurationWorkspaceViewModel).ValidateCtRatio13(value,
                                                                                                  context.MemberName);
        }

        public static ValidationResult ValidateCtRatio4(float? value, ValidationContext context)
        {
            return
                (context.ObjectInstance as ConfigurationWorkspaceViewModel).ValidateCtRatio4(value,
                                                                                                 context.MemberName);
        }

        public static ValidationResult ValidateRatedCurrent13(float? value, ValidationContext context)
        {
            return
                (context.ObjectInstance as ConfigurationWorkspaceViewModel).ValidateRatedCurrent13(value,
                                                                                                       context.
                                                                                                           MemberName);
        }

        public static ValidationResult ValidateRatedCurrent4(float? value, ValidationContext context)
        {
            return
                (context.ObjectInstance as ConfigurationWorkspaceViewModel).ValidateRatedCurrent4(value,
                                                                                                      context.
                                                                                                          MemberName);
        }

        #endregion

        #region Copy To Channel 4

        /// <summary>
        /// The copy goes through the properties, so channel 4's setters run exactly as they do for
        /// user input. VT ratios and the channel-link flag are not copied.
        /// </summary>
        public void CopyToChannel4()
        {
            //copy the ct-ratio, rated current, current sensor type

            CtRatio4 = CtRatio13;
            RatedCurrent4 = RatedCurrent13;
            Current4SensorTypeId = Current13SensorTypeId;
            // Both the sensor type id and the selected sensor object are copied, so the two
            // channel 4 values agree with channels 1 to 3.
            SelectedCurrent4Sensor = SelectedCurrent13Sensor;
        }

		#endregion

		#region Calculate CT and VT ratio

        /// <summary>
        /// The result is applied only when the calculator closes with IsSuccess. The handler is
        /// attached after ShowDialog and runs when the dialog deactivates.
        /// </summary>
        public void CTRatio13Calculate()
        {
            var dwm = new TelerikWindowManager();
            var viewModel = IoC.Get<RatioCalculatorViewModel>();
            dwm.ShowDialog(viewModel);
            viewModel.Deactivated += (s, e) =>
            {
                if (viewModel.IsSuccess)
                {
                    CtRatio13 = viewModel.Result;
                }
                    
            };
        }
        /// <summary>
        /// Same flow as CTRatio13Calculate, but the result goes to channel 4's CT ratio.
        /// </summary>
        public void CTRatio4Calculate()
        {
            var dwm = new TelerikWindowManager();
            var viewModel = IoC.Get<RatioCalculatorViewModel>();
            dwm.ShowDialog(viewModel);
            viewModel.Deactivated += (s, e) =>
            {
                if (viewModel.IsSuccess)
                {
                    CtRatio4 = viewModel.Result;
                }
                    
            };
        }
        /// <summary>
        /// Same flow as CTRatio13Calculate, writing the result to CtRatio13.
        /// </summary>
        private void Calculate()
        {
            var dwm = new TelerikWindowManager();
            var viewModel = IoC.Get<RatioCalculatorViewModel>();
            dwm.ShowDialog(viewModel);
            viewModel.Deactivated += (s, e) =>
            {
                if (viewModel.IsSuccess)
                {
                    CtRatio13 = viewModel.Result;
                }
                    
            };
        }
        /// <summary>
        /// Clears the collected validation errors before reassigning every field, so errors left
        /// from a previous meter point do not carry over.
        /// </summary>
        private void ReadFromMeterPoint()
        {
            Errors.Clear();
            Name = MeterPoint.Name;
            Description = MeterPoint.Description;
            VoltageLevel = MeterPoint.VoltageLevel;
            // Declared voltage comes from the configuration, while name, levels, frequency and
            // topology come from the meter point.
            DeclaredVoltage = Configuration.DeclaredVoltage;
            SupplyFrequency = MeterPoint.SupplyFrequency;
            TopologyId = MeterPoint.TopologyId;

            // Index 0 holds the value for channels 1 to 3 and index 3 holds channel 4, so the
            // arrays need at least four entries. Ratios [100,100,100,100] set the link flag to
            // true, and [100,100,100,200] set it to false.
            IsVoltageChannel4Linked = (Configuration.VtRatios[0] == Configuration.VtRatios[3]);
            VtRatio13 = Configuration.VtRatios[0];
            VtRatio4 = Configuration.VtRatios[3];

            // A null CtRatios array means current measurement is off, and both CT ratio fields
            // become null.
            IsCurrentEnabled = Configuration.CtRatios != null;
            CtRatio13 = Configuration.CtRatios != null ? Configuration.CtRatios[0] : (float?) null;
            CtRatio4 = Configuration.CtRatios != null ? Configuration.CtRatios[3] : (float?)null;
            // A missing RatedCurrents array makes both rated currents default to 1.
            RatedCurrent13 = Configuration.RatedCurrents == null ? 1 : Configuration.RatedCurrents[0];
            RatedCurrent4 = Configuration.RatedCurrents == null ? 1 : Configuration.RatedCurrents[3];
            // CurrentSensorTypes is indexed without a null check, so the configuration must always
            // supply it.
            Current13SensorTypeId = (int) Configuration.CurrentSensorTypes[0];
            Current4SensorTypeId = (int)Configuration.CurrentSensorTypes[3];

            // A null derived current channel is shown as 0.
            DerivedCurrentChannelId = (int)(Configuration.DerivedCurrentChannel ?? 0);

            // Unlike the ratio arrays, indices 0 to 3 here map one to one onto current channels 1
            // to 4.
            InvertCurrentChannel1 = Configuration.InvertCurrentChannel[0];
            InvertCurrentChannel2 = Configuration.InvertCurrentChannel[1];
            InvertCurrentChannel3 = Configuration.InvertCurrentChannel[2];
            InvertCurrentChannel4 = Configuration.InvertCurrentChannel[3];
            
            //Current Sensors
            if (Configuration.CSLinearization != null)
                SetCurrentSensors13(Configuration.CSLinearization.TransducerTypeId);

            // Each sensor id is set only when its linearization entry exists, so a missing entry
            // leaves the previous sensor selection in place.
            if (Configuration.CSLinearization4 != null)
                SetCurrentSensor4(Configuration.CSLinearization4.TransducerTypeId);

            //Current Transformer Ratios
            if (Configuration.CTLinearization != null)
                SetCurrentSensors13(Configuration.CTLinearization.TransducerTypeId);

            // The CT linearization calls run after the current sensor calls, so if both entries
            // are present the CT transducer type is the one applied last.
            if (Configuration.CTLinearization4 != null)
                SetCurrentSensor4(Configuration.CTLinearization4.TransducerTypeId);

            // Runs after Description is assigned so that it works on the freshly loaded text.
            DecodeDescription();
        }
		#endregion

		#endregion
    }
}
