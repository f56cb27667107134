/*
 * Abstract client for one meter that holds the gateway contracts, remote session and the current
 * per-meter-point configurations, and wraps the meter gateway calls. Assigning MeterGatewayService
 * drives IsReadyForUpdateEvent, so waiters are released only while a gateway is attached, and
 * Close clears the session and the gateway together. Each gateway call that changes meter points
 * refreshes MeterConfigs through RetrieveConfig, which also rewrites a stored voltage level of 230
 * to 400 and fills in missing float voltages. CheckDecoderSets downloads missing blob decoders
 * from the gateway into the local store, and NewDataAvailable subscribers are invoked through
 * OnNewDataAvailabe.
 */
using NLog;
using NLog.Targets;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway.MeterGateway;
using Osprey.Common.ServerGateway.Services;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;


namespace Osprey.Common.ServerGateway
{
    public abstract class OspreyMeterClient : MeterClientBase
    {
        /// <summary>
        /// Guards only the check-and-clear of RemoteSession in Close.
        /// </summary>
        private readonly object _lock = new object();

        private IMeterGatewayServiceContract _meterGateway;
        private Action<OspreyMeterClient> _newDataAvailable;
        private MeterConfig[] _meterConfigs;
        private OspreyRemoteSession _remoteSession;
        private IDiagnosticGatewayServiceContract _diagnosticGateway;
        private double _lastTransferSpeed;
        private SecureServerGatewayService _secureGatewayService;
        private IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();
        private float _meterGatewayVersion;
        private ISecureProxy _proxy;
        /// <summary>
        /// Reset on every MeterGatewayService assignment and set only when the new gateway is
        /// non-null; as an AutoResetEvent, each Set releases one waiter.
        /// </summary>
        private AutoResetEvent _isReadyForUpdateEvent;
        private string _CurrentInstallProcessId;
        private string _iPAddress;
        /// <summary>
        /// The event starts unsignalled, so anyone waiting on it blocks until a gateway is first
        /// assigned.
        /// </summary>
        public OspreyMeterClient()
        {
            IsReadyForUpdateEvent = new AutoResetEvent(false);
        }

        public event Action<OspreyMeterClient> NewDataAvailable
        {
            add
            {
                // Lock-free subscribe: the delegate is combined from a snapshot and swapped in
                // only if the field still holds that snapshot; otherwise the loop retries with the
                // newer value, so concurrent subscribers are not lost.
                var comparand = _newDataAvailable;
                while (true)
                {
                    var location = comparand;
                    var value2 = (Action<OspreyMeterClient>)Delegate.Combine(location, value);
                    comparand = Interlocked.CompareExchange(ref _newDataAvailable, value2, location);
                    if (comparand == location) break;
                }
            }
            remove
            {
                // Same compare-and-swap retry loop as add, using Delegate.Remove instead of
                // Combine.
                var comparand = _newDataAvailable;
                while (true)
                {
                    var location = comparand;
                    var value2 = (Action<OspreyMeterClient>)Delegate.Remove(location, value);
                    comparand = Interlocked.CompareExchange(ref _newDataAvailable, value2, location);
                    if (comparand == location) break;
                }
            }
        }

        public MeterConfig[] MeterConfigs
        {
            get { return _meterConfigs; }
            set { _meterConfigs = value; }
        }

        public OspreyRemoteSession RemoteSession
        {
            get { return _remoteSession; }
            set { _remoteSession = value; }
        }

        private IDiagnosticGatewayServiceContract GetDiagnosticContract()
        {
            return _diagnosticGateway;
        }

        internal void SetDiagnosticContract(IDiagnosticGatewayServiceContract diagnosticGateway)
        {
            _diagnosticGateway = diagnosticGateway;
        }

        public double LastTransferSpeed
        {
            get { return _lastTransferSpeed; }
            set { _lastTransferSpeed = value; }
        }

        public SecureServerGatewayService SecureGatewayService
        {
            get { return _secureGatewayService; }
            set { _secureGatewayService = value; }
        }

