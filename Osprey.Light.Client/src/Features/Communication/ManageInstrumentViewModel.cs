/*
 * Backs the instrument management screen. It follows the active meter held by an injected
 * MeterPointRegistry and reads that instrument's abilities, status, metering configuration and
 * front-end parameters through asynchronous WebServiceResult calls, turning each reply into
 * DiagnosticModel rows for binding. Action methods either open a settings dialog and, when its
 * Deactivated event fires with IsSuccess set, send the edited values, or ask for confirmation and
 * then send one command. Most calls follow one order: set BusyMessage, add a busy watch, disable
 * the shared selector and control view models, start the call, then re-enable and remove the watch
 * in the callback before alerting. Any property change on the registry clears all panels and
 * re-raises the derived flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Other;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Services;

namespace Osprey.Light.Client.Features.Communication
{
  /// <summary>
  /// Exported to MEF under the contract name ManageInstrument.Detail. NonShared creation gives each
  /// import its own instance, so every instance keeps its own cached abilities, panels and captured
  /// controls.
  /// </summary>
  [Export("ManageInstrument.Detail", typeof(ManageInstrumentViewModel))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  public class ManageInstrumentViewModel : Caliburn.Micro.Screen
  {
    #region Public Constructors

    /// <summary>
    /// The registry must be assigned before RefreshAbilities runs, because that method reads
    /// ActiveMeter from it. The PropertyChanged handler is attached here so that every later change
    /// to the registry resets the panels. RefreshAbilities does not touch BusyWatcher, so assigning
    /// the watcher afterwards is harmless.
    /// </summary>
    [ImportingConstructor]
    public ManageInstrumentViewModel(MeterPointRegistry meterPointRegistry, IBusyWatcher busyWatcher, IEventAggregator eventAggregator)
    {
      MeterPointRegistry = meterPointRegistry;
      MeterPointRegistry.PropertyChanged += MeterPointRegistry_PropertyChanged;

      // Starts the asynchronous abilities request. Until it completes, _insAbilities stays null
      // and InsAbilities reports everything enabled.
      RefreshAbilities();

      BusyWatcher = busyWatcher;

      // Registers this instance with the aggregator so that published messages can reach it.
      eventAggregator.Subscribe(this);

      // The tab title comes from the navigation bar resource, so the screen and the menu entry
      // show the same text.
      DisplayName = ApplicationStrings.NavBar_Item_ManageInstrument;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Abilities of the active meter. The getter never waits. It returns the cached reply, or an
    /// all-enabled placeholder when no reply has arrived yet, and starts a new request when the
    /// cache belongs to a different meter.
    /// </summary>
    public InstrumentAbilities InsAbilities
    {
      get
      {
        if (_insAbilities != null)
        {
          // When the active meter's id no longer matches the id the cache was fetched for, a
          // refresh starts and the old value is still returned. The refresh callback raises
          // InsAbilities again, so bindings re-read it. Example: the cache holds meter 7 and meter
          // 9 is now active, so this read returns meter 7's abilities and requests meter 9's.
          if (MeterPointRegistry?.ActiveMeter?.Id != _activeMeterId)
          {
            RefreshAbilities();
          }

          return _insAbilities;
        }
        else
        {
          // The placeholder is built anew on each read and never stored, so _insAbilities stays
          // null and later reads take this branch until a reply arrives.
          InstrumentAbilities abilities = new InstrumentAbilities();
          abilities.EnableAll();
          return abilities;
        }
      }

      // HasWifi, IsWifiEnabled and HasModem are raised too. HasWifi and HasModem read
      // InsAbilities, and the Wi-Fi switch depends on HasWifi.
      set
      {
        _insAbilities = value;

        NotifyOfPropertyChange(() => InsAbilities);

        NotifyOfPropertyChange(() => HasWifi);
        NotifyOfPropertyChange(() => IsWifiEnabled);

        NotifyOfPropertyChange(() => HasModem);
      }
    }


    [Import] public OspreyAuthenticationService AuthenticationService { get; set; }


    /// <summary>
    /// Shows how far a legacy instrument's clock is from the PC. GetLegacyInstrumentTimeLag sets
    /// it, and it is cleared to an empty string before each new request.
    /// </summary>
    public string LegacyInstrumentTimeLag
    {
      get
      {
        return _legacyInstrumentTimeLag;
      }
      set
      {
        // Change notification fires only when the text actually differs.
        if (!value.Equals(_legacyInstrumentTimeLag))
        {
          _legacyInstrumentTimeLag = value;
          NotifyOfPropertyChange(() => LegacyInstrumentTimeLag);
        }
      }
    }

    /// <summary>
    /// True only for a legacy instrument that is currently connected. Both parts are re-raised from
    /// MeterPointRegistry_PropertyChanged.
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
    /// Defaults to true when no meter is active, which makes IsLegacyInstrument false in that case.
    /// Only an active meter flagged as legacy makes this false.
    /// </summary>
    public bool IsNextGenInstrument
    {
      get
      {
        if (MeterPointRegistry.ActiveMeter != null && MeterPointRegistry.ActiveMeter.IsLegacyInstrument)
        {
          return false;
        }

        return true;
      }
    }

    /// <summary>
    /// State of the Wi-Fi switch. The setter also keeps a single Wi-Fi row in DiagnosticInfo up to
    /// date.
    /// </summary>
    public bool IsWifiEnabled
    {
      get
      {
        return _isWifiEnabled;
      }
      set
      {
        // On a meter without Wi-Fi, the stored value is forced to false and no row is written,
        // whatever value was passed in.
        if (HasWifi)
        {
          _isWifiEnabled = value;

          // An existing Wi-Fi row is found by comparing descriptions case-insensitively, so
          // repeated sets update that one row instead of adding duplicates. When no row matches,
          // one is appended at the end of the list.
          DiagnosticModel matchedType = DiagnosticInfo?.FirstOrDefault(d => d.Description.ToLowerInvariant() == ApplicationStrings.ManageInstrument_RequestStatus_WifiEnabled.ToLowerInvariant());

          if (matchedType == null)
          {
            // A non-null bool is passed to LocalizeBool here, so the row always gets True or False
            // text.
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiEnabled, LocalizeBool(value)));
          }
          else
          {
            matchedType.Value = LocalizeBool(value);
          }
        }
        else
        {
          _isWifiEnabled = false;
        }
      }
    }

    /// <summary>
    /// Latest status reply. The setter rebuilds DiagnosticInfo from scratch in a fixed order.
    /// Assigning null only clears the list and leaves IsDiagnosticInfoVisible unchanged.
    /// </summary>
    public InstrumentStatusInfo InstrumentStatusInfo
    {
      get
      {
        return _statusInfo;
      }
      set
      {
        _statusInfo = value;

        // Clearing first stops rows from piling up across requests. It also removes any Wi-Fi row,
        // which is why RequestStatus sets IsWifiEnabled only after assigning this property.
        DiagnosticInfo.Clear();

        if (_statusInfo != null)
        {
          // Pairs the PC's local time with the instrument time converted to local time, both
          // formatted as yyyy-MM-dd HH:mm:ss. The left value is the PC and the right the
          // instrument, so a clock difference shows directly in the digits.
          string dateTimeMessage = $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")} | {_statusInfo.InstrumentTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")}";
          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_Time, dateTimeMessage));

          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ValidTime, LocalizeBool(_statusInfo.HasValidTime)));
          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_TimeSource, _statusInfo.TimeSource));
          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_IsMeterAttachedA_Label_Content, LocalizeBool(_statusInfo.IsMeterAttachedA)));

          // The second meter-attached row is added only for the one meter type compared here. This
          // line reads ActiveMeter without a null check, so assigning a non-null status requires
          // an active meter.
          if (_meterPointRegistry.ActiveMeter.MeterType == MeterTypeEnum.ImpedoDuo)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_IsMeterAttachedB_Label_Content, LocalizeBool(_statusInfo.IsMeterAttachedB)));
          }

          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_Storer, LocalizeBool(_statusInfo.IsStorerRunning)));
          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_DatabasesOk, LocalizeBool(_statusInfo.IsDatabasesOk)));
          // A negative drive usage shows as the deleting text. Zero and above show as the number
          // itself.
          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_DriveUsage, _statusInfo.DriveUsage < 0 ? ApplicationStrings.ManageInstrument_RequestStatus_DriveUsage_Deleting : _statusInfo.DriveUsage.ToString()));
          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_BatteryCapacity, _statusInfo.BatteryRemainingCapacity.ToString()));
          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_BatteryCharging, LocalizeBool(_statusInfo.IsBatteryCharging)));

          // Rows from here on are optional. Each is added only when the reply carries a value
          // (HasValue, or non-null for strings), so a reply without those fields produces a
          // shorter list.
          if (_statusInfo.IsMainsFailed.HasValue)
          {
            // The reply reports a mains failure, but the row asks whether mains supply is present.
            // The flag is therefore inverted: IsMainsFailed true is shown as False.
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_HasMainsSupply, LocalizeBool(!_statusInfo.IsMainsFailed.Value)));
          }

          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_Temerature, _statusInfo.Temperature.ToString()));
          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_IPAddress, _statusInfo.IPAddress));
          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_Firmware, _statusInfo.Firmware));
          DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_RtcBroken, LocalizeBool(_statusInfo.IsRtcBroken)));

          if (_statusInfo.TimeDriftPPM.HasValue)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_TimeDrift, _statusInfo.TimeDriftPPM.ToString()));
          }

          if (_statusInfo.WifiReceptionQuality.HasValue)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiReceptionQuality, _statusInfo.WifiReceptionQuality.ToString()));
          }

          if (_statusInfo.WifiSignalStrength.HasValue)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiSignalStrength, _statusInfo.WifiSignalStrength.ToString()));
          }

          if (_statusInfo.WifiReceiverNoiseLevel.HasValue)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiReceiverNoiseLevel, _statusInfo.WifiReceiverNoiseLevel.ToString()));
          }

          // String fields are only tested for null, so an empty string still produces a row with
          // empty text.
          if (_statusInfo.WifiStatus != null)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_WifiStatus, _statusInfo.WifiStatus));
          }

          if (_statusInfo.WifiIsAccessPoint.HasValue)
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

          if (_statusInfo.ModemDetected.HasValue)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemDetected, LocalizeBool(_statusInfo.ModemDetected)));
          }

          if (_statusInfo.SimDetected.HasValue)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_SimDetected, LocalizeBool(_statusInfo.SimDetected)));
          }

          if (_statusInfo.SimPinRequired.HasValue)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_SimPinRequired, LocalizeBool(_statusInfo.SimPinRequired)));
          }

          if (_statusInfo.ModemNetworkRegistered.HasValue)
          {
            // The raw numbers are cast to the enums and passed to the Localize overloads. A number
            // with no matching case falls to the default branch and shows the generic Unknown
            // text.
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemNetworkRegistered, Localize((ModemNetworkRegistrations)_statusInfo.ModemNetworkRegistered.Value)));
          }

          if (_statusInfo.ModemNetworkProtocol.HasValue)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemNetworkProtocol, Localize((ModemNetworkProtocols)_statusInfo.ModemNetworkProtocol.Value)));
          }

          if (_statusInfo.ModemBitErrorRate.HasValue)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemBitErrorRate, Localize((BerRxQualityBands)_statusInfo.ModemBitErrorRate.Value)));
          }

          if (_statusInfo.ModemSignalStrengthDbm.HasValue)
          {
            // Signal strength is shown with a dBm suffix; for example, -75 becomes "-75 dBm".
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemSignalStrengthDbm, $"{_statusInfo.ModemSignalStrengthDbm} dBm"));
          }

          if (_statusInfo.ModemConnected.HasValue)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemConnected, LocalizeBool(_statusInfo.ModemConnected)));
          }

          if (_statusInfo.ModemIp != null)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_ModemIP, _statusInfo.ModemIp));
          }

          if (_statusInfo.Chrony != null)
          {
            DiagnosticInfo.Add(new DiagnosticModel(ApplicationStrings.ManageInstrument_RequestStatus_Chrony, _statusInfo.Chrony));
          }

          // Only a non-null status makes the panel visible. Hiding it is left to
          // MeterPointRegistry_PropertyChanged.
          IsDiagnosticInfoVisible = true;
        }
      }
    }


    /// <summary>
    /// Metering configuration of the active meter's first meter point. The setter turns it into six
    /// full-scale rows in FullScaleInfo, each a front-end full-scale value multiplied by the
    /// matching transformer ratio. Assigning null removes the collection and hides the panel.
    /// </summary>
    public MeteringConfigExt InstrumentMeteringConfigExtInfo
    {
      get
      {
        return _instrumentConfigExtInfo;
      }
      set
      {
        _instrumentConfigExtInfo = value;

        if (_instrumentConfigExtInfo != null)
        {
          // The collection can be null after an earlier null assignment or a registry change, so
          // it is recreated before use.
          if (FullScaleInfo == null)
          {
            FullScaleInfo = new ObservableCollection<DiagnosticModel>();
          }

          // Clearing the existing collection instead of replacing it keeps bindings attached to
          // the same instance.
          FullScaleInfo.Clear();

          double fullScaleVoltageLevel13 = 0;
          double fullScaleVoltageLevel4 = 0;
          double fullScaleCurrentSensorLevel13 = 0;
          double fullScaleCurrentSensorLevel4 = 0;
          double fullScaleCurrentTransducerLevel13 = 0;
          double fullScaleCurrentTransducerLevel4 = 0;

          if (_instrumentConfigExtInfo != null)
          {
            // Voltage values use VtRatios element 0 for the 13 entries and element 3 for the 4
            // entries. Current values use CtRatios the same way, with a factor of 1 when CtRatios
            // is null. VtRatios must be non-null with at least four elements, as must CtRatios
            // when present. Example: FullScaleVoltage13 400 with VtRatios[0] 100 gives 40000;
            // FullScaleCurrentSensor4 5 with CtRatios null gives 5.
            fullScaleVoltageLevel13 = _instrumentConfigExtInfo.FullScaleVoltage13 * _instrumentConfigExtInfo.VtRatios[0];
            fullScaleVoltageLevel4 = _instrumentConfigExtInfo.FullScaleVoltage4 * _instrumentConfigExtInfo.VtRatios[3];
            fullScaleCurrentSensorLevel13 = _instrumentConfigExtInfo.FullScaleCurrentSensor13 * (_instrumentConfigExtInfo.CtRatios == null ? 1 : _instrumentConfigExtInfo.CtRatios[0]);
            fullScaleCurrentSensorLevel4 = _instrumentConfigExtInfo.FullScaleCurrentSensor4 * (_instrumentConfigExtInfo.CtRatios == null ? 1 : _instrumentConfigExtInfo.CtRatios[3]);
            fullScaleCurrentTransducerLevel13 = _instrumentConfigExtInfo.FullScaleCurrentTransducer13 * (_instrumentConfigExtInfo.CtRatios == null ? 1 : _instrumentConfigExtInfo.CtRatios[0]);
            fullScaleCurrentTransducerLevel4 = _instrumentConfigExtInfo.FullScaleCurrentTransducer4 * (_instrumentConfigExtInfo.CtRatios == null ? 1 : _instrumentConfigExtInfo.CtRatios[3]);
          }

          // The numbers are formatted with the current culture's default double format.
          FullScaleInfo.Add(new DiagnosticModel(ApplicationStrings.MeterPoint_Detail_View_FullScaleVoltageLevel13, fullScaleVoltageLevel13.ToString()));
          FullScaleInfo.Add(new DiagnosticModel(ApplicationStrings.MeterPoint_Detail_View_FullScaleVoltageLevel4, fullScaleVoltageLevel4.ToString()));
          FullScaleInfo.Add(new DiagnosticModel(ApplicationStrings.MeterPoint_Detail_View_FullScaleCurrentSensorLevel13, fullScaleCurrentSensorLevel13.ToString()));
          FullScaleInfo.Add(new DiagnosticModel(ApplicationStrings.MeterPoint_Detail_View_FullScaleCurrentSensorLevel4, fullScaleCurrentSensorLevel4.ToString()));
          FullScaleInfo.Add(new DiagnosticModel(ApplicationStrings.MeterPoint_Detail_View_FullScaleCurrentTransducerLevel13, fullScaleCurrentTransducerLevel13.ToString()));
          FullScaleInfo.Add(new DiagnosticModel(ApplicationStrings.MeterPoint_Detail_View_FullScaleCurrentTransducerLevel4, fullScaleCurrentTransducerLevel4.ToString()));

          IsFullScaleInfoVisible = true;
        }
        else
        {
          FullScaleInfo = null;
          IsFullScaleInfoVisible = false;
        }
      }
    }


    /// <summary>
    /// Front-end parameters of the active meter. For each of six channels, the setter lists the
    /// full-scale value at gains 1, 2, 4 and so on up to that channel's maximum gain, dividing the
    /// full scale by the gain each time. Assigning null removes the collection and hides the panel.
    /// </summary>
    public FrontendParameters InstrumentFrontendParametersInfo
    {
      get
      {
        return _instrumentFrontendParameters;
      }
      set
      {
        _instrumentFrontendParameters = value;

        if (_instrumentFrontendParameters != null)
        {
          if (FrontendParametersInfo == null)
          {
            FrontendParametersInfo = new ObservableCollection<DiagnosticModel>();
          }

          FrontendParametersInfo.Clear();

          double fullScaleVoltageLevel13 = _instrumentFrontendParameters.FullScaleVoltage13;
          double fullScaleVoltageLevel4 = _instrumentFrontendParameters.FullScaleVoltage4;
          double fullScaleCurrentSensorLevel13 = _instrumentFrontendParameters.FullScaleCurrentSensor13;
          double fullScaleCurrentSensorLevel4 = _instrumentFrontendParameters.FullScaleCurrentSensor4;
          double fullScaleCurrentTransducerLevel13 = _instrumentFrontendParameters.FullScaleCurrentTransducer13;
          double fullScaleCurrentTransducerLevel4 = _instrumentFrontendParameters.FullScaleCurrentTransducer4;

          List<double> valuesVoltageLevel13 = new List<double>();
          List<double> valuesVoltageLevel4 = new List<double>();
          List<double> valuesCurrentSensorLevel13 = new List<double>();
          List<double> valuesCurrentSensorLevel4 = new List<double>();
          List<double> valuesCurrentTransducerLevel13 = new List<double>();
          List<double> valuesCurrentTransducerLevel4 = new List<double>();

          // Each channel has its own maximum gain, so channels can produce different numbers of
          // rows.
          int maxGainVoltageLevel13 = _instrumentFrontendParameters.MaxGainFullScaleVoltage13;
          int maxGainFullScaleVoltage4 = _instrumentFrontendParameters.MaxGainFullScaleVoltage4;
          int maxGainFullScaleCurrentSensor13 = _instrumentFrontendParameters.MaxGainFullScaleCurrentSensor13;
          int maxGainFullScaleCurrentSensor4 = _instrumentFrontendParameters.MaxGainFullScaleCurrentSensor4;
          int maxGainFullScaleCurrentTransducer13 = _instrumentFrontendParameters.MaxGainFullScaleCurrentTransducer13;
          int maxGainFullScaleCurrentTransducer4 = _instrumentFrontendParameters.MaxGainFullScaleCurrentTransducer4;

          // The gain doubles each step and the loop stops once it exceeds the maximum. Example:
          // full scale 400 with maximum gain 8 gives rows at gains 1, 2, 4 and 8 showing 400, 200,
          // 100 and 50. A maximum of 6 stops after gain 4, and a maximum below 1 adds no rows for
          // that channel.
          for (int i = 1; i <= maxGainVoltageLevel13; i *= 2)
          {
            // The per-channel lists only hold the values so that each row can read back the last
            // one. They are discarded when the setter returns.
            valuesVoltageLevel13.Add(fullScaleVoltageLevel13 / i);
            // The row label appends "at gain N" in English to the localized channel label.
            FrontendParametersInfo.Add(new DiagnosticModel($"{ApplicationStrings.MeterPoint_Detail_View_FullScaleVoltageLevel13} at gain {i}", valuesVoltageLevel13.Last().ToString()));
          }

          for (int i = 1; i <= maxGainFullScaleVoltage4; i *= 2)
          {
            valuesVoltageLevel4.Add(fullScaleVoltageLevel4 / i);
            FrontendParametersInfo.Add(new DiagnosticModel($"{ApplicationStrings.MeterPoint_Detail_View_FullScaleVoltageLevel4} at gain {i}", valuesVoltageLevel4.Last().ToString()));
          }

          for (int i = 1; i <= maxGainFullScaleCurrentSensor13; i *= 2)
          {
            valuesCurrentSensorLevel13.Add(fullScaleCurrentSensorLevel13 / i);
            FrontendParametersInfo.Add(new DiagnosticModel($"{ApplicationStrings.MeterPoint_Detail_View_FullScaleCurrentSensorLevel13} at gain {i}", valuesCurrentSensorLevel13.Last().ToString()));
          }

          for (int i = 1; i <= maxGainFullScaleCurrentSensor4; i *= 2)
          {
            valuesCurrentSensorLevel4.Add(fullScaleCurrentSensorLevel4 / i);
            FrontendParametersInfo.Add(new DiagnosticModel($"{ApplicationStrings.MeterPoint_Detail_View_FullScaleCurrentSensorLevel4} at gain {i}", valuesCurrentSensorLevel4.Last().ToString()));
          }

          for (int i = 1; i <= maxGainFullScaleCurrentTransducer13; i *= 2)
          {
            valuesCurrentTransducerLevel13.Add(fullScaleCurrentTransducerLevel13 / i);
            FrontendParametersInfo.Add(new DiagnosticModel($"{ApplicationStrings.MeterPoint_Detail_View_FullScaleCurrentTransducerLevel13} at gain {i}", valuesCurrentTransducerLevel13.Last().ToString()));
          }

          for (int i = 1; i <= maxGainFullScaleCurrentTransducer4; i *= 2)
          {
            valuesCurrentTransducerLevel4.Add(fullScaleCurrentTransducerLevel4 / i);
            FrontendParametersInfo.Add(new DiagnosticModel($"{ApplicationStrings.MeterPoint_Detail_View_FullScaleCurrentTransducerLevel4} at gain {i}", valuesCurrentTransducerLevel4.Last().ToString()));
          }

          IsFrontendParametersInfoVisible = true;
        }
        else
        {
          FrontendParametersInfo = null;
          IsFrontendParametersInfoVisible = false;
        }
      }
    }

    /// <summary>
    /// Maps a modem network registration state to its localized text. Any value without a case,
    /// including an undefined number cast from the reply, gets the generic Unknown text.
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
    /// Maps a modem network protocol to a fixed display label. These labels are literal strings,
    /// not resources; unlisted values show the localized Unknown text.
    /// </summary>
    string Localize(ModemNetworkProtocols protocol)
    {
      switch (protocol)
      {
        case ModemNetworkProtocols.Gsm:
          return "GSM";
        case ModemNetworkProtocols.GsmCompact:
          return "GSM Compact";
        case ModemNetworkProtocols.GsmEgprs:
          return "GSM & EGPRS";
        case ModemNetworkProtocols.Utran:
          return "UTRAN";
        case ModemNetworkProtocols.UtranHsdpa:
          return "UTRAN & HSDPA";
        case ModemNetworkProtocols.UtranHsdpaHsupa:
          return "UTRAN & HSDPA & HSUPA";
        case ModemNetworkProtocols.UtranHsupa:
          return "UTRAN & HSUPA";
        case ModemNetworkProtocols.Eutran:
          return "4G LTE";
        default:
          return ApplicationStrings.Unknown;
      }
    }

    /// <summary>
    /// Maps a bit error rate quality band to the percentage range text shown in the status list.
    /// The explicit unknown band and any undefined value both show the localized Unknown text.
    /// </summary>
    string Localize(BerRxQualityBands ber)
    {
      switch (ber)
      {
        case BerRxQualityBands.RxQuality_0:
          return "< 0.1%";
        case BerRxQualityBands.RxQuality_1:
          return "[0.26% , 0.3%]";
        case BerRxQualityBands.RxQuality_2:
          return "[0.51% , 0.64%]";
        case BerRxQualityBands.RxQuality_3:
          return "[1.0% , 1.3%]";
        case BerRxQualityBands.RxQuality_4:
          return "[1.9% , 2.7%]";
        case BerRxQualityBands.RxQuality_5:
          return "[3.8% , 5.4%]";
        case BerRxQualityBands.RxQuality_6:
          return "[7.6% , 11.0%]";
        case BerRxQualityBands.RxQuality_7:
          return "> 15%";
        case BerRxQualityBands.RxQuality_Unknown:
          return ApplicationStrings.Unknown;
        default:
          return ApplicationStrings.Unknown;
      }
    }
    /// <summary>
    /// Rows of the status panel. The collection starts empty, is rebuilt by the
    /// InstrumentStatusInfo setter, and its Wi-Fi row is maintained by IsWifiEnabled.
    /// </summary>
    public ObservableCollection<DiagnosticModel> DiagnosticInfo
    {
      get
      {
        return _diagnosticInfo;
      }
      set
      {
        _diagnosticInfo = value;
        NotifyOfPropertyChange(() => DiagnosticInfo);
      }
    }

    /// <summary>
    /// Rows of the full-scale panel. The collection is set to null whenever the panel is cleared,
    /// so consumers must allow null.
    /// </summary>
    public ObservableCollection<DiagnosticModel> FullScaleInfo
    {
      get
      {
        return _fullScaleInfo;
      }
      set
      {
        _fullScaleInfo = value;
        NotifyOfPropertyChange(() => FullScaleInfo);
      }
    }

    /// <summary>
    /// Rows of the front-end panel, one per channel and gain. Like FullScaleInfo, it is null after
    /// a clear.
    /// </summary>
    public ObservableCollection<DiagnosticModel> FrontendParametersInfo
    {
      get
      {
        return _frontendParametersInfo;
      }
      set
      {
        _frontendParametersInfo = value;
        NotifyOfPropertyChange(() => FrontendParametersInfo);
      }
    }

    public ObservableCollection<DiagnosticModel> InstrumentConfigurationMeterTableInfo
    {
      get
      {
        return _diagnosticInfo;
      }
      set
      {
        _diagnosticInfo = value;
        NotifyOfPropertyChange(() => DiagnosticInfo);
      }
    }

    /// <summary>
    /// Visibility of the status panel. The status setter sets it to true and a registry change sets
    /// it to false.
    /// </summary>
    public bool IsDiagnosticInfoVisible
    {
      get
      {
        return _isDiagnosticInfoVisible;
      }
      set
      {
        _isDiagnosticInfoVisible = value;
        NotifyOfPropertyChange(() => IsDiagnosticInfoVisible);
      }
    }

    public bool IsFullScaleInfoVisible
    {
      get
      {
        return _isFullScaleInfoVisible;
      }
      set
      {
        _isFullScaleInfoVisible = value;
        NotifyOfPropertyChange(() => IsFullScaleInfoVisible);
      }
    }

    /// <summary>
    /// Firmware part of the instrument's firmware text, split off in RequestFrontendParameters.
    /// </summary>
    public string UtilityFirmwareVersion
    {
      get
      {
        return _utilityFirmwareVersion;
      }
      set
      {
        _utilityFirmwareVersion = value;
        NotifyOfPropertyChange(() => UtilityFirmwareVersion);
      }
    }

    /// <summary>
    /// Hardware part of the firmware text: whatever follows " on ", or empty when that separator is
    /// absent.
    /// </summary>
    public string UtilityHardwareVersion
    {
      get
      {
        return _utilityHardwareVersion;
      }
      set
      {
        _utilityHardwareVersion = value;
        NotifyOfPropertyChange(() => UtilityHardwareVersion);
      }
    }

    public bool IsFrontendParametersInfoVisible
    {
      get
      {
        return _isFrontendParametersInfoVisible;
      }
      set
      {
        _isFrontendParametersInfoVisible = value;
        NotifyOfPropertyChange(() => IsFrontendParametersInfoVisible);
      }
    }

    /// <summary>
    /// Holds the active meter. Almost every property and command reads ActiveMeter from it, and its
    /// PropertyChanged event drives MeterPointRegistry_PropertyChanged.
    /// </summary>
    public MeterPointRegistry MeterPointRegistry
    {
      get { return _meterPointRegistry; }
      set
      {
        _meterPointRegistry = value;
      }
    }

    /// <summary>
    /// Busy indicator. Each command adds a watch before its call and removes it in the callback.
    /// </summary>
    public IBusyWatcher BusyWatcher
    {
      get { return _busyWatcher; }
      set
      {
        _busyWatcher = value;
      }
    }

    /// <summary>
    /// Chosen before ResetInstrument. It picks the confirmation text and is also sent with the
    /// reset request.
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
    /// Sent along with the time sync request in ConfirmSyncInstrumentTimeFromPC.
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
    /// False when no meter is active. Re-raised on every registry change.
    /// </summary>
    public bool IsInstrumentConnected
    {
      get { return MeterPointRegistry.ActiveMeter != null && MeterPointRegistry.ActiveMeter.Connected; }
    }


    /// <summary>
    /// Reset is offered only for a connected instrument whose reset check box is ticked.
    /// </summary>
    public bool IsInstrumentResettable
    {
      get
      {
        return IsInstrumentConnected && IsRessetableCheck;
      }
    }


    /// <summary>
    /// The setter also raises IsInstrumentResettable because that property derives from this one.
    /// Both are raised even when the value is unchanged.
    /// </summary>
    public bool IsRessetableCheck
    {
      get { return _isResettableCheck; }
      set
      {
        _isResettableCheck = value;

        NotifyOfPropertyChange(() => IsInstrumentResettable);
        NotifyOfPropertyChange(() => IsRessetableCheck);
      }
    }

    /// <summary>
    /// True when the active meter has a non-empty TransportParameter.
    /// </summary>
    public bool IsInstrumentHostSet
    {
      get { return MeterPointRegistry.ActiveMeter != null && !string.IsNullOrEmpty(MeterPointRegistry.ActiveMeter.TransportParameter); }
    }

    /// <summary>
    /// True for a disconnected meter that still has a TransportParameter.
    /// </summary>
    public bool IsMeterNotConnectedAndHostSet
    {
      get { return !IsInstrumentConnected && IsInstrumentHostSet; }
    }

    /// <summary>
    /// Text shown with the busy indicator. Each command sets it before adding its watch, and
    /// notification fires only on change.
    /// </summary>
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
    /// For a non-legacy instrument this dereferences the imported AuthenticationService, so the
    /// import must be satisfied before the property is read.
    /// </summary>
    public bool IsNextGenWindowsAuthenticated
    {
      get { return IsNextGenInstrument && AuthenticationService.IsWindowsUserAuthenticated; }
    }

    /// <summary>
    /// Wi-Fi is offered only for a non-legacy active meter of one of the three listed types whose
    /// abilities report Wi-Fi. Reading InsAbilities here can start an abilities refresh when the
    /// active meter has changed.
    /// </summary>
    public bool HasWifi
    {
      get
      {
        return IsNextGenInstrument && MeterPointRegistry.ActiveMeter != null && (MeterPointRegistry.ActiveMeter.MeterType == MeterTypeEnum.VectoNode || MeterPointRegistry.ActiveMeter.MeterType == MeterTypeEnum.VectoTransient || MeterPointRegistry.ActiveMeter.MeterType == MeterTypeEnum.VectoIII) && InsAbilities.HasWifi;
      }
    }

    /// <summary>
    /// Same test as HasWifi, but against the modem ability.
    /// </summary>
    public bool HasModem
    {
      get
      {
        return IsNextGenInstrument && MeterPointRegistry.ActiveMeter != null && (MeterPointRegistry.ActiveMeter.MeterType == MeterTypeEnum.VectoNode || MeterPointRegistry.ActiveMeter.MeterType == MeterTypeEnum.VectoTransient || MeterPointRegistry.ActiveMeter.MeterType == MeterTypeEnum.VectoIII) && InsAbilities.HasModem;
      }
    }

    #endregion

    #region

    /// <summary>
    /// Requests the abilities of the active meter and stores them with that meter's id, so the
    /// InsAbilities getter can tell when the cache is stale. Nothing is requested when no meter is
    /// active.
    /// </summary>
    public void RefreshAbilities()
    {
      InstrumentAbilities ia = null;
      // The id is captured before the call so the reply is recorded against the meter it was
      // requested for, even if the active meter changes in the meantime.
      int? meterId = MeterPointRegistry?.ActiveMeter?.Id;

      if (meterId.HasValue)
      {
        new WebServiceResult<InstrumentAbilities>(
          s => s.GetInstrumentAbilities(meterId.Value),
          e =>
          {
            if (e.Error == null)
            {
              ia = e.Result;
            }

            // A failed call and an empty reply both fall back to an all-enabled set, so once any
            // reply arrives the screen has abilities to work with.
            if (ia == null)
            {
              ia = new InstrumentAbilities();
              ia.EnableAll();
            }

            _insAbilities = ia;
            _activeMeterId = meterId;

            // These notifications make bindings re-read InsAbilities and the flags derived from it
            // now that the reply is in.
            NotifyOfPropertyChange(() => InsAbilities);

            NotifyOfPropertyChange(() => HasWifi);
            NotifyOfPropertyChange(() => IsWifiEnabled);

            NotifyOfPropertyChange(() => HasModem);
          }).BeginExecute();
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Like the other thin command entry points, this delegates to a private method that opens the
    /// dialog and sends the result.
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
    /// Opens the fleet settings dialog. When it closes with IsSuccess, one setting is sent to every
    /// meter ticked in its OnlineMeters list. Only the first visible section is sent, checked in
    /// the order authentication, inactivity period, SNMP server, fleet password.
    /// </summary>
    public void ManageRemoteFleetSettings()
    {
      TelerikWindowManager windowManager = new TelerikWindowManager();
      ManageRemoteFleetSettingsViewModel viewModel = new ManageRemoteFleetSettingsViewModel();

      viewModel.Deactivated += (object sender, DeactivationEventArgs args) =>
      {
        if (viewModel.IsSuccess)
        {
          BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteFleetSettings_Save_BusyMessage;
          BusyWatcher.AddWatch(false);
          DisableControls();

          // The selected ids are captured once, so the calls and the success message use the same
          // list. Its Count fills the success message.
          List<int> meterIds = viewModel.OnlineMeters.Where(m => m.IsSelected).Select(m => m.Id).ToList();

          if (viewModel.IsAuthenticationModelVisible)
          {
            // Changing the authentication model can take two calls in sequence, so it runs as a
            // coroutine instead of a single WebServiceResult.
            CoroutineExtensions.Run(AuthenticationCalls(viewModel, meterIds));
          }
          else if (viewModel.IsInactivityPeriodVisible)
          {
            new WebServiceResult(s => s.SetInactivityPeriod(meterIds.ToArray(), (uint)viewModel.InactivityPeriod),
              e => FleetSettingsCallback(meterIds, e)).BeginExecute();
          }
          else if (viewModel.IsSNMPServerSettingsVisible)
          {
            // Convert.ToUInt16 converts the port to a 16-bit value and throws for numbers outside
            // 0 to 65535.
            new WebServiceResult(s => s.SetSNMPServer(meterIds.ToArray(), viewModel.SNMPServer, Convert.ToUInt16(viewModel.SNMPPort), viewModel.IsSNMPEnabled),
              e => FleetSettingsCallback(meterIds, e)).BeginExecute();
          }
          else if (viewModel.IsFleetPasswordVisible)
          {
            // The password call has its own inline callback, which does the same work as
            // FleetSettingsCallback.
            new WebServiceResult(s => s.SetStandalonePassword(meterIds.ToArray(), viewModel.FleetPassword),
              e =>
              {

                EnableControls();
                BusyWatcher.RemoveWatch();

                if (ErrorHelper.EnsureExecuteOK(e))
                {
                  TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteFleetSettings_Success_Message, meterIds.Count), ApplicationStrings.OkButton);
                }
              }).BeginExecute();
          }
        }
      };

      windowManager.ShowDialog(viewModel);
    }

    /// <summary>
    /// Coroutine for the authentication section. When the model is being enabled, the RADIUS server
    /// and password are sent first, and the authentication model call follows only if that call
    /// succeeded. When the model is being disabled, only the authentication model call is made.
    /// </summary>
    private IEnumerable<IResult> AuthenticationCalls(ManageRemoteFleetSettingsViewModel viewModel, List<int> meterIds)
    {
      bool isOk = true;

      if (viewModel.IsAuthenticationModelEnabled)
      {
        yield return new WebServiceResult(s => s.SetRadiusServer(meterIds.ToArray(), viewModel.RadiusServer, viewModel.RadiusPassword),
          e =>
          {
            // The flag is checked only when the iterator resumes after this result, so the next
            // step depends on the RADIUS outcome.
            isOk = e.Error == null;
          });
      }

      if (isOk)
      {
        yield return new WebServiceResult(s => s.SetInstrumentAuthenticationModel(meterIds.ToArray(), viewModel.IsAuthenticationModelEnabled),
          e => FleetSettingsCallback(meterIds, e));
      }
    }

    /// <summary>
    /// Shared completion for fleet calls. It re-enables the controls and releases the busy watch
    /// before anything else, so the screen is usable again even after a failed call. The success
    /// message, showing the number of targeted meters, appears only when ErrorHelper accepts the
    /// result.
    /// </summary>
    private void FleetSettingsCallback(List<int> meterIds, AsyncCompletedEventArgs e)
    {
      EnableControls();
      BusyWatcher.RemoveWatch();

      if (ErrorHelper.EnsureExecuteOK(e))
      {
        TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteFleetSettings_Success_Message, meterIds.Count), ApplicationStrings.OkButton);
      }
    }

    private void FleetSettingsSuccess(int meterIdsCount)
    {
      EnableControls();
      BusyWatcher.RemoveWatch();
      TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteFleetSettings_Success_Message, meterIdsCount), ApplicationStrings.OkButton);
    }

    private IEnumerable<IResult> SaveSNMPServerSettings(List<int> meterIds, string radiusServer, string radiusPassword)
    {
      bool isOk = true;

      foreach (var meterId in meterIds)
      {
        yield return new WebServiceResult(s => s.SetInstrumentEnvironmentVariable(meterId, "Meter.SNMPServer", radiusServer),
          e =>
          {
            isOk = ErrorHelper.EnsureExecuteOK(e);
          });

        if (!isOk)
          yield break;

        yield return new WebServiceResult(s => s.SetInstrumentEnvironmentVariable(meterId, "Meter.SNMPServerPort", radiusPassword),
          e =>
          {
            isOk = ErrorHelper.EnsureExecuteOK(e);
          });

        if (!isOk)
          yield break;
      }
    }

    private IEnumerable<IResult> SaveRadiusServerSettings(List<int> meterIds, string radiusServer, string radiusPassword)
    {
      bool isOk = true;

      foreach (var meterId in meterIds)
      {
        yield return new WebServiceResult(s => s.SetInstrumentEnvironmentVariable(meterId, "Security.RadiusServer", radiusServer),
          e =>
          {
            isOk = ErrorHelper.EnsureExecuteOK(e);
          });

        if (!isOk)
          yield break;

        yield return new WebServiceResult(s => s.SetInstrumentEnvironmentVariable(meterId, "Security.RadiusPassword", radiusPassword),
          e =>
          {
            isOk = ErrorHelper.EnsureExecuteOK(e);
          });

        if (!isOk)
          yield break;
      }
    }





    /// <summary>
    /// Opens the user dialog. On success, it sets the user on every ticked meter in one call, then
    /// asks each meter for its user list to check that the entered name now appears there.
    /// </summary>
    public void AddUser()
    {
      TelerikWindowManager windowManager = new TelerikWindowManager();
      ManageRemoteInstrumentUserViewModel viewModel = new ManageRemoteInstrumentUserViewModel();

      viewModel.Deactivated += (object sender, DeactivationEventArgs args) =>
      {
        if (viewModel.IsSuccess)
        {
          BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteInstrumentUser_Save_BusyMessage;
          BusyWatcher.AddWatch(false);
          DisableControls();

          // Ids of the meters ticked when the dialog closed. The same list serves the set call and
          // the per-meter checks.
          List<int> meterIds = viewModel.OnlineMeters.Where(m => m.IsSelected).Select(m => m.Id).ToList();

          new WebServiceResult(s => s.SetUserAuthentication(meterIds.ToArray(), viewModel.UserName, viewModel.Password, viewModel.SelectedAccessLevel.Level), e =>
          {
            EnableControls();
            BusyWatcher.RemoveWatch();

            if (ErrorHelper.EnsureExecuteOK(e))
            {
              int meterIdCount = 0;

              foreach (var meterId in meterIds)
              {
                meterIdCount++;

                new WebServiceResult<List<string>>(sU => sU.GetInstrumentUsers(meterId), eU =>
                {
                  EnableControls();
                  BusyWatcher.RemoveWatch();

                  if (ErrorHelper.EnsureExecuteOK(eU))
                  {
                    // The returned names are wrapped in UsersModel objects only to compare them
                    // with the entered user name.
                    var query = eU.Result.Select(s => new UsersModel
                    {
                      Username = s
                    });
                    var users = query.ToList();

                    if (users.Any(u => u.Username == viewModel.UserName) && meterIdCount == meterIds.Count)
                    {
                      TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteInstrumentUser_Success_Message, viewModel.UserName, meterIds.Count), ApplicationStrings.OkButton);
                    }
                    else
                    {
                      if (meterIdCount == meterIds.Count)
                      {
                        TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteInstrumentUser_NotExists_Message, viewModel.UserName), ApplicationStrings.OkButton);
                      }
                    }
                  }
                }).BeginExecute();
              }
            }
          }).BeginExecute();
        }
      };

      windowManager.ShowDialog(viewModel);
    }

    /// <summary>
    /// Opens the user list dialog. On success, it deletes the ticked users from every ticked meter
    /// in one call.
    /// </summary>
    public void GetUsers()
    {
      TelerikWindowManager windowManager = new TelerikWindowManager();
      GetInstrumentUsersViewModel viewModel = new GetInstrumentUsersViewModel();

      viewModel.Deactivated += (object sender, DeactivationEventArgs args) =>
      {
        if (viewModel.IsSuccess)
        {
          BusyMessage = ApplicationStrings.ManageInstrument_GetUsers_Save_BusyMessage;
          BusyWatcher.AddWatch(false);
          DisableControls();

          List<int> meterIds = viewModel.OnlineMeters.Where(m => m.IsSelected).Select(m => m.Id).ToList();
          // Only ticked user names are sent. The count in the success message is the number of
          // meters, not users.
          List<string> userNames = viewModel.Users.Where(u => u.IsSelected).Select(s => (s.Username)).ToList();

          new WebServiceResult(s => s.DeleteInstrumentUsers(meterIds.ToArray(), userNames.ToArray()), e =>
          {
            EnableControls();
            BusyWatcher.RemoveWatch();

            if (ErrorHelper.EnsureExecuteOK(e))
            {
              TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_GetUsers_Success_Message, meterIds.Count), ApplicationStrings.OkButton);
            }
          }).BeginExecute();
        }
      };

      windowManager.ShowDialog(viewModel);
    }

    /// <summary>
    /// Sets a single environment variable, with the name and value from the dialog, on the active
    /// meter only.
    /// </summary>
    public void ManageRemoteEnvironmentVariables()
    {
      TelerikWindowManager windowManager = new TelerikWindowManager();
      ManageRemoteEnvironmentVariablesViewModel viewModel = new ManageRemoteEnvironmentVariablesViewModel();

      viewModel.Deactivated += (object sender, DeactivationEventArgs args) =>
      {
        if (viewModel.IsSuccess)
        {
          BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteEnvironmentVariables_Save_BusyMessage;
          BusyWatcher.AddWatch(false);
          DisableControls();

          new WebServiceResult(s => s.SetInstrumentEnvironmentVariable(MeterPointRegistry.ActiveMeter.Id, viewModel.Name, viewModel.Value), e =>
          {
            EnableControls();
            BusyWatcher.RemoveWatch();

            if (ErrorHelper.EnsureExecuteOK(e))
            {
              TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteEnvironmentVariable_Success_Message, viewModel.Name, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
            }
          }).BeginExecute();
        }
      };

      windowManager.ShowDialog(viewModel);
    }

    public void ManageRemoteServiceSettings()
    {
      RetrieveRemoteServiceSettings();
    }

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

    public void DetachMeterPoints()
    {
      ConfirmDetachMeterPoints();
    }

    public void EnableTelnet()
    {
      ConfirmEnableTelnet();
    }

    /// <summary>
    /// Fetches the active meter's status and rebuilds the status panel. For a Wi-Fi capable meter,
    /// it then fetches the Wi-Fi switch state.
    /// </summary>
    public void RequestStatus()
    {
      BusyMessage = ApplicationStrings.ManageInstrument_RequestStatus_BusyMessage;
      BusyWatcher.AddWatch(false);
      DisableControls();

      new WebServiceResult<InstrumentStatusInfo>(s => s.GetInstrumentStatus(MeterPointRegistry.ActiveMeter.Id), e =>
      {
        EnableControls();
        BusyWatcher.RemoveWatch();

        if (ErrorHelper.EnsureExecuteOK(e))
        {
          // The status must be assigned before the Wi-Fi state. The status setter clears
          // DiagnosticInfo, so a Wi-Fi row written earlier would be lost; written afterwards, it
          // is appended below the status rows.
          InstrumentStatusInfo = e.Result;

          if (HasWifi)
          {
            new WebServiceResult<bool>(s2 => s2.IsWifiEnabled(MeterPointRegistry.ActiveMeter.Id), e2 =>
            {
              EnableControls();
              BusyWatcher.RemoveWatch();

              if (ErrorHelper.EnsureExecuteOK(e2))
              {
                IsWifiEnabled = e2.Result;
              }
            }).BeginExecute();
          }
        }
      }).BeginExecute();
    }

    /// <summary>
    /// Reads the active meter's meter points and fills the full-scale panel from the first one's
    /// metering configuration. A null or empty list leaves the panel as it was.
    /// </summary>
    public void RequestConfiguration()
    {
      BusyMessage = ApplicationStrings.ManageInstrument_RequestConfiguration_BusyMessage;
      BusyWatcher.AddWatch(false);
      DisableControls();

      new WebServiceResult<List<MeterPoint>>(s => s.GetMeterMeterPoints(MeterPointRegistry.ActiveMeter.Id), e =>
      {
        EnableControls();
        BusyWatcher.RemoveWatch();

        if (ErrorHelper.EnsureExecuteOK(e))
        {
          List<MeterPoint> meterPoints = e.Result;

          if (meterPoints != null && meterPoints.Count > 0)
          {
            // Only the first meter point's configuration is requested, even when the meter has
            // several.
            new WebServiceResult<MeteringConfigExt>(s2 => s2.GetMeteringConfigForMeterPoint(meterPoints[0].Id), e2 =>
            {
              EnableControls();
              BusyWatcher.RemoveWatch();

              if (ErrorHelper.EnsureExecuteOK(e2))
              {
                InstrumentMeteringConfigExtInfo = e2.Result;
              }
            }).BeginExecute();
          }
        }
      }).BeginExecute();
    }

    /// <summary>
    /// Fetches the front-end parameters, then the status to obtain the firmware text, and shows
    /// both. A null parameter reply clears the panel without making the second call.
    /// </summary>
    public void RequestFrontendParameters()
    {
      BusyMessage = ApplicationStrings.ManageInstrument_RequestFrontendParameters_BusyMessage;
      BusyWatcher.AddWatch(false);
      DisableControls();

      new WebServiceResult<FrontendParameters>(s => s.GetFrontendParameters(MeterPointRegistry.ActiveMeter.Id), e =>
      {
        EnableControls();
        BusyWatcher.RemoveWatch();

        if (ErrorHelper.EnsureExecuteOK(e))
        {
          FrontendParameters frontendParameters = e.Result;

          if (frontendParameters != null)
          {
            new WebServiceResult<InstrumentStatusInfo>(s2 => s2.GetInstrumentStatus(MeterPointRegistry.ActiveMeter.Id), e2 =>
            {
              EnableControls();
              BusyWatcher.RemoveWatch();

              if (ErrorHelper.EnsureExecuteOK(e2))
              {
                InstrumentStatusInfo statusInfo = e2.Result;

                // Splits on the literal " on ". Example: "A on B" gives firmware A and hardware B.
                // Text without the separator becomes the firmware in full, with an empty hardware
                // string.
                string[] tokens = statusInfo.Firmware.Split(new[] { " on " }, StringSplitOptions.None);
                string firmware = tokens.Length > 0 ? tokens[0] : "";
                string hardware = tokens.Length > 1 ? tokens[1] : "";

                // The version strings are set before the parameters, so both are in place when the
                // panel becomes visible.
                UtilityFirmwareVersion = firmware;
                UtilityHardwareVersion = hardware;
                InstrumentFrontendParametersInfo = frontendParameters;
              }
            }).BeginExecute();
          }
          else
          {
            InstrumentFrontendParametersInfo = null;
            FrontendParametersInfo = null;
          }
        }
      }).BeginExecute();
    }

    public void ConnectWithDefaultFleetPassword()
    {
      new WebServiceResult(s => s.ConnectWithDefaultFleetPassword(MeterPointRegistry.ActiveMeter.Id), e =>
      {
      }).BeginExecute();
    }

    /// <summary>
    /// Asks for confirmation, naming the meter's serial number, and only then deletes its log
    /// database.
    /// </summary>
    public void DeleteLogDb()
    {
      TelerikWindowManager.Confirm(ApplicationStrings.Confirm, string.Format(ApplicationStrings.ManageInstrument_DeleteLog_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
      {
        new WebServiceResult(s => s.DeleteMeterDb(MeterPointRegistry.ActiveMeter.Id, MeterDatabases.Log), e =>
        {
        }).BeginExecute();
      }, null);
    }

    /// <summary>
    /// Same as DeleteLogDb, but for the telemetry database.
    /// </summary>
    public void DeleteTelemetryDb()
    {
      TelerikWindowManager.Confirm(ApplicationStrings.Confirm, string.Format(ApplicationStrings.ManageInstrument_DeleteTelemetry_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
      {
        new WebServiceResult(s => s.DeleteMeterDb(MeterPointRegistry.ActiveMeter.Id, MeterDatabases.Telemetry), e =>
        {
        }).BeginExecute();
      }, null);
    }

    /// <summary>
    /// Sends the billing calibration mode command. The return value of EnsureExecuteOK is not used,
    /// so no success message follows.
    /// </summary>
    public void SetBillingCalibrationMode()
    {
      BusyMessage = ApplicationStrings.ManageInstrument_SetBillingCalibrationMode_BusyMessage;
      BusyWatcher.AddWatch(false);
      DisableControls();

      new WebServiceResult(s => s.SetBillingCalibrationMode(MeterPointRegistry.ActiveMeter.Id), e =>
      {
        EnableControls();
        BusyWatcher.RemoveWatch();

        ErrorHelper.EnsureExecuteOK(e);
      }).BeginExecute();
    }

    /// <summary>
    /// Same busy pattern, using the generic ApplyingChanges text, with only the ErrorHelper check
    /// after the call.
    /// </summary>
    public void ReloadBlobDecoders()
    {
      BusyMessage = ApplicationStrings.ApplyingChanges;
      BusyWatcher.AddWatch(false);
      DisableControls();

      new WebServiceResult(s => s.ReloadBlobDecoders(MeterPointRegistry.ActiveMeter.Id), e =>
      {
        EnableControls();
        BusyWatcher.RemoveWatch();

        ErrorHelper.EnsureExecuteOK(e);
      }).BeginExecute();
    }

    /// <summary>
    /// Same pattern as ReloadBlobDecoders, for merging transducers on the active meter.
    /// </summary>
    public void MergeTransducers()
    {
      BusyMessage = ApplicationStrings.ApplyingChanges;
      BusyWatcher.AddWatch(false);
      DisableControls();

      new WebServiceResult(s => s.MergeTransducers(MeterPointRegistry.ActiveMeter.Id), e =>
      {
        EnableControls();
        BusyWatcher.RemoveWatch();

        ErrorHelper.EnsureExecuteOK(e);
      }).BeginExecute();
    }

    /// <summary>
    /// Lets the user pick a file and passes its path to UploadNewDNPClassList for the active meter.
    /// </summary>
    public void SetDNPClassAssignmentOverride()
    {
      // FilterIndex 1 preselects the CSV entry, the first of the two filters.
      var dialog = new OpenFileDialog()
      {
        Filter = "Comma Delimited (.csv)|*.csv|All Files (*.*)|*.*",
        FilterIndex = 1,
        Multiselect = false
      };

      // Nothing is sent unless the file dialog returns OK.
      if (dialog.ShowDialog() == DialogResult.OK)
      {
        BusyMessage = ApplicationStrings.ManageInstrument_SetDNPClassAssignmentOverride_BusyMessage;
        BusyWatcher.AddWatch(false);
        DisableControls();

        new WebServiceResult(s => s.UploadNewDNPClassList(MeterPointRegistry.ActiveMeter.Id, dialog.FileName), e =>
        {
          EnableControls();
          BusyWatcher.RemoveWatch();

          ErrorHelper.EnsureExecuteOK(e);
        }).BeginExecute();
      }
    }

    /// <summary>
    /// Opens the modem dialog for the active meter. EnableModem and DisableModem are tested
    /// separately, not as alternatives.
    /// </summary>
    public void ManageModemSettings()
    {
      TelerikWindowManager windowManager = new TelerikWindowManager();
      ManageRemoteModemSettingsViewModel viewModel = new ManageRemoteModemSettingsViewModel(MeterPointRegistry.ActiveMeter);

      viewModel.Deactivated += (object sender, DeactivationEventArgs args) =>
      {
        if (viewModel.IsSuccess)
        {
          BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteModem_Save_BusyMessage;
          BusyWatcher.AddWatch(false);
          DisableControls();

          if (viewModel.EnableModem)
          {
            new WebServiceResult(s => s.EnableModem(MeterPointRegistry.ActiveMeter.Id, viewModel.APN, viewModel.WatchdogAddress), e =>
            {
              EnableControls();
              BusyWatcher.RemoveWatch();

              if (ErrorHelper.EnsureExecuteOK(e))
              {
                TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteModem_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
              }
            }).BeginExecute();
          }

          if (viewModel.DisableModem)
          {
            new WebServiceResult(s => s.DisableModem(MeterPointRegistry.ActiveMeter.Id), e =>
            {
              EnableControls();
              BusyWatcher.RemoveWatch();

              if (ErrorHelper.EnsureExecuteOK(e))
              {
                TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteModem_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
              }
            }).BeginExecute();
          }
        }
      };

      windowManager.ShowDialog(viewModel);
    }

    /// <summary>
    /// Opens the Wi-Fi dialog for the active meter. It sends an access point, infrastructure or
    /// disable request for each flag that is set.
    /// </summary>
    public void ManageWiFiSettings()
    {
      TelerikWindowManager windowManager = new TelerikWindowManager();
      ManageRemoteWiFiSettingsViewModel viewModel = new ManageRemoteWiFiSettingsViewModel(MeterPointRegistry.ActiveMeter);

      viewModel.Deactivated += (object sender, DeactivationEventArgs args) =>
      {
        if (viewModel.IsSuccess)
        {
          BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteWiFi_Save_BusyMessage;
          // Unlike the other commands, controls are re-enabled through the busy watcher's
          // completion handler; each callback below only removes the watch. The second argument is
          // passed through to AddWatch unchanged.
          BusyWatcher.AddWatch(false, 5000);
          BusyWatcher.SetCompletionHandler(() => EnableControls());

          DisableControls();

          // A blank or whitespace-only passphrase is sent as null. Otherwise surrounding spaces
          // are trimmed, so "  secret " becomes "secret".
          string passphrase = string.IsNullOrWhiteSpace(viewModel.PassPhrase) ? null : viewModel.PassPhrase.Trim();

          if (viewModel.EnableWiFiAccessPoint)
          {
            new WebServiceResult(s => s.EnableWifiAccessPoint(MeterPointRegistry.ActiveMeter.Id, viewModel.SSID, passphrase, viewModel.DefaultRoute), e =>
            {
              BusyWatcher.RemoveWatch();

              if (ErrorHelper.EnsureExecuteOK(e))
              {
                TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteWiFi_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
              }
            }).BeginExecute();
          }

          if (viewModel.EnableWiFiInfrastructure)
          {
            new WebServiceResult(s => s.EnableWifiInfrastructure(MeterPointRegistry.ActiveMeter.Id, viewModel.SSID, passphrase, viewModel.WatchdogAddress, viewModel.DefaultRoute), e =>
            {
              BusyWatcher.RemoveWatch();

              if (ErrorHelper.EnsureExecuteOK(e))
              {
                TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteWiFi_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
              }
            }).BeginExecute();
          }

          if (viewModel.DisableWiFi)
          {
            new WebServiceResult(s => s.DisableWifi(MeterPointRegistry.ActiveMeter.Id), e =>
            {
              BusyWatcher.RemoveWatch();

              if (ErrorHelper.EnsureExecuteOK(e))
              {
                TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteWiFi_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
              }
            }).BeginExecute();
          }
        }
      };

      windowManager.ShowDialog(viewModel);
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Opens the registration dialog and sends a RegistrationSettings built from the selected mode.
    /// Account uses the account code, password and server; stand-alone uses only its password;
    /// enterprise uses the fleet server and password. If no mode is selected, the settings go out
    /// with their defaults.
    /// </summary>
    private void RetriveManageRemoteRegistrationSettings()
    {
      TelerikWindowManager windowManager = new TelerikWindowManager();
      ManageRemoteRegistrationSettingsViewModel viewModel = new ManageRemoteRegistrationSettingsViewModel(MeterPointRegistry.ActiveMeter);

      viewModel.Deactivated += (object sender, DeactivationEventArgs args) =>
      {
        if (viewModel.IsSuccess)
        {
          RegistrationSettings registrationSettings = new RegistrationSettings();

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
            // Account and enterprise modes both fill DomainServer, each from a different dialog
            // field.
            registrationSettings.DomainServer = viewModel.FleetServer;
            registrationSettings.DomainPassword = viewModel.FleetPassword;
          }

          BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteRegistrationSettings_Save_BusyMessage;
          BusyWatcher.AddWatch(false);
          DisableControls();

          new WebServiceResult(s => s.SetRegistrationSettings(MeterPointRegistry.ActiveMeter.Id, registrationSettings), e =>
          {
            EnableControls();
            BusyWatcher.RemoveWatch();

            if (ErrorHelper.EnsureExecuteOK(e))
            {
              TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteRegistrationSettings_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
            }
          }).BeginExecute();
        }
      };

      windowManager.ShowDialog(viewModel);
    }

    /// <summary>
    /// Opens the miscellaneous settings dialog and sends only what changed. Each group is compared
    /// with OriginalMiscSettings and gets its change flag, so unchanged groups keep the
    /// instrument's values.
    /// </summary>
    private void RetrieveRemoteMiscSettings()
    {
      TelerikWindowManager windowManager = new TelerikWindowManager();
      ManageRemoteMiscSettingsViewModel viewModel = new ManageRemoteMiscSettingsViewModel(MeterPointRegistry.ActiveMeter, InsAbilities);

      viewModel.Deactivated += (object sender, DeactivationEventArgs args) =>
      {
        if (viewModel.IsSuccess)
        {
          MiscellaneousSettings miscSettings = new MiscellaneousSettings();

          // The three space reclaimer values travel as one group: if any of them differs, all
          // three are sent.
          if (viewModel.MaxUsagePercentage != viewModel.OriginalMiscSettings.SpaceReclaimerSettings.MaxUsagePercentage ||
              viewModel.MinFreeSpaceMegabytes != viewModel.OriginalMiscSettings.SpaceReclaimerSettings.MinFreeMegaBytes ||
              viewModel.CheckPeriodSeconds != viewModel.OriginalMiscSettings.SpaceReclaimerSettings.CheckPeriodSeconds)
          {
            miscSettings.HasSpaceReclaimerSettingsChanged = true;
            miscSettings.SpaceReclaimerSettings = new SpaceReclaimerSettings();
            miscSettings.SpaceReclaimerSettings.MaxUsagePercentage = viewModel.MaxUsagePercentage;
            miscSettings.SpaceReclaimerSettings.MinFreeMegaBytes = viewModel.MinFreeSpaceMegabytes;
            miscSettings.SpaceReclaimerSettings.CheckPeriodSeconds = viewModel.CheckPeriodSeconds;
          }

          // Null and empty strings count as equal, so clearing a field that was never set sends
          // nothing. Example: a stored null and new empty text is no change, while a stored "a"
          // and new empty text sends the empty text.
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

          // The log level is compared directly, without null handling.
          if (viewModel.SelectedLogLevel != viewModel.OriginalMiscSettings.LogLevel)
          {
            miscSettings.LogLevelChanged = true;
            miscSettings.LogLevel = viewModel.SelectedLogLevel;
          }

          BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteMiscSettings_Save_BusyMessage;
          BusyWatcher.AddWatch(false);
          DisableControls();

          new WebServiceResult(s => s.SetMiscellaneousSettings(MeterPointRegistry.ActiveMeter.Id, miscSettings), e =>
          {
            EnableControls();
            BusyWatcher.RemoveWatch();

            if (ErrorHelper.EnsureExecuteOK(e))
            {
              TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteMiscSettings_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
            }
          }).BeginExecute();
        }
      };

      windowManager.ShowDialog(viewModel);
    }

    /// <summary>
    /// Opens the Ethernet dialog and sends the network settings. The method is "dhcp" when DHCP is
    /// chosen and "manual" otherwise; address, netmask, DNS and gateway are sent in both cases.
    /// </summary>
    private void RetrieveManageRemoteEthernetSettings()
    {
      TelerikWindowManager windowManager = new TelerikWindowManager();
      ManageRemoteEthernetSettingsViewModel viewModel = new ManageRemoteEthernetSettingsViewModel(MeterPointRegistry.ActiveMeter, InsAbilities);

      viewModel.Deactivated += (object sender, DeactivationEventArgs args) =>
      {
        if (viewModel.IsSuccess)
        {
          NetworkInfo networkInfo = new NetworkInfo();

          networkInfo.Method = viewModel.IsDHCP ? "dhcp" : "manual";
          networkInfo.Address = viewModel.IP;
          networkInfo.Netmask = viewModel.Netmask;
          networkInfo.Dns = viewModel.DNS;
          networkInfo.Gateway = viewModel.Gateway;

          BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteEthernet_Save_BusyMessage;
          BusyWatcher.AddWatch(false);
          DisableControls();

          new WebServiceResult(s => s.SetNetworkInfo(MeterPointRegistry.ActiveMeter.Id, networkInfo), e =>
          {
            EnableControls();
            BusyWatcher.RemoveWatch();

            if (ErrorHelper.EnsureExecuteOK(e))
            {
              TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteEthernet_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
            }
          }).BeginExecute();
        }
      };

      windowManager.ShowDialog(viewModel);
    }

    /// <summary>
    /// Opens the service settings dialog and sends an InstrumentSettings in which only services
    /// that differ from OriginalServiceSettings carry a change flag.
    /// </summary>
    private void RetrieveRemoteServiceSettings()
    {
      TelerikWindowManager windowManager = new TelerikWindowManager();
      ManageRemoteServiceSettingsViewModel viewModel = new ManageRemoteServiceSettingsViewModel(MeterPointRegistry.ActiveMeter, InsAbilities);

      viewModel.Deactivated += (object sender, DeactivationEventArgs args) =>
      {
        if (viewModel.IsSuccess)
        {
          InstrumentSettings settings = new InstrumentSettings();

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
          // The four serial line settings are sent together when any one of them differs.
          if (viewModel.DNP3SerialBaud != viewModel.OriginalServiceSettings.DNP3SerialBaud ||
              viewModel.DNP3SerialBits != viewModel.OriginalServiceSettings.DNP3SerialBits ||
              viewModel.DNP3SerialParity != viewModel.OriginalServiceSettings.DNP3SerialParity ||
              viewModel.DNP3SerialStopBits != viewModel.OriginalServiceSettings.DNP3SerialStopBits)
          {
            settings.HasDNP3SerialSettingsChanged = true;
            settings.DNP3SerialBaud = viewModel.DNP3SerialBaud;
            settings.DNP3SerialBits = viewModel.DNP3SerialBits;
            settings.DNP3SerialParity = viewModel.DNP3SerialParity;
            settings.DNP3SerialStopBits = viewModel.DNP3SerialStopBits;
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

          if (viewModel.IsHMIEnabled != viewModel.OriginalServiceSettings.IsHMIEnabled)
          {
            settings.IsHMIEnabledChanged = true;
            settings.IsHMIEnabled = viewModel.IsHMIEnabled;
          }

          BusyMessage = ApplicationStrings.ManageInstrument_ManageRemoteServiceSettings_Save_BusyMessage;
          BusyWatcher.AddWatch(false);
          DisableControls();

          new WebServiceResult(s => s.SetInstrumentSettings(MeterPointRegistry.ActiveMeter.Id, settings), e =>
          {
            EnableControls();
            BusyWatcher.RemoveWatch();

            if (ErrorHelper.EnsureExecuteOK(e))
            {
              TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ManageRemoteServiceSettings_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
            }
          }).BeginExecute();
        }
      };

      windowManager.ShowDialog(viewModel);
    }

    /// <summary>
    /// Confirm-then-act pattern shared by the following methods. The busy indicator, the disabling
    /// and the call all start only after the user confirms; the null second argument means
    /// cancelling does nothing.
    /// </summary>
    private void ConfirmRestartStorer()
    {
      TelerikWindowManager.Confirm(ApplicationStrings.Confirm, string.Format(ApplicationStrings.ManageInstrument_RestartStorer_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
      {
        BusyMessage = ApplicationStrings.ManageInstrument_RestartStorer_BusyMessage;
        BusyWatcher.AddWatch(false);
        DisableControls();

        new WebServiceResult(s => s.RestartStorer(MeterPointRegistry.ActiveMeter.Id), e =>
        {
          EnableControls();
          BusyWatcher.RemoveWatch();

          if (ErrorHelper.EnsureExecuteOK(e))
          {
            TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_RestartStorer_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
          }
        }).BeginExecute();
      }, null);
    }

    private void ConfirmRestartMeterGateway()
    {
      TelerikWindowManager.Confirm(ApplicationStrings.Confirm, string.Format(ApplicationStrings.ManageInstrument_RestartMeterGateway_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
      {
        BusyMessage = ApplicationStrings.ManageInstrument_RestartMeterGateway_BusyMessage;
        BusyWatcher.AddWatch(false);
        DisableControls();

        new WebServiceResult(s => s.RestartMeterGateway(MeterPointRegistry.ActiveMeter.Id), e =>
        {
          EnableControls();
          BusyWatcher.RemoveWatch();

          if (ErrorHelper.EnsureExecuteOK(e))
          {
            TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_RestartMeterGateway_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
          }
        }).BeginExecute();
      }, null);
    }

    private void ConfirmRestartInstrument()
    {
      TelerikWindowManager.Confirm(ApplicationStrings.Confirm, string.Format(ApplicationStrings.ManageInstrument_RestartInstrument_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
      {
        BusyMessage = ApplicationStrings.ManageInstrument_RestartInstrument_BusyMessage;
        BusyWatcher.AddWatch(false);
        DisableControls();

        // This call passes the whole active meter object, not just its id.
        new WebServiceResult(s => s.RestartInstrument(MeterPointRegistry.ActiveMeter), e =>
        {
          EnableControls();
          BusyWatcher.RemoveWatch();
          if (ErrorHelper.EnsureExecuteOK(e))
          {
            TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_RestartInstrument_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
          }
        }).BeginExecute();
      }, null);
    }

    private void ConfirmResetInstrument()
    {
      // FactoryReset chooses between the factory reset and normal reset confirmation text. The
      // flag is read once when this message is built and again when the request is sent.
      TelerikWindowManager.Confirm(ApplicationStrings.Confirm, string.Format(FactoryReset ? ApplicationStrings.ManageInstrument_FactoryResetInstrument_Confirm_Message : ApplicationStrings.ManageInstrument_ResetInstrument_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
      {
        BusyMessage = ApplicationStrings.ManageInstrument_ResetInstrument_BusyMessage;
        BusyWatcher.AddWatch(false);
        DisableControls();

        new WebServiceResult(s => s.ResetInstrument(MeterPointRegistry.ActiveMeter.Id, FactoryReset), e =>
        {
          EnableControls();
          BusyWatcher.RemoveWatch();
          if (ErrorHelper.EnsureExecuteOK(e))
          {
            TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_ResetInstrument_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
          }
        }).BeginExecute();
      }, null);
    }

    private void ConfirmEnableSecureShell()
    {
      TelerikWindowManager.Confirm(ApplicationStrings.Confirm, string.Format(ApplicationStrings.ManageInstrument_EnableSSH_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
      {
        BusyMessage = ApplicationStrings.ManageInstrument_EnableSSH_BusyMessage;
        BusyWatcher.AddWatch(false);
        DisableControls();

        new WebServiceResult(s => s.EnableSSH(MeterPointRegistry.ActiveMeter.Id), e =>
        {
          EnableControls();
          BusyWatcher.RemoveWatch();

          if (ErrorHelper.EnsureExecuteOK(e))
          {
            TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_EnableTelnet_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
          }
        }).BeginExecute();
      }, null);
    }

    private void ConfirmDetachMeterPoints()
    {
      TelerikWindowManager.Confirm(ApplicationStrings.Confirm, String.Format(ApplicationStrings.ManageInstrument_ConfirmDetach, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
      {
        BusyMessage = ApplicationStrings.ManageInstrument_Detach_BusyMessage;
        BusyWatcher.AddWatch(false);
        DisableControls();

        new WebServiceResult(s => s.DetachMeterPoints(MeterPointRegistry.ActiveMeter.Id), e =>
        {
          EnableControls();
          BusyWatcher.RemoveWatch();

          if (ErrorHelper.EnsureExecuteOK(e))
          {
            TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_Detach_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
          }
        }).BeginExecute();
      }, null);
    }

    private void ConfirmEnableTelnet()
    {
      TelerikWindowManager.Confirm(ApplicationStrings.Confirm, string.Format(ApplicationStrings.ManageInstrument_EnableTelnet_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
      {
        BusyMessage = ApplicationStrings.ManageInstrument_EnableTelnet_BusyMessage;
        BusyWatcher.AddWatch(false);
        DisableControls();

        new WebServiceResult(s => s.EnableTelnet(MeterPointRegistry.ActiveMeter.Id), e =>
        {
          EnableControls();
          BusyWatcher.RemoveWatch();

          if (ErrorHelper.EnsureExecuteOK(e))
          {
            TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_EnableTelnet_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
          }
        }).BeginExecute();
      }, null);
    }

    /// <summary>
    /// After confirmation, sends the PC time to the active meter along with the OverrideValidTime
    /// flag. For a legacy instrument it also clears and re-requests the time lag.
    /// </summary>
    private void ConfirmSyncInstrumentTimeFromPC()
    {
      TelerikWindowManager.Confirm(ApplicationStrings.Confirm, string.Format(ApplicationStrings.ManageInstrument_SyncTime_Confirm_Message, MeterPointRegistry.ActiveMeter.SerialNumber), () =>
      {
        BusyMessage = ApplicationStrings.ManageInstrument_SyncTime_BusyMessage;
        BusyWatcher.AddWatch(false);
        DisableControls();

        // The active meter is checked only here. The legacy branch below runs whether or not the
        // sync call started.
        if (MeterPointRegistry.ActiveMeter != null)
        {
          new WebServiceResult(s => s.SetInstrumentTime(MeterPointRegistry.ActiveMeter, OverrideValidTime), e =>
          {
            EnableControls();
            BusyWatcher.RemoveWatch();

            if (ErrorHelper.EnsureExecuteOK(e))
            {
              TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_SyncTime_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
            }
          }).BeginExecute();
        }

        // The lag request starts right alongside the sync call, not after its reply.
        if (IsLegacyInstrument)
        {
          LegacyInstrumentTimeLag = "";

          if (IsInstrumentConnected)
          {
            GetLegacyInstrumentTimeLag();
          }
        }
      }, null);
    }

    /// <summary>
    /// Runs for every property change on the registry, whatever the property name. It clears and
    /// hides the status, full-scale and front-end panels and re-raises every flag derived from the
    /// active meter. For a connected legacy meter it then requests the time lag.
    /// </summary>
    private void MeterPointRegistry_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Assigning null through the property also clears DiagnosticInfo in its setter.
      InstrumentStatusInfo = null;
      FullScaleInfo = null;
      FrontendParametersInfo = null;

      IsDiagnosticInfoVisible = false;
      IsFullScaleInfoVisible = false;
      IsFrontendParametersInfoVisible = false;

      NotifyOfPropertyChange(() => IsInstrumentConnected);
      NotifyOfPropertyChange(() => IsInstrumentHostSet);
      NotifyOfPropertyChange(() => IsLegacyInstrument);
      NotifyOfPropertyChange(() => IsLegacyInstrumentAndConnected);
      NotifyOfPropertyChange(() => IsNextGenInstrument);
      NotifyOfPropertyChange(() => IsNextGenWindowsAuthenticated);
      NotifyOfPropertyChange(() => IsMeterNotConnectedAndHostSet);
      NotifyOfPropertyChange(() => IsInstrumentResettable);

      NotifyOfPropertyChange(() => HasWifi);
      NotifyOfPropertyChange(() => HasModem);

      // InsAbilities is not raised here. HasWifi and HasModem read it, which starts an abilities
      // refresh when the active meter id differs from the cached one.
      NotifyOfPropertyChange(() => InstrumentStatusInfo);
      NotifyOfPropertyChange(() => FullScaleInfo);
      NotifyOfPropertyChange(() => FrontendParametersInfo);

      // The lag text is cleared before the request, so the previous meter's value does not remain
      // on screen while it runs.
      if (IsLegacyInstrument)
      {
        LegacyInstrumentTimeLag = "";

        if (IsInstrumentConnected)
        {
          GetLegacyInstrumentTimeLag();
        }
      }
    }

    /// <summary>
    /// Requests how far a legacy instrument's clock is from the PC and formats the result with a
    /// state label. Runs only when a meter is active.
    /// </summary>
    private void GetLegacyInstrumentTimeLag()
    {
      if (MeterPointRegistry.ActiveMeter != null)
      {
        BusyMessage = "Busy getting instrument time lag information...";
        BusyWatcher.AddWatch(false);
        DisableControls();

        // Like the sync call, this passes the active meter object rather than its id.
        new WebServiceResult<TimeSpan>(s => s.GetLegacyInstrumentTimeLag(MeterPointRegistry.ActiveMeter), e =>
        {
          EnableControls();
          BusyWatcher.RemoveWatch();

          if (e.Error == null)
          {
            // The label comes from the sign of the span: zero means synchronized, negative
            // leading, positive lagging. Example: a reply of minus five seconds shows "-00:00:05
            // (leading)".
            if (e.Result.Ticks == 0)
            {
              LegacyInstrumentTimeLag = e.Result.ToString() + " (synchronized)";
            }
            else if (e.Result.Ticks < 0)
            {
              LegacyInstrumentTimeLag = e.Result.ToString() + " (leading)";
            }
            else
            {
              LegacyInstrumentTimeLag = e.Result.ToString() + " (lagging)";
            }
          }
          else
          {
            TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.ManageInstrument_SyncTime_Success_Message, MeterPointRegistry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
          }
        }).BeginExecute();
      }
    }

    /// <summary>
    /// Re-enables the workspace selector and control parts captured in OnViewAttached. Either can
    /// be null before the view is attached, so each is checked.
    /// </summary>
    private void EnableControls()
    {
      if (_addressableSelectorVM != null)
        _addressableSelectorVM.IsEnabled = true;

      if (_addressableControlVM != null)
        _addressableControlVM.IsEnabled = true;
    }

    /// <summary>
    /// Counterpart of EnableControls. It is called before each request, keeping the selector and
    /// controls disabled while the request runs.
    /// </summary>
    private void DisableControls()
    {
      if (_addressableSelectorVM != null)
        _addressableSelectorVM.IsEnabled = false;

      if (_addressableControlVM != null)
        _addressableControlVM.IsEnabled = false;
    }

    /// <summary>
    /// Turns a nullable flag into localized True or False text. Null stays null, so the row's value
    /// is null rather than text.
    /// </summary>
    string LocalizeBool(bool? boolVal)
    {
      if (boolVal == null)
      {
        return null;
      }
      return boolVal.Value ? ApplicationStrings.True : ApplicationStrings.False;
    }

    #endregion

    #region Protected/Private Methods

    protected override void OnActivate()
    {
    }

    /// <summary>
    /// Captures the selector and control parts of the shell's active workspace once the view is
    /// attached. The "as" casts yield null for other part types, which EnableControls and
    /// DisableControls tolerate.
    /// </summary>
    protected override void OnViewAttached(object view, object context)
    {
      base.OnViewAttached(view, context);

      // Gets the shell through Caliburn's IoC and takes its active item as the workspace. Both
      // results are dereferenced, so this requires a ShellViewModel showing a WorkspaceViewModel.
      var ospreyShell = IoC.Get<IOspreyShell>() as ShellViewModel;
      var workspace = ospreyShell.ActiveItem as WorkspaceViewModel;

      _addressableSelectorVM = workspace.SelectorViewPart as AddressableSelectorViewModel;
      _addressableControlVM = workspace.ControlsViewPart as AddressableControlViewModel;
    }
    #endregion

    #region Private Fields

    private MeterPointRegistry _meterPointRegistry;
    private IBusyWatcher _busyWatcher;
    private bool _overrideValidTime;
    private bool _factoryReset;
    private string _busyMessage;
    private string _legacyInstrumentTimeLag;
    /// <summary>
    /// Set in OnViewAttached and null until then.
    /// </summary>
    private AddressableSelectorViewModel _addressableSelectorVM;
    private AddressableControlViewModel _addressableControlVM;
    private InstrumentStatusInfo _statusInfo;
    private bool _isWifiEnabled;
    private MeteringConfigExt _instrumentConfigExtInfo;
    private FrontendParameters _instrumentFrontendParameters;
    private bool _isDiagnosticInfoVisible;
    private bool _isFullScaleInfoVisible;
    private bool _isFrontendParametersInfoVisible;
    private string _utilityFirmwareVersion;
    private string _utilityHardwareVersion;
    /// <summary>
    /// Abilities from the last completed request, null until one finishes; read through
    /// InsAbilities.
    /// </summary>
    private InstrumentAbilities _insAbilities;
    /// <summary>
    /// Id of the meter whose abilities are cached; null until the first reply.
    /// </summary>
    private int? _activeMeterId;
    /// <summary>
    /// The three row collections start empty rather than null, so the first setters can clear and
    /// fill them directly.
    /// </summary>
    private ObservableCollection<DiagnosticModel> _diagnosticInfo = new ObservableCollection<DiagnosticModel>();
    private ObservableCollection<DiagnosticModel> _fullScaleInfo = new ObservableCollection<DiagnosticModel>();
    private ObservableCollection<DiagnosticModel> _frontendParametersInfo = new ObservableCollection<DiagnosticModel>();
    /// <summary>
    /// State of the reset check box. It starts unticked, so IsInstrumentResettable is false until
    /// it is set.
    /// </summary>
    private bool _isResettableCheck = false;

    #endregion

  }
}
