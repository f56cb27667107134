/*
 * Drives the instrument-management screen: it shows a diagnostic table built from an instrument's
 * status reply and sends remote commands and settings to the instrument or to a set of online
 * meters. Most actions share one flow: open a dialog or a confirmation, and on success set
 * BusyMessage, add a busy watch and disable the workspace's selector and control panes. It then
 * starts an asynchronous service call whose callback re-enables the panes, removes the watch and
 * shows an alert when EnsureExecuteOK reports success. The active meter is read from the shared
 * MeterPointRegistry each time a call runs. Any change on that registry clears the diagnostics and
 * refreshes every computed flag.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Common.Silverlight.Extensions;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Other;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Services;
using Osprey.Common.Framework;
using Osprey.Light.Client.Features.Templates;

#endregion

namespace Osprey.Light.Client.Features.Communication
{
    /// <summary>
    /// Exported to MEF under the contract name "ManageInstrument.Detail", and NonShared, so each
    /// import gets its own instance with its own busy state and its own references to the panes.
    /// </summary>
    [Export("ManageInstrument.Detail", typeof(ManageInstrumentViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ManageInstrumentViewModel : Screen
    {
        #region Fields

        /// <summary>
        /// Rows of the diagnostic table; the InstrumentStatusInfo setter clears and refills this
        /// same collection, so bound views see item changes without the property itself being
        /// replaced.
        /// </summary>
        private ObservableCollection<DiagnosticModel> _diagnosticInfo = new ObservableCollection<DiagnosticModel>();
        /// <summary>
        /// Shared registry whose ActiveMeter is read at the moment each command runs, not captured
        /// when the screen opens.
        /// </summary>
        private MeterPointRegistry _meterPointRegistry;
        private IBusyWatcher _busyWatcher;
        private bool _overrideValidTime;
        private bool _factoryReset;
        private string _busyMessage;
        /// <summary>
        /// Holds the legacy time-lag text shown for legacy instruments; it is reset to an empty
        /// string before each new request and filled in by GetLegacyInstrumentTimeLag.
        /// </summary>
        private string _legacyInstrumentTimeLag;
        /// <summary>
        /// Selector and control panes of the active workspace, picked up in OnViewAttached; both
        /// stay null until a view is attached, which turns EnableControls and DisableControls into
        /// no-ops.
        /// </summary>
        private AddressableSelectorViewModel _addressableSelectorVM;
        private AddressableControlViewModel _addressableControlVM;
        private InstrumentStatusInfo _statusInfo;
        private bool _isDiagnosticInfoVisible;

        #endregion

        #region Constructors

        /// <summary>
        /// Wires the screen to the shared registry before anything else, so that a later change of
        /// the active meter resets the status shown here and refreshes the computed flags.
        /// </summary>
        [ImportingConstructor]
        public ManageInstrumentViewModel(
            MeterPointRegistry meterPointRegistry,
            IBusyWatcher busyWatcher,
            IEventAggregator eventAggregator)
        {
            MeterPointRegistry = meterPointRegistry;
            // The handler is attached to the shared registry's PropertyChanged event, so it runs
            // for every property the registry reports, not only for ActiveMeter.
            MeterPointRegistry.PropertyChanged += MeterPointRegistry_PropertyChanged;
            BusyWatcher = busyWatcher;
            // Registers this instance with the event aggregator using Caliburn.Micro's Subscribe.
            eventAggregator.Subscribe(this);
            DisplayName = ApplicationStrings.NavBar_Item_ManageInstrument;
        }

        /// <summary>
        /// Supplied by property import after construction, so it must not be used inside the
        /// constructor; IsNextGenWindowsAuthenticated reads it.
        /// </summary>
        [Import]
        public OspreyAuthenticationService AuthenticationService { get; set; }

        #endregion

        #region Public properties

        /// <summary>
        /// Text of the legacy instrument's time lag, such as "00:00:05 (lagging)", set by
        /// GetLegacyInstrumentTimeLag.
        /// </summary>
        public string LegacyInstrumentTimeLag
        {
            get { return _legacyInstrumentTimeLag; }
            set
            {
                // Compares through value.Equals, so the incoming value must not be null; the code
                // in this class only ever assigns strings.
                if (!value.Equals(_legacyInstrumentTimeLag))
                {
                    _legacyInstrumentTimeLag = value;
                    NotifyOfPropertyChange(() => LegacyInstrumentTimeLag);
                }
            }
        }

        /// <summary>
        /// True only when the active meter is both legacy and connected; with no active meter
        /// IsLegacyInstrument is false, so this is false too.
        /// </summary>
        public bool IsLegacyInstrumentAndConnected
        {
            get { return IsLegacyInstrument && IsInstrumentConnected; }
        }

        public bool IsLegacyInstrument
        {
            get { return !IsNextGenInstrument; }
        }

        /// <summary>
        /// Defaults to true when there is no active meter: only an existing meter with
        /// IsLegacyInstrument set makes this false. For example, ActiveMeter null gives true, and a
        /// legacy meter gives false.
        /// </summary>
        public bool IsNextGenInstrument
        {
            get
            {
                if (MeterPointRegistry.ActiveMeter != null && MeterPointRegistry.ActiveMeter.IsLegacyInstrument)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Setting this rebuilds DiagnosticInfo from scratch: the rows are cleared first, and new
        /// rows are added only for a non-null value. Assigning null therefore empties the table but
        /// leaves IsDiagnosticInfoVisible as it was; MeterPointRegistry_PropertyChanged hides the
        /// table separately.
        /// </summary>
        public InstrumentStatusInfo InstrumentStatusInfo
        {
            get { return _statusInfo; }
            set
            {
                _statusInfo = value;
                DiagnosticInfo.Clear();
                if (_statusInfo != null)
                {
                    // First row pairs the PC's local clock with the instrument's reported time
                    // converted to local time, both as "yyyy-MM-dd HH:mm:ss", so that any drift
                    // can be read off directly.
                    var banner = string.Format("{0} | {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), _statusInfo.InstrumentTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_Time, banner));
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ValidTime, LocalizeBool(_statusInfo.HasValidTime)));
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_TimeSource, _statusInfo.TimeSource));
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_IsMeterAttachedA_Label_Content, LocalizeBool(_statusInfo.IsMeterAttachedA)));
                    // Reads ActiveMeter.MeterType without a null check, so a status value may only
                    // be assigned while a meter is active; only the OspreyVAA type gets the second
                    // meter-attached row.
                    switch (_meterPointRegistry.ActiveMeter.MeterType)
                    {
                        case MeterTypeEnum.OspreyVAA:
                            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_IsMeterAttachedB_Label_Content, LocalizeBool(_statusInfo.IsMeterAttachedB)));
                            break;
                    }
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_Storer, LocalizeBool(_statusInfo.IsStorerRunning)));
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_DatabasesOk, LocalizeBool(_statusInfo.IsDatabasesOk)));
                    // A negative drive usage is shown as the localized "deleting" text instead of
                    // a number; for example -1 shows that text while 42 shows "42".
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_DriveUsage, _statusInfo.DriveUsage < 0 ? ApplicationStrings.ManageInstrument_RequestStatus_DriveUsage_Deleting : _statusInfo.DriveUsage.ToString()));
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_BatteryCapacity, _statusInfo.BatteryRemainingCapacity.ToString()));
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_BatteryCharging, LocalizeBool(_statusInfo.IsBatteryCharging)));
                    // Optional values in the status reply are nullable; each of these rows is
                    // added only when the instrument reported that value, so the row count differs
                    // between instruments.
                    if (_statusInfo.IsMainsFailed != null)
                    {
                        // The reply reports mains failure, but the row is labelled as having mains
                        // supply, so the value is inverted: IsMainsFailed true is shown as False.
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_HasMainsSupply, LocalizeBool(!_statusInfo.IsMainsFailed.Value)));
                    }
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_Temerature, _statusInfo.Temperature.ToString()));
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_IPAddress, _statusInfo.IPAddress));
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_Firmware, _statusInfo.Firmware));
                    DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_RtcBroken, LocalizeBool(_statusInfo.IsRtcBroken)));
                    if (_statusInfo.TimeDriftPPM != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_TimeDrift, _statusInfo.TimeDriftPPM.ToString()));
                    }
                    if (_statusInfo.WifiReceptionQuality != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiReceptionQuality, _statusInfo.WifiReceptionQuality.ToString()));
                    }
                    if (_statusInfo.WifiSignalStrength != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiSignalStrength, _statusInfo.WifiSignalStrength.ToString()));
                    }
                    if (_statusInfo.WifiReceiverNoiseLevel != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiReceiverNoiseLevel, _statusInfo.WifiReceiverNoiseLevel.ToString()));
                    }
                    if (_statusInfo.WifiStatus != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiStatus, _statusInfo.WifiStatus));
                    }
                    if (_statusInfo.WifiIsAccessPoint != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiIsAccessPoint, LocalizeBool(_statusInfo.WifiIsAccessPoint)));
                    }
                    if (_statusInfo.WifiSSID != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiSSID, _statusInfo.WifiSSID));
                    }
                    if (_statusInfo.WifiIP != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiIP, _statusInfo.WifiIP));
                    }
                    if (_statusInfo.ModemDetected != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemDetected, LocalizeBool(_statusInfo.ModemDetected)));
                    }
                    if (_statusInfo.SimDetected != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_SimDetected, LocalizeBool(_statusInfo.SimDetected)));
                    }
                    if (_statusInfo.SimPinRequired != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_SimPinRequired, LocalizeBool(_statusInfo.SimPinRequired)));
                    }
                    if (_statusInfo.ModemNetworkRegistered != null)
                    {
                        // Raw integer codes from the reply are cast to their enum types and turned
                        // into text by the matching Localize overload; codes outside the enum fall
                        // to that overload's default and show as Unknown.
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemNetworkRegistered, Localize((ModemNetworkRegistrations)_statusInfo.ModemNetworkRegistered.Value)));
                    }
                    if (_statusInfo.ModemNetworkProtocol != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemNetworkProtocol, Localize((ModemNetworkProtocols)_statusInfo.ModemNetworkProtocol.Value)));
                    }
                    if (_statusInfo.ModemBitErrorRate != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemBitErrorRate, Localize((BerRxQualityBands)_statusInfo.ModemBitErrorRate.Value)));
                    }
                    if (_statusInfo.ModemSignalStrengthDbm != null)
                    {
                        // The signal strength is shown with a " dBm" suffix appended; a value of
                        // -73 appears as "-73 dBm".
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemSignalStrengthDbm, _statusInfo.ModemSignalStrengthDbm + " dBm"));
                    }
                    if (_statusInfo.ModemConnected != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemConnected, LocalizeBool(_statusInfo.ModemConnected)));
                    }
                    if (_statusInfo.ModemIp != null)
                    {
                        DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemIP, _statusInfo.ModemIp));
                    }
                    // The table is made visible only after a successful, non-null status has been
                    // loaded.
                    IsDiagnosticInfoVisible = true;
                }
            }
        }

        /// <summary>
        /// Maps a registration state to its resource string; any value not listed returns the
        /// generic Unknown text.
        /// </summary>
        string Localize(ModemNetworkRegistrations reg)
        {
            switch (reg)
            {
                case ModemNetworkRegistrations.HomeNetworkNotRegistered:
                    return ApplicationStrings.NetworkRegistrations_HomeNetworkNotRegistered;
                case ModemNetworkRegistrations.HomeNetworkRegistered:
                    return ApplicationStrings.NetworkRegistrations_HomeNetworkRegistered;
                case ModemNetworkRegistrations.NotRegisteredButSearching:
                    return ApplicationStrings.NetworkRegistrations_NotRegisteredButSearching;
                case ModemNetworkRegistrations.RegistrationDenied:
                    return ApplicationStrings.NetworkRegistrations_RegistrationDenied;
                case ModemNetworkRegistrations.RoamingRegistered:
                    return ApplicationStrings.NetworkRegistrations_RoamingRegistered;
                case ModemNetworkRegistrations.Unknown:
                    return ApplicationStrings.NetworkRegistrations_Unknown;
                default:
                    return ApplicationStrings.Unknown;
            }
        }

        /// <summary>
        /// Returns fixed protocol names that are not taken from the resource strings; any value not
        /// listed returns the generic Unknown text.
        /// </summary>
        string Localize(ModemNetworkProtocols protocol)
        {
            switch (protocol)
            {
                case ModemNetworkProtocols.GSM:
                    return "GSM";
                case ModemNetworkProtocols.GSMCompact:
                    return "GSM Compact";
                case ModemNetworkProtocols.GSMandEGPRS:
                    return "GSM & EGPRS";
                case ModemNetworkProtocols.UTRAN:
                    return "UTRAN";
                case ModemNetworkProtocols.UTRANandHSDPA:
                    return "UTRAN & HSDPA";
                case ModemNetworkProtocols.UTRANandHSDPAandHSUPA:
                    return "UTRAN & HSDPA & HSUPA";
                case ModemNetworkProtocols.UTRANandHSUPA:
                    return "UTRAN & HSUPA";
                default:
                    return ApplicationStrings.Unknown;
            }
        }

        /// <summary>
        /// Maps a bit-error band to a percentage range for display; Ber99 and any value not listed
        /// both return the generic Unknown text.
        /// </summary>
        string Localize(BerRxQualityBands ber)
        {
            switch (ber)
            {
                case BerRxQualityBands.Ber0:
                    return "< 0.1%";
                case BerRxQualityBands.Ber1:
                    return "[0.26% , 0.3%]";
                case BerRxQualityBands.Ber2:
                    return "[0.51% , 0.64%]";
                case BerRxQualityBands.Ber3:
                    return "[1.0% , 1.3%]";
                case BerRxQualityBands.Ber4:
                    return "[1.9% , 2.7%]";
                case BerRxQualityBands.Ber5:
                    return "[3.8% , 5.4%]";
                case BerRxQualityBands.Ber6:
                    return "[7.6% , 11.0%]";
                case BerRxQualityBands.Ber7:
                    return "> 15%";
                case BerRxQualityBands.Ber99:
                    return ApplicationStrings.Unknown;
                default:
                    return ApplicationStrings.Unknown;
            }
        }

        /// <summary>
        /// Replacing the whole collection raises a change notification; the status setter does not
        /// replace it but clears it and adds to it in place.
        /// </summary>
        public ObservableCollection<DiagnosticModel> DiagnosticInfo
        {
            get { return _diagnosticInfo; }
            set
            {
                _diagnosticInfo = value;
                NotifyOfPropertyChange(() => DiagnosticInfo);
            }
        }

        /// <summary>
        /// Set to true when status rows are loaded and to false when the registry changes.
        /// </summary>
        public bool IsDiagnosticInfoVisible
        {
            get { return _isDiagnosticInfoVisible; }
            set
            {
                _isDiagnosticInfoVisible = value;
                NotifyOfPropertyChange(() => IsDiagnosticInfoVisible);
            }
        }

        /// <summary>
        /// Plain property with no change notification; the constructor sets it once and subscribes
        /// to it.
        /// </summary>
        public MeterPointRegistry MeterPointRegistry
        {
            get { return _meterPointRegistry; }
            set { _meterPointRegistry = value; }
        }

        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set { _busyWatcher = value; }
        }

        /// <summary>
        /// When true, ResetInstrument shows the factory-reset confirmation text and passes true to
        /// the reset call.
        /// </summary>
        public bool FactoryReset
        {
            get { return _factoryReset; }
            set
            {
                if (_factoryReset != value)
                {
                    _factoryReset = value;
                    NotifyOfPropertyChange(() => FactoryReset);
                }
            }
        }

        /// <summary>
        /// Passed to the time-sync call as is, when the sync is confirmed.
        /// </summary>
        public bool OverrideValidTime
        {
            get { return _overrideValidTime; }
            set
            {
                if (_overrideValidTime != value)
                {
                    _overrideValidTime = value;
                    NotifyOfPropertyChange(() => OverrideValidTime);
                }
            }
        }

        /// <summary>
        /// False when there is no active meter; otherwise mirrors the meter's Connected flag.
        /// </summary>
        public bool IsInstrumentConnected
        {
            get { return MeterPointRegistry.ActiveMeter != null && MeterPointRegistry.ActiveMeter.Connected; }
        }

        /// <summary>
        /// True when the active meter has a non-empty TransportParameter; a null or empty value
        /// counts as unset.
        /// </summary>
        public bool IsInstrumentHostSet
        {
            get { return MeterPointRegistry.ActiveMeter != null
                         && !string.IsNullOrEmpty(MeterPointRegistry.ActiveMeter.TransportParameter); }
        }

        /// <summary>
        /// True for a meter that has a host but no connection, for example Connected false with a
        /// non-empty TransportParameter.
        /// </summary>
        public bool IsMeterNotConnectedAndHostSet
        {
            get { return !IsInstrumentConnected && IsInstrumentHostSet; }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set 
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }

        /// <summary>
        /// Needs AuthenticationService to have been imported; it is read on every get.
        /// </summary>
        public bool IsNextGenWindowsAuthenticated
        {
            get { return IsNextGenInstrument && AuthenticationService.IsWindowsUserAuthenticated; }
        }

        /// <summary>
        /// True only for a non-legacy active meter whose type is VectoIII; with no active meter
        /// this is false even though IsNextGenInstrument is true.
        /// </summary>
        public bool IsVectoIII
        {
            get
            {
                return IsNextGenInstrument && MeterPointRegistry.ActiveMeter != null &&
                       MeterPointRegistry.ActiveMeter.MeterType == MeterTypeEnum.VectoIII;
            }
        }

        #endregion

        /// <summary>
        /// Public action methods such as this one only forward to private helpers that open a
        /// dialog or confirmation first.
        /// </summary>
        public void ManageRemoteRegistration()
        {
            RetriveManageRemoteRegistrationSettings();
        }

        public void ManageRemoteEthernet()
        {
            RetrieveManageRemoteEthernetSettings();
        }

        public void ManageRemoteMiscSettings()
        {
            RetrieveRemoteMiscSettings();
        }

        /// <summary>
        /// Applies one fleet setting to every meter ticked in the dialog; the work runs in the
        /// handler for the dialog's Deactivated event, once IsSuccess is set.
        /// </summary>
        public void ManageRemoteFleetSettings()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = new ManageRemoteFleetSettingsViewModel();
            windowManager.ShowDialog(viewModel);
            // The handler is attached after ShowDialog returns, and it reads the dialog's values
            // only when Deactivated fires.
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess)
                {
                    BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteFleetSettings_Save_BusyMessage;
                    BusyWatcher.AddWatch(false, 20000);
                    DisableControls();

                    // Collects the Ids of the ticked online meters; the list is captured by the
                    // callbacks, so the success message reports its Count.
                    var meterIds = viewModel.OnlineMeters.Where(m => m.IsSelected).Select(m => m.Id).ToList();

                    // Only the first visible panel is acted on, checked in this order:
                    // authentication, inactivity period, SNMP server, fleet password.
                    if (viewModel.IsAuthenticationModelVisible)
                    {
                        AuthenticationCalls(viewModel, meterIds).Run(null, null);
                    }
                    else if (viewModel.IsInactivityPeriodVisible)
                    {
                        // InactivityPeriod is cast to uint before it is sent.
                        new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetInactivityPeriodAsync(meterIds, (uint)viewModel.InactivityPeriod),
                            e => FleetSettingsCallback(meterIds, e)).BeginExecute(null);
                    }
                    else if (viewModel.IsSNMPServerSettingsVisible)
                    {
                        // Convert.ToUInt16 throws for a port outside 0..65535, for example 70000,
                        // and the exception is raised before the service call is built.
                        new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetSNMPServerAsync(meterIds, viewModel.SNMPServer, Convert.ToUInt16(viewModel.SNMPPort), viewModel.IsSNMPEnabled),
                            e => FleetSettingsCallback(meterIds, e)).BeginExecute(null);
                    }
                    else if (viewModel.IsFleetPasswordVisible)
                    {
                        new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetStandalonePasswordAsync(meterIds, viewModel.FleetPassword),
                            e =>
                            {
                                EnableControls();
                                BusyWatcher.RemoveWatch();
                                if (e.EnsureExecuteOK())
                                {
                                    TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteFleetSettings_Success_Message, meterIds.Count), ApplicationStrings.OkButton);
                                }
                            }).BeginExecute(null);
                    }
                }
            };
        }


        /// <summary>
        /// Coroutine that sets the RADIUS server first when authentication is turned on, and then
        /// the authentication model itself. The flag isOk is captured by the first callback, and
        /// because the iterator is lazy, the check after the first yield runs only when the
        /// consumer asks for the next result.
        /// </summary>
        IEnumerable<IResult> AuthenticationCalls(ManageRemoteFleetSettingsViewModel viewModel, List<int> meterIds)
        {
            bool isOk = true;
            if (viewModel.IsAuthenticationModelEnabled)
            {
                // isOk becomes false when the RADIUS call reports an error, and the second call is
                // then not yielded.
                yield return new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetRadiusServerAsync(meterIds, viewModel.RadiusServer, viewModel.RadiusPassword), e => isOk = e.Error == null);
            }
            // When authentication is turned off, no RADIUS call is made and isOk stays true, so
            // only the model call is sent.
            if (isOk)
            {
                yield return new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetInstrumentAuthenticationModelAsync(meterIds, viewModel.IsAuthenticationModelEnabled),
                    e => FleetSettingsCallback(meterIds, e));
            }
        }

        /// <summary>
        /// Shared completion for fleet calls: it re-enables the panes, removes the busy watch and
        /// reports how many meters were targeted when the call succeeds.
        /// </summary>
        void FleetSettingsCallback(List<int> meterIds, AsyncCompletedEventArgs e)
        {
            EnableControls();
            BusyWatcher.RemoveWatch();
            if (e.EnsureExecuteOK())
            {
                TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteFleetSettings_Success_Message, meterIds.Count), ApplicationStrings.OkButton);
            }
        }

        void FleetSettingsSuccess(int meterIdsCount)
        {
            EnableControls();
            BusyWatcher.RemoveWatch();
            TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteFleetSettings_Success_Message, meterIdsCount), ApplicationStrings.OkButton);
        }

        IEnumerable<IResult> SaveSNMPServerSettings(List<int> meterIds, string radiusServer, string radiusPassword)
        {
            bool isOk = true;

            foreach (var meterId in meterIds)
            {
                yield return new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetInstrumentEnvironmentVariableAsync(meterId, "Meter.SNMPServer", radiusServer),
                     e => isOk = e.EnsureExecuteOK());
                if (!isOk)
                    yield break;
                yield return new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetInstrumentEnvironmentVariableAsync(meterId, "Meter.SNMPServerPort", radiusPassword),
                     e => isOk = e.EnsureExecuteOK());
                if (!isOk)
                    yield break;
            }
        }

        IEnumerable<IResult> SaveRadiusServerSettings(List<int> meterIds, string radiusServer, string radiusPassword)
        {
            bool isOk = true;

            foreach (var meterId in meterIds)
            {
                yield return new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetInstrumentEnvironmentVariableAsync(meterId, "Security.RadiusServer", radiusServer),
                     e => isOk = e.EnsureExecuteOK());
                if (!isOk)
                    yield break;
                yield return new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetInstrumentEnvironmentVariableAsync(meterId, "Security.RadiusPassword", radiusPassword),
                     e => isOk = e.EnsureExecuteOK());
                if (!isOk)
                    yield break;
            }
        }

        /// <summary>
        /// Adds or updates a user on every meter ticked in the dialog, with the chosen access
        /// level; the success text includes the user name and the meter count.
        /// </summary>
        public void AddUser()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = new ManageRemoteInstrumentUserViewModel();
            windowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess)
                {
                    BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteInstrumentUser_Save_BusyMessage;
                    BusyWatcher.AddWatch(false, 20000);
                    DisableControls();

                    // An empty selection still sends the call, with an empty Id list, and the
                    // success text then reports 0.
                    var meterIds = viewModel.OnlineMeters.Where(m => m.IsSelected).Select(m => m.Id).ToList();

                    new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetUserAuthenticationAsync(meterIds, viewModel.UserName, viewModel.Password, viewModel.SelectedAccessLevel.Level),
                        e =>
                        {
                            EnableControls();
                            BusyWatcher.RemoveWatch();
                            if (e.EnsureExecuteOK())
                            {
                                TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteInstrumentUser_Success_Message, viewModel.UserName, meterIds.Count), ApplicationStrings.OkButton);
                            }
                        }).BeginExecute(null);
                }
            };

        }

        /// <summary>
        /// Deletes the users ticked in the dialog from every meter ticked there, in a single call.
        /// </summary>
        public void GetUsers()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = new GetInstrumentUsersViewModel();
            windowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess)
                {
                    BusyMessage = ApplicationStrings.ManageInstrument_GetUsers_Save_BusyMessage;
                    BusyWatcher.AddWatch(false, 20000);
                    DisableControls();

                    var meterIds = viewModel.OnlineMeters.Where(m => m.IsSelected).Select(m => m.Id).ToList();
                    // Only users marked IsSelected are sent, by user name.
                    var userNames = viewModel.Users.Where(u => u.IsSelected).Select(s => s.Username).ToList();
                    new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.DeleteInstrumentUsersAsync(meterIds, userNames),
                        e =>
                        {
                            EnableControls();
                            BusyWatcher.RemoveWatch();
                            if (e.EnsureExecuteOK())
                            {
                                TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_GetUsers_Success_Message, meterIds.Count), ApplicationStrings.OkButton);
                            }
                        }).BeginExecute(null);
                }
            };

        }

        /// <summary>
        /// Sets one named variable on the active meter only; the success text names the variable
        /// and the meter's serial number.
        /// </summary>
        public void ManageRemoteEnvironmentVariables()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = new ManageRemoteEnvironmentVariablesViewModel();
            windowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess)
                {
                    BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteEnvironmentVariables_Save_BusyMessage;
                    BusyWatcher.AddWatch(false, 20000);
                    DisableControls();

                    // ActiveMeter is read when the request is built, so it must still be set when
                    // the dialog closes.
                    new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetInstrumentEnvironmentVariableAsync(MeterPointRegistry.ActiveMeter.Id, viewModel.Name, viewModel.Value),
                        e =>
                        {
                            EnableControls();
                            BusyWatcher.RemoveWatch();
                            if (e.EnsureExecuteOK())
                            {
                                TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteEnvironmentVariable_Success_Message, viewModel.Name, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                            }
                        }).BeginExecute(null);
                }
            };
        }

        public void ManageRemoteServiceSettings()
        {
            RetrieveRemoteServiceSettings();
        }

        /// <summary>
        /// Confirmation first; the sync itself runs in ConfirmSyncInstrumentTimeFromPC.
        /// </summary>
        public void SyncInstrumentTime()
        {
            ConfirmSyncInstrumentTimeFromPC();
        }

        public void RestartStorer()
        {
            ConfirmRestartStorer();
        }

        public void RestartMeterGateway()
        {
            ConfirmRestartMeterGateway();
        }

        public void RestartInstrument()
        {
            ConfirmRestartInstrument();
        }

        public void ResetInstrument()
        {
            ConfirmResetInstrument();
        }

        public void EnableSSH()
        {
            ConfirmEnableSecureShell();
        }

        public void EnableTelnet()
        {
            ConfirmEnableTelnet();
        }

        /// <summary>
        /// Fetches the active meter's status and, on success, passes it to InstrumentStatusInfo,
        /// which rebuilds the diagnostic rows.
        /// </summary>
        public void RequestStatus()
        {
            BusyMessage = ApplicationStrings.ManageInstrument_RequestStatus_BusyMessage;
            BusyWatcher.AddWatch(false, 20000);
            DisableControls();
            // The panes are re-enabled and the watch removed before the result is checked, so the
            // screen is released on failure as well.
            new WebServiceResult<MeterServiceClient, GetInstrumentStatusCompletedEventArgs>(s => s.GetInstrumentStatusAsync(MeterPointRegistry.ActiveMeter.Id),
                e =>
                                {
                                    EnableControls();
                                    BusyWatcher.RemoveWatch();
                                    if (e.EnsureExecuteOK())
                                    {
                                        // Assigned only when EnsureExecuteOK returns true, so a
                                        // failed request leaves the previous rows in place.
                                        InstrumentStatusInfo = e.Result;
                                    }
                                }).BeginExecute(null);
        }

        /// <summary>
        /// Fire-and-forget call: there is no busy message, no disabling of panes, and an empty
        /// completion handler.
        /// </summary>
        public void ConnectWithDefaultFleetPassword()
        {
            new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.ConnectWithDefaultFleetPasswordAsync(MeterPointRegistry.ActiveMeter.Id),
                e => { }).BeginExecute(null);
        }

        /// <summary>
        /// Deletes the active meter's log database after confirmation; the completion handler is
        /// empty, so nothing reports the outcome.
        /// </summary>
        public void DeleteLogDb()
        {
            TelerikWindowManager.Confirm(ApplicationStrings.Confirm, String.Format(ApplicationStrings.ManageInstrument_DeleteLog_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
            {
                new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.DeleteMeterDbAsync(MeterPointRegistry.ActiveMeter.Id, MeterDatabases.Log),
                 e => { }).BeginExecute(null);
            });
        }

        public void DeleteTelemetryDb()
        {
            TelerikWindowManager.Confirm(ApplicationStrings.Confirm, String.Format(ApplicationStrings.ManageInstrument_DeleteTelemetry_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
            {
                // The same flow as DeleteLogDb, targeting the MeterMemory database.
                new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.DeleteMeterDbAsync(MeterPointRegistry.ActiveMeter.Id, MeterDatabases.MeterMemory),
                 e => { }).BeginExecute(null);
            });
        }

        /// <summary>
        /// Success is not announced: the callback only releases the panes and the watch and calls
        /// EnsureExecuteOK.
        /// </summary>
        public void SetBillingCalibrationMode()
        {
            BusyMessage = ApplicationStrings.ManageInstrument_SetBillingCalibrationMode_BusyMessage;
            BusyWatcher.AddWatch(false, 20000);
            DisableControls();
            new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetBillingCalibrationModeAsync(MeterPointRegistry.ActiveMeter.Id),
                e =>
                {
                    EnableControls();
                    BusyWatcher.RemoveWatch();
                    e.EnsureExecuteOK();
                }).BeginExecute(null);
        }

        /// <summary>
        /// Asks for a single file, with the .csv filter preselected by FilterIndex 1, and sends the
        /// chosen file to the active meter.
        /// </summary>
        public void SetDNPClassAssignmentOverride()
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = "Comma Delimited (.csv)|*.csv|All Files (*.*)|*.*",
                FilterIndex = 1,
                Multiselect = false
            };
            
            // ShowDialog returns a nullable bool; only an explicit true starts the upload, so a
            // cancelled dialog does nothing.
            if (openFileDialog.ShowDialog() == true)
            {
                BusyMessage = ApplicationStrings.ManageInstrument_SetDNPClassAssignmentOverride_BusyMessage;
                BusyWatcher.AddWatch(false, 20000);
                DisableControls();
                // Passes the chosen file's FullName to the service, not the file contents.
                new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.UploadNewDNPClassListAsync(MeterPointRegistry.ActiveMeter.Id, openFileDialog.File.FullName),
                    e =>
                    {
                        EnableControls();
                        BusyWatcher.RemoveWatch();
                        e.EnsureExecuteOK();
                    }).BeginExecute(null);
            }
        }

        /// <summary>
        /// The dialog is built around the active meter; after it closes successfully, the modem is
        /// enabled with the APN and watchdog address, disabled, or both, as the flags decide.
        /// </summary>
        public void ManageModemSettings()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = new ManageRemoteModemSettingsViewModel(MeterPointRegistry.ActiveMeter);

            windowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess)
                {
                    BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteModem_Save_BusyMessage;
                    BusyWatcher.AddWatch(false, 20000);
                    DisableControls();

                    // EnableModem and DisableModem are tested separately, not as if/else, so each
                    // flag that is set starts its own call with its own callback.
                    if (viewModel.EnableModem)
                    {
                        new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.EnableModemAsync(MeterPointRegistry.ActiveMeter.Id, viewModel.APN, viewModel.WatchdogAddress),
                            e =>
                            {
                                EnableControls();
                                BusyWatcher.RemoveWatch();
                                if (e.EnsureExecuteOK())
                                {
                                    TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteModem_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                }
                            }).BeginExecute(null);
                    }
                    if (viewModel.DisableModem)
                    {
                        new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.DisableModemAsync(MeterPointRegistry.ActiveMeter.Id),
                            e =>
                            {
                                EnableControls();
                                BusyWatcher.RemoveWatch();
                                if (e.EnsureExecuteOK())
                                {
                                    TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteModem_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                }
                            }).BeginExecute(null);
                    }
                }
            };
        }

        /// <summary>
        /// Applies WiFi access-point, infrastructure or disable settings to the active meter.
        /// </summary>
        public void ManageWiFiSettings()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = new ManageRemoteWiFiSettingsViewModel(MeterPointRegistry.ActiveMeter);
            windowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess)
                {
                    BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteWiFi_Save_BusyMessage;
                    // Unlike the other actions, the panes are re-enabled by the busy watcher's
                    // completion handler, registered next, and not inside each callback.
                    BusyWatcher.AddWatch(false, 5000);
                    BusyWatcher.SetCompletionHandler(() => EnableControls());
                    DisableControls();

                    string passphrase;
                    // A blank or whitespace-only passphrase is sent as null; any other value is
                    // trimmed, so "  abc " is sent as "abc".
                    if (string.IsNullOrWhiteSpace(viewModel.PassPhrase))
                    {
                        passphrase = null;
                    }
                    else
                    {
                        passphrase = viewModel.PassPhrase.Trim();
                    }
                    // The three mode flags are tested independently, so each flag that is set
                    // starts its own call.
                    if (viewModel.EnableWiFiAccessPoint)
                    {
                        new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.EnableWifiAccessPointAsync(MeterPointRegistry.ActiveMeter.Id, viewModel.SSID, passphrase),
                            e =>
                            {
                                BusyWatcher.RemoveWatch();
                                if (e.EnsureExecuteOK())
                                {
                                    TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteWiFi_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                }
                            }).BeginExecute(null);
                    }
                    if (viewModel.EnableWiFiInfrastructure)
                    {
                        new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.EnableWifiInfrastructureAsync(MeterPointRegistry.ActiveMeter.Id, viewModel.SSID, passphrase, viewModel.WatchdogAddress),
                            e =>
                            {
                                BusyWatcher.RemoveWatch();
                                if (e.EnsureExecuteOK())
                                {
                                    TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteWiFi_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                }
                            }).BeginExecute(null);
                    }
                    if (viewModel.DisableWiFi)
                    {
                        new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.DisableWifiAsync(MeterPointRegistry.ActiveMeter.Id),
                            e =>
                            {
                                BusyWatcher.RemoveWatch();
                                if (e.EnsureExecuteOK())
                                {
                                    TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteWiFi_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                }
                            }).BeginExecute(null);
                    }
                }
            };
        }

        #region "Provate methods"

        /// <summary>
        /// Builds RegistrationSettings from whichever mode the dialog reports and sends it to the
        /// active meter.
        /// </summary>
        private void RetriveManageRemoteRegistrationSettings()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = new ManageRemoteRegistrationSettingsViewModel(MeterPointRegistry.ActiveMeter);

            windowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess)
                {
                    // When none of the account, stand-alone or enterprise flags is set, the
                    // settings are sent with only their default values.
                    var registrationSettings = new RegistrationSettings { };
                    // Account mode uses the pro server as the domain server, and enterprise mode
                    // uses the fleet server; only the fields for the chosen mode are filled in.
                    if (viewModel.IsAccount)
                    {
                        registrationSettings.RegistrationStatus = RegistrationStatus.Account;
                        registrationSettings.AccountCode = viewModel.AccountCode;
                        registrationSettings.AccountPassword = viewModel.AccountPassword;
                        registrationSettings.DomainServer = viewModel.OspreyProServer;
                    }
                    else if (viewModel.IsStandAlone)
                    {
                        registrationSettings.RegistrationStatus = RegistrationStatus.StandAlone;
                        registrationSettings.StandAlonePassword = viewModel.StandAlonePassword;
                    }
                    else if (viewModel.IsEnterprise)
                    {
                        registrationSettings.RegistrationStatus = RegistrationStatus.Enterprise;
                        registrationSettings.DomainServer = viewModel.FleetServer;
                        registrationSettings.DomainPassword = viewModel.FleetPassword;
                    }
                    BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteRegistrationSettings_Save_BusyMessage;
                    BusyWatcher.AddWatch(false, 20000);
                    DisableControls();
                    new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetRegistrationSettingsAsync(MeterPointRegistry.ActiveMeter.Id, registrationSettings),
                        e =>
                                            {
                                                EnableControls();
                                                BusyWatcher.RemoveWatch();
                                                if (e.EnsureExecuteOK())
                                                {
                                                    TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteRegistrationSettings_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                                }
                                            }).BeginExecute(null);
                }
            };
        }

        /// <summary>
        /// Sends only the miscellaneous settings that differ from the values the dialog loaded,
        /// each marked by its own Has...Changed flag.
        /// </summary>
        private void RetrieveRemoteMiscSettings()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = new ManageRemoteMiscSettingsViewModel(MeterPointRegistry.ActiveMeter);

            windowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess)
                {
                    // Fields left untouched keep their defaults and their change flags stay false.
                    var miscSettings = new MiscellaneousSettings();
                    //is it changed?
                    if (viewModel.MaxUsagePercentage != viewModel.OriginalMiscSettings.SpaceReclaimerSettings.MaxUsagePercentage
                        || viewModel.MinFreeSpaceMegabytes != viewModel.OriginalMiscSettings.SpaceReclaimerSettings.MinFreeMegaBytes
                        || viewModel.CheckPeriodSeconds != viewModel.OriginalMiscSettings.SpaceReclaimerSettings.CheckPeriodSeconds)
                    {
                        miscSettings.HasSpaceReclaimerSettingsChanged = true;
                        miscSettings.SpaceReclaimerSettings = new SpaceReclaimerSettings();
                        // All three space-reclaimer values are sent together when any one of them
                        // differs from the original values.
                        miscSettings.SpaceReclaimerSettings.MaxUsagePercentage =  viewModel.MaxUsagePercentage;
                        miscSettings.SpaceReclaimerSettings.MinFreeMegaBytes = viewModel.MinFreeSpaceMegabytes;
                        miscSettings.SpaceReclaimerSettings.CheckPeriodSeconds = viewModel.CheckPeriodSeconds;
                    } 
                    // Null and empty count as equal here, so an original null and a selected "" is
                    // not treated as a change; the same rule applies to the custom server and the
                    // Modbus password.
                    if ((viewModel.SelectedTimeSource ?? string.Empty) != (viewModel.OriginalMiscSettings.TimeSource ?? string.Empty))
                    {
                        miscSettings.HasTimeSourceChanged = true;
                        miscSettings.TimeSource = viewModel.SelectedTimeSource;
                    }
                    if ((viewModel.CustomServer ?? string.Empty) != (viewModel.OriginalMiscSettings.NetworkTimeCustomServer ?? string.Empty))
                    {
                        miscSettings.HasNetworkTimeCustomServerChanged = true;
                        miscSettings.NetworkTimeCustomServer = viewModel.CustomServer;
                    }
                    if ((viewModel.ModbusPassword ?? string.Empty) != (viewModel.OriginalMiscSettings.ModbusPassword ?? string.Empty))
                    {
                        miscSettings.HasModbusPasswordChanged = true;
                        miscSettings.ModbusPassword = viewModel.ModbusPassword;
                    }
                    // The log level is compared with !=, without the null-to-empty step used for
                    // the string fields.
                    if (viewModel.SelectedLogLevel != viewModel.OriginalMiscSettings.LogLevel)
                    {
                        miscSettings.LogLevelChanged = true;
                        miscSettings.LogLevel = viewModel.SelectedLogLevel;
                    }
                    BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteMiscSettings_Save_BusyMessage;
                    BusyWatcher.AddWatch(false, 20000);
                    DisableControls();
                    new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetMiscellaneousSettingsAsync(MeterPointRegistry.ActiveMeter.Id, miscSettings),
                        e =>
                             {
                                 EnableControls();
                                 BusyWatcher.RemoveWatch();
                                 if (e.EnsureExecuteOK())
                                 {
                                     TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteMiscSettings_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                 }
                             }).BeginExecute(null);
                }
            };
        }

        /// <summary>
        /// Builds a NetworkInfo from the dialog and sends it to the active meter.
        /// </summary>
        private void RetrieveManageRemoteEthernetSettings()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = new ManageRemoteEthernetSettingsViewModel(MeterPointRegistry.ActiveMeter);

            windowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
                {
                    if (viewModel.IsSuccess)
                    {
                        var networkInfo = new NetworkInfo();
                        // Method is "dhcp" or "manual"; the address, netmask, DNS and gateway are
                        // copied in both cases.
                        networkInfo.Method = viewModel.IsDHCP ? "dhcp" : "manual";
                        networkInfo.Address = viewModel.IP;
                        networkInfo.Netmask = viewModel.Netmask;
                        networkInfo.Dns = viewModel.DNS;
                        networkInfo.Gateway = viewModel.Gateway;

                        BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteEthernet_Save_BusyMessage;
                        BusyWatcher.AddWatch(false, 20000);
                        DisableControls();
                        new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetNetworkInfoAsync(MeterPointRegistry.ActiveMeter.Id, networkInfo),
                            e =>
                                    {
                                        EnableControls();
                                        BusyWatcher.RemoveWatch();
                                        if (e.EnsureExecuteOK())
                                        {
                                            TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteEthernet_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                        }
                                    }).BeginExecute(null);
                    }
                };
        }

        /// <summary>
        /// Sends only the service settings that differ from the values the dialog loaded, each with
        /// its own Has...Changed flag.
        /// </summary>
        private void RetrieveRemoteServiceSettings()
        {
            var windowManager = new TelerikWindowManager();
            var viewModel = new ManageRemoteServiceSettingsViewModel(MeterPointRegistry.ActiveMeter);

            windowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsSuccess)
                {
                    // Fields left unchanged keep their defaults and their change flags stay false.
                    var settings = new InstrumentSettings();
                    //is it changed?
                    if (viewModel.IsStorerEnabled != viewModel.OriginalServiceSettings.IsStorerEnabled)
                    {
                        settings.HasStorerChanged = true;
                        settings.IsStorerEnabled = viewModel.IsStorerEnabled;
                    }
                    if (viewModel.IsModbusEnabled != viewModel.OriginalServiceSettings.IsModbusEnabled)
                    {
                        settings.HasModbusChanged = true;
                        settings.IsModbusEnabled = viewModel.IsModbusEnabled;
                    }
                    if (viewModel.IsDNP3Enabled != viewModel.OriginalServiceSettings.IsDNP3Enabled)
                    {
                        settings.HasDNP3Changed = true;
                        settings.IsDNP3Enabled = viewModel.IsDNP3Enabled;
                    }
                    if (viewModel.Dnp3Mode != viewModel.OriginalServiceSettings.DNP3Mode)
                    {
                        settings.HasDNP3ModeChanged = true;
                        settings.DNP3Mode = viewModel.Dnp3Mode;
                    }
                    // The four DNP3 serial values travel as one group: a change to any one of them
                    // sends all four.
                    if (viewModel.DNP3SerialBaud != viewModel.OriginalServiceSettings.DNP3SerialBaud
                        || viewModel.DNP3SerialBits != viewModel.OriginalServiceSettings.DNP3SerialBits
                        || viewModel.DNP3SerialParity != viewModel.OriginalServiceSettings.DNP3SerialParity
                        || viewModel.DNP3SerialStopBits != viewModel.OriginalServiceSettings.DNP3SerialStopBits)
                    {
                        settings.HasDNP3SerialSettingsChanged = true;
                        settings.DNP3SerialBaud = viewModel.DNP3SerialBaud;
                        settings.DNP3SerialBits = viewModel.DNP3SerialBits;
                        settings.DNP3SerialParity = viewModel.DNP3SerialParity;
                        settings.DNP3SerialStopBits = viewModel.DNP3SerialStopBits;
                    }
                    if (viewModel.IsPTPEnabled != viewModel.OriginalServiceSettings.IsPTPEnabled)
                    {
                        settings.HasPTPChanged = true;
                        settings.IsPTPEnabled = viewModel.IsPTPEnabled;
                    }
                    if (viewModel.PTPMode != viewModel.OriginalServiceSettings.PTPMode)
                    {
                        settings.HasPTPModeChanged = true;
                        settings.PTPMode = viewModel.PTPMode;
                    }
                    if (viewModel.IsFTPExportEnabled != viewModel.OriginalServiceSettings.IsFTPExportEnabled)
                    {
                        settings.HasFTPExportChanged = true;
                        settings.IsFTPExportEnabled = viewModel.IsFTPExportEnabled;
                    }
                    if (viewModel.IsIEC61850Enabled != viewModel.OriginalServiceSettings.IsIEC61850Enabled)
                    {
                        settings.HasIEC61850Changed = true;
                        settings.IsIEC61850Enabled = viewModel.IsIEC61850Enabled;
                    }
                    BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteServiceSettings_Save_BusyMessage;
                    BusyWatcher.AddWatch(false, 20000);
                    DisableControls();
                    new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetInstrumentSettingsAsync(MeterPointRegistry.ActiveMeter.Id, settings),
                        e =>
                                            {
                                                EnableControls();
                                                BusyWatcher.RemoveWatch();
                                                if (e.EnsureExecuteOK())
                                                {
                                                    TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteServiceSettings_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                                }
                                            }).BeginExecute(null);
                }
            };
        }

        /// <summary>
        /// Confirmation, then the shared busy flow around the restart call; the success alert names
        /// the meter's serial number.
        /// </summary>
        private void ConfirmRestartStorer()
        {
            TelerikWindowManager.Confirm(ApplicationStrings.Confirm, String.Format(ApplicationStrings.ManageInstrument_RestartStorer_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
            {
                BusyMessage = ApplicationStrings.ManageInstrument_RestartStorer_BusyMessage;
                BusyWatcher.AddWatch(false, 20000);
                DisableControls();
                new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.RestartStorerAsync(MeterPointRegistry.ActiveMeter.Id),
                 e =>
                {
                    EnableControls();
                    BusyWatcher.RemoveWatch();
                    if (e.EnsureExecuteOK())
                    {
                        TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_RestartStorer_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                    }
                }).BeginExecute(null);
            });
        }
        private void ConfirmRestartMeterGateway()
        {
            TelerikWindowManager.Confirm(ApplicationStrings.Confirm, String.Format(ApplicationStrings.ManageInstrument_RestartMeterGateway_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
            {
                BusyMessage = ApplicationStrings.ManageInstrument_RestartMeterGateway_BusyMessage;
                BusyWatcher.AddWatch(false, 20000);
                DisableControls();
                new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.RestartMeterGatewayAsync(MeterPointRegistry.ActiveMeter.Id),
                 e =>
                {
                    EnableControls();
                    BusyWatcher.RemoveWatch();
                    if (e.EnsureExecuteOK())
                    {
                        TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_RestartMeterGateway_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                    }
                }).BeginExecute(null);
            });
        }

        /// <summary>
        /// Same flow as the other restart actions.
        /// </summary>
        private void ConfirmRestartInstrument()
        {
            TelerikWindowManager.Confirm(ApplicationStrings.Confirm, String.Format(ApplicationStrings.ManageInstrument_RestartInstrument_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
                        {
                            BusyMessage = ApplicationStrings.ManageInstrument_RestartInstrument_BusyMessage;
                            BusyWatcher.AddWatch(false, 20000);
                            DisableControls();
                            // This call receives the whole ActiveMeter object, while the other
                            // restart calls pass only its Id.
                            new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.RestartInstrumentAsync(MeterPointRegistry.ActiveMeter),
                                e =>
                                {
                                    EnableControls();
                                    BusyWatcher.RemoveWatch();
                                    if (e.EnsureExecuteOK())
                                    {
                                        TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_RestartInstrument_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                    }
                                }).BeginExecute(null);
                        });
        }
        /// <summary>
        /// FactoryReset picks the confirmation text now and is read again when the call is built,
        /// so both follow the flag's value at that time.
        /// </summary>
        private void ConfirmResetInstrument()
        {
            TelerikWindowManager.Confirm(ApplicationStrings.Confirm, String.Format(FactoryReset ? ApplicationStrings.ManageInstrument_FactoryResetInstrument_Confirm_Message : ApplicationStrings.ManageInstrument_ResetInstrument_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
                        {
                            BusyMessage = ApplicationStrings.ManageInstrument_ResetInstrument_BusyMessage;
                            BusyWatcher.AddWatch(false, 20000);
                            DisableControls();
                            // The same call serves both a normal reset and a factory reset; the
                            // boolean argument selects which one.
                            new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.ResetInstrumentAsync(MeterPointRegistry.ActiveMeter.Id, FactoryReset),
                                e =>
                                {
                                    EnableControls();
                                    BusyWatcher.RemoveWatch();
                                    if (e.EnsureExecuteOK())
                                    {
                                        TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ResetInstrument_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                    }
                                }).BeginExecute(null);
                        });
        }

        /// <summary>
        /// Success is not announced here, unlike EnableTelnet; the callback only releases the panes
        /// and the watch and calls EnsureExecuteOK.
        /// </summary>
        private void ConfirmEnableSecureShell()
        {
            TelerikWindowManager.Confirm(ApplicationStrings.Confirm, String.Format(ApplicationStrings.ManageInstrument_EnableSSH_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
                        {
                            BusyMessage = ApplicationStrings.ManageInstrument_EnableSSH_BusyMessage;
                            BusyWatcher.AddWatch(false, 20000);
                            DisableControls();
                            new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.EnableSSHAsync(MeterPointRegistry.ActiveMeter.Id),
                                e =>
                                {
                                    EnableControls();
                                    BusyWatcher.RemoveWatch();
                                    e.EnsureExecuteOK();
                                }).BeginExecute(null);
                        });
        }

        /// <summary>
        /// Confirmation, then the shared busy flow; the success alert names the meter's serial
        /// number.
        /// </summary>
        private void ConfirmEnableTelnet()
        {
            TelerikWindowManager.Confirm(ApplicationStrings.Confirm, String.Format(ApplicationStrings.ManageInstrument_EnableTelnet_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
                        {
                            BusyMessage = ApplicationStrings.ManageInstrument_EnableTelnet_BusyMessage;
                            BusyWatcher.AddWatch(false, 20000);
                            DisableControls();
                            new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.EnableTelnetAsync(MeterPointRegistry.ActiveMeter.Id),
                                e =>
                                {
                                    EnableControls();
                                    BusyWatcher.RemoveWatch();
                                    if (e.EnsureExecuteOK())
                                    {
                                        TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_EnableTelnet_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                    }
                                }).BeginExecute(null);
                        });
        }

        /// <summary>
        /// Sends the PC time to the active meter through the meter-point service, passing
        /// OverrideValidTime.
        /// </summary>
        private void ConfirmSyncInstrumentTimeFromPC()
        {
            TelerikWindowManager.Confirm(ApplicationStrings.Confirm, String.Format(ApplicationStrings.ManageInstrument_SyncTime_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
                 {
                     BusyMessage = ApplicationStrings.ManageInstrument_SyncTime_BusyMessage;
                     BusyWatcher.AddWatch(false, 20000);
                     DisableControls();
                     // The service call is made only when a meter is active.
                     if (MeterPointRegistry.ActiveMeter != null)
                     {
                         new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(s => s.SetInstrumentTimeAsync(MeterPointRegistry.ActiveMeter, OverrideValidTime),
                             e =>
                                  {
                                      EnableControls();
                                      BusyWatcher.RemoveWatch();
                                      if (e.EnsureExecuteOK())
                                      {
                                          TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_SyncTime_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                                      }
                                  }).BeginExecute(null);
                     }
                     // if legacy meter - no status info - "get" logs in the time-lag
                     if (IsLegacyInstrument)
                     {
                         // For a legacy meter the lag is cleared and fetched again right after the
                         // sync call is started, without waiting for that call to complete.
                         LegacyInstrumentTimeLag = "";
                         if (IsInstrumentConnected)
                         {
                             GetLegacyInstrumentTimeLag();
                         }
                     }
                 });
        }

        /// <summary>
        /// Handles every property change the registry reports: the status is dropped and the
        /// computed flags are refreshed.
        /// </summary>
        private void MeterPointRegistry_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Assigning null clears the diagnostic rows; the visibility is reset separately on the
            // next line.
            InstrumentStatusInfo = null;
            // The flags that follow are computed from ActiveMeter and raise nothing by themselves,
            // so each one is raised here for bindings to re-read it.
            IsDiagnosticInfoVisible = false;
            // others:
            NotifyOfPropertyChange(() => IsInstrumentConnected);
            NotifyOfPropertyChange(() => IsInstrumentHostSet);
            NotifyOfPropertyChange(() => IsLegacyInstrument);
            NotifyOfPropertyChange(() => IsLegacyInstrumentAndConnected);
            NotifyOfPropertyChange(() => IsNextGenInstrument);
            NotifyOfPropertyChange(() => IsNextGenWindowsAuthenticated);
            NotifyOfPropertyChange(() => IsMeterNotConnectedAndHostSet);
            NotifyOfPropertyChange(() => IsVectoIII);

            // if legacy meter - no status info - "get" logs in the time-lag
            if (IsLegacyInstrument)
            {
                // For a legacy meter the old lag text is cleared, and it is fetched again only
                // while the meter is connected.
                LegacyInstrumentTimeLag = "";
                if (IsInstrumentConnected)
                {
                    GetLegacyInstrumentTimeLag();
                }
            }
        }
        /// <summary>
        /// Asks the meter-point service for the active meter's time lag and turns the sign of the
        /// returned TimeSpan into a label.
        /// </summary>
        private void GetLegacyInstrumentTimeLag()
        {
            if (MeterPointRegistry.ActiveMeter != null)
            {
                BusyMessage = "Busy getting instrument time lag information...";
                BusyWatcher.AddWatch(false, 20000);
                DisableControls();
                // The whole ActiveMeter object is sent, as in the time-sync call.
                new WebServiceResult<MeterPointServiceClient, GetLegacyInstrumentTimeLagCompletedEventArgs>(s => s.GetLegacyInstrumentTimeLagAsync(MeterPointRegistry.ActiveMeter),
                    e =>
                    {
                        EnableControls();
                        BusyWatcher.RemoveWatch();
                        if (e.Error == null)
                        {
                            // Zero ticks is labelled synchronized, negative is labelled leading
                            // and positive is labelled lagging; for example 00:00:05 gives
                            // "00:00:05 (lagging)" and -00:00:03 gives "-00:00:03 (leading)".
                            if (e.Result.Ticks == 0)
                            {
                                LegacyInstrumentTimeLag = e.Result + " (synchronized)";
                            }
                            else if (e.Result.Ticks < 0)
                            {
                                LegacyInstrumentTimeLag = e.Result + " (leading)";
                            }
                            else
                            {
                                LegacyInstrumentTimeLag = e.Result + " (lagging)";
                            }
                        }
                        else
                        {
                            TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_SyncTime_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
                        }
                    }).BeginExecute(null);
            }
        }

        /// <summary>
        /// Re-enables whichever panes were found in OnViewAttached; each pane is null-checked on
        /// its own.
        /// </summary>
        private void EnableControls()
        {
            if (_addressableSelectorVM != null)
            {
                _addressableSelectorVM.IsEnabled = true;
            }
            if (_addressableControlVM != null)
            {
                _addressableControlVM.IsEnabled = true;
            }
        }

        /// <summary>
        /// Counterpart of EnableControls, called before each request starts; each pane is
        /// null-checked on its own.
        /// </summary>
        private void DisableControls()
        {
            if (_addressableSelectorVM != null)
            {
                _addressableSelectorVM.IsEnabled = false;
            }
            if (_addressableControlVM != null)
            {
                _addressableControlVM.IsEnabled = false;
            }
        }

        /// <summary>
        /// Null maps to null, so the row's value stays empty; otherwise it returns the localized
        /// True or False text.
        /// </summary>
        string LocalizeBool(bool? boolVal)
        {
            if (boolVal == null)
                return null;
            if (boolVal == false)
                return ApplicationStrings.False;
            return ApplicationStrings.True;
        }

        #endregion

        #region IScreen overrides

        protected override void OnActivate()
        {
            
        }

        #endregion

        /// <summary>
        /// Runs once the view is attached and picks up the active workspace's selector and control
        /// panes, so that requests can disable them.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            // Casts the shell and its active item without null checks, so both must be of the
            // expected types when a view is attached.
            var workspace = IoC.Get<IOspreyShell>() as ShellViewModel;
            var wvm = workspace.ActiveItem as WorkspaceViewModel;
            // The as casts give null for panes of other types, and EnableControls and
            // DisableControls then skip them.
            _addressableSelectorVM = wvm.SelectorViewPart as AddressableSelectorViewModel;
            _addressableControlVM = wvm.ControlsViewPart as AddressableControlViewModel;
        }
    }
}