        public IMeterGatewayServiceContract MeterGatewayService
        {
            get { return _meterGateway; }
            set
            {
                // Reset comes before the swap, so a gateway set to null leaves the event
                // unsignalled and no waiter is released for a detached client.
                IsReadyForUpdateEvent.Reset();
                _meterGateway = value;
                if (_meterGateway != null)
                {
                    IsReadyForUpdateEvent.Set();
                }
            }
        }

        public float MeterGatewayVersion
        {
            get { return _meterGatewayVersion; }
            set { _meterGatewayVersion = value; }
        }

        public ISecureProxy Proxy
        {
            get { return _proxy; }
            set { _proxy = value; }
        }

        public AutoResetEvent IsReadyForUpdateEvent
        {
            get { return _isReadyForUpdateEvent; }
            private set { _isReadyForUpdateEvent = value; }
        }

        public string CurrentInstallProcessId
        {
            get { return _CurrentInstallProcessId; }
            set { _CurrentInstallProcessId = value; }
        }

        public string IPAddress
        {
            get { return _iPAddress; }
            set { _iPAddress = value; }
        }

        /// <summary>The meter's firmware version, when known (null otherwise).</summary>
        public Version FirmwareVersion { get; set; }

        #region Meter Management

        public void OnNewDataAvailabe()
        {
            // Copying to a local means an unsubscribe between the null check and the call cannot
            // cause a null invocation.
            var handler = _newDataAvailable;
            if (handler != null)
                handler(this);
        }


        public void Assign(Meter meter)
        {
            // Takes the high-water marks, id and service provider id from the stored meter record;
            // later reads start from these marks.
            HighWater.Assign(meter.HighwaterMarks);
            Id = meter.Id;
            ServiceProviderId = meter.ServiceProviderId;
        }

        public MeterConfig FindMeterConfigForMeterPoint(MeterPoint meterPoint)
        {
            // Matches on MeterPointName. Returns null when nothing matches, and SingleOrDefault
            // throws when two configs share the name.
            return MeterConfigs.Where(config => config.MeterPointName == meterPoint.Name).SingleOrDefault();
        }

        public int GetMeterPointIndex(string meterPointName)
        {
            // Linear scan that skips null slots; the returned array position is what
            // DetachMeterPoint casts to MeterIndex, so it must stay in step with the gateway's
            // ordering.
            for (int i = 0; i < MeterConfigs.Length; i++)
            {
                MeterConfig mpc = MeterConfigs[i];
                if (mpc != null)
                {
                    if (mpc.MeterPointName == meterPointName)
                        return i;
                }
            }
            // No match is an error, not a sentinel value.
            throw new Exception(string.Format(Resources.Strings.couldNotFindIndexForMeterPoint, meterPointName));
        }

        #endregion

        public override void Close()
        {
            // The session is captured before the lock and cleared inside it, so it is disposed
            // outside the lock and is not disposed again by a second Close that finds it already
            // null.
            OspreyRemoteSession currentSession;
            bool disposeSession;

            //store the current session, so that it can be disposed after the lock is released
            currentSession = RemoteSession;
            lock (_lock)
            {
                disposeSession = RemoteSession != null;
                RemoteSession = null;
            }

            if (disposeSession)
            {
                //dispose it. We dont use Close, because the gateway might not be available, and we dont really care.
                currentSession.Dispose();
            }

            //release the reference to the gateway
            MeterGatewayService = null;
        }

        #region Meter Gateway Methods
        public void CreateMeterPoint(MeterPoint meterPoint, MeteringConfigExt meteringConfig)
        {
            try
            {
                this.MeterGatewayService.CreateMeterPoint(meterPoint, meteringConfig);
            }
            catch (Exception ex)
            {
                // Only failures whose message mentions "timestamp" or "ConfigMonitor" get one
                // retry with the plain config produced by ToMeteringConfig. Any other error is
                // rethrown, and a failing retry propagates.
                if (ex.Message.Contains("timestamp") || ex.Message.Contains("ConfigMonitor"))
                {
                    this.MeterGatewayService.CreateMeterPoint(meterPoint, meteringConfig.ToMeteringConfig());
                }
                else
                    throw ex;
            }
        }

