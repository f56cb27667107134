/*
 * Edits the configuration of a meter point whose attached meter type is Provo. It loads
 * topologies, voltage levels and the stored VectoConfiguration through web service coroutines when
 * a meter point activation event arrives, then copies that configuration into bindable properties.
 * On commit or template save, the properties are copied back into the same configuration object.
 * _provoConfig is the shared state: ReadFromConfig fills the properties from it, and WriteToConfig
 * fills it from the properties. Each coroutine is started between DisableControls and an
 * EnableControls callback, and each service call is bracketed by BusyWatcher.AddWatch and
 * RemoveWatch. Setters recompute the voltage labels, and paired radio-button properties map onto
 * single fields.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Converters;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using DataErrorInfo = Osprey.Light.Client.Framework.UI.DataErrorInfo;
using Osprey.Light.Client.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// The NonShared policy makes MEF build a new instance for every import, so each holder gets
    /// its own loaded configuration and event subscription.
    /// </summary>
    [Export(typeof(ProvoGraphConfigurationViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ProvoGraphConfigurationViewModel : DataErrorInfo,
        IHandle<ItemActivationEvent<MeterPoint>>
    {
        #region Fields

        /// <summary>
        /// Text shown by the view while a BusyWatcher watch is active; each coroutine sets it
        /// before adding its watch.
        /// </summary>
        private string _busyMessage;

        /// <summary>
        /// Supplies ActiveMeter, which DoCommit sends along with the configuration.
        /// </summary>
        private MeterPointRegistry _meterPointRegistry;
        /// <summary>
        /// Meter point whose configuration is being edited; it stays null until a load completes
        /// for a non-null meter point.
        /// </summary>
        private MeterPoint _meterPoint;
        /// <summary>
        /// Configuration last loaded from the service or taken from a template; WriteToConfig
        /// mutates it in place before a commit or template save.
        /// </summary>
        private VectoConfiguration _provoConfig;
        private TelerikWindowManager _telerikWindowManager;
        /// <summary>
        /// Both selector view models are looked up in OnViewAttached and stay null until a view is
        /// attached, which is why EnableControls and DisableControls check for null.
        /// </summary>
        private MeterPointSelectorViewModel _meterPointSelectorVM;
        private MeterPointSelectorControlsViewModel _meterPointSelectorControlsVM;

        // Meter Detail Properties
        private string _meterSerialNumber;
        private string _firmware;
        private DateTime _calibrationDate;
        private string _calibrationLocation;
        private DateTime _configurationDate;

        //MeterPoint Detail Properties
        private SupplyFrequenciesEnum _frequency;
        private int _topologyId;
        private bool _timeFromFrequency;
        private float? _VTRatio;
        private float? _declaredVoltage;
        private int _voltageLevel;
        private string _meterPointName;
        private string _meterPointDescription;
        private string _voltageDifference;
        private string _secondaryVoltage;
        private bool _isSecondaryVoltageValid;
        /// <summary>
        /// Starts true, so the first ReadFromConfig raises the radio-button notifications only when
        /// the loaded value is false.
        /// </summary>
        private bool _legacyCompatible = true;
        /// <summary>
        /// Starts true, so Commit takes the plain data-loss confirmation until a computed voltage
        /// difference says otherwise.
        /// </summary>
        private bool _isDifferenceValid = true;
        private bool _dipSurgeEnabled;
        private double? _dipSurgeLowerThresholdPctDeclaredVoltage;
        private double? _dipSurgeUpperThresholdPctDeclaredVoltage;

        #endregion Fields

        #region Ctor
        /// <summary>
        /// Both collections start empty, so LoadMetaDataAsync fills them on the first load only and
        /// reuses them afterwards.
        /// </summary>
        [ImportingConstructor]        
        public ProvoGraphConfigurationViewModel(
            MeterPointRegistry meterPointRegistry,
            IEventAggregator eventAggregator, 
            IBusyWatcher busyWatcher,
            TelerikWindowManager telerikWindowManager)
        {
            _meterPointRegistry = meterPointRegistry;
            _telerikWindowManager = telerikWindowManager;
            EventAggregator = eventAggregator;
            BusyWatcher = busyWatcher;
            Topologies = new BindableCollection<MeterPointTopology>();           
            VoltageLevels = new BindableCollection<Tuple<int, string>>();
            EngineeringUnitsConverter = new EngineeringUnitsConverter() { Unit = ApplicationStrings.Hertz };            
        }
        #endregion

        #region ActionMethods

        /// <summary>
        /// Both paths ask for confirmation and reach DoCommit only when the user accepts. When the
        /// declared voltage differs from the selected level by more than the 15 allowed by
        /// SetVoltageDifferenceLabel, the resource-based warning is shown instead of the fixed
        /// data-loss message.
        /// </summary>
        public void Commit()
        {
            if (!IsDifferenceValid)
            {
                TelerikWindowManager.Confirm(ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm, ApplicationStrings.ConfigurationWorkspaceViewModel_Message,
                    () =>
                    {
                        DoCommit();
                    });
            }
            else
            {
                TelerikWindowManager.Confirm("Confirm Configuration Change", "Changing the configuration will delete all data not yet downloaded. Do you want to continue and lose this data?",
                    () =>
                    {
                        DoCommit();
                    });
            }
        }

        /// <summary>
        /// Reloads the current meter point from the service and overwrites any unsaved edits. The
        /// selectors are disabled until the coroutine finishes. CanRevert keeps this from running
        /// with no meter point.
        /// </summary>
        public void Revert()
        {
            DisableControls();
            LoadAsync(MeterPoint)
                .Run(null, (s, e) =>
                {
                    EnableControls();
                });
        }

        /// <summary>
        /// Opens the save-to-template dialog and does all the work when that dialog deactivates. A
        /// template is written only when the dialog reports success and both VT ratio and declared
        /// voltage have values.
        /// </summary>
        public void SaveTemplate()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = IoC.Get<SaveToTemplateViewModel>();
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess && VTRatio.HasValue && DeclaredVoltage.HasValue)
                {
                    viewModel.MeteringTemplate.TemplateType = MeteringTemplateTypeEnum.VectoGraph;
                    // WriteToConfig updates ProvoConfig itself, so the edited values are also held
                    // for a later commit.
                    WriteToConfig();
                    // A JSON round trip builds a separate copy, so clearing MeterPointId on it
                    // leaves ProvoConfig's own id intact for commits.
                    var config = Newtonsoft.Json.JsonConvert.DeserializeObject<VectoConfiguration>(Newtonsoft.Json.JsonConvert.SerializeObject(ProvoConfig));
                    config.MeterPointId = null;
                    DisableControls();
                    BusyMessage = ApplicationStrings.TemplateSaving;
                    BusyWatcher.AddWatch(false, 20000);

                    new WebServiceResult(
                        s => s.InsertMeteringTemplateForVecto(config, viewModel.MeteringTemplate),
                        e =>
                        {
                            EnableControls();

                            // A duplicate template name is recognised by the server's unique-key
                            // error text and gets an alert naming the template. Any other error is
                            // passed to ErrorHelper.EnsureExecuteOK, and the success alert appears
                            // only when that returns true.
                            if (e.Error != null && e.Error.Message.Contains("violation of PRIMARY or UNIQUE KEY constraint \"METERING_TEMPLATES_UK1\" on table \"METERING_TEMPLATES\""))
                            {
                                TelerikWindowManager.Alert(
                                        ApplicationStrings.Error,
                                        string.Format(ApplicationStrings.ConfigSaveTemplate_DuplicateName, viewModel.MeteringTemplate.TemplateName),
                                        ApplicationStrings.OkButton);
                            }
                            else if(ErrorHelper.EnsureExecuteOK(e.Error))
                            {
                                TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.ConfigSaveTemplate_Success, ApplicationStrings.OkButton);
                            }
                            // Runs in every outcome of the service callback, balancing the
                            // AddWatch made just before the call.
                            BusyWatcher.RemoveWatch();

                        })
                        .BeginExecute();
                }
            };
            windowManager.ShowDialog(viewModel);
        }

        /// <summary>
        /// The load dialog is restricted to VectoGraph templates. The selected template is applied
        /// only when the dialog reports success.
        /// </summary>
        public void SelectTemplate()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = IoC.Get<LoadFromTemplateViewModel>();
            viewModel.MeteringTemplateType = MeteringTemplateTypeEnum.VectoGraph;
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess)
                {
                    DisableControls();
                    SelectTemplateAsync(viewModel.SelectedTemplate).Run(null, (s, e) =>
                    {
                        EnableControls();
                    });
                }
            };
            windowManager.ShowDialog(viewModel);
        }

        /// <summary>
        /// Fetches the template's configuration by its MeteringConfigID. It then overwrites
        /// identity, calibration, naming, frequency, topology, voltage and metadata fields with the
        /// current ones, so only the fields not copied here come from the template. These include
        /// TimeFromFrequency and the dip/surge settings.
        /// </summary>
        private IEnumerable<IResult> SelectTemplateAsync(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate)
        {
            Exception error = null;
            VectoConfiguration newConfig = null;
            BusyMessage = ApplicationStrings.ConfigLoadTemplateMessage;
            BusyWatcher.AddWatch(false, 20000);

            yield return new WebServiceResult<Osprey.Common.DataContracts.VectoConfiguration>(
                             s => s.GetVectoGraphConfigurationFromMeteringConfigId(meteringTemplate.MeteringConfigID),
                             e =>
                             {
                                 if (ErrorHelper.EnsureExecuteOK(e.Error))
                                 {
                                     newConfig = e.Result;
                                 }
                                 else
                                 {
                                     error = e.Error;
                                 }
                             });

            // On a failed fetch, ProvoConfig and the bound properties stay as they were; only the
            // busy watch is cleared.
            if (error != null)
            {                
                BusyWatcher.RemoveWatch();
                yield break;
            }

            // These copies keep the template from changing which meter and meter point the
            // configuration belongs to, along with their recorded details.
            newConfig.IsVecto = ProvoConfig.IsVecto;
            newConfig.LegacyCompatible = ProvoConfig.LegacyCompatible;
            newConfig.FirmwareVersion = ProvoConfig.FirmwareVersion;
            newConfig.CalibrationDate = ProvoConfig.CalibrationDate;
            newConfig.CalibrationIsValid = ProvoConfig.CalibrationIsValid;
            newConfig.CalibrationLocation = ProvoConfig.CalibrationLocation;
            newConfig.Calibrator = ProvoConfig.Calibrator;
            newConfig.ConfigurationDate = ProvoConfig.ConfigurationDate;
            newConfig.InstrumentConfigKey = ProvoConfig.InstrumentConfigKey;
            newConfig.MeterId = ProvoConfig.MeterId;
            newConfig.MeterSerialNumber = ProvoConfig.MeterSerialNumber;
            newConfig.MeteringConfigId = ProvoConfig.MeteringConfigId;
            newConfig.MeterPointDescription = ProvoConfig.MeterPointDescription;
            newConfig.MeterPointId = ProvoConfig.MeterPointId;
            newConfig.MeterPointName = ProvoConfig.MeterPointName;
            newConfig.ServiceProviderId = ProvoConfig.ServiceProviderId;
            newConfig.Frequency = ProvoConfig.Frequency;
            newConfig.Topology = ProvoConfig.Topology;
            newConfig.VoltageLevel = ProvoConfig.VoltageLevel;
            newConfig.DeclaredVoltage = ProvoConfig.DeclaredVoltage;
            newConfig.VTRatio = ProvoConfig.VTRatio;
            newConfig.Metadata = ProvoConfig.Metadata;
		    // Replacing the configuration and then calling ReadFromConfig pushes the merged values
		    // through the property setters, so labels and validation refresh. NotifyButtons is
		    // needed because the ProvoConfig setter raises no notifications of its own.
		    ProvoConfig = newConfig;
            ReadFromConfig();
            NotifyButtons();
            BusyWatcher.RemoveWatch();   
        }

        /// <summary>
        /// Caliburn re-evaluates the Can* guard properties of the actions only when told, so this
        /// runs whenever MeterPoint, its connection or ProvoConfig changes.
        /// </summary>
        private void NotifyButtons()
        {
            NotifyOfPropertyChange(() => CanSaveTemplate);
            NotifyOfPropertyChange(() => CanCommit);
            NotifyOfPropertyChange(() => CanSelectTemplate);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Subscription lasts only while active, so activation events sent while this view model is
        /// inactive are not handled.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            EventAggregator.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        /// <summary>
        /// The selector view model is taken from the shell's active workspace, and the controls
        /// view model is taken from the container by the "Config.Controls" key. Both are toggled
        /// around every load, commit and template load.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            ShellViewModel shell = IoC.Get<IOspreyShell>() as ShellViewModel;
            var workSpace = shell.ActiveItem as WorkspaceViewModel;
            _meterPointSelectorVM = workSpace.SelectorViewPart as MeterPointSelectorViewModel;
            _meterPointSelectorControlsVM = IoC.Get<MeterPointSelectorControlsViewModel>("Config.Controls");
        }
        #endregion

        /// <summary>
        /// The configuration is written and sent only after the user has confirmed in Commit.
        /// </summary>
        private void DoCommit()
        {
            // An empty VT ratio or declared voltage is already shown as a validation error.
            if (!VTRatio.HasValue || !DeclaredVoltage.HasValue)
            {
                return;
            }

            WriteToConfig();
            DisableControls();
            // The commit coroutine receives the edited _provoConfig and the registry's active
            // meter. The callback given to Run re-enables the selectors once the coroutine
            // finishes.
            CommitAsync(_meterPointRegistry.ActiveMeter, MeterPoint, _provoConfig).Run(null, (s, e) =>
            {
                EnableControls();
            });
        }

        /// <summary>
        /// Each reference is checked separately because either one may be absent when no view has
        /// been attached.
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
        /// The watch is added before the service call and removed after the yielded result
        /// completes, since the coroutine resumes only then. The success alert is shown only when
        /// ErrorHelper.EnsureExecuteOK accepts the result.
        /// </summary>
        private IEnumerable<IResult> CommitAsync(
            Meter meter,
            MeterPoint meterPoint,
            VectoConfiguration vectoConfig)
        {
            BusyMessage = ApplicationStrings.SavingConfigurationMessage;
            BusyWatcher.AddWatch(false, 20000);

            yield return new WebServiceResult(
                                s => s.UpdateVectoGraphConfiguration(meter, vectoConfig),
                                e =>
                                {
                                    if (ErrorHelper.EnsureExecuteOK(e.Error))
                                    {
                                        TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.ChangesApplied, ApplicationStrings.OkButton);
                                    }
                                });
            BusyWatcher.RemoveWatch();           
        }

        /// <summary>
        /// Reports its outcome through the result callback because an iterator cannot return a
        /// value. Topologies are fetched only when the collection is empty, and voltage levels are
        /// built locally once. The configuration for the meter point is then fetched every time.
        /// The callback receives null on success or the first error, and nothing after an error is
        /// fetched.
        /// </summary>
        private IEnumerable<IResult> LoadMetaDataAsync(MeterPoint meterPoint, Action<Exception> result)
        {
            Exception error = null;

            if (Topologies.Count == 0)
            {
                yield return new WebServiceResult<List<MeterPointTopology>>(
                    s => s.GetMeterPointTopologies(),
                    e =>
                    {
                        error = e.Error;
                        if (error == null)
                        {
                            // Only single-phase, star and delta entries are kept. A service list
                            // of four topologies, one of another kind, leaves three.
                            Topologies.AddRange(e.Result.Where(x => (x.Id == (int)MeterPointTopologyEnum.SinglePhase) || (x.Id == (int)MeterPointTopologyEnum.Star) || (x.Id == (int)MeterPointTopologyEnum.Delta)));
                        }
                        else
                        {
                            Topologies.AddRange(new MeterPointTopology[] { });
                        }
                    });
                // A failed topology fetch ends the load before the configuration is requested.
                if (!ErrorHelper.EnsureExecuteOK(error))
                {
                    result(error);
                    yield break;
                }
            }

            if (VoltageLevels.Count == 0)
                VoltageLevels.AddRange(CreateVoltageLevels());

            yield return new WebServiceResult<VectoConfiguration>(
                s => s.GetVectoGraphConfiguration(meterPoint.Id),
                e =>
                {
                    error = e.Error;
                    if (error == null)
                    {
                        // Assigned to the field directly, so no notification or label update
                        // happens until ReadFrom runs.
                        _provoConfig = e.Result;
                    }
                    else
                    {
                        // On error, _provoConfig becomes an empty configuration before the error
                        // is reported, and the caller stops before reading it into properties.
                        _provoConfig = new VectoConfiguration();
                    }
                });

            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                result(error);
                yield break;
            }
            result(null);
        }

        /// <summary>
        /// The previous meter point's handler is removed before switching, so its later Connected
        /// changes no longer refresh this view model's guards. Each IResult from LoadMetaDataAsync
        /// is re-yielded, so the metadata calls run as steps of this coroutine, and their error
        /// arrives through the lambda.
        /// </summary>
        private IEnumerable<IResult> LoadAsync(MeterPoint src)
        {
            if (MeterPoint != null)
            {
                MeterPoint.PropertyChanged -= new PropertyChangedEventHandler(MeterPoint_PropertyChanged);
            }

            BusyMessage = ApplicationStrings.LoadingConfigurationMessage;
            BusyWatcher.AddWatch(false, 20000);

            Exception error = null;
            foreach (var action in LoadMetaDataAsync(src, e => { error = e; }))
                yield return action;
            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            // With no meter point, the current MeterPoint is left in place and the title shows the
            // null-meter-point text.
            if (src == null)
            {
                BusyWatcher.RemoveWatch();
                WrapperViewModel.DisplayName = string.Format(
                        ApplicationStrings.ConfigurationWorkspaceView_DisplayNameFormat,
                        ApplicationStrings.ConfigurationWorkspaceView_NullMeterPoint);
                yield break;
            }

            // The MeterPoint setter raises IsValid, CanRevert and the button guards. The handler
            // is attached only after the switch.
            MeterPoint = src;
            MeterPoint.PropertyChanged += new PropertyChangedEventHandler(MeterPoint_PropertyChanged);

            ReadFrom();
            NotifyButtons();
            
            BusyWatcher.RemoveWatch();
        }

        /// <summary>
        /// A connection change affects IsValid and the commit and template-selection guards, all of
        /// which require MeterPoint.Connected.
        /// </summary>
        private void MeterPoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => MeterPoint.Connected))
            {
                NotifyOfPropertyChange(() => IsValid);
                NotifyButtons();
            }
        }

        /// <summary>
        /// Needs WrapperViewModel and MeterPoint to be set. The title shows the meter point name
        /// before the configuration is copied in.
        /// </summary>
        private void ReadFrom()
        {
            WrapperViewModel.DisplayName = string.Format(
                    ApplicationStrings.ConfigurationWorkspaceView_DisplayNameFormat,
                    MeterPoint.Name);     
            ReadFromConfig();
        }

        #region Event Handlers
        /// <summary>
        /// Public entry point that forwards to the explicit interface implementation, for callers
        /// that do not hold this object through IHandle.
        /// </summary>
        public void HandleWrapper(ItemActivationEvent<MeterPoint> message)
        {
            ((IHandle<ItemActivationEvent<MeterPoint>>)this).Handle(message);
        }

        /// <summary>
        /// Ignores a cleared selection and meter points with any attached meter type other than
        /// Provo. Otherwise the selectors are disabled while the new configuration loads.
        /// </summary>
        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> message)
        {
            var meterPoint = message.EventArgs.Item;
            if (meterPoint == null || meterPoint.AttachedMeterType != MeterTypeEnum.Provo)
            {
                return;
            }

            DisableControls();
            LoadAsync(message.EventArgs.Item).Run(null, (s, e) =>
            {
                EnableControls();
            });
        }
        #endregion

        #region Operating Properties

        public string BusyMessage
        {
            get { return _busyMessage; }
            // Notifies only on an actual change, so repeating the same message raises nothing.
            private set
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }

        public IBusyWatcher BusyWatcher { get; private set; }

        public bool CanRevert
        {
            get
            {
                return MeterPoint != null;
            }
        }

        /// <summary>
        /// Needs only a loaded configuration, not a connection. SaveTemplate itself also requires
        /// VT ratio and declared voltage.
        /// </summary>
        public bool CanSaveTemplate
        {
            get { return ProvoConfig != null; }
        }

        public bool CanSelectTemplate
        {
            get { return MeterPoint != null && MeterPoint.Connected; }
        }

        public bool CanCommit
        {
            get { return MeterPoint != null && MeterPoint.Connected; }
        }

        /// <summary>
        /// Extends the base validation result with the requirement of a connected meter point, so a
        /// disconnected point is never valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return base.IsValid && MeterPoint != null && MeterPoint.Connected;
            }
        }

        /// <summary>
        /// Must be set before a load reaches ReadFrom or the null-meter-point branch, because both
        /// write its DisplayName.
        /// </summary>
        public ConfigurationWrapperViewModel WrapperViewModel { get; set; }

        /// <summary>
        /// Plain wrapper with no change notification; callers that replace the configuration call
        /// NotifyButtons themselves.
        /// </summary>
        private VectoConfiguration ProvoConfig
        {
            get { return _provoConfig; }
            set { _provoConfig = value; }
        }

        /// <summary>
        /// Notifies on every assignment, including assigning the same meter point again.
        /// </summary>
        private MeterPoint MeterPoint
        {
            get { return _meterPoint; }
            set
            {
                _meterPoint = value;
                NotifyOfPropertyChange(() => IsValid);
                NotifyOfPropertyChange(() => CanRevert);
                NotifyButtons();
            }
        }

        private IEventAggregator EventAggregator { get; set; }
        private EngineeringUnitsConverter EngineeringUnitsConverter { get; set; }

        #endregion

        #region Custom Validation Methods
        /// <summary>
        /// DataAnnotations calls these static methods through CustomValidation. Each one casts
        /// context.ObjectInstance back to this view model and forwards to an instance check using
        /// the member being validated.
        /// </summary>
        public static ValidationResult ValidateDescription(string value, ValidationContext context)
        {
            return (context.ObjectInstance as ProvoGraphConfigurationViewModel).ValidateDescription(value, context.MemberName);
        }

        public static ValidationResult ValidateDeclaredVoltage(float? value, ValidationContext context)
        {
            return (context.ObjectInstance as ProvoGraphConfigurationViewModel).ValidateDeclaredVoltage(value, context.MemberName);
        }

        public static ValidationResult ValidateVtRatio13(float? value, ValidationContext context)
        {
            return (context.ObjectInstance as ProvoGraphConfigurationViewModel).ValidateVtRatio13(value, context.MemberName);
        }

        public static ValidationResult ValidateDipSurgeLowerThresholdPctDeclaredVoltage(double? value, ValidationContext context)
        {
            // The double is narrowed to float? and checked by the base range method against bounds
            // 0 and 100.
            return (context.ObjectInstance as ProvoGraphConfigurationViewModel).ValidateValueIsExclusiveInRange((float?)value, 0f, 100f, true, context.MemberName);
        }

        public static ValidationResult ValidateDipSurgeUpperThresholdPctDeclaredVoltage(double? value, ValidationContext context)
        {
            // The double is narrowed to float? and compared with 100 by the base greater-than
            // check.
            return (context.ObjectInstance as ProvoGraphConfigurationViewModel).ValidateValueIsGreaterThan((float?)value, 100f, true, context.MemberName);
        }
        #endregion

        #region UI
        /// <summary>
        /// Every assignment goes through a property setter, so notifications, label recalculation
        /// and validation run as if the user had typed the values. The configuration must carry a
        /// CalibrationDate and a DeclaredVoltage, since both are read without a null check. Dates
        /// are stored in UTC form and shown in local time.
        /// </summary>
        private void ReadFromConfig()
        {
            LegacyCompatible = ProvoConfig.LegacyCompatible;
            MeterSerialNumber = ProvoConfig.MeterSerialNumber;
            Firmware = ProvoConfig.FirmwareVersion;
            CalibrationDate = ProvoConfig.CalibrationDate.Value.ToLocalTime();
            CalibrationLocation = ProvoConfig.CalibrationLocation;
            ConfigurationDate = ProvoConfig.ConfigurationDate.ToLocalTime();
            // Later setters recompute the labels with whatever values are already present. After
            // the last changed one of DeclaredVoltage, VoltageLevel and TopologyId, both labels
            // match the loaded configuration.
            SupplyFrequency = ProvoConfig.Frequency;
            TimeFromFrequency = ProvoConfig.TimeFromFrequency;
            VTRatio = ProvoConfig.VTRatio;
            DeclaredVoltage = (float)ProvoConfig.DeclaredVoltage;
            VoltageLevel = ProvoConfig.VoltageLevel;
            MeterPointName = ProvoConfig.MeterPointName;
            MeterPointDescription = ProvoConfig.MeterPointDescription;
            TopologyId = (int)ProvoConfig.Topology;
            DipSurgeEnabled = ProvoConfig.DipSurgeEnabled;
            DipSurgeLowerThresholdPctDeclaredVoltage = ProvoConfig.DipSurgeLowerThresholdPctDeclaredVoltage;
            DipSurgeUpperThresholdPctDeclaredVoltage = ProvoConfig.DipSurgeUpperThresholdPctDeclaredVoltage;
        }

        /// <summary>
        /// TryGetValue leaves value null when the key is missing, so a missing key yields null.
        /// </summary>
        private string GetMetaDataField(string key)
        {
            string value = null;
            var boolReturn = ProvoConfig.Metadata.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Joins every metadata pair whose key is not among the known metering-config metadata
        /// keys. For example, unknown pairs A=1 and B=x give [A]="1", [B]="x". With no such pairs,
        /// the result is the empty string.
        /// </summary>
        private string GetOtherMetaDataFields()
        {
            string returnValue = "";
            foreach (var keyValuePair in ProvoConfig.Metadata.Where(
                pair => !Osprey.Common.DataAccess.Constants.Tables.MeteringConfigVectoMetaData.Keys.AllKeys.Contains(pair.Key)))
            {
                if (!string.IsNullOrWhiteSpace(returnValue))
                {
                    returnValue += ", ";
                }

                returnValue += string.Format("[{0}]=\"{1}\"", keyValuePair.Key, keyValuePair.Value);
            }
            return returnValue;
        }

        private void WriteToConfig()
        {
            // System events and the cyclic data buffer are switched on by every write, whatever
            // the loaded configuration held.
            ProvoConfig.SystemEventsEnabled = true;
            ProvoConfig.CyclicDataBuffer = true;
            // TopologyId is cast back to the enum, so it must hold one of the enum's values.
            ProvoConfig.Topology = (MeterPointTopologyEnum)TopologyId;
            ProvoConfig.Frequency = SupplyFrequency;
            ProvoConfig.TimeFromFrequency = TimeFromFrequency;
            // VTRatio, DeclaredVoltage and both dip/surge thresholds are read with .Value, so each
            // must be non-null when a commit or template save runs; the thresholds keep their last
            // number, and DoCommit and SaveTemplate do not write while VTRatio or DeclaredVoltage
            // is empty.
            ProvoConfig.VTRatio = (float)VTRatio.Value;
            ProvoConfig.DeclaredVoltage = DeclaredVoltage.Value;
            ProvoConfig.DipSurgeEnabled = DipSurgeEnabled;
            ProvoConfig.DipSurgeLowerThresholdPctDeclaredVoltage = DipSurgeLowerThresholdPctDeclaredVoltage.Value;
            ProvoConfig.DipSurgeUpperThresholdPctDeclaredVoltage = DipSurgeUpperThresholdPctDeclaredVoltage.Value;
            ProvoConfig.LegacyCompatible = LegacyCompatible;
            ProvoConfig.VoltageLevel = VoltageLevel;
            ProvoConfig.MeterPointName = MeterPointName;
            ProvoConfig.MeterPointDescription = MeterPointDescription;            
        }

        /// <summary>
        /// Builds one entry per value in the shared voltage level list, pairing the level value
        /// with a display label. The value -1 becomes the Other entry with empty unit parts. The
        /// first part loses trailing zeros and then a trailing dot, so "11.000" becomes "11" and
        /// "0.400" becomes "0.4". The final Trim drops the trailing space left when the unit parts
        /// are empty.
        /// </summary>
        private IList<Tuple<int, string>> CreateVoltageLevels()
        {
            var converter = new EngineeringUnitsConverter { Unit = ApplicationStrings.Volt };
            return Osprey.Common.DataContracts.Constants.VoltageLevels
                .Select(
                    e =>
                    {
                        var value = e != -1
                            ? converter.ConvertToStrings(e)
                            : Tuple.Create(ApplicationStrings.VoltageLevelOther, string.Empty, string.Empty);
                        return Tuple.Create(e, string.Format("{0} {1}{2}",
                            value.Item1.Trim().TrimEnd('0').TrimEnd('.'),
                            value.Item2,
                            value.Item3).Trim());
                    })
                .ToList();
        }

        /// <summary>
        /// Item1 is the label text and Item2 the numeric difference. A magnitude above 15 in either
        /// direction marks the difference invalid, while exactly 15 still counts as valid. For
        /// example, -16 fails and 15 passes.
        /// </summary>
        private void SetVoltageDifferenceLabel()
        {
            var difference = DataContractHelper.CalculateVoltageDifference(DeclaredVoltage, VoltageLevel, TopologyId);

            VoltageDifference = difference.Item1;
            if (Math.Abs(difference.Item2) > 15d)
            {
                IsDifferenceValid = false;
            }
            else
            {
                IsDifferenceValid = true;
            }
        }

        /// <summary>
        /// The secondary voltage is valid only when its magnitude is strictly between 60 and 600.
        /// For example, 110 passes, while 60 and 600 themselves fail.
        /// </summary>
        private void SetSecondaryVoltageLabel()
        {
            var secondaryVoltageResult = DataContractHelper.CalculateSecondaryVoltage(VoltageLevel, VTRatio, TopologyId);

            SecondaryVoltage = secondaryVoltageResult.Item1; // String
            if (Math.Abs(secondaryVoltageResult.Item2) >= 600d ||
                Math.Abs(secondaryVoltageResult.Item2) <= 60d)
            {
                IsSecondaryVoltageValid = false;
            }
            else
            {
                IsSecondaryVoltageValid = true;
            }
        }

        /// <summary>
        /// Each of these instance checks only requires that a value is present.
        /// </summary>
        private ValidationResult ValidateDescription(string value, string propertyName)
        {
            return ValidateValueIsRequired(value, propertyName);
        }

        private ValidationResult ValidateDeclaredVoltage(float? value, string propertyName)
        {
            return ValidateValueIsRequired(value, propertyName);
        }

        private ValidationResult ValidateVtRatio13(float? value, string propertyName)
        {
            return ValidateValueIsRequired(value, propertyName);
        }
        #endregion

        #region ViewModel Data Binding

        /// <summary>
        /// Each voltage level entry pairs the numeric level with the label built by
        /// CreateVoltageLevels.
        /// </summary>
        public BindableCollection<Tuple<int, string>> VoltageLevels { get; private set; }
        public BindableCollection<MeterPointTopology> Topologies { get; private set; }

        /// <summary>
        /// Raises notifications only for the two radio-button properties, which are the ones the
        /// view binds to.
        /// </summary>
        public bool LegacyCompatible
        {
            get
            {
                return _legacyCompatible;
            }
            set
            {
                if (_legacyCompatible != value)
                {
                    _legacyCompatible = value;
                    NotifyOfPropertyChange(() => IsLegacyCompatible);
                    NotifyOfPropertyChange(() => IsNotLegacyCompatible);
                }
            }
        }

        /// <summary>
        /// Acts only on true, because the radio button being unchecked is also set to false and
        /// must not change the value.
        /// </summary>
        public bool IsLegacyCompatible
        {
            get
            {
                return LegacyCompatible;
            }
            set
            {
                if (value)
                {
                    LegacyCompatible = true;
                }
            }
        }

        /// <summary>
        /// Turning legacy compatibility off requires confirmation. If the user declines, both radio
        /// properties are re-notified so the view snaps back to the unchanged value.
        /// </summary>
        public bool IsNotLegacyCompatible
        {
            get
            {
                return !LegacyCompatible;
            }
            set
            {
                if (value)
                {
                    TelerikWindowManager.Confirm(ApplicationStrings.ProvoGraphConfig_CompatHeader, ApplicationStrings.ProvoGraphConfig_CompatBody,
                    () =>
                    {
                        LegacyCompatible = false;
                    },
                    () =>
                    {
                        NotifyOfPropertyChange(() => IsLegacyCompatible);
                        NotifyOfPropertyChange(() => IsNotLegacyCompatible);
                    });
                }
            }
        }

        public string MeterSerialNumber
        {
            get { return _meterSerialNumber; }
            set
            {
                if (_meterSerialNumber != value)
                {
                    _meterSerialNumber = value;
                    NotifyOfPropertyChange(() => MeterSerialNumber);
                }
            }
        }

        public string Firmware
        {
            get { return _firmware; }
            set
            {
                if (_firmware != value)
                {
                    _firmware = value;
                    NotifyOfPropertyChange(() => Firmware);
                }
            }
        }

        public DateTime CalibrationDate
        {
            get { return _calibrationDate; }
            set
            {
                if (_calibrationDate != value)
                {
                    _calibrationDate = value;
                    NotifyOfPropertyChange(() => CalibrationDate);
                }
            }
        }

        public string CalibrationLocation
        {
            get { return _calibrationLocation; }
            set
            {
                if (_calibrationLocation != value)
                {
                    _calibrationLocation = value;
                    NotifyOfPropertyChange(() => CalibrationLocation);
                }
            }
        }

        public DateTime ConfigurationDate
        {
            get { return _configurationDate; }
            set
            {
                if (_configurationDate != value)
                {
                    _configurationDate = value;
                    NotifyOfPropertyChange(() => ConfigurationDate);
                }
            }
        }

        /// <summary>
        /// Raises notifications only for the radio pair, which is the way the view reads this
        /// value.
        /// </summary>
        public bool TimeFromFrequency
        {
            get { return _timeFromFrequency; }
            set
            {
                if (_timeFromFrequency != value)
                {
                    _timeFromFrequency = value;
                    NotifyOfPropertyChange(() => IsMeasuredFrequency);
                    NotifyOfPropertyChange(() => IsInternalClock);
                }
            }
        }

        /// <summary>
        /// Validation runs on every set, even when the value is unchanged, so the error state
        /// always matches the current input.
        /// </summary>
        [CustomValidation(typeof(ProvoGraphConfigurationViewModel), "ValidateVtRatio13")]
        public float? VTRatio
        {
            get { return _VTRatio; }
            set
            {
                if (_VTRatio != value)
                {
                    _VTRatio = value;
                    NotifyOfPropertyChange(() => VTRatio);
                    SetSecondaryVoltageLabel();
                }
                Validate(value, () => VTRatio);
            }
        }

        [CustomValidation(typeof(ProvoGraphConfigurationViewModel), "ValidateDeclaredVoltage")]
        public float? DeclaredVoltage
        {
            get { return _declaredVoltage; }
            set
            {
                if (_declaredVoltage != value)
                {
                    _declaredVoltage = value;
                    NotifyOfPropertyChange(() => DeclaredVoltage);
                    SetVoltageDifferenceLabel();
                }
                Validate(value, () => DeclaredVoltage);
            }
        }

        /// <summary>
        /// The voltage level feeds both the difference and the secondary voltage labels, so both
        /// are recomputed.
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
                Validate(value, () => VoltageLevel);
            }
        }

        public string MeterPointName
        {
            get { return _meterPointName; }
            set
            {
                if (_meterPointName != value)
                {
                    _meterPointName = value;
                    NotifyOfPropertyChange(() => MeterPointName);
                }
            }
        }

        [CustomValidation(typeof(ProvoGraphConfigurationViewModel), "ValidateDescription")]
        public string MeterPointDescription
        {
            get { return _meterPointDescription; }
            set
            {
                if (_meterPointDescription != value)
                {
                    _meterPointDescription = value;
                    NotifyOfPropertyChange(() => MeterPointDescription);
                }
            }
        }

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

        public bool Is50Hertz
        {
            get
            {
                return SupplyFrequency == SupplyFrequenciesEnum.Hertz50;
            }
            set
            {
                if (value)
                {
                    SupplyFrequency = SupplyFrequenciesEnum.Hertz50;
                }
            }
        }

        public bool Is60Hertz
        {
            get
            {
                return SupplyFrequency == SupplyFrequenciesEnum.Hertz60;
            }
            set
            {
                if (value)
                {
                    SupplyFrequency = SupplyFrequenciesEnum.Hertz60;
                }
            }
        }

        /// <summary>
        /// Notifies only IsStar and IsDelta; a single-phase topology leaves both of them false.
        /// </summary>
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
                    NotifyOfPropertyChange(() => IsStar);
                    NotifyOfPropertyChange(() => IsDelta);
                    SetVoltageDifferenceLabel();
                    SetSecondaryVoltageLabel();
                }
            }
        }

        /// <summary>
        /// The radio pair maps onto TimeFromFrequency and reacts only to being checked.
        /// </summary>
        public bool IsMeasuredFrequency
        {
            get
            {
                return TimeFromFrequency;
            }
            set
            {
                if (value)
                {
                    TimeFromFrequency = true;
                }
            }
        }

        public bool IsInternalClock
        {
            get
            {
                return !TimeFromFrequency;
            }
            set
            {
                if (value)
                {
                    TimeFromFrequency = false;
                }
            }
        }

        public bool IsStar
        {
            get
            {
                return TopologyId == (int)MeterPointTopologyEnum.Star;
            }
            set
            {
                if (value)
                {
                    TopologyId = (int)MeterPointTopologyEnum.Star;
                }
            }
        }

        public bool IsDelta
        {
            get
            {
                return TopologyId == (int)MeterPointTopologyEnum.Delta;
            }
            set
            {
                if (value)
                {
                    TopologyId = (int)MeterPointTopologyEnum.Delta;
                }
            }
        }

        public bool DipSurgeEnabled
        {
            get
            {
                return _dipSurgeEnabled;
            }
            set
            {
                if (_dipSurgeEnabled != value)
                {
                    _dipSurgeEnabled = value;
                    NotifyOfPropertyChange(() => DipSurgeEnabled);
                }
            }
        }

        /// <summary>
        /// A null input is validated, so the required error shows, but it is not stored, and the
        /// property keeps its last number. The upper threshold follows the same rule.
        /// </summary>
        [CustomValidation(typeof(ProvoGraphConfigurationViewModel), "ValidateDipSurgeLowerThresholdPctDeclaredVoltage")]
        public double? DipSurgeLowerThresholdPctDeclaredVoltage
        {
            get { return _dipSurgeLowerThresholdPctDeclaredVoltage; }
            set
            {
                if (value != null && _dipSurgeLowerThresholdPctDeclaredVoltage != value)
                {
                    _dipSurgeLowerThresholdPctDeclaredVoltage = value.Value;
                    NotifyOfPropertyChange(() => DipSurgeLowerThresholdPctDeclaredVoltage);
                }
                Validate(value, () => DipSurgeLowerThresholdPctDeclaredVoltage);
            }
        }

        [CustomValidation(typeof(ProvoGraphConfigurationViewModel), "ValidateDipSurgeUpperThresholdPctDeclaredVoltage")]
        public double? DipSurgeUpperThresholdPctDeclaredVoltage
        {
            get { return _dipSurgeUpperThresholdPctDeclaredVoltage; }
            set
            {
                if (value != null && _dipSurgeUpperThresholdPctDeclaredVoltage != value)
                {
                    _dipSurgeUpperThresholdPctDeclaredVoltage = value.Value;
                    NotifyOfPropertyChange(() => DipSurgeUpperThresholdPctDeclaredVoltage);
                }
                Validate(value, () => DipSurgeUpperThresholdPctDeclaredVoltage);
            }
        }

        /// <summary>
        /// Kept private and exposed to the view only through the Is50Hertz and Is60Hertz radio
        /// pair, which it notifies on change.
        /// </summary>
        private SupplyFrequenciesEnum SupplyFrequency
        {
            get
            {
                return _frequency;
            }
            set
            {
                if (_frequency != value)
                {
                    _frequency = value;
                    NotifyOfPropertyChange(() => Is50Hertz);
                    NotifyOfPropertyChange(() => Is60Hertz);
                }
            }
        }

        #endregion
    }
}
