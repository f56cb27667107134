/*
 * Loads a ProVO meter point's graph configuration into editable properties and sends the edited
 * configuration back with the active meter through web services. When an item-activation event
 * carries a ProVO meter point, LoadAsync fetches the topology list, builds the voltage-level list
 * and downloads the point's VectoConfiguration. ReadFromConfig then copies that object into the
 * bindable properties. Edits go through property setters that recompute the voltage-difference and
 * secondary-voltage labels and run validation. Commit, SaveTemplate and SelectTemplate move data
 * the other way, either through WriteToConfig or by merging a template into the current
 * configuration. Each long operation disables the meter point selector first and re-enables it in
 * the coroutine's completion callback, while BusyWatcher shows the busy message.
 */
namespace Osprey.Light.Client.Features.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.ComponentModel.DataAnnotations;
    using System.Windows;
    using Caliburn.Micro;
    using Osprey.Common.DataAccess.Constants;
    using Osprey.Common.DataContracts;
    using Osprey.Common.DataContracts.Framework;
    using Osprey.Common.Framework;
    using Osprey.Common.Framework.Events;
    using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
    using Osprey.Light.Client.Assets.Resources;
    using Osprey.Light.Client.Converters;
    using Osprey.Light.Client.Features.MeterPoints;
    using Osprey.Light.Client.Features.Shell;
    using Osprey.Light.Client.Framework;
    using Osprey.Light.Client.Framework.UI;
    using Osprey.Light.Client.Interfaces;
    using Osprey.Light.Client.Interfaces.Framework;

    /// <summary>
    /// Exported under its own type with NonShared creation, so MEF builds a new instance for each
    /// import rather than sharing one. Data moves in two directions around the ProvoConfig object:
    /// ReadFromConfig copies it into the bound properties, and WriteToConfig copies them back
    /// before a commit or a template save.
    /// </summary>
    [Export(typeof(ProvoGraphConfigurationViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ProvoGraphConfigurationViewModel : DataErrorInfo, IHandle<ItemActivationEvent<MeterPoint>>
    {
        #region Member variables

        /// <summary>
        /// The busy message.
        /// </summary>
        private string _busyMessage;

        /// <summary>
        /// Supplies ActiveMeter, the meter that DoCommit passes to the update call.
        /// </summary>
        private MeterPointRegistry _meterPointRegistry;

        /// <summary>
        /// Starts true, so before any load IsLegacyCompatible reads true and IsNotLegacyCompatible
        /// reads false.
        /// </summary>
        private bool _legacyCompatible = true;

        private MeterPoint _meterPoint;

        /// <summary>
        /// Configuration being edited; it is replaced on each load and on template selection.
        /// Fields the screen does not edit pass through it unchanged to the commit.
        /// </summary>
        private VectoConfiguration _provoConfig;

        private TelerikWindowManager _telerikWindowManager;

        /// <summary>
        /// Found in OnViewAttached and null until then, which is why EnableControls and
        /// DisableControls check it.
        /// </summary>
        private MeterPointSelectorViewModel _meterPointSelectorVM;

        private MeterPointSelectorControlsViewModel _meterPointSelectorControlsVM;

        private string _meterSerialNumber;

        private string _firmware;

        private DateTime _calibrationDate;

        private string _calibrationLocation;

        private DateTime _configurationDate;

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

        /// <summary>
        /// Starts true, so Commit shows the standard confirmation until SetVoltageDifferenceLabel
        /// has computed a difference.
        /// </summary>
        private bool _isDifferenceValid = true;

        /// <summary>
        /// Starts false and changes only in SetSecondaryVoltageLabel.
        /// </summary>
        private bool _isSecondaryVoltageValid;

        private bool _dipSurgeEnabled;

        /// <summary>
        /// Keeps its last non-null value when the bound box is cleared, because the property setter
        /// ignores null.
        /// </summary>
        private double? _dipSurgeLowerThresholdPctDeclaredVoltage;

        private double? _dipSurgeUpperThresholdPctDeclaredVoltage;

        #endregion

        #region Constructors and Destructors

        [ImportingConstructor]
        public ProvoGraphConfigurationViewModel(
            MeterPointRegistry meterPointRegistry, 
            IEventAggregator eventAggregator, 
            IBusyWatcher busyWatcher, 
            TelerikWindowManager telerikWindowManager)
        {
            // Topologies and VoltageLevels start empty. LoadMetaDataAsync fills them on the first
            // load and reuses them afterwards, because it fetches only while Count is zero.
            _meterPointRegistry = meterPointRegistry;
            this._telerikWindowManager = telerikWindowManager;
            this.EventAggregator = eventAggregator;
            this.BusyWatcher = busyWatcher;
            this.Topologies = new BindableCollection<MeterPointTopology>();
            this.VoltageLevels = new BindableCollection<Tuple<int, string>>();

            // Configured with the Hertz unit; CreateVoltageLevels builds its own converter with
            // the Volt unit instead of using this one.
            this.EngineeringUnitsConverter = new EngineeringUnitsConverter
            {
                Unit = ApplicationStrings.Hertz
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a collection containing all of the known voltage levels.
        /// </summary>
        public BindableCollection<Tuple<int, string>> VoltageLevels { get; private set; }

        /// <summary>
        /// Gets a collection containing all of the known topologies.
        /// </summary>
        public BindableCollection<MeterPointTopology> Topologies { get; private set; }

        /// <summary>
        ///   Gets the busy message.
        /// </summary>
        public string BusyMessage
        {
            get
            {
                return _busyMessage;
            }

            private set
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => this.BusyMessage);
                }
            }
        }

        public IBusyWatcher BusyWatcher { get; private set; }

        /// <summary>
        /// Revert reloads from MeterPoint, so it needs one; unlike Commit, it does not need the
        /// point to be connected.
        /// </summary>
        public bool CanRevert
        {
            get
            {
                return this.MeterPoint != null;
            }
        }

        /// <summary>
        /// ProvoConfig is set by LoadMetaDataAsync, which uses an empty VectoConfiguration if the
        /// download fails, and by SelectTemplateAsync. The ProvoConfig setter raises nothing, so
        /// this flag refreshes only when NotifyButtons runs.
        /// </summary>
        public bool CanSaveTemplate
        {
            get
            {
                return this.ProvoConfig != null;
            }
        }

        /// <summary>
        /// Template selection and commit both need a connected meter point.
        /// MeterPoint_PropertyChanged re-raises these flags when Connected changes.
        /// </summary>
        public bool CanSelectTemplate
        {
            get
            {
                return this.MeterPoint != null && this.MeterPoint.Connected;
            }
        }

        public bool CanCommit
        {
            get
            {
                return this.MeterPoint != null && this.MeterPoint.Connected;
            }
        }

        /// <summary>
        ///   Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValid
        {
            // Combines attribute validation from the base class with a connected meter point, so a
            // disconnected point makes the screen invalid even when every field passes.
            get
            {
                if (!base.IsValid || this.MeterPoint == null)
                {
                    return false;
                }

                return this.MeterPoint.Connected;
            }
        }

        /// <summary>
        /// Receives the tab title. ReadFrom and LoadAsync write to it without a null check, so it
        /// must be set before a meter point is loaded.
        /// </summary>
        public ConfigurationWrapperViewModel WrapperViewModel { get; set; }

        #endregion

        #region Interface Properties

        /// <summary>
        /// Plain property without change notification; code that replaces it calls NotifyButtons
        /// itself.
        /// </summary>
        private VectoConfiguration ProvoConfig
        {
            get
            {
                return _provoConfig;
            }

            set
            {
                _provoConfig = value;
            }
        }

        /// <summary>
        /// Raises IsValid, CanRevert and the three button flags, because all of them read this
        /// property.
        /// </summary>
        private MeterPoint MeterPoint
        {
            get
            {
                return _meterPoint;
            }

            set
            {
                _meterPoint = value;
                NotifyOfPropertyChange(() => this.IsValid);
                NotifyOfPropertyChange(() => this.CanRevert);
                NotifyButtons();
            }
        }

        private IEventAggregator EventAggregator { get; set; }

        private EngineeringUnitsConverter EngineeringUnitsConverter { get; set; }

        #endregion

        #region Validations

        /// <summary>
        ///   Validates the Meter Point Description to ensure that it is not empty
        /// </summary>
        /// <param name = "value">The value of the property to validate.</param>
        /// <param name = "context">The context used to perform the validation.</param>
        /// <returns>
        ///   Returns a <see cref = "ValidationResult" />.
        /// </returns>
        public static ValidationResult ValidateDescription(string value, ValidationContext context)
        {
            // Reached through the CustomValidation attribute on MeterPointDescription. That
            // attribute calls a public static method, so this forwards to the instance method on
            // the object being validated and passes the member name for the error entry.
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
            // Narrows the double to float? for the shared range helper, with bounds 0 and 100.
            return (context.ObjectInstance as ProvoGraphConfigurationViewModel).ValidateValueIsExclusiveInRange((float?)value, 0, 100, true, context.MemberName);
        }

        public static ValidationResult ValidateDipSurgeUpperThresholdPctDeclaredVoltage(double? value, ValidationContext context)
        {
            // Narrows to float? and checks the value against 100 with ValidateValueIsGreaterThan.
            return (context.ObjectInstance as ProvoGraphConfigurationViewModel).ValidateValueIsGreaterThan((float?)value, 100, true, context.MemberName);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Save the current VectoConfiguration to the current MeterPoint.
        /// </summary>
        public void Commit()
        {
            // A voltage difference beyond 15 (see SetVoltageDifferenceLabel) leaves
            // IsDifferenceValid false, which swaps in a different confirmation text. Either way,
            // DoCommit runs only if the user confirms.
            if (!IsDifferenceValid)
            {
                TelerikWindowManager.Confirm(ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm, ApplicationStrings.ConfigurationWorkspaceViewModel_Message, DoCommit);
            }
            else
            {
                TelerikWindowManager.Confirm(
                    "Confirm Configuration Change",
                    "Changing the configuration will delete all data not yet downloaded. Do you want to continue and lose this data?",
                    DoCommit);
            }
        }

        /// <summary>
        ///   Revert the screen back to the values stored on the MeterPoint.
        /// </summary>
        public void Revert()
        {
            // Reloads the current MeterPoint through the same path as an activation event, which
            // discards unsaved edits. The selector stays locked until the completion callback
            // re-enables it.
            DisableControls();
            CoroutineExtensions.Run(LoadAsync(MeterPoint),
                null,
                (s, e) => EnableControls());
        }

        /// <summary>
        /// <para> save to template </para>
        /// </summary>
        public void SaveTemplate()
        {
            // Shows the dialog through a new window manager. The result arrives in the Deactivated
            // handler below, not from this call.
            var telerikWindowManager = new TelerikWindowManager();
            var viewModel = IoC.Get<SaveToTemplateViewModel>(null);
            
            telerikWindowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                // Both values are required because WriteToConfig reads their Value. A cancelled
                // dialog or a missing value leaves everything untouched.
                if (viewModel.IsSuccess == true && this.VTRatio.HasValue && this.DeclaredVoltage.HasValue)
                {
                    // Marks the template as a configuration template, the same type that
                    // SelectTemplate filters on.
                    viewModel.MeteringTemplate.TemplateType = MeteringTemplateTypeEnum.Configuration;
                    // Copies the screen into ProvoConfig first, so the template stores the edited
                    // values rather than the loaded ones.
                    this.WriteToConfig();
                    
                    this.DisableControls();
                    this.BusyMessage = ApplicationStrings.TemplateSaving;
                    this.BusyWatcher.AddWatch(false, 20000);

                    new WebServiceResult<MeteringConfigServiceClient, System.ComponentModel.AsyncCompletedEventArgs>(
                        s => s.InsertMeteringTemplateForVectoAsync(this.ProvoConfig, viewModel.MeteringTemplate),
                        e =>
                        {
                            this.EnableControls();
                            // A unique-key violation on the template table is reported as a
                            // duplicate template name. The match is made on the server's error
                            // text.
                            if (e.Error != null && e.Error.Message.Contains("violation of PRIMARY or UNIQUE KEY constraint \"METERING_TEMPLATES_UK1\" on table \"METERING_TEMPLATES\""))
                            {
                                TelerikWindowManager.Alert(
                                    ApplicationStrings.Error,
                                    string.Format(ApplicationStrings.ConfigSaveTemplate_DuplicateName, viewModel.MeteringTemplate.TemplateName),
                                    ApplicationStrings.OkButton);
                            }
                            else if (ErrorHelper.EnsureExecuteOK(e.Error))
                            {
                                TelerikWindowManager.Alert(
                                    ApplicationStrings.Information,
                                    ApplicationStrings.ConfigSaveTemplate_Success,
                                    ApplicationStrings.OkButton);
                            }

                            // Runs for every outcome of the callback and pairs with the AddWatch
                            // above.
                            BusyWatcher.RemoveWatch();
                        }).BeginExecute(null);
                }
            };
        }

        /// <summary>
        /// <para> select template </para>
        /// </summary>
        public void SelectTemplate()
        {
            // Shows only configuration templates; the chosen one arrives through Deactivated.
            TelerikWindowManager telerikWindowManager = new TelerikWindowManager();
            var viewModel = IoC.Get<LoadFromTemplateViewModel>(null);
            viewModel.MeteringTemplateType = MeteringTemplateTypeEnum.Configuration;

            telerikWindowManager.ShowDialog(viewModel);
            viewModel.Deactivated +=
                (object sender, DeactivationEventArgs args) =>
                {
                    // A cancelled dialog changes nothing.
                    if (viewModel.IsSuccess)
                    {
                        this.DisableControls();
                        CoroutineExtensions.Run(
                            this.SelectTemplateAsync(viewModel.SelectedTemplate),
                            null,
                            (s, e) => this.EnableControls());
                    }
                };
        }

        /// <summary>
        /// Downloads the template's configuration, then overlays the current configuration's
        /// identity, calibration and electrical fields on it. The template therefore contributes
        /// only what is not copied below, such as TimeFromFrequency and the dip/surge settings.
        /// ProvoConfig must already be loaded.
        /// </summary>
        private IEnumerable<IResult> SelectTemplateAsync(MeteringTemplates meteringTemplate)
        {
            // The callback below fills these, and the code after the yield reads them.
            var error = (Exception)null;
            var newConfig = (VectoConfiguration)null;
            this.BusyMessage = ApplicationStrings.ConfigLoadTemplateMessage;
            this.BusyWatcher.AddWatch(false, 20000);

            yield return new WebServiceResult<MeterPointServiceClient, GetVectoGraphConfigurationFromMeteringConfigIdCompletedEventArgs>(
                s => s.GetVectoGraphConfigurationFromMeteringConfigIdAsync(meteringTemplate.MeteringConfigID),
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

            // On failure, the current configuration stays in place and only the busy watch is
            // cleared.
            if (error != null)
            {
                this.BusyWatcher.RemoveWatch();
                yield break;
            }
            
            // The meter and meter point identity, calibration, metadata, frequency, topology,
            // voltage level, declared voltage and VT ratio all come from the current
            // configuration. Applying a template therefore never changes which meter, point or
            // calibration the configuration belongs to.
            newConfig.IsVecto = this.ProvoConfig.IsVecto;
            newConfig.LegacyCompatible = this.ProvoConfig.LegacyCompatible;
            newConfig.FirmwareVersion = this.ProvoConfig.FirmwareVersion;
            newConfig.CalibrationDate = this.ProvoConfig.CalibrationDate;
            newConfig.CalibrationIsValid = this.ProvoConfig.CalibrationIsValid;
            newConfig.CalibrationLocation = this.ProvoConfig.CalibrationLocation;
            newConfig.Calibrator = this.ProvoConfig.Calibrator;
            newConfig.ConfigurationDate = this.ProvoConfig.ConfigurationDate;
            newConfig.InstrumentConfigKey = this.ProvoConfig.InstrumentConfigKey;
            newConfig.MeterId = this.ProvoConfig.MeterId;
            newConfig.MeterSerialNumber = this.ProvoConfig.MeterSerialNumber;
            newConfig.MeteringConfigId = this.ProvoConfig.MeteringConfigId;
            newConfig.MeterPointDescription = this.ProvoConfig.MeterPointDescription;
            newConfig.MeterPointId = this.ProvoConfig.MeterPointId;
            newConfig.MeterPointName = this.ProvoConfig.MeterPointName;
            newConfig.ServiceProviderId = this.ProvoConfig.ServiceProviderId;
            newConfig.Frequency = this.ProvoConfig.Frequency;
            newConfig.Topology = this.ProvoConfig.Topology;
            newConfig.VoltageLevel = this.ProvoConfig.VoltageLevel;
            newConfig.DeclaredVoltage = this.ProvoConfig.DeclaredVoltage;
            newConfig.VTRatio = this.ProvoConfig.VTRatio;
            newConfig.Metadata = this.ProvoConfig.Metadata;

            // Replacing ProvoConfig and re-reading it refreshes every bound field. The setter
            // raises nothing, hence the explicit NotifyButtons.
            this.ProvoConfig = newConfig;
            this.ReadFromConfig();
            this.NotifyButtons();

            this.BusyWatcher.RemoveWatch();
        }

        /// <summary>
        /// Refreshes the three button guards together, since they depend on MeterPoint, its
        /// Connected flag and ProvoConfig.
        /// </summary>
        private void NotifyButtons()
        {
            this.NotifyOfPropertyChange(() => this.CanSaveTemplate);
            this.NotifyOfPropertyChange(() => this.CanCommit);
            this.NotifyOfPropertyChange(() => this.CanSelectTemplate);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Subscribes only while active, so activation events are not handled while the screen
            // is inactive. OnDeactivate unsubscribes before base deactivation.
            this.EventAggregator.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            this.EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            // Expects the shell to be a ShellViewModel whose active item is a WorkspaceViewModel.
            // The selector part can still be null after the as-cast, and EnableControls and
            // DisableControls allow for that.
            var shell = IoC.Get<IOspreyShell>() as ShellViewModel;
        
            var workspace = (shell.ActiveItem as WorkspaceViewModel);

            _meterPointSelectorVM = workspace.SelectorViewPart as MeterPointSelectorViewModel;
            // Resolved by the contract name Config.Controls.
            _meterPointSelectorControlsVM = IoC.Get<MeterPointSelectorControlsViewModel>("Config.Controls");
        }

        private void DoCommit()
        {
            // Empty VT ratio or declared voltage is already shown as a validation error.
            if (!this.VTRatio.HasValue || !this.DeclaredVoltage.HasValue)
            {
                return;
            }

            // WriteToConfig runs before the coroutine starts, so ProvoConfig holds the screen
            // values when CommitAsync passes it to the service.
            WriteToConfig();
            DisableControls();
            // Sends the registry's active meter together with the configuration, not a meter taken
            // from MeterPoint.
            CoroutineExtensions.Run(
                this.CommitAsync(_meterPointRegistry.ActiveMeter, this.MeterPoint, this._provoConfig),
                null,
                (s, e) => EnableControls());
        }

        private void EnableControls()
        {
            // Each target is checked for null because OnViewAttached may not have run or may not
            // have found it.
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
        /// <para> commit. </para>
        /// </summary>
        /// <param name="meter"><para> The meter. </para></param>
        /// <param name="meterPoint"><para> The meter point. </para></param>
        /// <param name="vectoConfig"><para> The vecto config. </para></param>
        private IEnumerable<IResult> CommitAsync(Meter meter, MeterPoint meterPoint, VectoConfiguration vectoConfig)
        {
            // The busy state spans only the service call. On success the user gets a confirmation;
            // otherwise the error goes to ErrorHelper.
            this.BusyMessage = ApplicationStrings.SavingConfigurationMessage;
            this.BusyWatcher.AddWatch(false, 20000);

            yield return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                s => s.UpdateVectoGraphConfigurationAsync(meter, vectoConfig), 
                e => 
                    {
                        if (ErrorHelper.EnsureExecuteOK(e.Error))
                        {
                            TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.ChangesApplied, ApplicationStrings.OkButton);
                        }
                    });

            // Runs once the update call has completed and the coroutine resumes.
            this.BusyWatcher.RemoveWatch();
        }

        /// <summary>
        /// Fills the lookup lists on first use and downloads the meter point's configuration into
        /// _provoConfig. It reports the outcome through result: the error on failure, or null on
        /// success. Writing the field directly bypasses the ProvoConfig property, which raises
        /// nothing in either case.
        /// </summary>
        private IEnumerable<IResult> LoadMetaDataAsync(MeterPoint meterPoint, Action<Exception> result)
        {
            Exception error = null;

            // Topologies are fetched once per instance, and later loads reuse the list.
            if (this.Topologies.Count == 0)
            {
                yield return new WebServiceResult<MeterPointServiceClient, GetMeterPointTopologiesCompletedEventArgs>(
                    s => s.GetMeterPointTopologiesAsync(),
                    e =>
                    {
                        error = e.Error;

                        if (error == null)
                        {
                            // Only topology ids 1, 2 and 3 are offered. IsStar maps to 1 and
                            // IsDelta to 2.
                            this.Topologies.AddRange(e.Result.Where(x => x.Id == 3 || x.Id == 1 || x.Id == 2));
                        }
                        else
                        {
                            // Adding an empty array leaves the list empty, so the next load tries
                            // the download again.
                            this.Topologies.AddRange(new MeterPointTopology[0]);
                        }
                    });

                // Stops before the configuration download; LoadAsync sees the error and clears its
                // busy watch.
                if (!ErrorHelper.EnsureExecuteOK(error))
                {
                    result(error);
                    yield break;
                }
            }

            // Built locally from the constant list, once per instance.
            if (this.VoltageLevels.Count == 0)
            {
                this.VoltageLevels.AddRange(this.CreateVoltageLevels());
            }

            yield return new WebServiceResult<MeterPointServiceClient, GetVectoGraphConfigurationCompletedEventArgs>(
                s => s.GetVectoGraphConfigurationAsync(meterPoint.Id),
                e =>
                {
                    error = e.Error;

                    if (error == null)
                    {
                        this._provoConfig = e.Result;
                    }
                    else
                    {
                        // On failure, an empty configuration replaces the old one. The error is
                        // still reported, so LoadAsync stops before reading it.
                        this._provoConfig = new VectoConfiguration();
                    }
                });

            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                result(error);
                yield break;
            }

            // Null tells LoadAsync that both steps succeeded.
            result(null);
        }

        /// <summary>
        /// Loads a meter point into the screen: it unhooks the previous point, runs the metadata
        /// steps inline, and on success hooks the new point and copies its configuration into the
        /// properties. Every exit that the method reaches calls RemoveWatch to balance the single
        /// AddWatch.
        /// </summary>
        private IEnumerable<IResult> LoadAsync(MeterPoint src)
        {
            Exception error = null;

            if (this.MeterPoint != null)
            {
                // Unhooking first stops Connected changes on the old point from updating this
                // screen after it is replaced.
                this.MeterPoint.PropertyChanged -= this.MeterPoint_PropertyChanged;
            }

            BusyMessage = ApplicationStrings.LoadingConfigurationMessage;
            this.BusyWatcher.AddWatch(false, 20000);

            // Passes each step of the nested coroutine to the runner, so its service calls
            // complete before this method continues.
            foreach (var step in this.LoadMetaDataAsync(src, e => error = e))
            {
                yield return step;
            }

            // On failure, the bound properties are not re-read.
            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                this.BusyWatcher.RemoveWatch();
                yield break;
            }

            // A null point only sets the title to the null-meter-point text.
            if (src == null)
            {
                this.BusyWatcher.RemoveWatch();
                this.WrapperViewModel.DisplayName = string.Format(ApplicationStrings.ConfigurationWorkspaceView_DisplayNameFormat, ApplicationStrings.ConfigurationWorkspaceView_NullMeterPoint);
                yield break;
            }

            // Assigning through the property raises IsValid, CanRevert and the button flags.
            this.MeterPoint = src;
            this.MeterPoint.PropertyChanged += this.MeterPoint_PropertyChanged;

            this.ReadFrom();

            this.NotifyButtons();

            BusyWatcher.RemoveWatch();
        }

        /// <summary>
        /// Only Connected matters here, because IsValid, CanCommit and CanSelectTemplate read it;
        /// other property changes are ignored.
        /// </summary>
        private void MeterPoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => this.MeterPoint.Connected))
            {
                this.NotifyOfPropertyChange(() => this.IsValid);
                this.NotifyButtons();
            }
        }

        /// <summary>
        /// Sets the wrapper title from the meter point name, then refreshes every field from
        /// ProvoConfig.
        /// </summary>
        private void ReadFrom()
        {
            this.WrapperViewModel.DisplayName = string.Format(ApplicationStrings.ConfigurationWorkspaceView_DisplayNameFormat, this.MeterPoint.Name);
            this.ReadFromConfig();
        }

        /// <summary>The handle.</summary>
        /// <param name="message">The message.</param>
        public void HandleWrapper(ItemActivationEvent<MeterPoint> message)
        {
            ((IHandle<ItemActivationEvent<MeterPoint>>)this).Handle(message);
        }

        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> message)
        {
            MeterPoint mp = message.EventArgs.Item;
            // Ignores null items and meter points whose attached meter is not ProVO, leaving the
            // current screen as it is. Otherwise it locks the selector and loads the point.
            if (mp == null || mp.AttachedMeterType != MeterTypeEnum.ProVO)
            {
                return;
            }

            DisableControls();
            CoroutineExtensions.Run(
                LoadAsync(message.EventArgs.Item),
                null,
                (s, e) => EnableControls());
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Returns null when the key is absent, since TryGetValue leaves the value at its default.
        /// </summary>
        private string GetMetaDataField(string key)
        {
            string value = null;
            this.ProvoConfig.Metadata.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Joins into one string the metadata entries whose keys are not among the known keys of
        /// the metering-config metadata table. For example, unknown entries A=1 and B=x give
        /// [A]="1", [B]="x", and no unknown entries give an empty string.
        /// </summary>
        private string GetOtherMetaDataFields()
        {
            string fieldsString = "";
            var knownFields = Tables.MeteringConfigVectoMetaData.Keys;
            foreach (var pair in this.ProvoConfig.Metadata.Where(pair => !knownFields.AllKeys.Contains(pair.Key)))
            {
                // Puts a separator before every entry except the first.
                if (!string.IsNullOrWhiteSpace(fieldsString))
                {
                    fieldsString += ", ";
                }

                fieldsString += string.Format("[{0}]=\"{1}\"", pair.Key, pair.Value);
            }

            return fieldsString;
        }

        /// <summary>
        /// Copies ProvoConfig into the bound properties, with dates converted to local time for
        /// display. Each label-affecting setter recomputes the labels from the current values and
        /// skips the work when nothing changed, so the labels match the loaded values once the last
        /// setter has run.
        /// </summary>
        private void ReadFromConfig()
        {
            this.LegacyCompatible = this.ProvoConfig.LegacyCompatible;
            this.MeterSerialNumber = this.ProvoConfig.MeterSerialNumber;
            this.Firmware = this.ProvoConfig.FirmwareVersion;
            this.CalibrationDate = this.ProvoConfig.CalibrationDate.Value.ToLocalTime();
            this.CalibrationLocation = this.ProvoConfig.CalibrationLocation;
            this.ConfigurationDate = this.ProvoConfig.ConfigurationDate.ToLocalTime();
            this.SupplyFrequency = this.ProvoConfig.Frequency;
            this.TimeFromFrequency = this.ProvoConfig.TimeFromFrequency;
            this.VTRatio = this.ProvoConfig.VTRatio;
            this.DeclaredVoltage = (float)this.ProvoConfig.DeclaredVoltage;
            this.VoltageLevel = this.ProvoConfig.VoltageLevel;
            this.MeterPointName = this.ProvoConfig.MeterPointName;
            this.MeterPointDescription = this.ProvoConfig.MeterPointDescription;
            this.TopologyId = (int)this.ProvoConfig.Topology;
            this.DipSurgeEnabled = this.ProvoConfig.DipSurgeEnabled;
            this.DipSurgeLowerThresholdPctDeclaredVoltage = this.ProvoConfig.DipSurgeLowerThresholdPctDeclaredVoltage;
            this.DipSurgeUpperThresholdPctDeclaredVoltage = this.ProvoConfig.DipSurgeUpperThresholdPctDeclaredVoltage;
        }

        /// <summary>
        /// Copies the editable properties back into ProvoConfig; fields the screen does not show,
        /// such as identity and calibration, keep their loaded values. SystemEventsEnabled and
        /// CyclicDataBuffer are set to true on every write, whatever the loaded configuration held.
        /// </summary>
        private void WriteToConfig()
        {
            this.ProvoConfig.SystemEventsEnabled = true;
            this.ProvoConfig.CyclicDataBuffer = true;
            // The id is cast straight to the enum, so topology ids must equal the enum's numeric
            // values.
            this.ProvoConfig.Topology = (MeterPointTopologyEnum)this.TopologyId;
            this.ProvoConfig.Frequency = this.SupplyFrequency;
            this.ProvoConfig.TimeFromFrequency = this.TimeFromFrequency;
            // Value throws if a nullable field is empty. Validation marks empty VT ratio and
            // declared voltage as errors, and DoCommit and SaveTemplate do not write while they
            // are empty.
            this.ProvoConfig.VTRatio = this.VTRatio.Value;
            this.ProvoConfig.DeclaredVoltage = this.DeclaredVoltage.Value;
            this.ProvoConfig.DipSurgeEnabled = this.DipSurgeEnabled;
            this.ProvoConfig.DipSurgeLowerThresholdPctDeclaredVoltage = this.DipSurgeLowerThresholdPctDeclaredVoltage.Value;
            this.ProvoConfig.DipSurgeUpperThresholdPctDeclaredVoltage = this.DipSurgeUpperThresholdPctDeclaredVoltage.Value;
            this.ProvoConfig.LegacyCompatible = this.LegacyCompatible;
            this.ProvoConfig.VoltageLevel = this.VoltageLevel;
            this.ProvoConfig.MeterPointName = this.MeterPointName;
            this.ProvoConfig.MeterPointDescription = this.MeterPointDescription;
        }

        /// <summary>
        /// Pairs each value in the common voltage-level list with a display label. The value -1
        /// gets the "other" label. Other values go through a Volt converter whose number part loses
        /// trailing zeros and then a trailing point; for example, if the converter returned 6.600,
        /// k and V, the label would read 6.6 kV.
        /// </summary>
        private System.Collections.Generic.IList<Tuple<int, string>> CreateVoltageLevels()
        {
            var converter = new EngineeringUnitsConverter
            {
                Unit = ApplicationStrings.Volt
            };
            return Osprey.Common.Constants.VoltageLevels.Select(e =>
                {
                    var eu = e == -1 ? 
                        Tuple.Create(ApplicationStrings.VoltageLevelOther,string.Empty,string.Empty) 
                        : converter.ConvertToStrings(e);
                    return Tuple.Create(
                        e, 
                        string.Format("{0} {1}{2}", eu.Item1.Trim().TrimEnd('0').TrimEnd('.'), eu.Item2, eu.Item3).Trim());
                }).ToList();
        }

        /// <summary>
        /// Computes the difference text and value from the declared voltage, the voltage level and
        /// the topology. A magnitude above 15 sets IsDifferenceValid to false: -16 is invalid,
        /// while 15 and -15 stay valid. Commit reads this flag to choose its confirmation text.
        /// </summary>
        private void SetVoltageDifferenceLabel()
        {
            var voltageDiff = DataContractHelper.CalculateVoltageDifference(this.DeclaredVoltage, this.VoltageLevel, this.TopologyId);
            VoltageDifference = voltageDiff.Item1;

            if (Math.Abs(voltageDiff.Item2) > 15)
            {
                IsDifferenceValid = false;
            }
            else
            {
                IsDifferenceValid = true;
            }
        }

        /// <summary>
        /// Computes the secondary voltage from the voltage level, the VT ratio and the topology.
        /// Only magnitudes strictly between 60 and 600 are valid: 110 passes, while 60, 600 and 0
        /// fail.
        /// </summary>
        private void SetSecondaryVoltageLabel()
        {
            int inputUnit = this.VoltageLevel;
            var vTx = DataContractHelper.CalculateSecondaryVoltage(inputUnit, this.VTRatio, this.TopologyId);
            SecondaryVoltage = vTx.Item1;

            if (Math.Abs(vTx.Item2) >= 600 || Math.Abs(vTx.Item2) <= 60)
            {
                IsSecondaryVoltageValid = false;
            }
            else
            {
                IsSecondaryVoltageValid = true;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// validates the Description.
        /// </summary>
        /// <param name="value"><para> The value. </para></param>
        /// <param name="propertyName"><para> The property name. </para></param>
        /// <returns><para> The <see cref="ValidationResult"/>. </para></returns>
        private ValidationResult ValidateDescription(string value, string propertyName)
        {
            // Description, declared voltage and VT ratio each only require a value. The
            // CustomValidation attributes reach these methods through the static wrappers above.
            return this.ValidateValueIsRequired(value, propertyName);
        }

        private ValidationResult ValidateDeclaredVoltage(float? value, string propertyName)
        {
            return this.ValidateValueIsRequired(value, propertyName);
        }

        private ValidationResult ValidateVtRatio13(float? value, string propertyName)
        {
            return this.ValidateValueIsRequired(value, propertyName);
        }

        /// <summary>
        /// A change raises IsLegacyCompatible and IsNotLegacyCompatible, which both derive from
        /// this value.
        /// </summary>
        public bool LegacyCompatible
        {
            get { return this._legacyCompatible; }
            set
            {
                if (this._legacyCompatible != value)
                {
                    this._legacyCompatible = value;
                    NotifyOfPropertyChange(() => this.IsLegacyCompatible);
                    NotifyOfPropertyChange(() => this.IsNotLegacyCompatible);
                }
            }
        }

        public bool IsLegacyCompatible
        {
            get { return this.LegacyCompatible; }
            set
            {
                // Setting false is ignored; compatibility can be turned off only through
                // IsNotLegacyCompatible.
                if (value)
                {
                    this.LegacyCompatible = true;
                }
            }
        }

        public bool IsNotLegacyCompatible
        {
            get { return !this.LegacyCompatible; }
            set
            {
                // Turning compatibility off needs confirmation. Confirming clears
                // LegacyCompatible. Cancelling re-raises both properties, so controls that had
                // already flipped read the unchanged value again.
                if (value)
                {
                    TelerikWindowManager.Confirm(ApplicationStrings.ProvoGraphConfig_CompatHeader, ApplicationStrings.ProvoGraphConfig_CompatBody,
                        () => this.LegacyCompatible = false,
                        () =>
                            {
                                this.NotifyOfPropertyChange(() => this.IsLegacyCompatible);
                                this.NotifyOfPropertyChange(() => this.IsNotLegacyCompatible);
                            });
                }
            }
        }

        public string MeterSerialNumber
        {
            get
            {
                return _meterSerialNumber;
            }
            set
            {
                if (_meterSerialNumber != value)
                {
                    _meterSerialNumber = value;
                    NotifyOfPropertyChange(() => this.MeterSerialNumber);
                }
            }
        }

        public string Firmware
        {
            get
            {
                return _firmware;
            }
            set
            {
                if (_firmware != value)
                {
                    _firmware = value;
                    NotifyOfPropertyChange(() => this.Firmware);
                }
            }
        }

        public DateTime CalibrationDate
        {
            get
            {
                return _calibrationDate;
            }
            set
            {
                if (_calibrationDate != value)
                {
                    _calibrationDate = value;
                    NotifyOfPropertyChange(() => this.CalibrationDate);
                }
            }
        }

        public string CalibrationLocation
        {
            get
            {
                return _calibrationLocation;
            }
            set
            {
                if (_calibrationLocation != value)
                {
                    _calibrationLocation = value;
                    NotifyOfPropertyChange(() => this.CalibrationLocation);
                }
            }
        }

        public DateTime ConfigurationDate
        {
            get
            {
                return _configurationDate;
            }
            set
            {
                if (_configurationDate != value)
                {
                    _configurationDate = value;
                    NotifyOfPropertyChange(() => this.ConfigurationDate);
                }
            }
        }

        public bool TimeFromFrequency
        {
            get
            {
                return _timeFromFrequency;
            }
            set
            {
                if (_timeFromFrequency != value)
                {
                    _timeFromFrequency = value;
                    // Raises the two derived properties, IsMeasuredFrequency and IsInternalClock,
                    // rather than this one.
                    NotifyOfPropertyChange(() => this.IsMeasuredFrequency);
                    NotifyOfPropertyChange(() => this.IsInternalClock);
                }
            }
        }

        [CustomValidation(typeof(ProvoGraphConfigurationViewModel), "ValidateVtRatio13")]
        public float? VTRatio
        {
            get
            {
                return _VTRatio;
            }
            set
            {
                // Recomputes the secondary-voltage label only when the value really changes.
                if (this._VTRatio != value)
                {
                    this._VTRatio = value;
                    this.NotifyOfPropertyChange(() => this.VTRatio);

                    SetSecondaryVoltageLabel();
                }

                // Validation runs on every set, even with an unchanged value, so errors refresh
                // whenever the field is written.
                this.Validate(value, () => this.VTRatio);
            }
        }

        [CustomValidation(typeof(ProvoGraphConfigurationViewModel), "ValidateDeclaredVoltage")]
        public float? DeclaredVoltage
        {
            get
            {
                return _declaredVoltage;
            }
            set
            {
                if (this._declaredVoltage != value)
                {
                    this._declaredVoltage = value;
                    this.NotifyOfPropertyChange(() => this.DeclaredVoltage);

                    // Declared voltage feeds only the difference label, not the secondary voltage.
                    SetVoltageDifferenceLabel();
                }

                this.Validate(value, () => this.DeclaredVoltage);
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
                if (this._voltageLevel != value)
                {
                    this._voltageLevel = value;

                    this.NotifyOfPropertyChange(() => this.VoltageLevel);

                    // Voltage level feeds both labels.
                    SetVoltageDifferenceLabel();
                    SetSecondaryVoltageLabel();
                }

                this.Validate(value, () => this.VoltageLevel);
            }
        }

        public string MeterPointName
        {
            get
            {
                return _meterPointName;
            }
            set
            {
                if (_meterPointName != value)
                {
                    _meterPointName = value;

                    NotifyOfPropertyChange(() => this.MeterPointName);
                }
            }
        }

        [CustomValidation(typeof(ProvoGraphConfigurationViewModel), "ValidateDescription")]
        public string MeterPointDescription
        {
            get
            {
                return _meterPointDescription;
            }
            set
            {
                if (_meterPointDescription != value)
                {
                    _meterPointDescription = value;

                    NotifyOfPropertyChange(() => this.MeterPointDescription);
                }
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
                    NotifyOfPropertyChange(() => this.VoltageDifference);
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
                    NotifyOfPropertyChange(() => this.SecondaryVoltage);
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
                    NotifyOfPropertyChange(() => this.IsDifferenceValid);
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
                    NotifyOfPropertyChange(() => this.IsSecondaryVoltageValid);
                }
            }
        }

        public bool Is50Hertz
        {
            get
            {
                return this.SupplyFrequency == SupplyFrequenciesEnum._50Hertz;
            }
            set
            {
                // Radio-style pair over SupplyFrequency: true selects 50 Hz, and false is ignored
                // because selecting the other option sets the new value.
                if (value)
                {
                    this.SupplyFrequency = SupplyFrequenciesEnum._50Hertz;
                }
            }
        }

        public bool Is60Hertz
        {
            get
            {
                return this.SupplyFrequency == SupplyFrequenciesEnum._60Hertz;
            }
            set
            {
                if (value)
                {
                    this.SupplyFrequency = SupplyFrequenciesEnum._60Hertz;
                }
            }
        }

        public int TopologyId
        {
            get
            {
                return this._topologyId;
            }
            set
            {
                // Id 1 reads as star and 2 as delta, while 3 makes both false. A change recomputes
                // both voltage labels.
                if (this._topologyId != value)
                {
                    this._topologyId = value;
                    this.NotifyOfPropertyChange(() => this.IsStar);
                    this.NotifyOfPropertyChange(() => this.IsDelta);
                    SetVoltageDifferenceLabel();
                    SetSecondaryVoltageLabel();
                }
            }
        }

        public bool IsMeasuredFrequency
        {
            get
            {
                return this.TimeFromFrequency;
            }
            set
            {
                // Radio-style pair over TimeFromFrequency: false is ignored, because
                // IsInternalClock set to true clears it.
                if (value)
                {
                    this.TimeFromFrequency = true;
                }
            }
        }

        public bool IsInternalClock
        {
            get
            {
                return !this.TimeFromFrequency;
            }
            set
            {
                if (value)
                {
                    this.TimeFromFrequency = false;
                }
            }
        }

        public bool IsStar
        {
            get
            {
                return this.TopologyId == 1;
            }
            set
            {
                if (value)
                {
                    this.TopologyId = 1;
                }
            }
        }

        public bool IsDelta
        {
            get
            {
                return this.TopologyId == 2;
            }
            set
            {
                if (value)
                {
                    this.TopologyId = 2;
                }
            }
        }

        public bool DipSurgeEnabled
        {
            get
            {
                return this._dipSurgeEnabled;
            }
            set
            {
                if (_dipSurgeEnabled != value)
                {
                    _dipSurgeEnabled = value;
                    NotifyOfPropertyChange(() => this.DipSurgeEnabled);
                }
            }
        }

        [CustomValidation(typeof(ProvoGraphConfigurationViewModel), "ValidateDipSurgeLowerThresholdPctDeclaredVoltage")]
        public double? DipSurgeLowerThresholdPctDeclaredVoltage
        {
            get
            {
                return _dipSurgeLowerThresholdPctDeclaredVoltage;
            }

            set
            {
                // A null value is ignored, so the field keeps its last number and WriteToConfig
                // writes that number; validation still receives the null.
                if (value != null)
                {
                    if (_dipSurgeLowerThresholdPctDeclaredVoltage != value)
                    {
                        _dipSurgeLowerThresholdPctDeclaredVoltage = value.Value;
                        NotifyOfPropertyChange(() => this.DipSurgeLowerThresholdPctDeclaredVoltage);
                    }
                }

                Validate(value, () => this.DipSurgeLowerThresholdPctDeclaredVoltage);
            }
        }

        [CustomValidation(typeof(ProvoGraphConfigurationViewModel), "ValidateDipSurgeUpperThresholdPctDeclaredVoltage")]
        public double? DipSurgeUpperThresholdPctDeclaredVoltage
        {
            get
            {
                return _dipSurgeUpperThresholdPctDeclaredVoltage;
            }

            set
            {
                // Null is handled the same way as for the lower threshold.
                if (value != null)
                {
                    if (_dipSurgeUpperThresholdPctDeclaredVoltage != value)
                    {
                        _dipSurgeUpperThresholdPctDeclaredVoltage = value.Value;
                        NotifyOfPropertyChange(() => this.DipSurgeUpperThresholdPctDeclaredVoltage);
                    }
                }

                Validate(value, () => this.DipSurgeUpperThresholdPctDeclaredVoltage);
            }
        }

        /// <summary>
        /// Private, so bindings reach it only through Is50Hertz and Is60Hertz, which this setter
        /// re-raises.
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
                    NotifyOfPropertyChange(() => this.Is50Hertz);
                    NotifyOfPropertyChange(() => this.Is60Hertz);
                }
            }
        }

        #endregion
    }
}