        public void CreateOrUpdateMeterPoint(MeterPoint meterPoint, MeteringConfigExt meteringConfig, MonitorConfig[] monitorConfigs)
        {
            try
            {
                this.MeterGatewayService.CreateOrUpdateMeterPoint(meterPoint, meteringConfig, monitorConfigs);
            }
            catch (Exception ex)
            {
                // Same single fallback to the plain config as in CreateMeterPoint.
                if (ex.Message.Contains("timestamp") || ex.Message.Contains("ConfigMonitor"))
                {
                    this.MeterGatewayService.CreateOrUpdateMeterPoint(meterPoint, meteringConfig.ToMeteringConfig(), monitorConfigs);
                }
                else
                    throw ex;
            }

            //a lot of things can change after p/n meterconfig, let the server decide and retrieve the new config
            this.RetrieveConfig();
        }

        public void AttachMeterPoint(string meterPointName, int meterIndex)
        {
            // The int is cast straight to MeterIndex, then the configs are re-read so indexes
            // match the gateway's new layout.
            this.MeterGatewayService.AttachMeterPoint((MeterIndex)meterIndex, meterPointName);
            RetrieveConfig();
        }

        public void DetachMeterPoint(string meterPointName)
        {
            // The index is looked up before detaching, because the refresh afterwards can change
            // the order.
            int mpIndex = GetMeterPointIndex(meterPointName);
            MeterGatewayService.DetachMeterPoint((MeterIndex)mpIndex);
            RetrieveConfig();
        }

        /// <summary>
        /// Detach Meter point from the current device.
        /// </summary>
        /// <param name="meterIndex"></param>
        public void DetachMeterPoint(int meterIndex)
        {
            MeterGatewayService.DetachMeterPoint((MeterIndex)meterIndex);
            RetrieveConfig();
        }

        public void DeleteEverythingForSingleMeterPoint(string meterPointName)
        {
            this.MeterGatewayService.DeleteEverythingForSingleMeterPoint(meterPointName);
            RetrieveConfig();
        }

        public void DeleteEverythingForAllMeterPoints()
        {
            this.MeterGatewayService.DeleteEverythingForAllMeterPoints();
            RetrieveConfig();
        }


        /// <summary>
        /// Replaces MeterConfigs wholesale with the gateway's list and then normalises each
        /// non-null entry in place. A null or empty result is stored as-is.
        /// </summary>
        public void RetrieveConfig()
        {
            //fetch configs
            MeterConfigs = this.MeterGatewayService.ReadInstrumentConfig();

            if (MeterConfigs != null && MeterConfigs.Length > 0)
            {
                foreach (var config in MeterConfigs)
                {
                    if (config != null)
                    {
                        // Stamps this client's service provider id onto every config.
                        config.ServiceProviderId = ServiceProviderId;

                        if (config.VoltageLevel == 230)
                            config.VoltageLevel = 400;

                        // Only missing float arrays are built; an existing array is left
                        // untouched, even if DeclaredVoltage changed.
                        if (config.DeclaredVoltageFloats == null)
                        {
                            ScaleFactors scaleFactors = config.CreateScaleFactors();
                            config.DeclaredVoltageFloats = new float[config.DeclaredVoltage.Length];
                            // One float per declared value, converted with its own channel index.
                            // For example, three DeclaredVoltage entries give a three-element
                            // float array, with entry i scaled by DigitalToVoltage(value, i).
                            for (int i = 0; i < config.DeclaredVoltage.Length; i++)
                            {
                                config.DeclaredVoltageFloats[i] = scaleFactors.DigitalToVoltage<int>(config.DeclaredVoltage[i], i);
                            }
                        }
                    }
                }
            }
        }

