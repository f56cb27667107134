/*
 * Defines the WCF service contract that clients use to reach the server. It covers help details,
 * subscription and ping, log queries, metering templates, event and trend queries, meter and
 * instrument control, meter points, exports and imports, reports, settings, security, graph
 * templates and tasks. Every operation marked with OperationContract uses WCF's default
 * request-reply pattern, since none sets IsOneWay, so even a void call returns only after the
 * service completes or faults. Calls are tied together only by shared identifiers such as
 * serviceClientId, clientId, meterId, meterPointId and meteringConfigId. The contract itself
 * imposes no order of calls.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.DataContracts.Reporting;
using Constants = Osprey.Common.DataContracts.Constants;

namespace Osprey.Common.Interfaces.Services
{
    /// <summary>
    /// No Name or Namespace is set, so WCF takes the contract name from the interface name and uses
    /// its default namespace. No SessionMode is given, so whether calls share a session depends on
    /// the binding the host chooses.
    /// </summary>
    [ServiceContract]
    public interface IElveTecService
    {
        #region Application Operations

        /// <summary>
        /// Takes no arguments and returns one HelpDetails data contract for the caller.
        /// </summary>
        [OperationContract]
        HelpDetails GetHelpDetails();

        #endregion Application Operations

        #region Lite Operations

        /// <summary>
        /// Subscribe and Ping both take a string id, but Unsubscribe takes none. The contract
        /// therefore gives the service no argument that names the subscription being ended, and the
        /// service must rely on the call's context to find it.
        /// </summary>
        [OperationContract]
        bool Subscribe(string id);

        [OperationContract]
        void Unsubscribe();

        [OperationContract]
        bool Ping(string id);

        #region parameters operations

        /// <summary>
        /// Takes no meter or meter point argument, so callers receive the full list the service
        /// chooses to return.
        /// </summary>
        [OperationContract]
        List<ExceedanceParameters> GetExceedanceParameters();

        #endregion

        #region log operations

        /// <summary>
        /// Takes the same period arguments as GetCountLogEntries. A caller can fetch the total for
        /// a period and then request slices of it with first and skip.
        /// </summary>
        [OperationContract]
        List<LogEntry> GetLogEntries(int first, int skip, DateTime periodStartUtc, DateTime periodEndUtc);

        /// <summary>
        /// Returns a plain int, so the count travels as a 32-bit value on the wire.
        /// </summary>
        [OperationContract]
        int GetCountLogEntries(DateTime periodStartUtc, DateTime periodEndUtc);
        /// <summary>
        /// WCF does not transmit default parameter values. Clients generated from metadata get an
        /// ordinary parameter, so "useNrbf = true" and "useJalteNiaFormat = false" apply only to
        /// callers compiled against this interface directly.
        /// </summary>
        [OperationContract]
        void ImportFromDBLink(string hostAddress, bool useNrbf = true, bool useJalteNiaFormat = false);

        #endregion

        #endregion Lite Operations

        #region Configuration Operations

        /// <summary>
        /// Templates are saved, renamed and listed as MeteringTemplates objects, deleted by an int
        /// configId, and exported by name and type. A maintainer changing one of these must keep
        /// all three identifiers in mind.
        /// </summary>
        [OperationContract]
        void SaveToTemplate(MeteringTemplates meteringTemplate);

        [OperationContract]
        List<MeteringTemplates> GetAllMeteringTemplates();

        [OperationContract]
        void UpdateTemplateName(MeteringTemplates meteringTemplate);

        [OperationContract]
        void DeleteMeteringTemplate(int configId);

        /// <summary>
        /// Identifies the template by templateName together with meteringTemplateType, not by id.
        /// SaveConfigTemplateToInstruments uses the same pairing.
        /// </summary>
        [OperationContract]
        void ExportMeteringTemplate(string templateName, string filename,
            MeteringTemplateTypeEnum meteringTemplateType);

        /// <summary>
        /// Returns a string rather than a data contract, and the caller supplies the new name for
        /// the imported template.
        /// </summary>
        [OperationContract]
        string ImportMeteringTemplate(string filename, string newTemplateName);

        /// <summary>
        /// The searchFromLastEvent flag is passed with every call, so the contract does not hold
        /// search state between calls.
        /// </summary>
        [OperationContract]
        List<ClassifiedEvent> ListEvents(ClassificationStandardType standard, int meterPointId,
            DateTime periodStartUtc, DateTime periodEndUtc, bool searchFromLastEvent);

        /// <summary>
        /// Returns raw bytes instead of a data contract. The DataContractSerializer carries a
        /// byte[] as base64Binary, so large images grow by about a third on XML encodings.
        /// </summary>
        [OperationContract]
        byte[] CreateSixthCycleSparkLine(ClassificationStandardType classificationStandardType, ClassifiedEvent cevent,
            SixthCycleSparkLineCategory category);


        [OperationContract]
        List<ClassificationStandard> ListClassificationStandards();

        /// <summary>
        /// Sixth-cycle data, waveforms and ten-minute trend data all take the same meterPointId and
        /// period arguments.
        /// </summary>
        [OperationContract]
        List<SixthCycleDataPoint> ListSixthCycleData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc);

        [OperationContract]
        List<Waveform> ListWaveforms(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc);

        /// <summary>
        /// WCF ignores the params modifier. Clients generated from metadata see a plain string[].
        /// Callers compiled against this interface can list names inline, and listing none sends an
        /// empty array rather than null.
        /// </summary>
        [OperationContract]
        List<TrendDataSample> ListTenMinuteTrendData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc,
            params string[] paramNames);

        [OperationContract]
        List<TrendDataAvailableSpan> GetTrendDataAvailableSpans(int meterPointId, DateTime dateFrom, DateTime dateTo);

        /// <summary>
        /// GetGraphDataBytes takes exactly the same parameters and returns bytes instead of
        /// GraphData. A change to either signature should be mirrored in the other.
        /// </summary>
        [OperationContract]
        GraphData GetGraphData(int meterId, int meterPointId, GraphNode leafNode, DateRange dateRange,
            TrendPeriod trendPeriod, int period, decimal harmonicNumber);

        [OperationContract]
        byte[] GetGraphDataBytes(int meterId, int meterPointId, GraphNode leafNode, DateRange dateRange,
            TrendPeriod trendPeriod, int period, decimal harmonicNumber);
        
        [OperationContract]
        List<DataRangeDesc> GetDataRangeDesc(MonitorDataStructureType dataStructureType, int meterId, int meterPointId, DateTime startTime, DateTime endTime, string tableName, int period);

        /// <summary>
        /// The nullable return lets the service send nil when it has no date. Int32 is the same
        /// type as int.
        /// </summary>
        [OperationContract]
        DateTime? GetMaxAvailableGraphDate(string[] tables, Int32 id);
        
        #endregion

        #region Meter Operations

        [OperationContract]
        List<Meter> GetMeters();

        /// <summary>
        /// Looks up a meter by meter point. GetMeter looks it up by its own id and
        /// GetMeterWithSerialNumber by serial.
        /// </summary>
        [OperationContract]
        Meter GetMeterPointMeter(int meterPointId);

        [OperationContract]
        Meter GetMeter(int meterId);

        /// <summary>
        /// Takes a whole Meter object rather than an id, so the full data contract is serialized on
        /// every call.
        /// </summary>
        [OperationContract]
        bool CheckOnlineStatus(Meter meter);

        [OperationContract]
        List<InstrumentInfo> GetOnlineMeterClients();

        [OperationContract]
        int GetOnlineMeterClientId(string serial);

        [OperationContract]
        List<string> GetAllOnlineMeterClientSerialNumbers();
        
        /// <summary>
        /// Returns a Dictionary, so each key appears at most once in the result.
        /// </summary>
        [OperationContract]
        Dictionary<string, string> MapMeterSideToMeterPoint(int meterId);

        /// <summary>
        /// Each download and import call takes serviceClientId as its first argument, while the
        /// export calls take clientId as their last.
        /// </summary>
        [OperationContract]
        void DownloadMeterData(string serviceClientId, int meterId, DataDownloadSettings dataDownload);

        [OperationContract]
        void DownloadSelectiveMeterData(string serviceClientId, int meterId, string meterPointName, DateTime periodStartUtc, DateTime periodEndUtc, DataDownloadSettings dataDownload);

        [OperationContract]
        void DownloadMeterTelemetryData(string serviceClientId, int meterId);

        /// <summary>
        /// Add meter with specified file
        /// </summary>
        /// <param name="meterFile"></param>
        /// <returns></returns>
        [OperationContract]
        Meter AddMeterFromMeterFile(byte[] meterFile, int serviceProviderId);

        /// <summary>
        /// Takes the same byte[] meter file as AddMeterFromMeterFile. A caller can read the serial
        /// before adding the meter.
        /// </summary>
        [OperationContract]
        string GetMeterSerialFromMeterFile(byte[] meterFile);
        
        /// <summary>
        /// fromDate and toDate are nullable, so either can be sent as nil when the caller gives no
        /// bound.
        /// </summary>
        [OperationContract]
        void ImportMeterData(string serviceClientId, Meter meter, string filename, DataDownloadSettings downloadSettings, DateTime? fromDate, DateTime? toDate);
        /// <summary>
        /// Takes a directory name, where ImportMeterData takes a single filename.
        /// </summary>
        [OperationContract]
        void ImportMeterPoints(string serviceClientId, Meter meter, string directoryName);
        
        [OperationContract]
        void UpdateMeter(int id, string transParameter, bool autoConnect);

        [OperationContract]
        Meter GetMeterWithSerialNumber(string serialNumber);

        /// <summary>
        /// Lists the segments (aggregated date ranges) of data for the specified meter/meterpoint
        /// It will look in meterSegments and meterPointSegments tables for the data.
        /// Meter segments are returned where meterpoint name is null
        /// </summary>
        /// <param name="meterId"></param>
        /// <param name="meterPointName">Name of meterpoint, or null to get meter segments</param>
        /// <returns></returns>
        [OperationContract]
        List<DataSegment> ListSegmentsForMeter(int meterId, string meterPointName);

        /// <summary>
        /// Takes one timestamp for the meter as a whole. The contract carries no per-meter-point
        /// value.
        /// </summary>
        [OperationContract]
        void SetMeterDataHighwaterMarks(int meterID, DateTime timestampUtc);
        [OperationContract]
        void SetHMIEnabled(int meterId, bool enable);

        [OperationContract]
        void DetachMeterPoints(int meterId);

        [OperationContract]
        void EnableSSH(int meterId);

        [OperationContract]
        void EnableTelnet(int meterId);

        /// <summary>
        /// Returns a map keyed by string. Each key appears at most once, with one bool for each.
        /// </summary>
        [OperationContract]
        Dictionary<string, bool> GetConnectedMeterMeterPoints(int meterId);
        

        [OperationContract]
        void RestartStorer(int meterId);

        [OperationContract]
        void RestartMeterGateway(int meterId);

        /// <summary>
        /// A single operation covers both kinds of reset, and the caller selects between them with
        /// isFactoryReset.
        /// </summary>
        [OperationContract]
        void ResetInstrument(int meterId, bool isFactoryReset);

        /// <summary>
        /// Takes a Meter object, while RestartStorer, RestartMeterGateway and ResetInstrument take
        /// only meterId.
        /// </summary>
        [OperationContract]
        void RestartInstrument(Meter meter);

        /// <summary>
        /// Reads packages from a firmware file path with its password. GetOpkgPackageVersions
        /// instead reads versions for a meter.
        /// </summary>
        [OperationContract]
        List<OpkgPackageVersionInfo> GetFirmwareFilePackages(string firmwareFilePath, string packagePassword);

        /// <summary>
        /// command and arguments are free strings. The contract puts no limit on their values, so
        /// any checking happens in the service.
        /// </summary>
        [OperationContract]
        void PerformOpkgCommand(string serviceClientId, int meterId, string updateFile, string command, string arguments, string packagePassword);
        
        [OperationContract]
        List<OpkgPackageVersionInfo> GetOpkgPackageVersions(int meterId);

        [OperationContract]
        void DeleteOpkgPackageCache(int meterId);

        /// <summary>
        /// The network, miscellaneous and instrument settings each have a getter and setter that
        /// use the same data-contract type, so a caller can read, modify and write back.
        /// </summary>
        [OperationContract]
        NetworkInfo GetNetworkInfo(int meterId);

        [OperationContract]
        void SetNetworkInfo(int meterId, NetworkInfo networkInfo);

        [OperationContract]
        MiscellaneousSettings GetMiscellaneousSettings(int meterId);

        [OperationContract]
        void SetMiscellaneousSettings(int meterId, MiscellaneousSettings miscSettings);

        /// <summary>
        /// The getter returns RegistrationStatus but the setter takes RegistrationSettings. Unlike
        /// the neighbouring pairs, a value read here cannot be passed straight back.
        /// </summary>
        [OperationContract]
        RegistrationStatus GetRegistrationStatus(int meterId);

        [OperationContract]
        void SetRegistrationSettings(int meterId, RegistrationSettings registrationSettings);

        [OperationContract]
        InstrumentSettings GetInstrumentSettings(int meterId);

        [OperationContract]
        void SetInstrumentSettings(int meterId, InstrumentSettings settings);

        [OperationContract]
        InstrumentStatusInfo GetInstrumentStatus(int meterId);

        [OperationContract]
        FrontendParameters GetFrontendParameters(int meterId);

        [OperationContract]
        InstrumentAbilities GetInstrumentAbilities(int meterId);

        /// <summary>
        /// Takes only the name with no default value. The server-level GetEnvironmentVariable also
        /// takes a defaultValue.
        /// </summary>
        [OperationContract]
        string GetInstrumentEnvironmentVariable(int meterId, string name);

        [OperationContract]
        void SetInstrumentEnvironmentVariable(int meterId, string name, string value);

        
        #region Instrument User management

        /// <summary>
        /// The user-management setters take int[] meterIds, so one call applies the same change to
        /// several instruments. An empty array is a valid message.
        /// </summary>
        [OperationContract]
        void SetUserAuthentication(int[] meterIds, string username, string password, AuthorisationLevels authorisationLevel);

        [OperationContract]
        void SetStandalonePassword(int[] meterIds, string password);

        /// <summary>
        /// The ushort port is carried as unsignedShort, so only values from 0 to 65535 can be sent.
        /// </summary>
        [OperationContract]
        void SetSNMPServer(int[] meterIds, string ipAddress, ushort port, bool enable);

        [OperationContract]
        void SetRadiusServer(int[] meterIds, string radiusServer, string radiusPassword);

        /// <summary>
        /// The uint is carried as unsignedInt, so a negative period cannot be expressed.
        /// </summary>
        [OperationContract]
        void SetInactivityPeriod(int[] meterIds, uint periodSeconds);

        [OperationContract]
        void SetInstrumentAuthenticationModel(int[] meterIds, bool enable);

        /// <summary>
        /// Reads users for one meter, while DeleteInstrumentUsers takes arrays of both meters and
        /// usernames.
        /// </summary>
        [OperationContract]
        List<string> GetInstrumentUsers(int meterId);

        [OperationContract]
        void DeleteInstrumentUsers(int[] meterIds, string[] usernames);

        [OperationContract]
        void ConnectWithDefaultFleetPassword(int meterId);

        #endregion

        [OperationContract]
        void UploadNewDNPClassList(int meterId, string filename);

        [OperationContract]
        void DeleteMeter(int meterId);

        [OperationContract]
        void DeleteUnusedMeters();

        /// <summary>
        /// Selects which database to delete with the MeterDatabases enum, rather than removing the
        /// whole meter as DeleteMeter does.
        /// </summary>
        [OperationContract]
        void DeleteMeterDb(int meterId, MeterDatabases db);


        #region Modem operations

        /// <summary>
        /// Modem and Wi-Fi operations take plain strings for APN, SSID, passphrase and watchdog
        /// address, and the contract applies no format checks.
        /// </summary>
        [OperationContract]
        void EnableModem(int meterId, string apn, string watchdogIp);

        [OperationContract]
        void DisableModem(int meterId);

        #endregion
        #region Wifi operations

        /// <summary>
        /// The null default for defaultRoute applies only to callers compiled against this
        /// interface. Generated clients pass it explicitly, and a null value travels as nil.
        /// </summary>
        [OperationContract]
        void EnableWifiAccessPoint(int meterId, string ssid, string passphrase, bool? defaultRoute = null);

        [OperationContract]
        void EnableWifiInfrastructure(int meterId, string ssid, string passphrase, string watchdogAddress, bool? defaultRoute = null);

        [OperationContract]
        void DisableWifi(int meterId);

        /// <summary>
        /// Returns only a bool. There is no separate read for which Wi-Fi mode is active.
        /// </summary>
        [OperationContract]
        bool IsWifiEnabled(int meterId);

        #endregion

        #region Settings

        /// <summary>
        /// Places the instrument in billing calibration mode.
        /// </summary>
        /// <param name="meterId"></param>
        [OperationContract]
        void SetBillingCalibrationMode(int meterId);

        /// <summary>
        /// Downloads the blob decoders from the server for the specified instrument
        /// </summary>
        /// <param name="meterId"></param>
        [OperationContract]
        void ReloadBlobDecoders(int meterId);

        /// <summary>
        /// Takes only meterId. LoadTransducers and AddOrUpdateTransducer instead carry their data
        /// as JSON text.
        /// </summary>
        [OperationContract]
        void MergeTransducers(int meterId);

        /// <summary>
        /// The JSON is an opaque string to WCF, so malformed text reaches the service and fails
        /// there, not during serialization.
        /// </summary>
        [OperationContract]
        void LoadTransducers(string transducersJson);

        /// <summary>
        /// meterId is nullable, so the call can be made without naming any meter.
        /// </summary>
        [OperationContract]
        void AddOrUpdateTransducer(string singleTransducerJson, int? meterId);

        #endregion

        #endregion Meter Operations

        #region Reporting
        /// <summary>
        /// One criteria object drives every report. GetReportTypes lists the types a caller can
        /// choose from.
        /// </summary>
        [OperationContract]
        ReportResult RunReport(ReportCriteria reportCriteria);

        [OperationContract]
        List<ReportType> GetReportTypes();
        #endregion

        #region Logging

        // Overload: OperationContract cannot support multiple operations with the same name  that can be dispatched concurrently;
        [OperationContract(Name = "Log")]
        void Log(LogLevelEnum level, string message, List<string> args);

        /// <summary>
        /// The exception travels as a string because Exception objects are not part of this
        /// contract. The explicit Name matches the method name, so the wire name stays unchanged.
        /// </summary>
        [OperationContract(Name = "LogExceptionAndMessage")]
        void LogExceptionAndMessage(LogLevelEnum level, string exception, string message, List<string> args);

        #endregion Logging

        #region Metering Operations

        #region Metering Config

        /// <summary>
        /// Returns one configuration for a meter point. GetAllMeteringConfigsForMeterPoint returns
        /// a list instead.
        /// </summary>
        [OperationContract]
        MeteringConfigExt GetMeteringConfigForMeterPoint(int meterPointId);

        /// <summary>
        /// Same as GetMeteringConfigForMeterPoint but can return more than one.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [OperationContract]
        List<MeteringConfigExt> GetAllMeteringConfigsForMeterPoint(int id);

        [OperationContract]
        MeteringConfigExt GetMeteringConfig(int meteringConfigId);

        [OperationContract]
        bool MeterIdExists(int meterPointId);

        [OperationContract]
        bool MeterConfigExists(int meterId);

        /// <summary>
        /// Sends the configuration, its monitors and the template in one request, so they arrive at
        /// the service together.
        /// </summary>
        [OperationContract]
        void InsertMeteringTemplate(MeteringConfigExt meteringConfig, List<MeterMonitor> meterMonitors,
            MeteringTemplates meteringTemplate);

        /// <summary>
        /// The Vecto variant takes a VectoConfiguration in place of the configuration-plus-monitors
        /// pair.
        /// </summary>
        [OperationContract]
        void InsertMeteringTemplateForVecto(VectoConfiguration config, MeteringTemplates meteringTemplate);

        /// <summary>
        /// Only the four operations from here to ListCurrentSensorTypes declare a FaultContract.
        /// Metadata lists a fault detail type for these operations and for no others.
        /// </summary>
        [FaultContract(typeof(FaultException))]
        [OperationContract]
        int GetMeterId(int meterPointId);

        [FaultContract(typeof(FaultException))]
        [OperationContract]
        SpaceReclaimerSettings GetSpaceReclaimerSettings(int meterId);

        [FaultContract(typeof(FaultException))]
        [OperationContract]
        void SetSpaceReclaimerSettings(int meterId, SpaceReclaimerSettings spaceReclaimerSettings);

        [FaultContract(typeof(FaultException))]
        [OperationContract]
        List<CurrentSensorType> ListCurrentSensorTypes();
               
        [OperationContract]
        List<MeteringConfigExt> ListMeteringConfigForIds(int[] meteringConfigIds);

        [OperationContract]
        void SaveConfigTemplateToInstruments(List<int> meterIds, string templateName,
            MeteringTemplateTypeEnum templateType);

        /// <summary>
        /// Takes no arguments. GetOspreyParameterTree likewise returns a GraphNode with no input.
        /// </summary>
        [OperationContract]
        GraphNode GetTrendFilterGraph();

        [OperationContract]
        List<MeterMonitor> GetMeterMonitors(int meteringConfigId);

        /// <summary>
        /// Groups monitors under string keys, each key unique, for one metering configuration.
        /// </summary>
        [OperationContract]
        Dictionary<string, List<MeterMonitor>> GetMeterGroupsForMeterPoint(int meteringConfigId);

        [OperationContract]
        MeterMonitor GetSelectedMeterMonitor(int meterMonitorId);

        /// <summary>
        /// Takes the whole MeterMonitor rather than an id. The service decides existence from the
        /// object's contents.
        /// </summary>
        [OperationContract]
        bool CheckMeterMonitorExists(MeterMonitor meterMonitor);

        /// <summary>
        /// Returns an int, while UpdateMeterMonitors and DeleteMeterMonitor return nothing.
        /// </summary>
        [OperationContract]
        int InsertMeterMonitor(MeterMonitor meterMonitor);

        [OperationContract]
        void DeleteMeterMonitor(int meterMonitorId);

        [OperationContract]
        void DeleteAllMeterMonitors(int meteringConfigId);

        [OperationContract]
        void UpdateMeterMonitors(MeterMonitor meterMonitor);

        /// <summary>
        /// IList&lt;int&gt; is an interface type. Generated clients see it as an ordinary
        /// collection, by default an array.
        /// </summary>
        [OperationContract]
        List<MeterMonitor> ListMeterMonitors(IList<int> ids);

        [OperationContract]
        List<MeterMonitorActiveSpan> GetMonitorActivePeriods(int meterPointId, DateTime dateFrom, DateTime dateTo);

        #endregion

        #region Meter Points

        [OperationContract]
        List<MeterPoint> GetMeterPoints();
        List<Int32> GetOnlineMeterPointIds();
        /// <summary>
        /// Lists the segments (aggregated date ranges) of data for the specified meter point
        /// </summary>
        /// <param name="source"></param>
        /// <param name="meterPointId"></param>
        /// <returns></returns>
        [OperationContract]
        List<DataSegment> ListSegments(DataSource source, int meterPointId);

        /// <summary>
        /// Takes the same DataSource and meterPointId pair as ListSegments.
        /// </summary>
        [OperationContract]
        DateRange GetDataDateRange(DataSource source, int meterPointId);

        [OperationContract]
        List<MeterPointTopology> GetMeterPointTopologies();

        /// <summary>
        /// Takes two meter point ids. MergeMeterPoints in the management region instead works by
        /// names on a Meter.
        /// </summary>
        [OperationContract]
        void MergeMeterPointData(int meterPointId1, int meterPointId2);

        //delete all data
        [OperationContract]
        void DeleteEverythingForSingleMeterPoint(DataSource source, int meterPointId);

        [OperationContract]
        void DeleteDataForAllMeterPoints(int meterId);

        /// <summary>
        /// The single-meter-point deletes take a DataSource. The all-meter-point deletes take none,
        /// and DeleteDataForAllMeterPointsForDateRange takes no meter id at all.
        /// </summary>
        [OperationContract]
        void DeleteDataForSingleMeterPoint(DataSource source, int meterPointId);

        [OperationContract]
        void DeleteDataForAllMeterPointsForDateRange(DateTime periodStart, DateTime periodEnd);

        [OperationContract]
        void DeleteEverythingForAllMeterPointsOnInstrument(int meterId);

        [OperationContract]
        void DeleteDataForSingleMeterPointForDateRange(DataSource source, int meterPointId, DateTime periodStart,
            DateTime periodEnd);

        #endregion

        #region Export

        /// <summary>
        /// Set instrument time
        /// </summary>
        [OperationContract]
        void SetInstrumentTime(Meter meter, bool overrideValidTime);

        /// <summary>
        /// Export meterpoint data to text
        /// </summary>
        [OperationContract]
        void ExportMeterPointDataToTxt(string filename, int meterPointId, bool isXml, bool includeContDiagnostics,
            string clientId);

        /// <summary>
        /// Each export format comes as a whole-meter-point call and a range call, and every one
        /// takes clientId last.
        /// </summary>
        [OperationContract]
        void ExportMeterPointDataByRangeToTxt(string filename, int meterPointID, DateTime periodStartUtc,
            DateTime periodEndUtc, bool isXml, bool includeContDiagnostics, string clientId);

        [OperationContract]
        void ExportMeterPointDataToPQDif(string filename, int meterPointId, string clientId);

        [OperationContract]
        void ExportMeterPointDataByRangeToPQDif(string filename, int meterPointID, DateTime periodStartUtc,
            DateTime periodEndUtc, string clientId);

        [OperationContract]
        void ExportMeterPointDataToComtrade(string filename, int meterPointId, string clientId);

        [OperationContract]
        void ExportMeterPointDataByRangeToComtrade(string filename, int meterPointID, DateTime periodStartUtc,
            DateTime periodEndUtc, string clientId);

        /// <summary>
        /// The optional values useNrbf = true and useJalteNiaFormat = false exist only for C# callers
        /// of this interface. Proxies generated from service metadata must pass both explicitly.
        /// </summary>
        [OperationContract]
        void ExportAllDataToDbTransfer(string filename, string clientId,bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false);

        /// <summary>
        /// Like ExportAllDataToDbTransfer, the defaults for useNrbf and useJalteNiaFormat exist
        /// only for direct C# callers.
        /// </summary>
        [OperationContract]
        void ExportMeterPointDataToDbTransfer(string filename, int meterPointId, string clientId, bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false);

        [OperationContract]
        void ExportMeterPointRangeDataToDbTransfer(string filename, int meterPointId, DateTime periodStartUtc,
            DateTime periodEndUtc, string clientId, bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false);

        /// <summary>
        /// An import should be given the same useNrbf and useJalteNiaFormat values that were used when
        /// the file was exported.
        /// </summary>
        [OperationContract]
        void ImportMeterPointDataFromDbTransfer(string filename, string clientId, bool useNrbf = true, bool useJalteNiaFormat = false);

        #endregion

        #region Management

        /// <summary>
        /// Constants is a namespace alias, so ServerGatewayTypes here is the one from
        /// Osprey.Common.DataContracts.Constants.
        /// </summary>
        [OperationContract]
        void DiscoverMeters(Constants.ServerGatewayTypes serverType);

        [OperationContract]
        void Connect(Meter meter, Constants.ServerGatewayTypes serverType);

        /// <summary>
        /// Takes only a flag and no meter list, so the service chooses which meters to connect.
        /// </summary>
        [OperationContract]
        void ConnectAll(bool autoOnly);

        /// <summary>
        /// Takes an address, a port and a gateway type. The disconnectExisting flag is sent with
        /// every call.
        /// </summary>
        [OperationContract]
        void SendAvailability(string iPAddress, bool disconnectExisting, Constants.ServerGatewayTypes serverType,
            int port);

        [OperationContract]
        void Disconnect(Meter meter);

        /// <summary>
        /// Returns an int and takes meterIndex, the position that GetMeterPointIndex also reports.
        /// </summary>
        [OperationContract]
        int CreateMeterPoint(Meter meter, MeterPoint meterPoint, MeteringConfigExt meteringConfig, int meterIndex);

        /// <summary>
        /// MeterMonitor[] is sent as an array, unlike the List-based monitor operations.
        /// </summary>
        [OperationContract]
        void UpdateMeterPointConfig(Meter meter, MeterPoint meterPoint, MeteringConfigExt meteringConfig,
            MeterMonitor[] meterMonitors);

        /// <summary>
        /// Attach, detach, lookup and existence checks identify a meter point by name. Each pairs
        /// the name with an instrument serial or a serviceProviderId rather than a meter point id.
        /// </summary>
        [OperationContract]
        void AttachMeterPoint(string meterPointName, string instrumentSerialNumber, int meterIndex);

        [OperationContract]
        void DetachMeterPoint(string meterPointName, int serviceProviderId);

        [OperationContract]
        MeterPoint GetMeterPoint(int meterPointId);
        [OperationContract]
        MeterPoint GetConnectedMeterPoint(string meterPointName, int serviceProviderId);
        
        /// <summary>
        /// The nullable Id lets a caller send nil as the meter id.
        /// </summary>
        [OperationContract]
        void UpdateMeterPointMeterId(string mpName, int? Id);

        /// <summary>
        /// Both masks are 64-bit longs, so each holds 64 flags.
        /// </summary>
        [OperationContract]
        void UpdateHarmonicMasks(int meterPointId, long harmonicMask, long interHarmonicMask);

        [OperationContract]
        void DeleteDataForSelectedMeterPoints(int meterId, List<string> meterPointNames);

        /// <summary>
        /// Identifies the event by meter point, start time and monitor id. There is no separate
        /// event id.
        /// </summary>
        [OperationContract]
        void DeleteSelectedEvent(int meterpointId, DateTime eventStartTime, int monitorId);

        [OperationContract]
        List<HarmonicLinearization> GetTransducerTypes();

        [OperationContract]
        bool MeterPointWithNameExists(string name, int serviceProviderId);

        [OperationContract]
        List<MeterPoint> GetMeterMeterPoints(int meterId);

        [OperationContract]
        BlockInfo ReadCurrentBlock(int meterPointId);

        [OperationContract]
        DiskInfo GetDiskInfo(int meterId);

        /// <summary>
        /// return the index of the given meter point on the given meter.
        /// </summary>
        /// <param name="meter"></param>
        /// <param name="meterPoint"></param>
        /// <returns></returns>
        [OperationContract]
        int GetMeterPointIndex(Meter meter, MeterPoint meterPoint);

        [OperationContract]
        void WriteTimerConfig(string serviceClientId, int meterId, string meterPointName, TimerConfig timerConfig);
        
        [OperationContract]
        void RenameMeterpoint(Meter meter, string meterpointNameOld, string meterpointNameNew);

        [OperationContract]
        void MergeMeterPoints(Meter meter, string meterpointNameKeep, string meterpointNameMerge);

        #endregion

        #region Vecto

        [OperationContract]
        VectoConfiguration GetVectoGraphConfiguration(int meterPointId);

        [OperationContract]
        VectoConfiguration GetVectoGraphConfigurationFromMeteringConfigId(int meteringConfigId);

        [OperationContract]
        void UpdateVectoGraphConfiguration(Meter meter, VectoConfiguration config);

        /// <summary>
        /// A TimeSpan is carried by the DataContractSerializer as an XML duration.
        /// </summary>
        [OperationContract]
        TimeSpan GetLegacyInstrumentTimeLag(Meter meter);

        #endregion

        #region Elvolio Export
        /// <summary>
        /// Enables export per meter point, while the Elvolio settings below apply to the whole
        /// server.
        /// </summary>
        [OperationContract]
        void UpdateMeterPointElvolioExportEnabled(int meterPointId, bool enabled);

        [OperationContract]
        void ElvolioExportNew(MeterPoint meterPoint, string clientId);

        /// <summary>
        /// Takes the whole MeterPoint and a time range, together with the clientId used by the
        /// other exports.
        /// </summary>
        [OperationContract]
        void ElvolioExportRange(MeterPoint meterPoint, DateTime timestampFrom, DateTime timestampTo, string clientId);
        #endregion Elvolio Export

        #endregion Metering Operations

        #region Admin Operations

        #region Monitor Definitions and Monitors - (Admin)

        [OperationContract]
        List<MeterPoint> GetInvalidAttachedMeterPoints();

        [OperationContract]
        List<MonitorDefinition> ListMonitors();

        [OperationContract]
        List<MonitorParameterType> ListMonitorParameterTypes();

        /// <summary>
        /// Takes a meteringConfigId, while ListMonitors takes no argument.
        /// </summary>
        [OperationContract]
        List<MonitorDefinition> GetMonitors(int meteringConfigId);

        [OperationContract]
        List<MonitorGroup> GetMonitorGroups();

        [OperationContract]
        List<MonitorGroup> GetMeterMonitorGroups(int meteringConfigId);

        [OperationContract]
        List<MonitorDefinition> GetMonitorsByGroup(int groupId);

        #endregion

        #region Config

        /// <summary>
        /// Reads the whole OspreyConfig, and UpdateConfig writes the whole object back.
        /// </summary>
        [OperationContract]
        OspreyConfig ListConfig();

        [OperationContract]
        void UpdateConfig(OspreyConfig config);

        [OperationContract]
        List<OspreyCulture> ListCultures();

        #endregion

        #region Tree

        [OperationContract]
        GraphNode GetOspreyParameterTree();
        #endregion

        #region Settings

        /// <summary>
        /// Each server setting here comes as a Get/Set pair over a single primitive value.
        /// </summary>
        [OperationContract]
        bool GetAutoRetrieveData();

        [OperationContract]
        void SetAutoRetrieveData(bool autoRetrieveData);

        [OperationContract]
        bool GetSyncLegacyInstrumentClockOnDownload();

        [OperationContract]
        void SetSyncLegacyInstrumentClockOnDownload(bool sync);

        [OperationContract]
        bool GetSaveDOCXReportGraphsAsImages();

        [OperationContract]
        void SetSaveDOCXReportGraphsAsImages(bool disableEMF);

        /// <summary>
        /// Has no matching setter in this region. UpdateMeterPointElvolioExportEnabled sets the
        /// flag per meter point.
        /// </summary>
        [OperationContract]
        bool GetElvolioExportEnabled();

        [OperationContract]
        bool GetElvolioExportSecondary();
        [OperationContract]
        void SetElvolioExportSecondary(bool exportSecondary);

        [OperationContract]
        string GetElvolioExportPath();

        [OperationContract]
        void SetElvolioExportPath(string path);

        /// <summary>
        /// Minutes are plain ints, and the contract does not restrict their range.
        /// </summary>
        [OperationContract]
        int GetElvolioExportMinutes();

        [OperationContract]
        void SetElvolioExportMinutes(int minutes);

        [OperationContract]
        int GetElvolioExportEventDelayMinutes();

        [OperationContract]
        void SetElvolioExportEventDelayMinutes(int minutes);

        /// <summary>
        /// Returns application settings as string pairs, with each key unique.
        /// </summary>
        [OperationContract]
        Dictionary<string, string> GetAppSettings();

        #region Graph Stuff

        [OperationContract]
        int GetGraphDataWindow();

        [OperationContract]
        void SetGraphDataWindow(int graphDataWindow);

        #endregion Graph Stuff

        #region Environment Variables

        [OperationContract]
        void SetEnvironmentVariable(string name, string value);

        /// <summary>
        /// defaultValue is an ordinary parameter that travels with the call, not an optional C#
        /// default.
        /// </summary>
        [OperationContract]
        string GetEnvironmentVariable(string name, string defaultValue);

        #endregion

        #endregion

        #region Helpers - Security

        /// <summary>
        /// Both authenticate operations return void, so a failed authentication can reach the
        /// caller only as a fault.
        /// </summary>
        [OperationContract]
        void AuthenticateMeterUser(UserAuthentication user);

        [OperationContract]
        void AuthenticateOspreyUser(UserAuthentication user);

        [OperationContract]
        void LogoutOspreyAndMeterUsers();

        [OperationContract]
        bool IsOspreyUserAdministrator(UserAuthentication user);

        [OperationContract]
        bool IsOspreyUserSystemAdministrator(UserAuthentication user);

        /// <summary>
        /// Takes no argument, so the user returned comes from the call's context rather than from
        /// the request.
        /// </summary>
        [OperationContract]
        UserAuthentication GetUserAuthentication();

        #region Logging

        [OperationContract]
        LogLevelEnum GetCurrentLogLevel();

        /// <summary>
        /// Sets the level with the same LogLevelEnum used by Log and returned by
        /// GetCurrentLogLevel.
        /// </summary>
        [OperationContract]
        void SetCurrentLogLevel(LogLevelEnum level);

        #endregion Logging

        #endregion

        #region Templates

        /// <summary>
        /// Returns an int, and RemoveTemplate later takes an int templateId.
        /// </summary>
        [OperationContract]
        int AddTemplate(GraphTemplate graphTemplate);

        [OperationContract]
        List<GraphTemplate> GetTemplates(GraphTemplateType graphTemplateType);

        [OperationContract]
        void RemoveTemplate(int templateId);

        #endregion

        #region Tasks

        [OperationContract]
        List<TaskInfo> ListTasks();

        /// <summary>
        /// Task ids are strings, unlike the int ids used elsewhere in the contract, and the bool
        /// result reports the outcome to the caller.
        /// </summary>
        [OperationContract]
        bool CancelTask(string id);

        #endregion

        #endregion AdminOperations
    }
}
