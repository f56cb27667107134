/*
 * Edits one VectoConfiguration, either for the Vecto meter point picked in the selector or for a
 * stored metering template, and exposes each setting as a bindable, validated property. Loads run
 * as coroutines: LoadAsync with LoadMetaDataAsync for meter points, and SelectTemplateAsync for
 * templates. Each fills VectoConfig, and ReadFromConfig then copies it into the backing fields.
 * Saves go the other way: WriteToConfig writes the properties back into that same object before
 * CommitAsync, SaveAsTemplate or SaveTemplate sends it. Server calls are bracketed by a
 * BusyWatcher watch and by DisableControls and EnableControls, and
 * WrapperViewModel.IsMeterPointConfig picks the mode, so it must be set before any load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Composition;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;

using Caliburn.Micro;
using Telerik.Windows.Controls;

using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;

using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Converters;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using DataErrorInfo = Osprey.Light.Client.Framework.UI.DataErrorInfo;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Features.Templates;


using Osprey.Common.Interfaces.Services;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// Settings view model for a VectoGraph recorder at a metering point. It is created fresh for
    /// each import (NonShared), loads the configuration through the meter point service, mirrors it
    /// into bindable properties, and writes it back on Commit or when saving a template.
    /// </summary>
    [Export(typeof(VectoGraphConfigurationViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class VectoGraphConfigurationViewModel : DataErrorInfo, IHandle<ItemActivationEvent<MeterPoint>>
    {
        #region fields
        private string _busyMessage;
        /// <summary>
        /// Registry that supplies the active meter. DoCommit reads its ActiveMeter at the moment
        /// the user confirms and passes it to CommitAsync together with the meter point and
        /// configuration.
        /// </summary>
        private MeterPointRegistry _meterPointRegistry;
        /// <summary>
        /// Backing field for MeterPoint. LoadAsync unhooks MeterPoint_PropertyChanged from the old
        /// value before replacing it and hooks it on the new one, so at most one meter point feeds
        /// Connected changes into IsValid and the button guards.
        /// </summary>
        private MeterPoint _meterPoint;
        /// <summary>
        /// The one configuration object shared by ReadFromConfig, WriteToConfig and the save
        /// methods. LoadMetaDataAsync assigns it directly, and SelectTemplateAsync replaces it
        /// through the VectoConfig property. Neither raises a change notification for it.
        /// </summary>
        private VectoConfiguration _vectoConfig;
        private TelerikWindowManager _telerikWindowManager;
        /// <summary>
        /// Found in OnViewAttached from the shell's active workspace. It stays null until the view
        /// is attached, which is why EnableControls and DisableControls test it before use.
        /// </summary>
        private MeterPointSelectorViewModel _meterPointSelectorVM;
            
        /// <summary>
        /// Resolved in OnViewAttached from the container under the key "Config.Controls". It is
        /// enabled and disabled in step with the selector view model.
        /// </summary>
        private MeterPointSelectorControlsViewModel _meterPointSelectorControlsVM;

        /// <summary>
        /// Starts as true, so the IsLegacyCompatible radio button reads as selected until
        /// ReadFromConfig copies the loaded value in.
        /// </summary>
        private bool _legacyCompatible = true;
        private int _selectedTabIndex = 0;
        /// <summary>
        /// The template last passed to FetchTemplateConfig. SaveTemplate deletes and re-inserts it,
        /// SaveTemplateCompleted refreshes the selector with its name, and RevertTemplate fetches
        /// it again, so all three need a fetch to have happened first.
        /// </summary>
        private MeteringTemplates _currentTemplate;
        #endregion

        #region fields/VectoConfig-Properties
        private string _meterSerialNumber;
        private string _firmware;
        private DateTime _calibrationDate;
        private string _calibrationLocation;
        private DateTime _configurationDate;
        private SupplyFrequenciesEnum _frequency;
        private int _topologyId;
        /// <summary>
        /// Starts as true, so Commit shows the standard data-loss confirmation until
        /// SetVoltageDifferenceLabel has run at least once and possibly set it to false.
        /// </summary>
        private bool _isDifferenceValid = true;
        private bool _timeFromFrequency;

        /// <summary>
        /// Nullable so an empty input box can be represented. WriteToConfig reads these with
        /// .Value, which is why DoCommit and SaveAsTemplate return early while VTRatio or
        /// DeclaredVoltage is null.
        /// </summary>
        private float? _VTRatio;
        private float? _declaredVoltage;
        private int? _trendDiscardSeconds;
        private double? _trendDiscardPctDeclaredVoltage;

        /// <summary>
        /// Holds Item1 of the chosen VoltageLevels tuple, which is the numeric level from the
        /// shared constants, or -1 for the "other" entry.
        /// </summary>
        private int _voltageLevel;

        private string _meterPointName;
        private string _meterPointDescription;

        /// <summary>
        /// Display text produced by the DataContractHelper calculations. It is set only through
        /// SetVoltageDifferenceLabel and SetSecondaryVoltageLabel.
        /// </summary>
        private string _voltageDifference;
        private string _secondaryVoltage;
        private bool _isSecondaryVoltageValid;

        /// <summary>
        /// When set, WriteToConfig empties the metadata dictionary before writing the eight known
        /// keys. MetadataOtherFields reads as empty while it is set.
        /// </summary>
        private bool _clearOtherMetadata;
        private string _metaDataOtherFields;
        private string _metaDataTemplateName;
        private string _metaDataMPK;
        private string _metaDataSubstation;
        private string _metaDataVTConnectionPoint;
        private string _metaDataPanel;
        private string _metaDataContactPerson;
        private string _metaDataContactNumber;
        private string _metaDataAuxilarySupply;

        private bool _dipSurgeEnabled;
        private double? _dipSurgeLowerThresholdPctDeclaredVoltage;
        private double? _dipSurgeUpperThresholdPctDeclaredVoltage;

        private bool _dipSurgeMovingThreshold;
        private double? _dipSurgeMovingThresholdMaxPctDeclaredVoltage;

        private bool _dipSurgeProfilesEnabled;
        private double? _dipSurgeProfileSeconds;

        private bool _impulseEnabled;
        private double? _impulseThresholdMultiplierForDeclaredVoltage;
        #endregion

        #region fields/Relay-Properties
        /// <summary>
        /// Positions of relay 1 and relay 2, used both in the two-slot arrays below and in
        /// VectoConfig.Relays. Every Relay1 property uses index1 and every Relay2 property uses
        /// index2.
        /// </summary>
        private const int index1 = 0;
        private const int index2 = 1;

        private bool _relaysEnabled;

        /// <summary>
        /// One slot per relay. Each bool and nullable array below has length 2 to match index1 and
        /// index2.
        /// </summary>
        private bool[] _relaysOpenByDefault = new bool[2];

        private bool[] _relaysToggleOnDipSurgeEvent = new bool[2];
        private bool[] _relaysToggleOnThdEvent = new bool[2];
        private bool[] _relaysToggleOnUnbalanceEvent = new bool[2];
        private bool[] _relaysToggleOnRegulationEvent = new bool[2];

        private double?[] _relaysThdThresholdPct = new double?[2];
        private double?[] _relaysUnbalanceThresholdPct = new double?[2];
        private double?[] _relaysRegulationLowerThresholdPctDeclaredVoltage = new double?[2];
        private double?[] _relaysRegulationUpperThresholdPctDeclaredVoltage = new double?[2];
        #endregion
        #region fields/Template-Properies
        private string _templateName;
        private string _templateType;
        private string _templateDescription;
        /// <summary>
        /// Resolved from the container under the key "Templates.Selector" when the field
        /// initialiser runs, which is before the constructor body. SaveTemplate checks its
        /// Templates list for name clashes, and SaveTemplateCompleted asks it to reload.
        /// </summary>
        private TemplatesViewModel _templatesVM = IoC.Get<TemplatesViewModel>("Templates.Selector");
        #endregion

        #region constructor
        /// <summary>
        /// The constructor MEF uses to create each non-shared instance. Topologies and
        /// VoltageLevels start empty and are filled on the first LoadMetaDataAsync. The harmonic
        /// lists start with all 24 harmonics disabled until a configuration is read.
        /// </summary>
        [ImportingConstructor]
        public VectoGraphConfigurationViewModel(
            MeterPointRegistry meterPointRegistry,
            IEventAggregator eventAggregator,
            IBusyWatcher busyWatcher, TelerikWindowManager telerikWindowManager)
        {
            _meterPointRegistry = meterPointRegistry;
            EventAggregator = eventAggregator;
            BusyWatcher = busyWatcher;
            Topologies = new BindableCollection<MeterPointTopology>();
            VoltageLevels = new BindableCollection<Tuple<int, string>>();
            _telerikWindowManager = telerikWindowManager;

            EngineeringUnitsConverter = new EngineeringUnitsConverter { Unit = ApplicationStrings.Hertz };

            EnabledHarmonics = new BindableCollection<HarmonicViewModel>();
            // The initial split puts every harmonic from 2 to 25 in the disabled list, so
            // CanEnableAll is true and CanDisableAll is false before anything is loaded.
            DisabledHarmonics = new BindableCollection<HarmonicViewModel>(CreateHarmonics());
        }
        #endregion

        #region public methods
        /// <summary>
        /// Through Caliburn.Micro's naming convention, CanCommit guards this action, so a bound
        /// button runs it only for a connected meter point. The actual save is deferred to DoCommit
        /// inside the confirmation callback.
        /// </summary>
        public void Commit()
        {
            // The confirm text shown depends on whether the declared voltage is within range of
            // the voltage level. Both paths end in DoCommit only if the user accepts.
            if (IsDifferenceValid == false)
            {
            TelerikWindowManager.Confirm(ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm, ApplicationStrings.ConfigurationWorkspaceViewModel_Message, delegate
                {
                DoCommit();
            });
        }
            else
            {
                // Shown when the declared voltage is within range. Both confirmations lead to the
                // same DoCommit call, and only the warning text differs.
                TelerikWindowManager.Confirm("Confirm Configuration Change", "Changing the configuration will delete all data not yet downloaded. Do you want to continue and lose this data?", delegate
                                                                                                                                                                              {
                                                                                                                                                                                  DoCommit();
                                                                                                                                                                              });
            }
        }

        /// <summary>
        /// Guarded by CanRevert, which needs a loaded meter point. LoadAsync runs the full load
        /// again for that meter point, including the handler unhook and re-hook and the refresh of
        /// the title and tab.
        /// </summary>
        public void Revert()
        {
            DisableControls();

            // Reloading from the server discards unsaved edits. The selector controls stay
            // disabled until the coroutine finishes.
            CoroutineExtensions.Run(LoadAsync(MeterPoint), null, delegate { EnableControls(); });
        }

        #region SaveAsTemplate and Select Templates methods
        public void SaveAsTemplate()
        {
            // A fresh window manager instance is used only to show the dialog. The alerts further
            // down go through TelerikWindowManager members, not through this local.
            TelerikWindowManager telerikWindowManager = new TelerikWindowManager();
            var viewModel = IoC.Get<SaveToTemplateViewModel>();

            // The Deactivated handler is attached after ShowDialog returns. This relies on
            // ShowDialog not blocking until the dialog closes.
            telerikWindowManager.ShowDialog(viewModel);
            viewModel.Deactivated += delegate(object sender, DeactivationEventArgs args)
            {
                // A cancelled dialog leaves VectoConfig untouched. The VTRatio and DeclaredVoltage
                // test is the same one DoCommit makes, because WriteToConfig calls .Value on both.
                if (viewModel.IsSuccess == false || !VTRatio.HasValue || !DeclaredVoltage.HasValue)
                    return;

                // The template is always stored as a VectoGraph template, whatever the dialog
                // filled in.
                viewModel.MeteringTemplate.TemplateType= MeteringTemplateTypeEnum.VectoGraph;

                // The current screen values are copied into VectoConfig before sending, so the
                // template holds the edited values rather than the last loaded ones.
                WriteToConfig();
                // A JSON serialise and deserialise round trip produces a separate
                // VectoConfiguration. Clearing MeterPointId on it therefore leaves the VectoConfig
                // the screen keeps editing still linked to its meter point.
                var config = Newtonsoft.Json.JsonConvert.DeserializeObject<VectoConfiguration>(Newtonsoft.Json.JsonConvert.SerializeObject(VectoConfig));
                // The copy sent to the server carries no meter point id, while every other setting
                // matches the screen.
                config.MeterPointId = null;
              
                DisableControls();

                BusyMessage =  ApplicationStrings.TemplateSaving;
                BusyWatcher.AddWatch(false, 20000);

                // The insert sends the detached copy together with the template header the dialog
                // filled in, whose TemplateType was just forced to VectoGraph.
                var wr = new WebServiceResult(s => s.InsertMeteringTemplateForVecto(config,viewModel.MeteringTemplate), delegate(AsyncCompletedEventArgs e)
                {
                    EnableControls();

                    // A unique-key violation on the template table is recognised by its message
                    // text and reported as a duplicate name. Any change to that server message
                    // text breaks this branch.
                    if (e.Error != null && e.Error.Message.Contains("violation of PRIMARY or UNIQUE KEY constraint \"METERING_TEMPLATES_UK1\" on table \"METERING_TEMPLATES\"")  )
                    {
                        TelerikWindowManager.Alert(ApplicationStrings.Error,
                                                        string.Format(ApplicationStrings.ConfigSaveTemplate_DuplicateName, viewModel.MeteringTemplate.TemplateName),
                                                        ApplicationStrings.OkButton);
                    }

                    else 
                    {
                        if (ErrorHelper.EnsureExecuteOK(e.Error))
                        {
                            TelerikWindowManager.Alert(ApplicationStrings.Information,
                                                        ApplicationStrings.ConfigSaveTemplate_Success,
                                                        ApplicationStrings.OkButton);
                        }
                    }

                     // This runs on every outcome, so the busy indicator added above is always
                     // removed.
                     BusyWatcher.RemoveWatch();
                 });
                // The call is started directly rather than yielded from a coroutine. Its
                // completion delegate above re-enables the controls and removes the busy watch.
                wr.BeginExecute(null);
             };
        }

        /// <summary>
        /// Guarded by CanSelectTemplate, which needs a connected meter point. The dialog is
        /// restricted to VectoGraph templates through MeteringTemplateType before it is shown.
        /// </summary>
        public  void SelectTemplate()
        {

            TelerikWindowManager telerikWindowManager = new TelerikWindowManager();
            var viewModel = IoC.Get<LoadFromTemplateViewModel>();
            viewModel.MeteringTemplateType = MeteringTemplateTypeEnum.VectoGraph;

            telerikWindowManager.ShowDialog(viewModel);

            // As in SaveAsTemplate, the handler is attached after ShowDialog returns. The controls
            // are disabled only once the user has confirmed a template, not while the dialog is
            // open.
            viewModel.Deactivated += delegate(object sender, DeactivationEventArgs args)
                           {
                               if (viewModel.IsSuccess)
                               {
                                   DisableControls();

                                   CoroutineExtensions.Run(SelectTemplateAsync(viewModel.SelectedTemplate), null,
                                                           delegate
                                                           {
                                                               EnableControls();
                                                           });
                               }
                           };
        }

        /// <summary>
        /// Loads a template's configuration and applies it. When editing a live meter point,
        /// identity, calibration, electrical and metadata fields are kept from the current
        /// configuration. This means a template only changes the thresholds, harmonics and relays
        /// there.
        /// </summary>
        private IEnumerable<IResult> SelectTemplateAsync(MeteringTemplates meteringTemplate)
        {
            // The busy text depends on the mode: one resource string when applying a template to a
            // meter point, another when opening a template for editing.
            string busyMessage = WrapperViewModel.IsMeterPointConfig ? ApplicationStrings.ConfigLoadTemplateMessage : ApplicationStrings.ConfigInitTemplateMessage;
            BusyMessage = busyMessage;
            
            BusyWatcher.AddWatch(false, 20000);

            Exception error = null;
            VectoConfiguration newConfig = null;

            // Fetches the full configuration that the template points to through its
            // MeteringConfigID. The callback stores either the result or the error, and the
            // coroutine inspects them after the yield.
            var wr = new WebServiceResult<VectoConfiguration>(s => s.GetVectoGraphConfigurationFromMeteringConfigId(meteringTemplate.MeteringConfigID),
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
            // Yielding suspends the coroutine until the web call completes. The callback above has
            // run by the time execution resumes here.
            yield return wr;

            // On a failed fetch, the screen keeps its current configuration.
            if (error != null)
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }
               
                if (WrapperViewModel.IsMeterPointConfig)
                {
                    // newConfig is non-null here, because error is set whenever the fetch did not
                    // succeed.
                    newConfig.IsVecto = VectoConfig.IsVecto;
                    newConfig.LegacyCompatible = VectoConfig.LegacyCompatible;
                    newConfig.FirmwareVersion = VectoConfig.FirmwareVersion;
                    newConfig.CalibrationDate = VectoConfig.CalibrationDate;
                    newConfig.CalibrationIsValid = VectoConfig.CalibrationIsValid;
                    newConfig.CalibrationLocation = VectoConfig.CalibrationLocation;
                    newConfig.Calibrator = VectoConfig.Calibrator;
                    newConfig.ConfigurationDate = VectoConfig.ConfigurationDate;
                    newConfig.InstrumentConfigKey = VectoConfig.InstrumentConfigKey;
                    newConfig.MeterId = VectoConfig.MeterId;
                    newConfig.MeterSerialNumber = VectoConfig.MeterSerialNumber;

                    // The ids are kept from the current configuration, so a later Commit sends the
                    // template's thresholds under this meter point's own configuration, meter
                    // point and service provider identifiers.
                    newConfig.MeteringConfigId = VectoConfig.MeteringConfigId;
                    newConfig.MeterPointDescription = VectoConfig.MeterPointDescription;
                    newConfig.MeterPointId = VectoConfig.MeterPointId;
                    newConfig.MeterPointName = VectoConfig.MeterPointName;
                    newConfig.ServiceProviderId = VectoConfig.ServiceProviderId;

                    // Frequency, topology, voltage level, declared voltage and VT ratio are the
                    // inputs to the voltage difference and secondary voltage labels. Keeping them
                    // means those labels do not change when a template is applied.
                    newConfig.Frequency = VectoConfig.Frequency;
                    newConfig.Topology = VectoConfig.Topology;
                    newConfig.VoltageLevel = VectoConfig.VoltageLevel;
                    newConfig.DeclaredVoltage = VectoConfig.DeclaredVoltage;
                    newConfig.VTRatio = VectoConfig.VTRatio;
                        
                    newConfig.Metadata = VectoConfig.Metadata;
                }

            // Only template mode (not meter point mode) takes the template's own identity and
            // metadata unchanged.
            VectoConfig = newConfig;
            // ReadFromConfig reads the new VectoConfig into every bound property. NotifyButtons
            // follows because CanSaveAsTemplate depends on VectoConfig, which raises no
            // notification of its own.
            ReadFromConfig();
            NotifyButtons();

            BusyWatcher.RemoveWatch();
        }


        /// <summary>
        /// Raises the four action guards that depend on MeterPoint, Connected or VectoConfig.
        /// CanRevert is raised separately by the MeterPoint setter.
        /// </summary>
        private void NotifyButtons()
        {
            NotifyOfPropertyChange(() => CanSaveAsTemplate);
            NotifyOfPropertyChange(() => CanCommit);
            NotifyOfPropertyChange(() => CanSelectTemplate);
            NotifyOfPropertyChange(() => CanSaveTemplate);
        }


        #endregion
        #endregion
        #region protected methods
        /// <summary>
        /// The subscription lasts only while the screen is active, so meter point activation events
        /// arriving while it is deactivated do not trigger a load.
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
        /// Looks up the meter point selector from the workspace that is currently active in the
        /// shell. This assumes the active item is a WorkspaceViewModel whose SelectorViewPart is a
        /// MeterPointSelectorViewModel.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            var shell = IoC.Get<IOspreyShell>() as ShellViewModel;
            var ws = shell.ActiveItem as WorkspaceViewModel;
            _meterPointSelectorVM = ws.SelectorViewPart as MeterPointSelectorViewModel;

            _meterPointSelectorControlsVM = IoC.Get<MeterPointSelectorControlsViewModel>("Config.Controls");
        }
        #endregion

        #region private methods
        private void DoCommit()
        {
            // An empty VT ratio or declared voltage is already shown as a validation error.
            if (!VTRatio.HasValue || !DeclaredVoltage.HasValue)
            {
                return;
            }

            // WriteToConfig changes VectoConfig in place. The edits are then part of VectoConfig
            // whether or not the server accepts them, until Revert reloads it.
            WriteToConfig();

            DisableControls();

            // The active meter and config are captured now, so a selection change during the save
            // does not redirect it.
            CoroutineExtensions.Run(CommitAsync(_meterPointRegistry.ActiveMeter, MeterPoint, VectoConfig), null, delegate { EnableControls(); });
        }

        /// <summary>
        /// Both selector references can be null when no view has been attached. The null tests let
        /// load and save paths run before OnViewAttached.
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
        /// Sends the meter and configuration captured by DoCommit. The Information alert appears
        /// only when EnsureExecuteOK accepts the completed call's error value, and the busy watch
        /// is removed after the yielded call completes.
        /// </summary>
        private IEnumerable<IResult> CommitAsync(Meter meter, MeterPoint meterPoint, VectoConfiguration vectoConfig)
        {
            BusyMessage = ApplicationStrings.SavingConfigurationMessage;
            BusyWatcher.AddWatch(false, 20000);

            var wr = new WebServiceResult(s => s.UpdateVectoGraphConfiguration(meter, vectoConfig),
                e =>
                {
                    if (ErrorHelper.EnsureExecuteOK(e.Error))
                    {
                        TelerikWindowManager.Alert(ApplicationStrings.Information,
                                                   ApplicationStrings.ChangesApplied,
                                                   ApplicationStrings.OkButton);
                    }
                });
            yield return wr;

            BusyWatcher.RemoveWatch();
        }

        /// <summary>
        /// Runs as an inner coroutine and reports its outcome through the result callback instead
        /// of a return value. It passes the exception on failure and null on success, and LoadAsync
        /// reads that into its own error variable.
        /// </summary>
        private IEnumerable<IResult> LoadMetaDataAsync(MeterPoint meterPoint, Action<Exception> result)
        {
            Exception error = null;
            // The topologies and voltage levels are fetched once and cached for the lifetime of
            // this instance. Only topologies 1 and 2 are kept, which match IsStar and IsDelta.
            if (Topologies.Count == 0)
            {
                var wr = new WebServiceResult<List<MeterPointTopology>>(s => s.GetMeterPointTopologies(),
                    e =>
                    {
                        error = e.Error;
                        if (error == null)
                        {
                            Topologies.AddRange(e.Result.Where(x => x.Id == 1 || x.Id == 2));
                        }
                        else
                        {
                            // This adds nothing. On error the list stays empty, so the next load
                            // tries the fetch again.
                            Topologies.AddRange(new MeterPointTopology[0]);
                        }
                    });
                yield return wr;
                // A failed topology fetch ends the load before the voltage levels and
                // configuration are touched, and the caller receives the exception.
                if (ErrorHelper.EnsureExecuteOK(error) == false)
                {
                    result(error);
                    yield break;
                }
            }
            // Voltage levels are built locally from the shared constants, with no server call, and
            // only when the list is still empty.
            if (VoltageLevels.Count == 0)
            {
                VoltageLevels.AddRange(CreateVoltageLevels());
            }

            // The configuration is fetched on every load, unlike the topologies. This is the value
            // ReadFromConfig later copies onto the screen.
            var wr2 = new WebServiceResult<VectoConfiguration>(s => s.GetVectoGraphConfiguration(meterPoint.Id),
                e =>
                {
                    error = e.Error;
                    if (error == null)
                    {
                        // This writes the field directly, so the configuration is replaced without
                        // any property notifications. ReadFromConfig is what refreshes the screen.
                        _vectoConfig = e.Result;
                    }
                    else
                    {
                        // On failure an empty configuration is substituted, but the error is still
                        // reported and LoadAsync stops before reading it.
                        _vectoConfig = new VectoConfiguration();
                    }
                });
            yield return wr2;
            if (ErrorHelper.EnsureExecuteOK(error) == false)
            {
                result(error);
                yield break;
            }

            // Reports success. LoadAsync treats a null error as permission to continue.
            result(null);
        }

        /// <summary>
        /// The steps run in a fixed order. It detaches from the old meter point, loads metadata and
        /// configuration, sets MeterPoint and hooks it, reads the fields, refreshes the buttons and
        /// chooses the tab. Each exit path removes the single busy watch it added.
        /// </summary>
        private IEnumerable<IResult> LoadAsync(MeterPoint src)
        {
            // Detaches from the previous meter point, so only the current one can raise IsValid
            // changes.
            if (_meterPoint != null)
            {
                _meterPoint.PropertyChanged -= MeterPoint_PropertyChanged;
            }

            BusyMessage = ApplicationStrings.LoadingConfigurationMessage;
            BusyWatcher.AddWatch(false, 20000);

            Exception error = null;
            // Runs the inner coroutine inline, forwarding each web call so that the outer
            // coroutine waits on it.
            foreach (var r in LoadMetaDataAsync(src,
                                     e => error = e))
            {
                yield return r;

            }

            // On a metadata or configuration failure the previous meter point is already unhooked
            // but MeterPoint still holds it, so the fields keep their old values.
            if (ErrorHelper.EnsureExecuteOK(error) == false)
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }


            // The metadata and config are fetched even when src is null. A null meter point only
            // updates the title and leaves the fields unchanged.
            if (src == null)
            {
                BusyWatcher.RemoveWatch();
                WrapperViewModel.DisplayName = string.Format(ApplicationStrings.ConfigurationWorkspaceView_DisplayNameFormat, ApplicationStrings.ConfigurationWorkspaceView_NullMeterPoint);
                yield break;
            }

            // The MeterPoint setter raises IsValid, CanRevert and the button guards before the
            // handler is attached. Both orders leave the guards reflecting the new meter point.
            MeterPoint = src;
            _meterPoint.PropertyChanged += MeterPoint_PropertyChanged;

            // ReadFrom sets the window title from MeterPoint.Name and then reads the configuration
            // fetched by LoadMetaDataAsync.
            ReadFrom();

            NotifyButtons();

            // Meter point mode opens on the second tab and template mode opens on the first.
            SelectedTabIndex = WrapperViewModel.IsMeterPointConfig ? 1 : 0;

            BusyWatcher.RemoveWatch();
        }

        /// <summary>
        /// Formats the wrapper's DisplayName with the meter point name before copying the
        /// configuration into the bound fields. It requires MeterPoint to be non-null.
        /// </summary>
        private void ReadFrom()
        {
            WrapperViewModel.DisplayName = string.Format(ApplicationStrings.ConfigurationWorkspaceView_DisplayNameFormat, MeterPoint.Name);
            ReadFromConfig();
        }
        #endregion

        #region event handlers
        /// <summary>
        /// The property name is obtained from an expression, so renaming Connected on MeterPoint
        /// keeps this comparison in step with it.
        /// </summary>
        private void MeterPoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Connected changes IsValid in meter point mode, so the binding has to be refreshed.
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => MeterPoint.Connected))
            {
                NotifyOfPropertyChange(() => IsValid);
                NotifyButtons();
            }
        }

        /// <summary>
        /// Public entry point that forwards to the explicit interface implementation, so callers
        /// can deliver an activation event without casting to IHandle.
        /// </summary>
        public void HandleWrapper(ItemActivationEvent<MeterPoint> message)
        {
            ((IHandle<ItemActivationEvent<MeterPoint>>)this).Handle(message);
        }

        /// <summary>
        /// Receives selector activation events while the screen is active, through the
        /// EventAggregator subscription made in OnActivate.
        /// </summary>
        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> message)
        {
            var meterPoint = message.EventArgs.Item;
            // Events for other meter types or for cleared selections are ignored, so this screen
            // keeps its last meter point.
            if (meterPoint == null || meterPoint.AttachedMeterType != MeterTypeEnum.Vecto)
            {
                return;
            }

            DisableControls();

            // Each accepted event starts a fresh LoadAsync. The selector controls stay disabled
            // until the completion delegate runs.
            CoroutineExtensions.Run(LoadAsync(message.EventArgs.Item), null, delegate { EnableControls(); });
        }

        #endregion

        #region properties

        /// <summary>
        /// Raises the change on every set, even when the index is unchanged. LoadAsync sets it to 1
        /// or 0 at the end of each successful meter point load.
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

        #region InterfaceProperties
        /// <summary>
        /// The private setter lets only this class change the text. Each load or save step sets it
        /// just before adding its busy watch.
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
        /// Each AddWatch in this class is paired with one RemoveWatch on the path that follows. The
        /// two arguments passed to AddWatch are the same at every call site.
        /// </summary>
        public IBusyWatcher BusyWatcher { get; private set; }

        public bool CanRevert
        {
            get { return MeterPoint != null; }
        }

        /// <summary>
        /// True once any configuration has been loaded, in either mode. The meter point's
        /// connection state is not checked here.
        /// </summary>
        public bool CanSaveAsTemplate
        {
            get { return (VectoConfig != null);}
        }

        /// <summary>
        /// Same condition as CanCommit. Both are re-raised by NotifyButtons and by the Connected
        /// handler.
        /// </summary>
        public bool CanSelectTemplate
        {
            get 
            { 
               return  MeterPoint != null && MeterPoint.Connected; 
            }
        }

        public bool CanCommit
        {
            get
            {
                return MeterPoint != null && MeterPoint.Connected;
            }
        }


        /// <summary>
        /// In meter point mode the screen is valid only for a connected meter point as well as
        /// passing validation. Template mode checks validation alone.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (WrapperViewModel.IsMeterPointConfig)
                {
                    if (!base.IsValid || (MeterPoint == null))
                        return false;
                    return MeterPoint.Connected;
                }
                else
                {
                    return base.IsValid;
                }
            }
        }
        #endregion
        #region Wrapper/VectoConfig/MeterPoint

        /// <summary>
        /// Set by the wrapper that hosts this screen. IsMeterPointConfig switches between meter
        /// point and template behaviour in IsValid, LoadAsync and SelectTemplateAsync, and
        /// DisplayName receives the title.
        /// </summary>
        public ConfigurationWrapperViewModel WrapperViewModel { get; set; }
        /// <summary>
        /// Changes to this property raise no notifications. Code that replaces it calls
        /// ReadFromConfig and NotifyButtons itself.
        /// </summary>
        private VectoConfiguration VectoConfig
        {
            get { return _vectoConfig; }
            set
            {
                _vectoConfig = value;
            }
        }

        /// <summary>
        /// Setting it re-raises IsValid, CanRevert and the button guards, because all of them
        /// depend on MeterPoint or on its Connected flag.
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
        #endregion

        #region Template method
        /// <summary>
        /// Entry point for template mode. The header fields are shown and _currentTemplate is
        /// stored before the coroutine starts, so SaveTemplate and RevertTemplate have a template
        /// to work with as soon as this returns.
        /// </summary>
        public void FetchTemplateConfig(MeteringTemplates template)
        {
            DisableControls();


            // These go through the validating setters. If Validate rejects a name or description,
            // the previous value is kept instead of the template's.
            TemplateName = template.TemplateName;
            TemplateType = template.TemplateTypeName;
            TemplateDescription = template.TemplateDescription;

            _currentTemplate = template;

            CoroutineExtensions.Run(SelectTemplateAsync(template), null,
                        delegate
                        {
                            EnableControls();
                        });
         }

        #endregion

        private EngineeringUnitsConverter EngineeringUnitsConverter { get; set; }

        /// <summary>
        /// A copy of the current selection is passed because the private overload appends to the
        /// list it receives.
        /// </summary>
        public void EnableSelection()
        {
            EnableSelection(new List<HarmonicViewModel>(DisabledHarmonics_SelectedItems));
        }

        /// <summary>
        /// Iterating a copy means DisabledHarmonics is not the collection being enumerated while
        /// RemoveRange empties it.
        /// </summary>
        public void EnableAll()
        {
            EnableSelection(new List<HarmonicViewModel>(DisabledHarmonics));
        }

        public void DisableSelection()
        {
            DisableSelection(new List<HarmonicViewModel>(EnabledHarmonics_SelectedItems));
        }

        public void DisableAll()
        {
            DisableSelection(new List<HarmonicViewModel>(EnabledHarmonics));
        }

        public void SelectEvens()
        {
            // Builds a mask that has every even bit from 0 to 62 set. The Value setter only keeps
            // bits 2..25, so in practice this enables harmonics 2, 4, ..., 24.
            Value = Enumerable.Range(0, 64).Aggregate<int, long>(0, (acc, item) => item % 2 == 0 ? acc | 1L << item : acc);
        }

        public void SelectOdds()
        {
            // Builds a mask that has every odd bit from 1 to 63 set. After the Value setter
            // filters to 2..25, this enables harmonics 3, 5, ..., 25.
            Value = Enumerable.Range(0, 64).Aggregate<int, long>(0, (acc, item) => item % 2 != 0 ? acc | 1L << item : acc);
        }

        public void SelectTriplens()
        {
            // Bits that are odd multiples of 3. Within 2..25 that gives harmonics 3, 9, 15 and 21;
            // 6, 12, 18 and 24 are left out because they are even.
            Value = Enumerable.Range(0, 64).Aggregate<int, long>(0, (acc, item) => item % 3 == 0 && item % 2 != 0 ? acc | 1L << item : acc);
        }

        /// <summary>
        /// Keeps a snapshot of the list box's selected items for the Can guards and the move
        /// actions. The sender is expected to be a RadListBox.
        /// </summary>
        public void EnabledHarmonics_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            EnabledHarmonics_SelectedItems = (sender as RadListBox).SelectedItems.Cast<HarmonicViewModel>().ToList();
            ValidateUserInterface();
        }

        public void DisabledHarmonics_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DisabledHarmonics_SelectedItems = (sender as RadListBox).SelectedItems.Cast<HarmonicViewModel>().ToList();
            ValidateUserInterface();
        }

        private static IList<HarmonicViewModel> CreateHarmonics()
        {
            // Creates harmonics 2 through 25 (24 items). Harmonic 1, the fundamental, is never
            // offered.
            return Enumerable.Range(2, 24).Select(i => new HarmonicViewModel(i)).ToList();
        }

        /// <summary>
        /// Merges the moved items with the ones already enabled, then rebuilds the list sorted by
        /// harmonic number. Without the rebuild, newly added items would end up at the end of the
        /// list.
        /// </summary>
        private void EnableSelection(List<HarmonicViewModel> items)
        {
            // The moved items leave the disabled list first, so the two lists do not share an item
            // at any point during the move.
            DisabledHarmonics.RemoveRange(items);
            // items is the caller's own copy, so adding to it does not change the selection list
            // or the source collection.
            items.AddRange(EnabledHarmonics);
            // With notifications paused, Clear is not announced. The sorted AddRange that follows
            // refills the list, for example enabling 7 when 3 and 11 are enabled gives 3, 7, 11.
            EnabledHarmonics.IsNotifying = false;
            EnabledHarmonics.Clear();
            EnabledHarmonics.IsNotifying = true;
            EnabledHarmonics.AddRange(items.OrderBy(i => i.Number));
            ValidateUserInterface();
        }

        /// <summary>
        /// This mirrors EnableSelection and moves items back to the disabled list while keeping it
        /// sorted.
        /// </summary>
        private void DisableSelection(List<HarmonicViewModel> items)
        {
            EnabledHarmonics.RemoveRange(items);
            items.AddRange(DisabledHarmonics);
            DisabledHarmonics.IsNotifying = false;
            DisabledHarmonics.Clear();
            DisabledHarmonics.IsNotifying = true;
            DisabledHarmonics.AddRange(items.OrderBy(i => i.Number));
            ValidateUserInterface();
        }

        /// <summary>
        /// Re-raises the four move guards after any change to the lists or to the selections.
        /// </summary>
        private void ValidateUserInterface()
        {
            NotifyOfPropertyChange(() => CanEnableSelection);
            NotifyOfPropertyChange(() => CanDisableSelection);
            NotifyOfPropertyChange(() => CanEnableAll);
            NotifyOfPropertyChange(() => CanDisableAll);
        }

        private IList<HarmonicViewModel> EnabledHarmonics_SelectedItems { get; set; }

        private IList<HarmonicViewModel> DisabledHarmonics_SelectedItems { get; set; }

        /// <summary>
        /// Null until the first SelectionChanged event on the disabled list, in which case the
        /// guard is false.
        /// </summary>
        public bool CanEnableSelection
        {
            get
            {
                if (DisabledHarmonics_SelectedItems == null)
                    return false;
                return DisabledHarmonics_SelectedItems.Count > 0;
            }
        }

        /// <summary>
        /// True while any harmonic is still disabled. It is re-raised through
        /// ValidateUserInterface.
        /// </summary>
        public bool CanEnableAll
        {
            get { return DisabledHarmonics.Count > 0; }
        }

        public bool CanDisableSelection
        {
            get
            {
                if (EnabledHarmonics_SelectedItems == null)
                    return false;
                return EnabledHarmonics_SelectedItems.Count > 0;
            }
        }

        public bool CanDisableAll
        {
            get { return EnabledHarmonics.Count > 0; }
        }
     

        public BindableCollection<HarmonicViewModel> EnabledHarmonics { get; private set; }

        public BindableCollection<HarmonicViewModel> DisabledHarmonics { get; private set; }

        public long Value
        {
            get
            {
                // Each harmonic contributes 1L << Number, so enabling harmonics 3 and 5 gives 8 |
                // 32 = 40.
                return EnabledHarmonics.Aggregate(0L, (acc, item) => acc |= item.Value);
            }

            set
            {
                var enabledItems = new List<HarmonicViewModel>();
                // Shifts the mask right once per bit position and tests the low bit, so bit n maps
                // to harmonic n. Bits 0, 1 and 26..63 are ignored. This means any mask, including
                // the full 64-bit patterns built above, only yields harmonics 2..25.
                Enumerable.Range(0, 64).Aggregate(value, (acc, item) =>
                {
                    if ((acc & 1) == 1 && item >= 2 && item <= 25)
                        enabledItems.Add(new HarmonicViewModel(item));
                    return acc >>= 1;
                });

                // Starts from the full 2..25 list and removes the enabled ones. This keeps the two
                // lists disjoint, and together they always cover every harmonic 2..25.
                var disabledItems = CreateHarmonics();

                // Each harmonic number appears once in the list from CreateHarmonics, so
                // SingleOrDefault finds exactly one item to remove. Enabling 3 and 5, for example,
                // leaves 22 disabled items.
                enabledItems.Apply(item =>
                {
                    var toRemove = disabledItems.SingleOrDefault(i => i.Number == item.Number);
                    disabledItems.Remove(toRemove);
                });

                // Notifications are paused around Clear, so bound lists see only the AddRange
                // calls and not a reset.
                EnabledHarmonics.IsNotifying = false;
                DisabledHarmonics.IsNotifying = false;
                EnabledHarmonics.Clear();
                DisabledHarmonics.Clear();
                EnabledHarmonics.IsNotifying = true;
                DisabledHarmonics.IsNotifying = true;

                EnabledHarmonics.AddRange(enabledItems.OrderBy(i => i.Number));
                DisabledHarmonics.AddRange(disabledItems.OrderBy(i => i.Number));

                ValidateUserInterface();
            }
        }

        /// <summary>
        /// A harmonic entry whose Number and bit Value are fixed at construction. For example,
        /// number 5 gets Value 32, the same bit that the Value setter reads as harmonic 5.
        /// </summary>
        public class HarmonicViewModel
        {
            public HarmonicViewModel(int number)
            {
                // The display text comes from the Harmonic_Description resource format with the
                // number inserted.
                Description = string.Format(ApplicationStrings.Harmonic_Description, number);
                Number = number;
                Value = 1L << number;
            }

            public string Description { get; private set; }

            public int Number { get; private set; }

            public long Value { get; private set; }
        }

        /// <summary>
        /// Called by the data annotations validator through the CustomValidation attribute.
        /// context.ObjectInstance is the view model being validated, and the call forwards to the
        /// instance overload with the member name.
        /// </summary>
        public static ValidationResult ValidateDescription(string value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateDescription(value, context.MemberName);
        }

        public static ValidationResult ValidateDeclaredVoltage(float? value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateDeclaredVoltage(value, context.MemberName);
        }

        public static ValidationResult ValidateVtRatio13(float? value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateVtRatio13(value, context.MemberName);
        }

        /// <summary>
        /// Forwards to the base class check with a lower bound of 0 for the whole-second trend
        /// discard duration.
        /// </summary>
        public static ValidationResult ValidateTrendDiscardSeconds(int? value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateValueIsGreaterThan(value, 0, true, context.MemberName);
        }

        /// <summary>
        /// The double is narrowed to float? because the base range check takes float. The bounds
        /// passed are 0 and 100.
        /// </summary>
        public static ValidationResult ValidateTrendDiscardPctDeclaredVoltage(double? value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateValueIsExclusiveInRange((float?)value, 0, 100, true, context.MemberName);
        }

        /// <summary>
        /// Copies every VectoConfig value into the bound properties, whose setters recompute the
        /// voltage labels and run validation. The voltage labels are recomputed as DeclaredVoltage,
        /// VTRatio, VoltageLevel and TopologyId arrive, so they are current once the last of these
        /// is set.
        /// </summary>
        private void ReadFromConfig()
        {
            LegacyCompatible = VectoConfig.LegacyCompatible;
            MeterSerialNumber = VectoConfig.MeterSerialNumber;
            Firmware = VectoConfig.FirmwareVersion;
            // CalibrationDate is nullable in the contract; when the recorder reports no
            // calibration date, the default date is shown.
            CalibrationDate = VectoConfig.CalibrationDate.HasValue ? VectoConfig.CalibrationDate.Value.ToLocalTime() : default(DateTime);
            CalibrationLocation = VectoConfig.CalibrationLocation;
            // ConfigurationDate is not nullable here, so it is converted to local time directly,
            // unlike CalibrationDate.
            ConfigurationDate = VectoConfig.ConfigurationDate.ToLocalTime();
            SupplyFrequency = VectoConfig.Frequency;
            TimeFromFrequency = VectoConfig.TimeFromFrequency;
            VTRatio = VectoConfig.VTRatio;
            DeclaredVoltage = (float?)VectoConfig.DeclaredVoltage;
            // A fractional TotalSeconds is truncated toward zero by the cast, so 2.9 s shows as 2.
            TrendDiscardSeconds = (int?)VectoConfig.TrendDiscardDuration.TotalSeconds;
            TrendDiscardPctDeclaredVoltage = VectoConfig.TrendDiscardPctDeclaredVoltage;

            VoltageLevel = VectoConfig.VoltageLevel;

            MeterPointName = VectoConfig.MeterPointName;
            MeterPointDescription = VectoConfig.MeterPointDescription;
            // The topology enum is stored as its integer value. IsStar and IsDelta compare that
            // number with 1 and 2.
            TopologyId = (int)VectoConfig.Topology;

            MetadataTemplateName = GetMetaDataField("Template Name");
            MetadataMPK = GetMetaDataField("MPK");
            MetadataSubstation = GetMetaDataField("Substation");
            MetadataVTConnectionPoint = GetMetaDataField("VT Connection Point");
            MetadataPanel = GetMetaDataField("Panel");
            MetadataContactPerson = GetMetaDataField("Contact Person");
            MetadataContactNumber = GetMetaDataField("Contact Number");
            MetadataAuxilarySupply = GetMetaDataField("Auxilary Supply");
            // Reset on every read, so a tick set while editing a previous configuration does not
            // carry over to the next save.
            ClearOtherMetadata = false;
            MetadataOtherFields = GetOtherMetaDataFields();

            // Both lists are emptied before the loop refills them from HarmonicsEnabled. The Can
            // guards are not re-raised here.
            DisabledHarmonics.Clear();
            EnabledHarmonics.Clear();
            // Index i of HarmonicsEnabled is the harmonic number, and indices 0 and 1 are skipped.
            // The lists are rebuilt only from the array length, so an array shorter than 26 offers
            // fewer harmonics.
            for (int i = 2; i < VectoConfig.HarmonicsEnabled.Length; i++)
            {
                if (VectoConfig.HarmonicsEnabled[i])
                    EnabledHarmonics.Add(new HarmonicViewModel(i));
                else
                    DisabledHarmonics.Add(new HarmonicViewModel(i));
            }

            DipSurgeEnabled = VectoConfig.DipSurgeEnabled;
            DipSurgeMovingThreshold = VectoConfig.DipSurgeMovingThreshold;
            DipSurgeMovingThresholdMaxPctDeclaredVoltage = VectoConfig.DipSurgeMovingThresholdMaxPctDeclaredVoltage;
            DipSurgeLowerThresholdPctDeclaredVoltage = VectoConfig.DipSurgeLowerThresholdPctDeclaredVoltage;
            DipSurgeUpperThresholdPctDeclaredVoltage = VectoConfig.DipSurgeUpperThresholdPctDeclaredVoltage;
            DipSurgeProfilesEnabled = VectoConfig.DipSurgeProfilesEnabled;
            // The profile duration is shown in seconds, for example a 500 ms duration reads as
            // 0.5.
            DipSurgeProfileSeconds = VectoConfig.DipSurgeProfileDuration.TotalSeconds;

            ImpulseEnabled = VectoConfig.ImpulseEnabled;
            ImpulseThresholdMultiplierForDeclaredVoltage = VectoConfig.ImpulseThresholdMultiplierForDeclaredVoltage;

            RelaysEnabled = VectoConfig.RelaysEnabled;

            // VectoConfig.Relays must hold at least two entries, at index1 and index2. Each field
            // of each relay is copied into its slot in the per-relay arrays.
            Relay1OpenByDefault = VectoConfig.Relays[index1].OpenByDefault;
            Relay1ToggleOnDipSurgeEvent = VectoConfig.Relays[index1].ToggleOnDipSurgeEvent;
            Relay1ToggleOnThdEvent = VectoConfig.Relays[index1].ToggleOnThdEvent;
            Relay1ToggleOnUnbalanceEvent = VectoConfig.Relays[index1].ToggleOnUnbalanceEvent;
            Relay1ToggleOnRegulationEvent = VectoConfig.Relays[index1].ToggleOnRegulationEvent;
            Relay1ThdThresholdPct = VectoConfig.Relays[index1].ThdThresholdPct;
            Relay1UnbalanceThresholdPct = VectoConfig.Relays[index1].UnbalanceThresholdPct;
            Relay1RegulationLowerThresholdPctDeclaredVoltage = VectoConfig.Relays[index1].RegulationLowerThresholdPctDeclaredVoltage;
            Relay1RegulationUpperThresholdPctDeclaredVoltage = VectoConfig.Relays[index1].RegulationUpperThresholdPctDeclaredVoltage;

            Relay2OpenByDefault = VectoConfig.Relays[index2].OpenByDefault;
            Relay2ToggleOnDipSurgeEvent = VectoConfig.Relays[index2].ToggleOnDipSurgeEvent;
            Relay2ToggleOnThdEvent = VectoConfig.Relays[index2].ToggleOnThdEvent;
            Relay2ToggleOnUnbalanceEvent = VectoConfig.Relays[index2].ToggleOnUnbalanceEvent;
            Relay2ToggleOnRegulationEvent = VectoConfig.Relays[index2].ToggleOnRegulationEvent;
            Relay2ThdThresholdPct = VectoConfig.Relays[index2].ThdThresholdPct;
            Relay2UnbalanceThresholdPct = VectoConfig.Relays[index2].UnbalanceThresholdPct;
            Relay2RegulationLowerThresholdPctDeclaredVoltage = VectoConfig.Relays[index2].RegulationLowerThresholdPctDeclaredVoltage;
            Relay2RegulationUpperThresholdPctDeclaredVoltage = VectoConfig.Relays[index2].RegulationUpperThresholdPctDeclaredVoltage;
        }

        /// <summary>
        /// Looks up one of the eight known metadata keys. The same key strings are written back in
        /// WriteToConfig.
        /// </summary>
        private string GetMetaDataField(string key)
        {
            string s = null;
            // A missing key leaves s as null, so the bound field shows empty rather than failing.
            VectoConfig.Metadata.TryGetValue(key, out s);
            return s;
        }

        private string GetOtherMetaDataFields()
        {
            // Lists the metadata entries whose keys are not among the known keys, for read-only
            // display.
            var fields =
                from pair in VectoConfig.Metadata
                where !Osprey.Common.DataAccess.Constants.Tables.MeteringConfigVectoMetaData.Keys.AllKeys.Contains(pair.Key)
                select pair;

            string s = "";
            foreach (var pair in fields)
            {
                if (!string.IsNullOrWhiteSpace(s)) { s = s + ", "; }
                // Formats each pair as [key]="value", joined by ", ". For example, two extras
                // produce [A]="1", [B]="2".
                s = s + string.Format("[{0}]=\"{1}\"", pair.Key, pair.Value);
            }

           return s;
        }

        /// <summary>
        /// Inverse of ReadFromConfig, mutating VectoConfig in place. Apart from the flags forced to
        /// fixed values, every bound property is written back, including the two relays and the
        /// eight metadata keys.
        /// </summary>
        private void WriteToConfig()
        {
            // These flags are not exposed on the screen and are forced on every write, whatever
            // was loaded.
            VectoConfig.SystemEventsEnabled = true;
            VectoConfig.CyclicDataBuffer = true;
            // TopologyId holds 1 or 2 once IsStar or IsDelta has been chosen, and it is cast back
            // to the topology enum.
            VectoConfig.Topology = (MeterPointTopologyEnum)TopologyId;
            VectoConfig.Frequency = SupplyFrequency;
            // Clears every harmonic flag from index 2 up first, so a harmonic that was moved back
            // to the disabled list is actually turned off. Only the enabled list is written
            // afterwards.
            for (int i = 2; i < VectoConfig.HarmonicsEnabled.Length; i++)
            {
                VectoConfig.HarmonicsEnabled[i] = false;
            }
            foreach (HarmonicViewModel harmonic in EnabledHarmonics)
            {
                // Harmonic.Number is used directly as the array index. This needs
                // HarmonicsEnabled.Length to be greater than every enabled number, which is up to
                // 25.
                VectoConfig.HarmonicsEnabled[harmonic.Number] = true;
            }
            VectoConfig.TimeFromFrequency = TimeFromFrequency;
            // .Value throws on any field left empty. The other setters keep their last number, and
            // DoCommit and SaveAsTemplate do not write while VTRatio or DeclaredVoltage is empty.
            VectoConfig.VTRatio = VTRatio.Value;
            VectoConfig.DeclaredVoltage = DeclaredVoltage.Value;
            // Whole seconds only, so 30 becomes a 00:00:30 TimeSpan.
            VectoConfig.TrendDiscardDuration = new TimeSpan(0, 0, TrendDiscardSeconds.Value);
            VectoConfig.TrendDiscardPctDeclaredVoltage = TrendDiscardPctDeclaredVoltage.Value;
            // The five trend flags are written as true on every save. The screen has no control
            // for any of them.
            VectoConfig.TrendRmsEnabled = true;
            VectoConfig.TrendPhasorsEnabled = true;
            VectoConfig.TrendHarmonicsEnabled = true;
            VectoConfig.TrendThdEnabled = true;
            VectoConfig.TrendUnbalanceEnabled = true;
            VectoConfig.DipSurgeEnabled = DipSurgeEnabled;
            VectoConfig.DipSurgeLowerThresholdPctDeclaredVoltage = DipSurgeLowerThresholdPctDeclaredVoltage.Value;
            VectoConfig.DipSurgeUpperThresholdPctDeclaredVoltage = DipSurgeUpperThresholdPctDeclaredVoltage.Value;
            VectoConfig.DipSurgeMovingThreshold = DipSurgeMovingThreshold;
            VectoConfig.DipSurgeMovingThresholdMaxPctDeclaredVoltage = DipSurgeMovingThresholdMaxPctDeclaredVoltage.Value;
            VectoConfig.DipSurgeProfilesEnabled = DipSurgeProfilesEnabled;
            VectoConfig.DipSurgeProfileDuration = TimeSpan.FromSeconds(DipSurgeProfileSeconds.Value);
            // PhasorEnabled is always written as false, regardless of the loaded value.
            VectoConfig.PhasorEnabled = false;
            VectoConfig.ImpulseEnabled = ImpulseEnabled;
            VectoConfig.ImpulseThresholdMultiplierForDeclaredVoltage = ImpulseThresholdMultiplierForDeclaredVoltage.Value;

            VectoConfig.RelaysEnabled = RelaysEnabled;

            // Mirrors the relay reads in ReadFromConfig. The thresholds use .Value, so each must
            // hold a number.
            VectoConfig.Relays[index1].OpenByDefault = Relay1OpenByDefault;
            VectoConfig.Relays[index1].ToggleOnDipSurgeEvent = Relay1ToggleOnDipSurgeEvent;
            VectoConfig.Relays[index1].ToggleOnThdEvent = Relay1ToggleOnThdEvent;
            VectoConfig.Relays[index1].ToggleOnUnbalanceEvent = Relay1ToggleOnUnbalanceEvent;
            VectoConfig.Relays[index1].ToggleOnRegulationEvent = Relay1ToggleOnRegulationEvent;
            VectoConfig.Relays[index1].ThdThresholdPct = Relay1ThdThresholdPct.Value;
            VectoConfig.Relays[index1].UnbalanceThresholdPct = Relay1UnbalanceThresholdPct.Value;
            VectoConfig.Relays[index1].RegulationLowerThresholdPctDeclaredVoltage = Relay1RegulationLowerThresholdPctDeclaredVoltage.Value;
            VectoConfig.Relays[index1].RegulationUpperThresholdPctDeclaredVoltage = Relay1RegulationUpperThresholdPctDeclaredVoltage.Value;

            VectoConfig.Relays[index2].OpenByDefault = Relay2OpenByDefault;
            VectoConfig.Relays[index2].ToggleOnDipSurgeEvent = Relay2ToggleOnDipSurgeEvent;
            VectoConfig.Relays[index2].ToggleOnThdEvent = Relay2ToggleOnThdEvent;
            VectoConfig.Relays[index2].ToggleOnUnbalanceEvent = Relay2ToggleOnUnbalanceEvent;
            VectoConfig.Relays[index2].ToggleOnRegulationEvent = Relay2ToggleOnRegulationEvent;
            VectoConfig.Relays[index2].ThdThresholdPct = Relay2ThdThresholdPct.Value;
            VectoConfig.Relays[index2].UnbalanceThresholdPct = Relay2UnbalanceThresholdPct.Value;
            VectoConfig.Relays[index2].RegulationLowerThresholdPctDeclaredVoltage = Relay2RegulationLowerThresholdPctDeclaredVoltage.Value;
            VectoConfig.Relays[index2].RegulationUpperThresholdPctDeclaredVoltage = Relay2RegulationUpperThresholdPctDeclaredVoltage.Value;

            // The legacy flag can only reach false through the confirmed path in
            // IsNotLegacyCompatible.
            VectoConfig.LegacyCompatible = LegacyCompatible;
            VectoConfig.VoltageLevel = VoltageLevel;

            VectoConfig.MeterPointName = MeterPointName;
            VectoConfig.MeterPointDescription = MeterPointDescription;

            // When ClearOtherMetadata is set, every metadata key is dropped, including ones not
            // shown on this screen. The eight known keys are then written back, so only they
            // survive.
            if (ClearOtherMetadata)
            {
                VectoConfig.Metadata.Clear();
            }

            // These key strings must match the ones read in ReadFromConfig. Changing one only here
            // would orphan the old entry into the "other fields" text.
            VectoConfig.Metadata["Template Name"] = MetadataTemplateName;
            VectoConfig.Metadata["MPK"] = MetadataMPK;
            VectoConfig.Metadata["Substation"] = MetadataSubstation;
            VectoConfig.Metadata["VT Connection Point"] = MetadataVTConnectionPoint;
            VectoConfig.Metadata["Panel"] = MetadataPanel;
            VectoConfig.Metadata["Contact Person"] = MetadataContactPerson;
            VectoConfig.Metadata["Contact Number"] = MetadataContactNumber;
            VectoConfig.Metadata["Auxilary Supply"] = MetadataAuxilarySupply;
        }

        private IList<Tuple<int, string>> CreateVoltageLevels()
        {
            // A separate converter with the volt unit is used here, so the labels read as volts
            // rather than hertz.
            var converter = new EngineeringUnitsConverter { Unit = ApplicationStrings.Volt };
            return Osprey.Common.DataContracts.Constants.VoltageLevels.Select(e =>
                                                      {
                                                          var tuple = e != -1 ? converter.ConvertToStrings(e) : Tuple.Create(ApplicationStrings.VoltageLevelOther, String.Empty, String.Empty);
                                                          // Strips trailing zeros and a trailing point from
                                                          // the number part, so "11.000" plus "k" plus the
                                                          // unit reads "11 kV". The -1 entry becomes the
                                                          // localised "other" label instead.
                                                          return Tuple.Create(e, string.Format("{0} {1}{2}", tuple.Item1.Trim().TrimEnd('0').TrimEnd('.'), tuple.Item2, tuple.Item3).Trim());
                                                      }).ToList();
        }

        /// <summary>
        /// Called from the DeclaredVoltage, VoltageLevel and TopologyId setters. Item1 of the
        /// helper result is the display text and Item2 is the numeric difference tested below.
        /// </summary>
        private void SetVoltageDifferenceLabel()
        {
            var calculation = DataContractHelper.CalculateVoltageDifference(DeclaredVoltage, VoltageLevel, TopologyId);
            VoltageDifference = calculation.Item1;

            // A declared voltage more than 15 (in the units returned by the helper) away from the
            // nominal level marks the difference invalid. Commit then shows the alternative
            // warning dialog.
            if (Math.Abs(calculation.Item2) > 15.0)
            {
                IsDifferenceValid = false;
            }
            else
            {
                IsDifferenceValid = true;
            }
        }

        /// <summary>
        /// Called from the VTRatio, VoltageLevel and TopologyId setters. It recomputes the
        /// secondary voltage text and its validity from those three values.
        /// </summary>
        private void SetSecondaryVoltageLabel()
        {
            int vLevel = VoltageLevel;

            var calculation = DataContractHelper.CalculateSecondaryVoltage(vLevel, VTRatio, TopologyId);
            SecondaryVoltage = calculation.Item1;

            // A secondary voltage is accepted only strictly between 60 and 600. Exactly 60 or 600
            // is flagged invalid.
            if (Math.Abs(calculation.Item2) >= 600.0 || Math.Abs(calculation.Item2) <= 60.0)
            {
                IsSecondaryVoltageValid = false;
            }
            else
            {
                IsSecondaryVoltageValid = true;
            }
          
        }


        /// <summary>
        /// Description, declared voltage, VT ratio, template name and template description all use
        /// only the base required-value check.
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


        #region VectoConfig/MeterPoint Binding
        /// <summary>
        /// Each entry pairs a level number with its display text. The number is what VoltageLevel
        /// stores and WriteToConfig writes back.
        /// </summary>
        public BindableCollection<Tuple<int, string>> VoltageLevels { get; private set; }

        public BindableCollection<MeterPointTopology> Topologies { get; private set; }

        /// <summary>
        /// Raises the two radio properties and not its own name, because the view binds to
        /// IsLegacyCompatible and IsNotLegacyCompatible.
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

        public bool IsLegacyCompatible
        {
            get { return LegacyCompatible; }
            // This works like a radio button: only a true value is acted on. The false from the
            // partner button is ignored, so one button always stays selected.
            set
            {
                if (value == true)
                {
                    LegacyCompatible = true;
                }
            }
        }

        public bool IsNotLegacyCompatible
        {
            get { return !LegacyCompatible; }
            set
            {
                // Switching away from legacy compatibility needs confirmation. On cancel, both
                // radio properties are re-raised so the view snaps back to the unchanged value.
                if (value == true)
                {
                    // LegacyCompatible is set to false only in the first delegate. Until then the
                    // stored value is unchanged, and the second delegate re-raises the radio
                    // properties.
                    TelerikWindowManager.Confirm("Confirm Compatibility Change", "Changing the compatibility to 'Osprey Lite Only' will result in legacy applications to no longer be able to connect to this VectoGraph. Are you sure?",
                                                 delegate
                                                     {
                                                         LegacyCompatible = false;
                                                     },
                                                 delegate
                                                     {
                                                         NotifyOfPropertyChange(() => IsLegacyCompatible);
                                                         NotifyOfPropertyChange(() => IsNotLegacyCompatible);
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
                    NotifyOfPropertyChange(() => MeterSerialNumber);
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
                    NotifyOfPropertyChange(() => Firmware);
                }
            }
        }

        /// <summary>
        /// Holds local time converted in ReadFromConfig, or default(DateTime) when the
        /// configuration has no calibration date.
        /// </summary>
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
                    NotifyOfPropertyChange(() => CalibrationDate);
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
                    NotifyOfPropertyChange(() => CalibrationLocation);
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
                    NotifyOfPropertyChange(() => ConfigurationDate);
                }
            }
        }

        /// <summary>
        /// Raises only the two radio properties, IsMeasuredFrequency and IsInternalClock, which are
        /// what the view binds.
        /// </summary>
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
                    NotifyOfPropertyChange(() => IsMeasuredFrequency);
                    NotifyOfPropertyChange(() => IsInternalClock);
                }
            }
        }

        /// <summary>
        /// A changed ratio recomputes the secondary voltage label. A null ratio fails the required
        /// check, which DoCommit also relies on.
        /// </summary>
        [CustomValidation(typeof (VectoGraphConfigurationViewModel), "ValidateVtRatio13")]
        public float? VTRatio
        {
            get
            {
                return _VTRatio;
            }
            set
            {
                if (_VTRatio != value)
                {
                    _VTRatio = value;
                    NotifyOfPropertyChange(() => VTRatio);
                    SetSecondaryVoltageLabel();
                }
                // Validation runs even when the value is unchanged, so re-entering the same
                // invalid value still shows the error.
                Validate(value, () => VTRatio);
            }
        }

        /// <summary>
        /// A changed declared voltage recomputes the voltage difference, and through
        /// IsDifferenceValid that decides which confirmation Commit shows.
        /// </summary>
        [CustomValidation(typeof (VectoGraphConfigurationViewModel), "ValidateDeclaredVoltage")]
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
                    NotifyOfPropertyChange(() => DeclaredVoltage);
                    SetVoltageDifferenceLabel();
                }
                Validate(value, () => DeclaredVoltage);
            }
        }

        [CustomValidation(typeof (VectoGraphConfigurationViewModel), "ValidateTrendDiscardSeconds")]
        public int? TrendDiscardSeconds
        {
            get
            {
                return _trendDiscardSeconds;
            }
            set
            {
                if (_trendDiscardSeconds != value)
                {
                    // value.Value throws when the field is cleared to null, and the stored value
                    // is kept. Validate is never reached in that case.
                    _trendDiscardSeconds = value.Value;
                    NotifyOfPropertyChange(() => TrendDiscardSeconds);
                }
                Validate(value, () => TrendDiscardSeconds);
            }
        }

        /// <summary>
        /// Same pattern as TrendDiscardSeconds: the value is stored through .Value and then
        /// validated against the 0 to 100 range.
        /// </summary>
        [CustomValidation(typeof (VectoGraphConfigurationViewModel), "ValidateTrendDiscardPctDeclaredVoltage")]
        public double? TrendDiscardPctDeclaredVoltage
        {
            get
            {
                return _trendDiscardPctDeclaredVoltage;
            }
            set
            {
                if (_trendDiscardPctDeclaredVoltage != value)
                {
                    _trendDiscardPctDeclaredVoltage = value.Value;
                    NotifyOfPropertyChange(() => TrendDiscardPctDeclaredVoltage);
                }
                Validate(value, () => TrendDiscardPctDeclaredVoltage);
            }
        }

        /// <summary>
        /// A changed level recomputes both the voltage difference and the secondary voltage labels.
        /// Validate runs on every set, as in the other numeric properties.
        /// </summary>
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
                    SetVoltageDifferenceLabel();
                    SetSecondaryVoltageLabel();
                }
                Validate(value, () => VoltageLevel);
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
                    NotifyOfPropertyChange(() => MeterPointName);
                }
            }
        }

        [CustomValidation(typeof (VectoGraphConfigurationViewModel), "ValidateDescription")]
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
                    NotifyOfPropertyChange(() => MeterPointDescription);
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
        /// Read by Commit to choose the confirmation dialog. Only SetVoltageDifferenceLabel sets it
        /// in this class.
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

        /// <summary>
        /// Is50Hertz and Is60Hertz are a radio pair over SupplyFrequency. Only a true value changes
        /// the frequency, and the SupplyFrequency setter re-raises both.
        /// </summary>
        public bool Is50Hertz
        {
            get { return SupplyFrequency == SupplyFrequenciesEnum.Hertz50; }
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
            get { return SupplyFrequency == SupplyFrequenciesEnum.Hertz60; }
            set
            {
                if (value)
                {
                    SupplyFrequency = SupplyFrequenciesEnum.Hertz60;
                }
            }
        }

        /// <summary>
        /// Raises IsStar and IsDelta for the radio buttons and recomputes both voltage labels,
        /// which depend on the topology.
        /// </summary>
        public int TopologyId
        {
            get { return _topologyId; }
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

        public bool IsMeasuredFrequency
        {
            get { return TimeFromFrequency; }
            set
            {
                if (value == true)
                {
                    TimeFromFrequency = true;
                }
            }
        }

        public bool IsInternalClock
        {
            get { return !TimeFromFrequency; }
            set
            {
                if (value == true)
                {
                    TimeFromFrequency = false;
                }
            }
        }

        /// <summary>
        /// Topology 1 reads as star and 2 as delta, matching the ids LoadMetaDataAsync keeps in
        /// Topologies.
        /// </summary>
        public bool IsStar
        {
            get
            {
                return TopologyId == 1;
            }
            set
            {
                if (value == true)
                {
                    TopologyId = 1;
                }
            }
        }

        public bool IsDelta
        {
            get
            {
                return TopologyId == 2;
            }
            set
            {
                if (value == true)
                {
                    TopologyId = 2;
                }
            }
        }

        /// <summary>
        /// Raises MetadataOtherFields so the preview of the other-metadata text empties or returns
        /// as soon as the box is ticked or cleared.
        /// </summary>
        public bool ClearOtherMetadata
        {
            get
            {
                return _clearOtherMetadata;
            }
            set
            {
                if (_clearOtherMetadata != value)
                {
                    _clearOtherMetadata = value;
                    NotifyOfPropertyChange(() => MetadataOtherFields);
                }
            }
        }

        /// <summary>
        /// While ClearOtherMetadata is set, this shows empty to preview the effect. The stored text
        /// is kept, so unticking the box restores it.
        /// </summary>
        public string MetadataOtherFields
        {
            get
            {
                if (ClearOtherMetadata)
                    return "";
                else
                    return _metaDataOtherFields;

            }
            set
            {
                if (_metaDataOtherFields != value)
                {
                    _metaDataOtherFields = value;
                    NotifyOfPropertyChange(() => MetadataOtherFields);
                }
            }
        }

        /// <summary>
        /// Each of the eight metadata properties maps to one dictionary key, read in ReadFromConfig
        /// and written in WriteToConfig.
        /// </summary>
        public string MetadataTemplateName
        {
            get { return _metaDataTemplateName; }
            set
            {
                if (_metaDataTemplateName != value)
                {
                    _metaDataTemplateName = value;
                    NotifyOfPropertyChange(() => MetadataTemplateName);
                }
            }
        }

        public string MetadataMPK
        {
            get { return _metaDataMPK; }
            set
            {
                if (_metaDataMPK != value)
                {
                    _metaDataMPK = value;
                    NotifyOfPropertyChange(() => MetadataMPK);
                }
            }
        }

        public string MetadataSubstation
        {
            get { return _metaDataSubstation; }
            set
            {
                if (_metaDataSubstation != value)
                {
                    _metaDataSubstation = value;
                    NotifyOfPropertyChange(() => MetadataSubstation);
                }
            }
        }

        public string MetadataVTConnectionPoint
        {
            get { return _metaDataVTConnectionPoint; }
            set
            {
                if (_metaDataVTConnectionPoint != value)
                {
                    _metaDataVTConnectionPoint = value;
                    NotifyOfPropertyChange(() => MetadataVTConnectionPoint);
                }
            }
        }

        public string MetadataPanel
        {
            get { return _metaDataPanel; }
            set
            {
                if (_metaDataPanel != value)
                {
                    _metaDataPanel = value;
                    NotifyOfPropertyChange(() => MetadataPanel);
                }
            }
        }

        public string MetadataContactPerson
        {
            get { return _metaDataContactPerson; }
            set
            {
                if (_metaDataContactPerson != value)
                {
                    _metaDataContactPerson = value;
                    NotifyOfPropertyChange(() => MetadataContactPerson);
                }
            }
        }

        public string MetadataContactNumber
        {
            get { return _metaDataContactNumber; }
            set
            {
                if (_metaDataContactNumber != value)
                {
                    _metaDataContactNumber = value;
                    NotifyOfPropertyChange(() => MetadataContactNumber);
                }
            }
        }

        public string MetadataAuxilarySupply
        {
            get { return _metaDataAuxilarySupply; }
            set
            {
                if (_metaDataAuxilarySupply != value)
                {
                    _metaDataAuxilarySupply = value;
                    NotifyOfPropertyChange(() => MetadataAuxilarySupply);
                }
            }
        }

        /// <summary>
        /// Private backing for the Is50Hertz and Is60Hertz radio pair. ReadFromConfig and
        /// WriteToConfig move it to and from VectoConfig.Frequency.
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
        #endregion

        #region Dip/Surge, Impulse, and Relay properties
        /// <summary>
        /// The lower dip and surge threshold is checked against the bounds 0 and 100, as a
        /// percentage of the declared voltage.
        /// </summary>
        public static ValidationResult ValidateDipSurgeLowerThresholdPctDeclaredVoltage(double? value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateValueIsExclusiveInRange((float?)value, 0, 100, true, context.MemberName);
        }

        /// <summary>
        /// The upper threshold is checked against the bound 100, so it sits above the declared
        /// voltage while the lower one sits below.
        /// </summary>
        public static ValidationResult ValidateDipSurgeUpperThresholdPctDeclaredVoltage(double? value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateValueIsGreaterThan((float?)value, 100, true, context.MemberName);
        }

        public static ValidationResult ValidateDipSurgeMovingThresholdMaxPctDeclaredVoltage(double? value, ValidationContext context)
        {
            // The limits are inclusive, from 0 to 99.99. Lower and relay regulation thresholds use
            // exclusive ranges around 100 instead.
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateValueIsInclusiveInRange((float?)value, 0, 99.99f, true, context.MemberName);
        }

        public static ValidationResult ValidateDipSurgeProfileSeconds(double? value, ValidationContext context)
        {
            // Profile length must be from 0.1 to 3 seconds inclusive.
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateValueIsInclusiveInRange((float?)value, 0.1f, 3, true, context.MemberName);
        }
        /// <summary>
        /// The impulse multiplier is checked inclusively from 1 to 10, so both 1 and 10 themselves
        /// pass.
        /// </summary>
        public static ValidationResult ValidateImpulseThresholdMultiplierForDeclaredVoltage(double? value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateValueIsInclusiveInRange((float?)value, 1, 10, true, context.MemberName);
        }

        /// <summary>
        /// IsFixed and IsMoving form a radio pair over DipSurgeMovingThreshold. Only a true value
        /// is acted on, and the setter of DipSurgeMovingThreshold re-raises both.
        /// </summary>
        public bool IsFixed
        {
            get { return !DipSurgeMovingThreshold; }
            set
            {
                if (value)
                {
                    DipSurgeMovingThreshold = false;
                }
            }
        }

        public bool IsMoving
        {
            get { return DipSurgeMovingThreshold; }
            set
            {
                if (value)
                {
                    DipSurgeMovingThreshold = true;
                }
            }
        }

        public bool DipSurgeEnabled
        {
            get { return _dipSurgeEnabled; }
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
        /// Stores through .Value and then validates, as the other nullable numeric properties do.
        /// </summary>
        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateDipSurgeLowerThresholdPctDeclaredVoltage")]
        public double? DipSurgeLowerThresholdPctDeclaredVoltage
        {
            get
            {
                return _dipSurgeLowerThresholdPctDeclaredVoltage;
            }
            set
            {
                if (_dipSurgeLowerThresholdPctDeclaredVoltage != value)
                {
                    _dipSurgeLowerThresholdPctDeclaredVoltage = value.Value;
                    NotifyOfPropertyChange(() => DipSurgeLowerThresholdPctDeclaredVoltage);
                }
                Validate(value, () => DipSurgeLowerThresholdPctDeclaredVoltage);
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateDipSurgeUpperThresholdPctDeclaredVoltage")]
        public double? DipSurgeUpperThresholdPctDeclaredVoltage
        {
            get
            {
                return _dipSurgeUpperThresholdPctDeclaredVoltage;
            }
            set
            {
                if (_dipSurgeUpperThresholdPctDeclaredVoltage != value)
                {
                    _dipSurgeUpperThresholdPctDeclaredVoltage = value.Value;
                    NotifyOfPropertyChange(() => DipSurgeUpperThresholdPctDeclaredVoltage);
                }
                Validate(value, () => DipSurgeUpperThresholdPctDeclaredVoltage);
            }
        }

        public bool DipSurgeMovingThreshold
        {
            get { return _dipSurgeMovingThreshold; }
            set
            {
                if (_dipSurgeMovingThreshold != value)
                {
                    _dipSurgeMovingThreshold = value;
                    NotifyOfPropertyChange(() => DipSurgeMovingThreshold);
                    NotifyOfPropertyChange(() => IsFixed);
                    NotifyOfPropertyChange(() => IsMoving);
                }
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateDipSurgeMovingThresholdMaxPctDeclaredVoltage")]
        public double? DipSurgeMovingThresholdMaxPctDeclaredVoltage
        {
            get
            {
                return _dipSurgeMovingThresholdMaxPctDeclaredVoltage;
            }
            set
            {
                if (_dipSurgeMovingThresholdMaxPctDeclaredVoltage != value)
                {
                    _dipSurgeMovingThresholdMaxPctDeclaredVoltage = value.Value;
                    NotifyOfPropertyChange(() => DipSurgeMovingThresholdMaxPctDeclaredVoltage);
                }
                Validate(value, () => DipSurgeMovingThresholdMaxPctDeclaredVoltage);
            }
        }

        public bool DipSurgeProfilesEnabled
        {
            get { return _dipSurgeProfilesEnabled; }
            set
            {
                if (_dipSurgeProfilesEnabled != value)
                {
                    _dipSurgeProfilesEnabled = value;
                    NotifyOfPropertyChange(() => DipSurgeProfilesEnabled);
                }
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateDipSurgeProfileSeconds")]
        public double? DipSurgeProfileSeconds
        {
            get
            {
                return _dipSurgeProfileSeconds;
            }
            set
            {
                if (_dipSurgeProfileSeconds != value)
                {
                    _dipSurgeProfileSeconds = value.Value;
                    NotifyOfPropertyChange(() => DipSurgeProfileSeconds);
                }
                Validate(value, () => DipSurgeProfileSeconds);
            }
        }


        public bool ImpulseEnabled
        {
            get { return _impulseEnabled; }
            set
            {
                if (_impulseEnabled != value)
                {
                    _impulseEnabled = value;
                    NotifyOfPropertyChange(() => ImpulseEnabled);
                }
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateImpulseThresholdMultiplierForDeclaredVoltage")]
        public double? ImpulseThresholdMultiplierForDeclaredVoltage
        {
            get
            {
                return _impulseThresholdMultiplierForDeclaredVoltage;
            }
            set
            {
                if (_impulseThresholdMultiplierForDeclaredVoltage != value)
                {
                    _impulseThresholdMultiplierForDeclaredVoltage = value.Value;
                    NotifyOfPropertyChange(() => ImpulseThresholdMultiplierForDeclaredVoltage);
                }
                Validate(value, () => ImpulseThresholdMultiplierForDeclaredVoltage);
            }
        }
        /// <summary>
        /// The relay THD and unbalance thresholds use the same greater-than-or-equal check against
        /// 0, so 0 itself passes.
        /// </summary>
        public static ValidationResult ValidateRelayThdThresholdPct(double? value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateValueIsGreaterThanOrEqual((float?)value, 0, true, context.MemberName);
        }

        public static ValidationResult ValidateRelayUnbalanceThresholdPct(double? value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateValueIsGreaterThanOrEqual((float?)value, 0, true, context.MemberName);
        }

        /// <summary>
        /// The relay lower regulation threshold uses the same 0 to 100 exclusive range as the dip
        /// and surge lower threshold.
        /// </summary>
        public static ValidationResult ValidateRelayRegulationLowerThresholdPctDeclaredVoltage(double? value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateValueIsExclusiveInRange((float?)value, 0, 100, true, context.MemberName);
        }

        public static ValidationResult ValidateRelayRegulationUpperThresholdPctDeclaredVoltage(double? value, ValidationContext context)
        {
            // The upper regulation threshold must lie strictly between 100 and 200 percent of the
            // declared voltage.
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateValueIsExclusiveInRange((float?)value, 100, 200, true, context.MemberName);
        }

        /// <summary>
        /// Master switch for both relays, copied to and from VectoConfig.RelaysEnabled.
        /// </summary>
        public bool RelaysEnabled
        {
            get { return _relaysEnabled; }
            set
            {
                if (_relaysEnabled != value)
                {
                    _relaysEnabled = value;
                    NotifyOfPropertyChange(() => RelaysEnabled);
                }
            }
        }

        /// <summary>
        /// Besides its own name, this raises Relay1Open and Relay1Close so both radio buttons
        /// follow the new value.
        /// </summary>
        public bool Relay1OpenByDefault
        {
            get { return _relaysOpenByDefault[index1]; }
            set
            {
                if (_relaysOpenByDefault[index1] != value)
                {
                    _relaysOpenByDefault[index1] = value;
                    NotifyOfPropertyChange(() => Relay1OpenByDefault);
                    NotifyOfPropertyChange(() => Relay1Open);
                    NotifyOfPropertyChange(() => Relay1Close);
                }
            }
        }

        /// <summary>
        /// Reads true when Relay1OpenByDefault is false, and Relay1Close reads true when it is
        /// true. Setting either one to true writes the matching OpenByDefault value.
        /// </summary>
        public bool Relay1Open
        {
            get { return Relay1OpenByDefault == false; }
            set
            {
                if (value == true)
                {
                    Relay1OpenByDefault = false;
                }
            }
        }

        public bool Relay1Close
        {
            get { return Relay1OpenByDefault == true; }
            set
            {
                if (value == true)
                {
                    Relay1OpenByDefault = true;
                }
            }
        }

        public bool Relay1ToggleOnDipSurgeEvent
        {
            get { return _relaysToggleOnDipSurgeEvent[index1]; }
            set
            {
                if (_relaysToggleOnDipSurgeEvent[index1] != value)
                {
                    _relaysToggleOnDipSurgeEvent[index1] = value;
                    NotifyOfPropertyChange(() => Relay1ToggleOnDipSurgeEvent);
                }
            }
        }

        public bool Relay1ToggleOnThdEvent
        {
            get { return _relaysToggleOnThdEvent[index1]; }
            set
            {
                if (_relaysToggleOnThdEvent[index1] != value)
                {
                    _relaysToggleOnThdEvent[index1] = value;
                    NotifyOfPropertyChange(() => Relay1ToggleOnThdEvent);
                }
            }
        }

        public bool Relay1ToggleOnUnbalanceEvent
        {
            get { return _relaysToggleOnUnbalanceEvent[index1]; }
            set
            {
                if (_relaysToggleOnUnbalanceEvent[index1] != value)
                {
                    _relaysToggleOnUnbalanceEvent[index1] = value;
                    NotifyOfPropertyChange(() => Relay1ToggleOnUnbalanceEvent);
                }
            }
        }

        public bool Relay1ToggleOnRegulationEvent
        {
            get { return _relaysToggleOnRegulationEvent[index1]; }
            set
            {
                if (_relaysToggleOnRegulationEvent[index1] != value)
                {
                    _relaysToggleOnRegulationEvent[index1] = value;
                    NotifyOfPropertyChange(() => Relay1ToggleOnRegulationEvent);
                }
            }
        }

        /// <summary>
        /// Relay 1 thresholds are stored in slot index1 of the shared arrays and validated with the
        /// relay validators declared above.
        /// </summary>
        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateRelayThdThresholdPct")]
        public double? Relay1ThdThresholdPct
        {
            get
            {
                return _relaysThdThresholdPct[index1];
            }
            set
            {
                if (_relaysThdThresholdPct[index1] != value)
                {
                    _relaysThdThresholdPct[index1] = value.Value;
                    NotifyOfPropertyChange(() => Relay1ThdThresholdPct);
                }
                Validate(value, () => Relay1ThdThresholdPct);
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateRelayUnbalanceThresholdPct")]
        public double? Relay1UnbalanceThresholdPct
        {
            get
            {
                return _relaysUnbalanceThresholdPct[index1];
            }
            set
            {
                if (_relaysUnbalanceThresholdPct[index1] != value)
                {
                    _relaysUnbalanceThresholdPct[index1] = value.Value;
                    NotifyOfPropertyChange(() => Relay1UnbalanceThresholdPct);
                }
                Validate(value, () => Relay1UnbalanceThresholdPct);
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateRelayRegulationLowerThresholdPctDeclaredVoltage")]
        public double? Relay1RegulationLowerThresholdPctDeclaredVoltage
        {
            get
            {
                return _relaysRegulationLowerThresholdPctDeclaredVoltage[index1];
            }
            set
            {
                if (_relaysRegulationLowerThresholdPctDeclaredVoltage[index1] != value)
                {
                    _relaysRegulationLowerThresholdPctDeclaredVoltage[index1] = value.Value;
                    NotifyOfPropertyChange(() => Relay1RegulationLowerThresholdPctDeclaredVoltage);
                }
                Validate(value, () => Relay1RegulationLowerThresholdPctDeclaredVoltage);
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateRelayRegulationUpperThresholdPctDeclaredVoltage")]
        public double? Relay1RegulationUpperThresholdPctDeclaredVoltage
        {
            get
            {
                return _relaysRegulationUpperThresholdPctDeclaredVoltage[index1];
            }
            set
            {
                if (_relaysRegulationUpperThresholdPctDeclaredVoltage[index1] != value)
                {
                    _relaysRegulationUpperThresholdPctDeclaredVoltage[index1] = value.Value;
                    NotifyOfPropertyChange(() => Relay1RegulationUpperThresholdPctDeclaredVoltage);
                }
                Validate(value, () => Relay1RegulationUpperThresholdPctDeclaredVoltage);
            }
        }

        /// <summary>
        /// Relay 2 repeats the relay 1 properties, using slot index2 of the same arrays and the
        /// same validators.
        /// </summary>
        public bool Relay2OpenByDefault
        {
            get { return _relaysOpenByDefault[index2]; }
            set
            {
                if (_relaysOpenByDefault[index2] != value)
                {
                    _relaysOpenByDefault[index2] = value;
                    NotifyOfPropertyChange(() => Relay2OpenByDefault);
                    NotifyOfPropertyChange(() => Relay2Open);
                    NotifyOfPropertyChange(() => Relay2Close);
                }
            }
        }

        public bool Relay2Open
        {
            get { return Relay2OpenByDefault == false; }
            set
            {
                if (value == true)
                {
                    Relay2OpenByDefault = false;
                }
            }
        }

        public bool Relay2Close
        {
            get { return Relay2OpenByDefault == true; }
            set
            {
                if (value == true)
                {
                    Relay2OpenByDefault = true;
                }
            }
        }

        public bool Relay2ToggleOnDipSurgeEvent
        {
            get { return _relaysToggleOnDipSurgeEvent[index2]; }
            set
            {
                if (_relaysToggleOnDipSurgeEvent[index2] != value)
                {
                    _relaysToggleOnDipSurgeEvent[index2] = value;
                    NotifyOfPropertyChange(() => Relay2ToggleOnDipSurgeEvent);
                }
            }
        }

        public bool Relay2ToggleOnThdEvent
        {
            get { return _relaysToggleOnThdEvent[index2]; }
            set
            {
                if (_relaysToggleOnThdEvent[index2] != value)
                {
                    _relaysToggleOnThdEvent[index2] = value;
                    NotifyOfPropertyChange(() => Relay2ToggleOnThdEvent);
                }
            }
        }

        public bool Relay2ToggleOnUnbalanceEvent
        {
            get { return _relaysToggleOnUnbalanceEvent[index2]; }
            set
            {
                if (_relaysToggleOnUnbalanceEvent[index2] != value)
                {
                    _relaysToggleOnUnbalanceEvent[index2] = value;
                    NotifyOfPropertyChange(() => Relay2ToggleOnUnbalanceEvent);
                }
            }
        }

        public bool Relay2ToggleOnRegulationEvent
        {
            get { return _relaysToggleOnRegulationEvent[index2]; }
            set
            {
                if (_relaysToggleOnRegulationEvent[index2] != value)
                {
                    _relaysToggleOnRegulationEvent[index2] = value;
                    NotifyOfPropertyChange(() => Relay2ToggleOnRegulationEvent);
                }
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateRelayThdThresholdPct")]
        public double? Relay2ThdThresholdPct
        {
            get
            {
                return _relaysThdThresholdPct[index2];
            }
            set
            {
                if (_relaysThdThresholdPct[index2] != value)
                {
                    _relaysThdThresholdPct[index2] = value.Value;
                    NotifyOfPropertyChange(() => Relay2ThdThresholdPct);
                }
                Validate(value, () => Relay2ThdThresholdPct);
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateRelayUnbalanceThresholdPct")]
        public double? Relay2UnbalanceThresholdPct
        {
            get
            {
                return _relaysUnbalanceThresholdPct[index2];
            }
            set
            {
                if (_relaysUnbalanceThresholdPct[index2] != value)
                {
                    _relaysUnbalanceThresholdPct[index2] = value.Value;
                    NotifyOfPropertyChange(() => Relay2UnbalanceThresholdPct);
                }
                Validate(value, () => Relay2UnbalanceThresholdPct);
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateRelayRegulationLowerThresholdPctDeclaredVoltage")]
        public double? Relay2RegulationLowerThresholdPctDeclaredVoltage
        {
            get
            {
                return _relaysRegulationLowerThresholdPctDeclaredVoltage[index2];
            }
            set
            {
                if (_relaysRegulationLowerThresholdPctDeclaredVoltage[index2] != value)
                {
                    _relaysRegulationLowerThresholdPctDeclaredVoltage[index2] = value.Value;
                    NotifyOfPropertyChange(() => Relay2RegulationLowerThresholdPctDeclaredVoltage);
                }
                Validate(value, () => Relay2RegulationLowerThresholdPctDeclaredVoltage);
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateRelayRegulationUpperThresholdPctDeclaredVoltage")]
        public double? Relay2RegulationUpperThresholdPctDeclaredVoltage
        {
            get
            {
                return _relaysRegulationUpperThresholdPctDeclaredVoltage[index2];
            }
            set
            {
                if (_relaysRegulationUpperThresholdPctDeclaredVoltage[index2] != value)
                {
                    _relaysRegulationUpperThresholdPctDeclaredVoltage[index2] = value.Value;
                    NotifyOfPropertyChange(() => Relay2RegulationUpperThresholdPctDeclaredVoltage);
                }
                Validate(value, () => Relay2RegulationUpperThresholdPctDeclaredVoltage);
            }
        }
        #endregion

        #region Template Type/Name/Desc/Methods
        /// <summary>
        /// ValidateTemplateName requires a value, so an empty name is reported as an error and not
        /// stored.
        /// </summary>
        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateTemplateName")]
        public string TemplateName
        {
            get
            {
                return _templateName;

            }
            set
            {
                // An invalid name is validated but not stored, and CanSaveTemplate is not raised.
                // The property keeps its last valid value.
                if (Validate(value, () => TemplateName) && (_templateName != value))
                {
                    _templateName = value;
                    NotifyOfPropertyChange(()=>TemplateName);
                    NotifyOfPropertyChange(() => CanSaveTemplate);
                }
                
            }
        }

        /// <summary>
        /// No validation and no equality test: every set stores the value and raises the change.
        /// SaveTemplate does not send it.
        /// </summary>
        public string TemplateType
        {
            get
            {
                return _templateType;
            }
            set
            {
                    _templateType = value;
                    NotifyOfPropertyChange(() => TemplateType);
            }
        }

        [CustomValidation(typeof(VectoGraphConfigurationViewModel), "ValidateTemplateDescription")]
        public string TemplateDescription
        {
            get
            {
                return _templateDescription;

            }
            set
            {
                if (Validate(value, () => TemplateDescription) && (_templateDescription != value))
                {
                    _templateDescription = value;
                    NotifyOfPropertyChange(() => TemplateDescription);
                    NotifyOfPropertyChange(() => CanSaveTemplate);
                }

            }
        }
        /// <summary>
        /// Mirrors IsValid, so in template mode it depends on validation alone. It is re-raised by
        /// NotifyButtons and by the name and description setters.
        /// </summary>
        public bool CanSaveTemplate
        {
            get { return this.IsValid;}
        }

        /// <summary>
        /// Saves the edited template by deleting the stored one and inserting it again under the
        /// current name and description. If the insert fails, the template is left deleted, so a name
        /// already used by another template is refused before anything is deleted.
        /// </summary>
        public IEnumerable<IResult> SaveTemplate()
		{
                // VectoConfig is updated from the screen before the duplicate check, so the edits
                // are kept in it even when the save is refused.
                WriteToConfig();

                // A clash means another template, with a different MeteringConfigID, already uses
                // this name. Keeping the template's own unchanged name passes the check.
                if (_templatesVM.Templates.Any(t => t.MeteringConfigID != _currentTemplate.MeteringConfigID && t.TemplateName == TemplateName))
                {
                    TelerikWindowManager.Alert(ApplicationStrings.Error,
                                               string.Format(ApplicationStrings.ConfigSaveTemplate_DuplicateName, TemplateName),
                                               ApplicationStrings.OkButton);
                    yield break;
                }

                DisableControls();

                BusyMessage = ApplicationStrings.TemplateSaving;
                BusyWatcher.AddWatch(false, 20000);

                Exception error = null;
                
                // _currentTemplate is set only by FetchTemplateConfig, so this needs a template to
                // have been fetched first.
                var deleteResult = new WebServiceResult(s => s.DeleteMeteringTemplate(_currentTemplate.MeteringConfigID), e => error = e.Error);
                yield return deleteResult;

                // If the delete fails, the old template is kept and nothing is inserted.
                if (!ErrorHelper.EnsureExecuteOK(error))
                {
                    BusyWatcher.RemoveWatch();
                    EnableControls();
                    yield break;
                }

                // The new name and description are written onto _currentTemplate, which is the
                // header sent with the insert below.
                if (_currentTemplate.TemplateName != TemplateName)
                {
                    _currentTemplate.TemplateName = TemplateName;
                }

                if (_currentTemplate.TemplateDescription != TemplateDescription)
                {
                    _currentTemplate.TemplateDescription = TemplateDescription;
                }

                // The insert sends VectoConfig itself rather than a copy, and
                // SaveTemplateCompleted handles its result.
                var insertResult = new WebServiceResult(s => s.InsertMeteringTemplateForVecto(VectoConfig, _currentTemplate), SaveTemplateCompleted);
                yield return insertResult;
		}

        /// <summary>
        /// Runs when the insert completes, on success or failure. It removes the busy watch added
        /// in SaveTemplate and re-enables the selector controls.
        /// </summary>
        private void SaveTemplateCompleted(AsyncCompletedEventArgs e)
        {
            BusyWatcher.RemoveWatch();
            EnableControls();

            if (ErrorHelper.EnsureExecuteOK(e.Error))
            {
                TelerikWindowManager.Alert(ApplicationStrings.Information,
                                           ApplicationStrings.ConfigSaveTemplate_Success,
                                           ApplicationStrings.OkButton);
            }

            // Selects the saved template by default in the selector.
            _templatesVM.GetTemplates(_currentTemplate.TemplateName);
        }

        /// <summary>
        /// Needs a prior FetchTemplateConfig, since _currentTemplate is null until then.
        /// </summary>
        public void RevertTemplate()
        {
            // Reloads the last fetched template, discarding unsaved template edits.
            FetchTemplateConfig(_currentTemplate);
        }

        /// <summary>
        /// Static entry points that the CustomValidation attributes on TemplateName and
        /// TemplateDescription point at. Each forwards to the required-value check for its member.
        /// </summary>
        public static ValidationResult ValidateTemplateName(string value, ValidationContext context)
        {
                return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateTemplateName(value, context.MemberName);
        }

        public static ValidationResult ValidateTemplateDescription(string value, ValidationContext context)
        {
            return (context.ObjectInstance as VectoGraphConfigurationViewModel).ValidateTemplateDescription(value, context.MemberName);
        }
        private ValidationResult ValidateTemplateName(string value, string propertyName)
        {
            return ValidateValueIsRequired(value, propertyName);
        }

        private ValidationResult ValidateTemplateDescription(string value, string propertyName)
        {
            return ValidateValueIsRequired(value, propertyName);
        }
       
        #endregion
    }
}