        public MeterPointsMeterTable ReadNewMeterPoints()
        {
            // Reads only meter points past the stored high-water mark, then rewrites any level of
            // 230 to 400 in place.
            MeterPointsMeterTable mpTable = MeterGatewayService.ReadNewMeterPoints(this.HighWater.MeterPointsHighwater);

            if (mpTable != null && mpTable.VoltageLevel != null)
            {
                for (int i = 0; i < mpTable.VoltageLevel.Length; ++i)
                {
                    if (mpTable.VoltageLevel[i] == 230)
                    {
                        mpTable.VoltageLevel[i] = 400;
                    }
                }
            }
            return mpTable;
        }

        public InstrumentConfigurationMeterTable ReadNewConfigurations()
        {
            InstrumentConfigurationMeterTable config =
                MeterGatewayService.ReadNewConfigurations(this.HighWater.ConfigurationsHighwater);

            if (config != null)
            {
                // Per config, a voltage level of 230 becomes 400, and a zero SupplyFrequencyDouble
                // is filled from SupplyFrequency.
                foreach (var meterConfig in config.MeterConfig)
                {
                    if (meterConfig != null)
                    {
                        if (meterConfig.VoltageLevel == 230)
                            meterConfig.VoltageLevel = 400;

                        if (meterConfig.SupplyFrequencyDouble == 0)
                            meterConfig.SupplyFrequencyDouble = meterConfig.SupplyFrequency;
                    }
                }
            }
            return config;
        }

        /// <summary>
        /// Tries the meter gateway first, then the diagnostic gateway. Returns false with a null
        /// contract when neither implements T.
        /// </summary>
        public bool TryGetServiceContract<T>(out T contract)
            where T: class
        {
            //Try normal version
            T result = MeterGatewayService as T;

            //Try diagonstic version
            if (result == null)
            {
                result = GetDiagnosticContract() as T;
            }

            contract = result;
            return result != null;
        }

        /// <summary>
        /// For ALL meter configs, check that the decoder sets exist in the local database
        /// If they dont, retrieve them from the server and store them in the local database
        /// </summary>
        public void CheckDecoderSets(IBlobDecoderDal blobDecoderDal, string[] dataGenerationKeys, bool reload = false)
        {
            //parse out unique data generation keys, these relate to the blob decoder sets
            var decoderSetKeysClient = new HashSet<string>(dataGenerationKeys);

            foreach (string decoderSetKey in decoderSetKeysClient)
            {
                //Check that our decoder set exists
                if (reload || !blobDecoderDal.BlobDecoderSetExists(decoderSetKey))
                {
                    //download all decoders required to decode
                    DecoderSetInfo set = MeterGatewayService.GetDecoderSetInfo(decoderSetKey);
                    foreach (DecoderInfo info in set)
                    {
                        // Decoders already stored are skipped unless reload is set.
                        if (reload || !blobDecoderDal.BlobDecoderExists(info.BlobDecoderKey))
                        {
                            byte[] decoderBytes = MeterGatewayService.GetBlobDecoderBySet(decoderSetKey, info.BlobDecoderType);
                            // The downloaded bytes are a DataContract-serialised BlobDecoder, and
                            // its field decoders are initialised before it is stored.
                            DataContractSerializer dcSeralizer = new DataContractSerializer(typeof(BlobDecoder));
                            MemoryStream msDecoder = new MemoryStream(decoderBytes);
                            BlobDecoder decoder = (BlobDecoder)dcSeralizer.ReadObject(msDecoder);
                            decoder.InitializeFieldDecoders();
                            blobDecoderDal.InsertBlobDecoder(info.BlobDecoderType, decoder, decoderSetKey);
                        }
                    }
                    // The set record is written after its decoders, listing every decoder key in
                    // the set, including those that were skipped.
                    blobDecoderDal.InsertBlobDecoderSet(decoderSetKey, set.Select(d => d.BlobDecoderKey).ToArray());
                }
            }
        }
        #endregion
    }
}
