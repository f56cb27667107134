/*
 * Declares the WCF contract for meters and their instruments: lookup by id, serial or meter point,
 * online status, data download and import, meter files, restarts and resets, firmware packages,
 * network, modem and Wi-Fi, instrument settings and environment variables, user authentication,
 * and deletion. Operations whose first parameter is int[] meterIds take several meters in one
 * call. None sets IsOneWay, so void calls block until the service finishes and faults reach the
 * caller.
 */
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Osprey.Common.Interfaces.Services
{
    [ServiceContract(Name = "MeterService", Namespace = "http://www.vendor.example/Osprey/Meter/1.0.3")]
    public interface IMeterServiceContract
    {
        /// <summary>
        /// GetMeters takes no filter; GetMeterPointMeter, GetMeter and GetMeterWithSerialNumber
        /// each return one Meter by a different key.
        /// </summary>
        [OperationContract]
        IEnumerable<Meter> GetMeters();

        [OperationContract]
        Meter GetMeterPointMeter(int meterPointId);

        [OperationContract]
        Meter GetMeter(int meterId);

        [OperationContract]
        bool CheckOnlineStatus(Meter meter);

        [OperationContract]
        IEnumerable<InstrumentInfo> GetOnlineMeterClients();

        [OperationContract]
        int GetOnlineMeterClientId(string serial);

        [OperationContract]
        List<string> GetAllOnlineMeterClientSerialNumbers();

        /// <summary>
        /// The serializer writes the dictionary as a sequence of key/value entries; keys are unique
        /// as in any dictionary.
        /// </summary>
        [OperationContract]
        IDictionary<string, string> MapMeterSideToMeterPoint(int meterId);

        [OperationContract]
        void DownloadMeterData(string serviceClientId, int meterId, DataDownloadSettings dataDownload);

        /// <summary>
        /// The selective variant narrows a download to one meter point name and a UTC-named window
        /// while reusing the same DataDownloadSettings.
        /// </summary>
        [OperationContract]
        void DownloadSelectiveMeterData(string serviceClientId, int meterId, string meterPointName,
            DateTime periodStartUtc, DateTime periodEndUtc, DataDownloadSettings dataDownload);

        [OperationContract]
		void DownloadMeterTelemetryData(string serviceClientId, int meterId);

        /// <summary>
        /// The whole meter file travels as a byte array in the message, so its size is bounded by
        /// the binding's maximum received message size and reader quotas.
        /// </summary>
        [OperationContract]
        Meter AddMeterFromMeterFile(byte[] meterFile, int serviceProviderId);

        [OperationContract]
        string GetMeterSerialFromMeterFile(byte[] meterFile);

        /// <summary>
        /// fromDate and toDate are nullable, so either bound may be sent as null.
        /// </summary>
        [OperationContract]
        void ImportMeterData(string serviceClientId, Meter meter, string filename, DataDownloadSettings downloadSettings,
            DateTime? fromDate, DateTime? toDate);


        [OperationContract]
        void ImportMeterPoints(string serviceClientId, Meter meter, string directoryName);

        [OperationContract]
        void UpdateMeter(int id, string transParameter, bool autoConnect);

        [OperationContract]
        Meter GetMeterWithSerialNumber(string serialNumber);

        [OperationContract]
        IList<DataSegment> ListSegmentsForMeter(int meterId, string meterPointName);

        [OperationContract]
        void SetMeterDataHighwaterMarks(int meterID, DateTime timestampUtc);

        [OperationContract]
        void SetHMIEnabled(int meterId, bool enable);

        [OperationContract]
        void EnableSSH(int meterId);

        [OperationContract]
        void EnableTelnet(int meterId);

        [OperationContract]
        Dictionary<string, bool> GetConnectedMeterMeterPoints(int meterId);

        [OperationContract]
        void RestartStorer(int meterId);

        [OperationContract]
        void RestartMeterGateway(int meterId);

        /// <summary>
        /// Takes a meter id and one flag, while RestartInstrument below takes a full Meter object.
        /// </summary>
        [OperationContract]
        void ResetInstrument(int meterId, bool isFacotryReset);

        [OperationContract]
        void RestartInstrument(Meter meter);

        /// <summary>
        /// Takes no meter id, only a firmware file path and a package password.
        /// </summary>
        [OperationContract]
        List<OpkgPackageVersionInfo> GetFirmwareFilePackages(string firmwareFilePath, string packagePassword);

        /// <summary>
        /// command and arguments are free strings sent with an updateFile path and packagePassword;
        /// serviceClientId comes first, as in the download operations.
        /// </summary>
        [OperationContract]
        void PerformOpkgCommand(string serviceClientId, int meterId, string updateFile, string command, string arguments,
            string packagePassword);

        [OperationContract]
        List<OpkgPackageVersionInfo> GetOpkgPackageVersions(int meterId);

        [OperationContract]
        void DeleteOpkgPackageCache(int meterId);

		/// <summary>
		/// The NetworkInfo type here is the same one the connman contract reads, but addressed to
		/// one meter by id.
		/// </summary>
		[OperationContract]
		NetworkInfo GetNetworkInfo(int meterId);

		[OperationContract]
		void SetNetworkInfo(int meterId, NetworkInfo networkInfo);

        [OperationContract]
        MiscellaneousSettings GetMiscellaneousSettings(int meterId);

        [OperationContract]
        void SetMiscellaneousSettings(int meterId, MiscellaneousSettings miscSettings);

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

        /// <summary>
        /// The value is typed object, so its runtime type must be known to the serializer:
        /// primitives are, custom types need registering as known types, or the call fails while
        /// serializing.
        /// </summary>
        [OperationContract]
        object GetInstrumentEnvironmentVariable(int meterId, string name);

        [OperationContract]
        void SetInstrumentEnvironmentVariable(int meterId, string name, object value);

        /// <summary>
        /// One username, password and AuthorisationLevels value travel with all the listed meter
        /// ids in a single message.
        /// </summary>
        [OperationContract]
        void SetUserAuthentication(int[] meterIds, string username, string password, AuthorisationLevels authorisationLevel);

        [OperationContract]
        void SetStandalonePassword(int[] meterIds, string password);

        /// <summary>
        /// port is a ushort, so the type itself limits it to 0 through 65535.
        /// </summary>
        [OperationContract]
        void SetSNMPServer(int[] meterIds, string ipAddress, ushort port, bool enable);

        [OperationContract]
        void SetRadiusServer(int[] meterIds, string radiusServer, string radiusPassword);

        /// <summary>
        /// periodSeconds is a uint, so negatives cannot be sent; fifteen minutes would be 900 if
        /// the unit is seconds as named.
        /// </summary>
        [OperationContract]
        void SetInactivityPeriod(int[] meterIds, uint periodSeconds);

        [OperationContract]
        void SetInstrumentAuthenticationModel(int[] meterIds, bool enable);

        [OperationContract]
        List<string> GetInstrumentUsers(int meterId);

        [OperationContract]
        void DeleteInstrumentUsers(int[] meterIds, string[] usernames);

        [OperationContract]
        void ConnectWithDefaultFleetPassword(int meterId);

        [OperationContract]
        void UploadNewDNPClassList(int meterId, string filename);

        [OperationContract]
        void DeleteMeter(int meterId);

        [OperationContract]
        void DeleteUnusedMeters();

        [OperationContract]
        void DeleteMeterDb(int meterId, MeterDatabases db);

        [OperationContract]
        void EnableModem(int meterId, string apn, string watchdogIp);

        [OperationContract]
        void DisableModem(int meterId);

        /// <summary>
        /// Both Wi-Fi enable operations share the single DisableWifi below, and the modem has its
        /// own DisableModem.
        /// </summary>
        [OperationContract]
        void EnableWifiAccessPoint(int meterId, string ssid, string passphrase);

        [OperationContract]
        void EnableWifiInfrastructure(int meterId, string ssid, string passphrase, string watchdogAddress);

        [OperationContract]
        void DisableWifi(int meterId);

        [OperationContract]
        void SetBillingCalibrationMode(int meterId);
    }
}
