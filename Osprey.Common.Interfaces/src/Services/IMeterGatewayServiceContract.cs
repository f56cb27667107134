using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.ServiceModel;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.Interfaces.Services {
    /// <summary>
    /// REST service contract for Meter gateway services.
    /// </summary>
    [ServiceContract]
    public interface IMeterGatewayServiceContract : ICommonGatewayServiceContract, ITelemetryManagementContract, IPackageManagementContract, IMeterPointManagementContract {
        #region Operations existing as V3.x
        /// <summary>
        /// Returns one entry per feature key the instrument reports; the list comes back whole as
        /// the SOAP body, not paged.
        /// </summary>
        [OperationContract]
        List<FeatureKeyState> GetFeatureKeysState();

        /// <summary>
        /// Returns an array because an instrument can hold several metering configurations at once;
        /// callers should not assume a single element.
        /// </summary>
        [OperationContract]
        MeterConfig[] ReadInstrumentConfig();

        [OperationContract]
        void RestartMeterServices(bool reboot);

        /// <summary>
        /// Tells the server the client is about to drop the session; tryReconnect says whether the
        /// client means to come back on the same channel.
        /// </summary>
        [OperationContract]
        void TerminatingConnection(bool tryReconnect);

        [OperationContract]
        void SwitchServerGateway(string relayedServer);

        [OperationContract]
        HighwaterMarks GetHighwaterMarksForDate(DateTime timestamp);

        /// <summary>
        /// Reads between startTime and stopTime, limited by the highwater marks, so rows already
        /// fetched before the marks are not sent again.
        /// </summary>
        [OperationContract]
        DuoData ReadData(
            HighwaterMarks highwater,
            DateTime startTime,
            DateTime stopTime,
            Dictionary<string, HarmonicMask> meterPointNameToMaskMap,
            DataDownloadSettings dataDownload);

        /// <summary>
        /// Same as ReadData but with no time window: everything newer than the given highwater
        /// marks is returned.
        /// </summary>
        [OperationContract]
        DuoData ReadNewData(
            HighwaterMarks highwater,
            Dictionary<string, HarmonicMask> meterPointNameToMaskMap,
            DataDownloadSettings dataDownload);

        [OperationContract]
        string GetSerialNumber();

        /// <summary>
        /// Begins a chunked download; chunkSize sets how many bytes each later GetDbChunk call
        /// returns.
        /// </summary>
        [OperationContract]
        void StartDbDownload(int chunkSize);

        [OperationContract]
        long GetDbSize(MeterDatabases db);

        /// <summary>
        /// start is a byte offset into the database; step it by the length of each returned chunk
        /// until GetDbSize is reached, e.g. size 10000 with chunk 4096 takes offsets 0, 4096 and
        /// 8192.
        /// </summary>
        [OperationContract]
        byte[] GetDbChunk(MeterDatabases db, long start);

        /// <summary>
        /// Ends the download that StartDbDownload began; call it even when the download fails
        /// partway.
        /// </summary>
        [OperationContract]
        void StopDbDownload();

        /// <summary>
        /// Returns transfersize bytes so the client can time the round trip; the content carries no
        /// meaning.
        /// </summary>
        [OperationContract]
        byte[] TestDownloadSpeed(int transfersize);

        [OperationContract]
        InstrumentStatusInfo GetInstrumentStatus();

        [OperationContract]
        MeterPointsMeterTable ReadMeterPoints(int[] meterPointIDs);

        /// <summary>
        /// highwater is an integer mark, and only meter points after it are returned; pass the last
        /// value seen to fetch only additions.
        /// </summary>
        [OperationContract]
        MeterPointsMeterTable ReadNewMeterPoints(int highwater);

        [OperationContract]
        InstrumentConfigurationMeterTable ReadConfigurations(int[] meterPointIDs);

        [OperationContract]
        InstrumentConfigurationMeterTable ReadConfigurationsByKey(string[] configKeys);

        /// <summary>
        /// Works the same way as ReadNewMeterPoints, but for configuration rows.
        /// </summary>
        [OperationContract]
        InstrumentConfigurationMeterTable ReadNewConfigurations(int highwater);

        [OperationContract]
        void WriteTimerConfig(TimerConfig timerConfig, string meterPointName);

        [OperationContract]
        BlockInfoBlob ReadCurrentBlock(string meterPointName);

        [OperationContract]
        BillingReading ReadBilling(MeterIndex meterIndex);

        /// <summary>
        /// Get the latest snynchrophasors for the meterpoint.
        /// </summary>
        [OperationContract]
        SynchroPhasorInfo ReadCurrentSynchrophasors(string meterPointName);

        [OperationContract]
        SegmentsTable ReadSegments(string[] configKeys);

        /// <summary>
        /// Used to resolve segment IDs the client found in data but does not yet know.
        /// </summary>
        [OperationContract]
        SegmentsTable ReadSegmentsById(int[] unknownSegmentIDs);

        [OperationContract]
        MeterConfig ReadMeterPointConfig(string meterPointName);

        [OperationContract]
        MeterPoint[] GetMeterPoints();

        [OperationContract]
        string[] GetMeterPointNames();

        /// <summary>
        /// Percentage and megabyte limits are separate thresholds; checkPeriodSeconds sets how
        /// often they are checked.
        /// </summary>
        [OperationContract]
        void SetSpaceReclaimerSettings(
            int maxUsagePercentage,
            int minFreeMegaBytes,
            int checkPeriodSeconds,
            bool deleteCurrentMeterpointsOnly);

        /// <summary>
        /// The out parameters make this hard to call over some bindings;
        /// GetSpaceReclaimerSettingsV2 returns the same four values as one object.
        /// </summary>
        [Obsolete]
        [OperationContract]
        void GetSpaceReclaimerSettings(
            out int maxUsagePercentage,
            out int minFreeMegaBytes,
            out int checkPeriodSeconds,
            out bool deleteCurrentMeterpointsOnly);

        [OperationContract]
        SpaceReclaimerSettings GetSpaceReclaimerSettingsV2();

        [OperationContract]
        void SetMemFullEvent(bool enabled, int threshold);

        [OperationContract]
        List<HarmonicLinearization> GetTransducerTypes();

        [OperationContract]
        void MergeTransducerTypes(List<HarmonicLinearization> transducerTypes);

        [OperationContract]
        void AddOrUpdateTransducerType(HarmonicLinearization transducerType);

        [OperationContract]
        bool GetHealthShutdownSettings();

        [OperationContract]
        void SetHealthShutdownSettings(bool enable);


        [OperationContract]
        string GetCustomNtpServerSettings();


        [OperationContract]
        void SetCustomNtpServerSettings(string ntpServer);


        [OperationContract]
        DiskInfo GetDiskInfo();

        [OperationContract]
        List<string> GetDemoModeFiles(string fileName);

        [OperationContract]
        void ChangeDemoModeInputFile(string filter);

        [OperationContract]
        bool UpdateAnalogParameters(AnalogConfiguration config, int meterSide);

        [OperationContract]
        AnalogConfiguration[] ReadAnalogParameters();

        [OperationContract]
        Guid GetMetaDatabaseId();

        /// <summary>
        /// isCurrentTransFlag is a byte flag per meter side, not a bool, so the wire format stays
        /// as the instrument expects.
        /// </summary>
        [OperationContract]
        void SetIsCurrentTransducer(int meterSide, byte isCurrentTransFlag);

        [OperationContract]
        MeterPoint ListMeterPointByName(string name);

        [OperationContract]
        MonitorGroup[] ListMonitorGroups();

        [OperationContract]
        MonitorDefinition[] ListMonitorsByGroup(int monitorGroupId);

        [OperationContract]
        DataSegment[] ListSegments(string meterPointName);

        [OperationContract]
        DateRange GetDataDateRange(string meterPointName);

        /// <summary>
        /// journctlArgs is passed as arguments to the instrument's log query and the raw text
        /// output is returned.
        /// </summary>
        [OperationContract]
        string ListEosLogs(string journctlArgs);

        /// <summary>
        /// Both period bounds are UTC; passing local times shifts the window.
        /// </summary>
        [OperationContract]
        EosSystemEvent[] ListSystemLogEvents(DateTime periodStartUtc, DateTime periodEndUtc);

        [OperationContract]
        TableData ListPQEvents(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc);

        [OperationContract]
        void SetIsDelta(int meterSide, bool isDelta);

        [OperationContract]
        List<long> GetDbSizes();

        [OperationContract]
        void HandleXTrigger(string meterPointName, XTriggerInfo xTrigger);

        /// <summary>
        /// Renames a meterpoint
        /// </summary>
        /// <param name="meterpointNameOld">Current name of the meterpoint</param>
        /// <param name="meterpointNameNew">Name the meterpoint should have after renaming</param>
        [OperationContract]
        void RenameMeterpoint(string meterpointNameOld, string meterpointNameNew);

        /// <summary>
        /// Merges two meterpoints, the meterpoints must reference the same segments
        /// </summary>
        /// <param name="meterpointNameKeep">Name of the meterpoint that should not get deleted</param>
        /// <param name="meterpointNameMerge">Name of the meterpoint that should be merged into the other meterpoint</param>
        [OperationContract]
        void MergeMeterPoints(string meterpointNameKeep, string meterpointNameMerge);

        [OperationContract]
        void StartDemoMode();

        [OperationContract]
        void StartMeterMode();

        [OperationContract]
        AndroidApp[] GetLauncherExtraApps();

        [OperationContract]
        string GetTimeZone();

        [OperationContract]
        void SetTimeZone(string timeZone);

        [OperationContract]
        void SetTime(DateTime timeUtc, bool overrideValidTime);

        [OperationContract]
        string GetGpsInfo();

        [OperationContract]
        void ResetInstrument();

        [OperationContract]
        void FactoryResetInstrument();

        [OperationContract]
        void RestoreEmptyDatabases();

        [OperationContract]
        void DeleteEverythingForAllMeterPoints();

        [OperationContract]
        void DeleteEverythingForSingleMeterPoint(string meterPointName);

        [OperationContract]
        void DeleteDataForAllMeterPoints();

        [OperationContract]
        void DeleteDataForSingleMeterPoint(string meterPointName);

        [OperationContract]
        void DeleteDataForSegment(int segmentId);

        /// <summary>
        /// The date range is in UTC; only data inside it is removed and the meter point itself
        /// stays.
        /// </summary>
        [OperationContract]
        void DeleteDataForSingleMeterPointForDateRange(string meterPointName, DateTime periodStartUtc, DateTime periodEndUtc);

        [OperationContract]
        void DeleteDataForAllMeterPointsForDateRange(DateTime periodStartUtc, DateTime periodEndUtc);

        /// <summary>
        /// tablesToDeleteFrom limits the deletion to the named tables.
        /// </summary>
        [OperationContract]
        void DeleteDataForAllMeterPointsForDateRangeAndTables(DateTime periodStartUtc, DateTime periodEndUtc, string[] tablesToDeleteFrom);

        [OperationContract]
        void DeleteAllLogs();

        [OperationContract]
        void DeleteAllTelemetry();

        [OperationContract]
        void ResetUserStore();

        /// <summary>
        /// Kept for older clients; new code should use CreateOrUpdateMeterPointExt.
        /// </summary>
        [OperationContract]
        [Obsolete("Use CreateOrUpdateMeterPointExt() instead")]
        void CreateMeterPoint(MeterPoint meterPoint, MeteringConfig meterPointConfig);

        [OperationContract]
        [Obsolete("Use CreateOrUpdateMeterPointExt() instead")]
        void CreateOrUpdateMeterPoint(MeterPoint meterPoint, MeteringConfig meterPointConfig, MonitorConfig[] monitorConfigs);

        /// <summary>
        /// This member has no OperationContract, so it is not exposed to remote callers.
        /// </summary>
        void CreateOrUpdateMeterPointFromConfig(string config);

        [OperationContract]
        void CreateOrUpdateMeterPointExt(MeterPoint meterPoint, MeteringConfigExt meterPointConfig, MonitorConfig[] monitorConfigs);

        [OperationContract]
        void AttachMeterPoint(MeterIndex meterIndex, string meterPointName);

        [OperationContract]
        void DetachMeterPoint(MeterIndex meterIndex);

        [OperationContract]
        void ConnectModemDefault();

        /// <summary>
        /// The credentials are sent in plain parameters, so the binding's transport security is
        /// what protects them.
        /// </summary>
        [OperationContract]
        void ConnectModemByAPN(string apn, string username, string password);

        [OperationContract]
        void DisconnectModem();

        [OperationContract]
        bool GetIsModemConnected();

        [OperationContract]
        DecoderSetInfo GetDecoderSetInfo(string decoderSetKey);

        [OperationContract]
        Guid GetCurrentDecoderSetKey();

        /// <summary>
        /// decoderSetKey is a string here, while GetCurrentDecoderSetKey returns a Guid; convert it
        /// before calling.
        /// </summary>
        [OperationContract]
        byte[] GetBlobDecoderBySet(string decoderSetKey, BlobDecoderTypes decoderType);

        [OperationContract]
        byte[] GetBlobDecoder(string decoderKey);

        [OperationContract]
        void SaveTemplateExt(string templateName, MeteringConfigExt meteringConfig, MonitorConfig[] monitorConfig);

        [OperationContract]
        [Obsolete("Use SaveTemplateExt() instead")]
        void SaveTemplate(string templateName, MeteringConfig meteringConfig, MonitorConfig[] monitorConfig);

        [OperationContract]
        void InstallInterpreterCode(PacketizerConfig packetizerConfig, string interpreterFile);

        /// <summary>
        /// key unlocks the feature on the instrument; check the result afterwards with
        /// IsFeatureInstalled.
        /// </summary>
        [OperationContract]
        void InstallFeature(InstrumentFeatures feature, byte[] key);

        [OperationContract]
        List<string> ListTemplates();

        [OperationContract]
        MeterPointTemplateConfig ReadTemplateConfigFile(string templateName);

        [OperationContract]
        void DeleteTemplate(string templateName);

        [OperationContract]
        void SetOverridePassword(string overridePassword);

        [OperationContract]
        void EnableSSH();

        [OperationContract]
        void SetWritePassword(string writePassword);

        [OperationContract]
        string GetWritePassword();



        [OperationContract]
        string GetOverridePassword();

        [OperationContract]
        void ToggleModBus(bool enable);

        [OperationContract]
        void ToggleDnp3(bool enable);

        /// <summary>
        /// The PTP toggles are replaced by the time-source settings in SetTimeSource2.
        /// </summary>
        [Obsolete]
        [OperationContract]
        void TogglePTP(bool enable);

        [OperationContract]
        void ToggleIEC61850(bool enable);

        [OperationContract]
        void ToggleFtpExport(bool enable);

        [OperationContract]
        void ToggleStorer(bool enable);

        [OperationContract]
        bool GetStorerState();

        [OperationContract]
        bool GetModBusState();

        [OperationContract]
        bool GetDnp3State();

        [OperationContract]
        DNP3ServiceMode GetDnp3Mode();

        [OperationContract]
        void SetDnp3Mode(DNP3ServiceMode mode);

        [OperationContract]
        void SetDnp3Serial(int baud, int bits, Parity parity, StopBits stopBits);

        [OperationContract]
        bool GetIEC61850State();

        [OperationContract]
        bool GetFtpExportState();

        [OperationContract]
        string GetModbusPassword();

        [OperationContract]
        void SetModbusPassword(string modbusPassword);

        [OperationContract]
        string GetTimeSource();

        [OperationContract]
        void SetTimeSource(string timeSource);

        /// <summary>
        /// Null arguments are optional, which lets a caller change the time source without
        /// restating every PTP and polling value.
        /// </summary>
        [OperationContract]
        void SetTimeSource2(string timeSource, int? minPolling, int? maxPolling, bool? timeSourceAutoPtp, bool? ptpPreferredOverGps, PtpClockMode? ptpMode, bool? ptpMasterMode);

        [OperationContract]
        void SetModemSettings(ModemSettings settings);

        [OperationContract]
        ModemSettings GetModemSettings();

        [OperationContract]
        BasicModemSettings GetBasicModemSettings();

        [OperationContract]
        DefaultRoute GetDefaultRoute();

        [OperationContract]
        void StoreDefaultRoute(string device);

        [OperationContract]
        RegistrationStatus GetRegistrationStatus();

        [OperationContract]
        void SetRegistrationSettings(RegistrationSettings settings);

        [OperationContract]
        LogLevelEnum GetMinDbLogLevel();

        [OperationContract]
        LogLevelEnum GetMinConsoleLogLevel();

        [OperationContract]
        void SetMinDbLogLevel(LogLevelEnum minLogLevel);

        [OperationContract]
        void SetMinConsoleLogLevel(LogLevelEnum minLogLevel);

        /// <summary>
        /// A null defaultValue gives the relay no boot default; true or false sets the state it
        /// takes at boot.
        /// </summary>
        [OperationContract]
        void SetBootRelayState(int relay, bool? defaultValue);

        /// <summary>
        /// Relay states come back packed into one int, presumably one bit per relay index.
        /// </summary>
        [OperationContract]
        int GetRelayStates();

        [OperationContract]
        void SetRelayState(int relay, bool value);

        [OperationContract]
        PacketizerConfig GetPacketizerConfig();

        [OperationContract]
        void SetPacketizerConfig(PacketizerConfig config);

        [OperationContract]
        void SetUserAuthentication(string username, string password, AuthorisationLevels authorisationLevel);

        [OperationContract]
        void RegisterForStandalone(string standAlonePassword);

        [OperationContract]
        void SetSNMPServer(IPAddress ipAddress, ushort port, bool enable);

        [OperationContract]
        void SetRadiusServer(string radiusServer, string radiusPassword);

        [OperationContract]
        void SetInactivityPeriod(uint periodSeconds);

        [OperationContract]
        void SetInstrumentAuthenticationModel(bool enable);

        [OperationContract]
        List<string> GetInstrumentUsers();

        [OperationContract]
        void DeleteInstrumentUsers(string[] usernames);

        #region PTP deprecated ops
        [Obsolete]
        [OperationContract]
        bool GetPTPState();

        [Obsolete]
        [OperationContract]
        PTPServiceMode GetPTPMode();

        [Obsolete]
        [OperationContract]
        void SetPTPMode(PTPServiceMode mode);
        #endregion

        [OperationContract]
        void UploadNewDnp3ClassAssignment(string output);

        [OperationContract]
        void EnableModem(string apn, string watchdogIp);

        [OperationContract]
        void DisableModem();

        [OperationContract]
        void SetModemPower(bool powerOn);

        /// <summary>
        /// A null defaultRoute leaves the routing choice to the instrument.
        /// </summary>
        [OperationContract]
        void EnableWifiAccessPoint(string ssid, string password, bool? defaultRoute = null);

        [OperationContract]
        void EnableWifiInfrastructure(string ssidToConnectTo, string passphrase, string watchdogAddress, bool? defaultRoute = null);

        [OperationContract]
        void DisableWifi();

        [OperationContract]
        void SetBillingCalibrationMode();

        [OperationContract]
        TelemetryChannel[] GetTelemetryChannels();

        [OperationContract]
        void SetTelemetryChannel(TelemetryChannel channel);

        [OperationContract]
        void StartDipSwellSearch(ContWaveReevalInstructions instructions);

        [OperationContract]
        void CancelDipSwellSearch();

        [OperationContract]
        void ModemSetPuk(string puk, string pin);

        [OperationContract]
        bool DipSwellSearchInProgress();

        [OperationContract]
        void EnableRemoteService(bool enabled);

        [OperationContract]
        void SetHMIEnabled(bool enable);

        [OperationContract]
        void StartHMI();

        /// <summary>
        /// The certificates and key are raw file bytes; clientKeyPassword unlocks clientKey if it
        /// is encrypted.
        /// </summary>
        [OperationContract]
        void EnableVpn(string username, string password, string server, byte[] caCrt, byte[] clientCrt, byte[] clientKey, string clientKeyPassword);

        [OperationContract]
        void StopVpn();

        [OperationContract]
        void SendGooseConfig();

        [OperationContract]
        bool IsFeatureInstalled(InstrumentFeatures feature);

        [OperationContract]
        void SetFrontendParameters(FrontendParameters defaultFrontendParameters);

        [OperationContract]
        FrontendParameters GetFrontendParameters();

        [OperationContract]
        void SetDigitalInThreshold(double thresholdV);

        [OperationContract]
        void LoadNewPtpClientProfile(byte[] configFileBytes, byte[] securityFileBytes);

        /// <summary>
        /// key authorises the change of abilities; the abilities themselves can be read back
        /// without one.
        /// </summary>
        [OperationContract]
        void SetInstrumentAbilities(InstrumentAbilities abilities, string key);

        [OperationContract]
        InstrumentAbilities GetInstrumentAbilities();

        [OperationContract]
        void SetSnmpService(bool enabled, string username, string authenticationMethod, string authenticationKey, string privacyMethod, string privacyKey);

        [OperationContract]
        void SetFpgaChannelCalibration(MeterIndex meterIndex, MeterInputTypes type, int channel, double gain, int offset);

        [OperationContract]
        AnalogConfiguration GetFpgaCalibration(MeterIndex meterIndex);

        #endregion

        #region Secure Operations at API 4.5.0
        /// <summary>
        /// Get a challenge (a timestamp)
        /// </summary>
        [OperationContract]
        byte[] GetChallenge();

        /// <summary>
        /// *Secure Operation* Writes the file to the instrument at the given path.
        /// The original contents of the file will be overwritten.
        /// The path should left blank to allow the unit to determine where the file
        /// should be written to. This is also to ensure write privilieges to
        /// the folders that can be specified.
        /// </summary>
        /// <param name="path">The place on the instrument to write to. Leave blank to
        /// allow the unit to decide where the file should be written to.</param>
        /// <param name="contents">The contents to write.</param>
        /// <param name="auth">An authentication hash of the contents using the PKI keys on the unit.
        /// If the signature is not valid the request will fail. Generate the hash using the Challenge.
        /// Send the generated hash back via this parameter.</param>
        [OperationContract]
        void UploadFile(string path, byte[] contents, byte[] auth);

        /// <summary>
        /// *Secure Operation* Writes the given byte array to the end of the file.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        /// <param name="contents">The contents to be written.</param>
        /// <param name="auth">An authentication hash of the contents using the PKI keys on the unit.
        /// If the signature is not valid the request will fail. Generate the hash using the Challenge.
        /// Send the generated hash back via this parameter.</param>
        [OperationContract]
        void AppendFile(string path, byte[] contents, byte[] auth);
        /// <summary>
        /// *Secure Operation* Runs a script and returns the result. If the script produced
        /// no output, "0" will be returned. If the script was CRITICALLY unsuccessful
        /// an exception will be thrown. No stdout or stderr is returned.
        /// The logging output can also be disabled including all stdout and stderr entirely.
        /// It is recommended that the script produce output to indicate success.
        /// </summary>
        /// <param name="script">The script contents to execute.</param>
        /// <param name="timeSpan">The maximum time to wait for script to execute. TimeSpan.Zero for unlimited time.</param>
        /// <param name="disableLogging">If true, any output will not be logged in the server logs.</param>
        /// <param name="sig">An authentication hash of the contents using the PKI keys on the unit.
        /// If the signature is not valid the request will fail. Generate the hash using the Challenge.
        /// Send the generated hash back via this parameter. Alternatively pass an empty byte array
        /// if you do not want to use authentication.</param>
        /// <param name="auth">An authentication hash of the contents using the PKI keys on the unit.
        /// If the signature is not valid the request will fail. Generate the hash using the Challenge.
        /// Send the generated hash back via this parameter.</param>
        /// <returns>Any final output from the script concatenated with a new line.</returns>
        [OperationContract]
        string RunScript(string script, TimeSpan timeSpan, bool disableLogging, byte[] sig, byte[] auth);
        /// <summary>
        /// *Secure Operation*Will allow the root flesystem to be re-written.
        /// This should not be needed to be called when using the EOS operations,
        /// but may be useful if custom scripts are to be ran.
        /// </summary>
        [OperationContract]
        void SetRootRw();

        /// <summary>
        /// Get the current software version
        /// </summary>
        [OperationContract]
        Version GetFirmwareVersion();
        #endregion

        #region Secure Operations at API 4.6.0

        /// <summary>
        /// Request a file from the EOS device.
        /// <param name="filename">The full name of the file, including the path.</param>
        /// <param name="auth">An authentication hash of the contents using the PKI keys on the unit.
        /// If the signature is not valid the request will fail. Generate the hash using the Challenge.
        /// Send the generated hash back via this parameter.</param>
        /// </summary>
        [OperationContract]
        byte[] RetrieveFile(string filename, byte[] auth);
        #endregion
    }
}
