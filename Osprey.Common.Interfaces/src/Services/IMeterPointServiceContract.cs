/*
 * Declares the main WCF contract for meter points: listing and fetching them, their segments and
 * date ranges, deleting data at several scopes, exporting to several file formats, importing,
 * discovering and connecting meters, creating, renaming, merging, attaching and detaching points,
 * and reading or writing their settings. No operation sets IsOneWay, so every void call is
 * request-reply: the client blocks until the service finishes and receives any fault.
 */
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using System;
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
    [ServiceContract(Name = "MeterPointService", Namespace = "http://www.vendor.example/Osprey/MeterPoint/1.0.3")]
    public interface IMeterPointServiceContract
    {
        /// <summary>
        /// WCF serializes an IEnumerable result as an array; if an implementation returns a
        /// deferred query, it runs during serialization after the method has returned, so its
        /// exceptions surface there.
        /// </summary>
        [OperationContract]
        IEnumerable<MeterPoint> GetMeterPoints();

        [OperationContract]
        IEnumerable<DataSegment> ListSegments(DataSource source, int meterPointId);

        [OperationContract]
        DateRange GetDataDateRange(DataSource source, int meterPointId);

        [OperationContract]
        IEnumerable<MeterPointTopology> GetMeterPointTopologies();

        /// <summary>
        /// Takes two meter point ids, whereas MergeMeterPoints below takes a Meter and two names.
        /// </summary>
        [OperationContract]
        void MergeMeterPointData(int meterPointId1, int meterPointId2);

        /// <summary>
        /// The Delete operations differ by scope: Everything versus Data in the name, one point
        /// versus all points on a meter or instrument, and optional period bounds; the contract has
        /// no confirmation step, so each call acts at once.
        /// </summary>
        [OperationContract]
        void DeleteEverythingForSingleMeterPoint(DataSource source, int meterPointId);

        [OperationContract]
        void DeleteDataForAllMeterPoints(int meterId);

        [OperationContract]
        void DeleteDataForSingleMeterPoint(DataSource source, int meterPointId);

        /// <summary>
        /// Takes only period bounds, with no meter or point id, so its scope is not narrowed to one
        /// meter.
        /// </summary>
        [OperationContract]
        void DeleteDataForAllMeterPointsForDateRange(DateTime periodStart, DateTime periodEnd);

        [OperationContract]
        void DeleteEverythingForAllMeterPointsOnInstrument(int meterId);

        [OperationContract]
        void DeleteDataForSingleMeterPointForDateRange(DataSource source, int meterPointId, DateTime periodStart, DateTime periodEnd);

        [OperationContract]
        void SetInstrumentTime(Meter meter, bool overrideValidTime);

        /// <summary>
        /// Only the filename string travels in the message, not file contents; the ByRange variant
        /// below adds UTC-named period bounds to the same parameters.
        /// </summary>
        [OperationContract]
        void ExportMeterPointDataToTxt(string filename, int meterPointId, bool isXml, string clientId);

        /// <summary>
        /// Parameter names become message element names, so renaming meterPointID here, even only
        /// its casing, breaks clients built against the current contract.
        /// </summary>
        [OperationContract]
        void ExportMeterPointDataByRangeToTxt(string filename, int meterPointID, DateTime periodStartUtc, DateTime periodEndUtc, bool isXml, string clientId);

        [OperationContract]
        void ExportMeterPointDataToPQDif(string filename, int meterPointId, string clientId);

        [OperationContract]
        void ExportMeterPointDataByRangeToPQDif(string filename, int meterPointID, DateTime periodStartUtc, DateTime periodEndUtc, string clientId);

        /// <summary>
        /// exportMeterKeys is a flag on all three DbTransfer exports; this one takes no point id or
        /// period.
        /// </summary>
        [OperationContract]
        void ExportAllDataToDbTransfer(string filename, string clientId, bool exportMeterKeys);

        [OperationContract]
        void ExportMeterPointDataToDbTransfer(string filename, int meterPointId, string clientId, bool exportMeterKeys);

        [OperationContract]
        void ExportMeterPointRangeDataToDbTransfer(string filename, int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc, string clientId, bool exportMeterKeys);

        [OperationContract]
        void ImportMeterPointDataFromDbTransfer(string filename, string clientId);

        /// <summary>
        /// The same Constants.ServerGatewayTypes value type is passed to DiscoverMeters, Connect
        /// and SendAvailability.
        /// </summary>
        [OperationContract]
        void DiscoverMeters(Constants.ServerGatewayTypes serverType);

        [OperationContract]
        void Connect(Meter meter, Constants.ServerGatewayTypes serverType);

        [OperationContract]
        void ConnectAll(bool autoOnly);

        /// <summary>
        /// port is a plain int here, so the type enforces no range.
        /// </summary>
        [OperationContract]
        void SendAvailability(string iPAddress, bool disconnectExisting, Constants.ServerGatewayTypes serverType, int port);

        [OperationContract]
        void Disconnect(Meter meter);

        [OperationContract]
        int CreateMeterPoint(Meter meter, MeterPoint meterPoint, MeteringConfigExt meteringConfig, int meterIndex);

        /// <summary>
        /// meterMonitors is an array, so null and an empty array are distinct values on the wire.
        /// </summary>
        [OperationContract]
        void UpdateMeterPointConfig(Meter meter, MeterPoint meterPoint, MeteringConfigExt meteringConfig, MeterMonitor[] meterMonitors);

        [OperationContract]
        void AttachMeterPoint(string meterPointName, string instrumentSerialNumber, int meterIndex);

        [OperationContract]
        void DetachMeterPoint(string meterPointName, int serviceProviderId);

        [OperationContract]
        MeterPoint GetMeterPoint(int meterPointId);

        [OperationContract]
        MeterPoint GetConnectedMeterPoint(string meterPointName, int serviceProviderId);

        /// <summary>
        /// Id is an int?, so null is a valid value on the wire as well as any integer.
        /// </summary>
        [OperationContract]
        void UpdateMeterPointMeterId(string mpName, int? Id);

        /// <summary>
        /// Both masks are 64-bit signed longs, so a value with the top bit set arrives negative,
        /// for example 1L &lt;&lt; 63 is -9223372036854775808.
        /// </summary>
        [OperationContract]
        void UpdateHarmonicMasks(int meterPointId, long harmonicMask, long interHarmonicMask);

        /// <summary>
        /// List&lt;string&gt; is sent as an array, so a generated client proxy may expose
        /// meterPointNames as string[] unless configured for lists.
        /// </summary>
        [OperationContract]
        void DeleteDataForSelectedMeterPoints(int meterId, List<string> meterPointNames);

        /// <summary>
        /// Identifies the event by meter point id, start time and monitor id together rather than
        /// by a single event id.
        /// </summary>
        [OperationContract]
        void DeleteSelectedEvent(int meterpointId, DateTime eventStartTime, int monitorId);

        [OperationContract]
        List<HarmonicLinearization> GetTransducerTypes();

        [OperationContract]
        bool MeterPointWithNameExists(string name, int serviceProviderId);

        [OperationContract]
        IEnumerable<MeterPoint> GetMeterMeterPoints(int meterId);

        [OperationContract]
        BlockInfo ReadCurrentBlock(int meterPointId);

        [OperationContract]
        DiskInfo GetDiskInfo(int meterId);

        [OperationContract]
        int GetMeterPointIndex(Meter meter, MeterPoint meterPoint);

        /// <summary>
        /// Targets a meter by id and a point by name, unlike GetMeterPoint, which takes a
        /// meterPointId.
        /// </summary>
        [OperationContract]
        void WriteTimerConfig(string serviceClientId, int meterId, string meterPointName, TimerConfig timerConfig);

        [OperationContract]
        void RenameMeterpoint(Meter meter, string meterpointNameOld, string meterpointNameNew);

        [OperationContract]
        void MergeMeterPoints(Meter meter, string meterpointNameKeep, string meterpointNameMerge);

        /// <summary>
        /// This and the next operation return the same VectoConfiguration type, one keyed by meter
        /// point id and the other by metering config id.
        /// </summary>
        [OperationContract]
        VectoConfiguration GetVectoGraphConfiguration(int meterPointId);

        [OperationContract]
        VectoConfiguration GetVectoGraphConfigurationFromMeteringConfigId(int meteringConfigId);

        [OperationContract]
        void UpdateVectoGraphConfiguration(Meter meter, VectoConfiguration config);


        /// <summary>
        /// The DataContractSerializer writes a TimeSpan as an xs:duration string.
        /// </summary>
        [OperationContract]
        TimeSpan GetLegacyInstrumentTimeLag(Meter meter);

        /// <summary>
        /// This flag setter takes a meter point id, while the two export operations below take a
        /// whole MeterPoint and a clientId, the range one adding two timestamps.
        /// </summary>
        [OperationContract]
        void UpdateMeterPointElvolioExportEnabled(int meterPointId, bool enabled);

        [OperationContract]
        void ElvolioExportNew(MeterPoint meterPoint, string clientId);

        [OperationContract]
        void ElvolioExportRange(MeterPoint meterPoint, DateTime timestampFrom, DateTime timestampTo, string clientId);

        [OperationContract]
        List<MeterPoint> GetInvalidAttachedMeterPoints();

    }
}
