/*
 * Wraps one instrument link in a lock-guarded session: a sender built from a transport carries the
 * messages, and a protocol object built on that same sender encodes the commands. Connect must run
 * first; it reads the security level, then basic info, calibration, configuration and real-time
 * data, and caches them. Each data or settings command then checks the cached connected flag, and
 * all but the password change also check the security level, before talking to the instrument. The
 * cached calibration and configuration are passed back into the protocol to decode real-time data
 * and downloaded memory. Most commands that see a broken transport clear the connected flag and
 * rethrow, so the caller must connect again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NLog;
using Osprey.Common.Interfaces.Services;
using ProvoGraphLib.RecordTypes;
using ProvoGraphLib.Raw;
using ElreLin.Sender;
using ElreLin.Transport;

namespace ProvoGraphLib
{
    /// <remarks>
    /// All commands are implemented in threadsafe manner
    /// </remarks>
    public class ProvoGraphConnection
    {
        // ========================================================
        // INTERNAL CONSTANTS
        // ========================================================

        /// <remarks>
        /// Maximum is limited to 1 minute because there is a potential for the ProVo master LS to overflow if more data is recorded.
        /// </remarks>
        public static readonly TimeSpan TimedRecordingMaxDuration = new TimeSpan(0, 1, 0);

        // ========================================================
        // INTERNAL FIELDS
        // ========================================================

        private readonly Logger _log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Monitor object that serialises every command and most property reads, so only one
        /// instrument exchange runs at a time; C# locks are re-entrant for the same thread, which
        /// is why CheckConnected can read Connected while a command already holds this lock.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// Owns the transport and the retry settings; the protocol uses this same instance, so
        /// settings changed here also apply to protocol traffic.
        /// </summary>
        private VectoProvoSender _sender;
        private ProvoGraphProtocol _protocol;
        /// <summary>
        /// Starts at None and is replaced only in Connect; CheckAccess compares every required
        /// level against it.
        /// </summary>
        private ProvoGraphSecurityLevel _securityLevel = ProvoGraphSecurityLevel.None;

        /// <summary>
        /// Cached records filled by Connect and null until then; ToString prints "&lt;Not
        /// Available&gt;" for any that is still null.
        /// </summary>
        private ProvoGraphBasicInfo _basicInfo;
        private ProvoGraphCalibration _calibration;
        private ProvoGraphConfiguration _configuration;
        /// <summary>
        /// Refreshed by most commands, because decoding it needs the cached calibration and
        /// configuration.
        /// </summary>
        private ProvoGraphRealTimeData _rtData;

        /// <summary>
        /// Set true only at the end of a Connect that finished every read; cleared by Disconnect or
        /// when a broken transport is seen.
        /// </summary>
        private bool _connected;

        // ========================================================
        // PUBLIC METHODS
        // ========================================================

        public ProvoGraphConnection(
            ushort instrumentNumber,
            IVectoProvoTransport transport)
        {
            // The instrument type is fixed here, so this class addresses only ProvoGraph
            // instruments on the given transport.
            _sender = new VectoProvoSender(
                VectoProvoInstrumentType.ProvoGraph,
                instrumentNumber,
                transport
            );

            // Shares the sender above, so protocol commands use its connection, cancellation token
            // and retry limits.
            _protocol = new ProvoGraphProtocol(_sender); 
        }

        /// <summary>
        /// Convenience overload that builds a TCP transport from the host name alone, with no port
        /// argument.
        /// </summary>
        public ProvoGraphConnection(
            ushort instrumentNumber,
            string hostname)
            : this(
                instrumentNumber,
                new VectoProvoTCPTransport(hostname))
        {
        }

        /// <summary>
        /// Same as the previous overload, but the TCP transport is given an explicit port.
        /// </summary>
        public ProvoGraphConnection(
            ushort instrumentNumber,
            string hostname,
            int port)
            : this(
                instrumentNumber,
                new VectoProvoTCPTransport(hostname, port))
        {
        }

        /// <summary>
        /// Reports the cached flag only; it is not re-checked against the sender's own state.
        /// </summary>
        public bool Connected
        {
            get
            {
                lock (_locker)
                {
                    return _connected;
                }
            }
        }

        public DateTime LastOnlineDateTime
        {
            get
            {
                lock (_locker)
                {
                    // Comes from the sender, so it reflects the last reply received even after
                    // Connected has become false.
                    return _sender.LatestReceiveDateTime;
                }
            }
        }

        /// <remarks>
        /// This is potentially unsafe if the caller has the ability to accept or reject a running operation, but this
        /// gives them the ability to reject the operation which the connection is waiting for.  
        /// This basically disallows the setting of the cancellation token while the connection is waiting for an
        /// operation to complete.
        /// You should use CancellationTokenEx so that you only have access to the Cancel method.
        /// </remarks>
        public ICancellationToken CancellationToken
        {
            // Passes straight through to the sender that carries all protocol traffic.
            get { return _sender.CancellationToken; }
            set { _sender.CancellationToken = value; }
        }

        public ushort InstrumentNumber
        {
            get { return _sender.InstrumentNumber; }
        }

        /// <summary>
        /// These retry limits are stored on the sender, not in this class.
        /// </summary>
        public int MaxNoSendReceiveAttempts
        {
            get { lock (_locker) { return _sender.MaxNoSendReceiveAttempts; } }
            set { lock (_locker) { _sender.MaxNoSendReceiveAttempts = value; } }
        }

        public int MaxNoReceiveAttempts
        {
            get { lock (_locker) { return _sender.MaxNoReceiveAttempts; } }
            set { lock (_locker) { _sender.MaxNoReceiveAttempts = value; } }
        }

        public int MaxNoConnectAttempts
        {
            get { lock (_locker) { return _sender.MaxNoConnectAttempts; } }
            set { lock (_locker) { _sender.MaxNoConnectAttempts = value; } }
        }

        public TimeSpan ConnectRetryWait
        {
            get { lock (_locker) { return _sender.ConnectRetryWait; } }
            set { lock (_locker) { _sender.ConnectRetryWait = value; } }
        }

        /// <summary>
        /// Stored on the protocol, unlike the other retry settings, which live on the sender.
        /// </summary>
        public int MaxNoMemorySectionReadAttempts
        {
            get { lock (_locker) { return _protocol.MaxNoMemorySectionReadAttempts; } }
            set { lock (_locker) { _protocol.MaxNoMemorySectionReadAttempts = value; } }
        }

        /// <remarks>
        /// This is checked by all commands which require a security level.
        /// </remarks>
        public ProvoGraphSecurityLevel SecurityLevel
        {
            // Holds the level granted by the most recent Connect and stays None until one has run.
            get { return _securityLevel; }
        }

        /// <remarks>
        /// This is automatically obtained when connecting.
        /// </remarks>
        public ProvoGraphBasicInfo BasicInfo
        {
            // GetBasicInfo returns a new reading without updating this cached value.
            get { return _basicInfo; }
        }

        /// <remarks>
        /// This is automatically obtained when connecting.
        /// </remarks>
        public ProvoGraphCalibration Calibration
        {
            get { return _calibration; }
        }

        /// <remarks>
        /// This is automatically obtained when connecting.
        /// </remarks>
        public ProvoGraphConfiguration Configuration
        {
            get { return _configuration; }
        }

        /// <remarks>
        /// This is automatically obtained when connecting.
        /// </remarks>
        public ProvoGraphRealTimeData RealtimeData
        {
            get { return _rtData; }
        }

        /// <summary>
        /// Connect to the instrument.
        /// </summary>
        /// <remarks>
        /// You must connect before calling any other commands.
        /// 
        /// Get Security Level, Get Basic Info, Get Calibration, Get Configuration, and Real Time Data are all 
        /// obtained when a connection is established.
        /// </remarks>
        /// <param name="password">Password to use</param>
        public void Connect(string password)
        {
            lock (_locker)
            {
                // Opens the link before any query; if this throws, none of the cached values
                // change.
                _sender.Connect();
                // The password decides the level stored here, before any access check runs.
                _securityLevel = _protocol.GetSecurityLevel(password);
                // Needs View or better; on denial the exception stops Connect, so the records
                // below are not re-read and the flag is not set, although the security level above
                // has already been stored.
                CheckAccess(ProvoGraphSecurityLevel.View, "Connect");
                _basicInfo = _protocol.GetBasicInfo();
                _calibration = _protocol.GetCalibration();
                // Order matters: configuration is decoded with the calibration just read, and
                // real-time data with both, so reordering these calls would pass stale or null
                // records.
                _configuration = _protocol.GetConfiguration(_calibration);
                _rtData = _protocol.GetRealtimeData(_calibration, _configuration);
                // Reached only when every read above succeeded.
                _connected = true;
            }
        }

        /// <summary>
        /// allowableDifference is handed unchanged to the protocol's clock synchronisation, null
        /// included.
        /// </summary>
        public void SyncClock(TimeSpan? allowableDifference)
        {
            lock (_locker)
            {
                CheckConnected();
                CheckAccess(ProvoGraphSecurityLevel.Configure, "Synchronize Clock");
                try
                {
                    // Reads real-time data first, so SyncClockUpdateRT compares against a current
                    // reading instead of the cached one.
                    _rtData = _protocol.GetRealtimeData(_calibration, _configuration);
                    SyncClockUpdateRT(allowableDifference);
                }
                catch (VectoProvoTransportBrokenException)
                {
                    // Marks the session dead so later commands throw
                    // ProvoGraphNotConnectedException until Connect succeeds again; the original
                    // exception still propagates.
                    _connected = false;
                    throw;
                }
            }
        }

        /// <remarks>
        /// May not be called for time durations greater than a minute, due to providing a safety margin to the instrument overflow.
        /// </remarks>
        public void DoTimedRecording(TimeSpan duration, IProgressIndicator progressIndicator = null, ICancellationToken cancellationToken = null)
        {
            // Checked before taking the lock, so an over-long request fails without touching the
            // instrument; exactly one minute is allowed because the comparison is strict.
            if (duration > TimedRecordingMaxDuration)
            {
                throw new ArgumentOutOfRangeException("duration", duration,
                    "May not exceed " + TimedRecordingMaxDuration);
            }

            lock (_locker)
            {
                CheckConnected();
                // Requires Configure level; a denial message names the function as Change
                // Configuration.
                CheckAccess(ProvoGraphSecurityLevel.Configure, "Change Configuration");
                try
                {
                    // Both times come from the local clock; the loop below runs until the end time
                    // passes or the token asks to cancel.
                    DateTime lastProgressUpdateDateTime = DateTime.Now;
                    DateTime endRecordingDateTime = DateTime.Now.Add(duration);

                    if (progressIndicator != null)
                    {
                        progressIndicator.Update("Starting timed recording...");
                    }
                    // If starting throws, the finally block below still tries to stop the
                    // recording.
                    _protocol.StartTimedRecording();
                    if (progressIndicator != null)
                    {
                        progressIndicator.Update("Started timed recording successfully");
                    }

                    // Uses the token passed as a parameter, not the connection's CancellationToken
                    // property; with a null token the loop runs for the full duration.
                    while (
                        DateTime.Now < endRecordingDateTime
                        && ((cancellationToken == null) || !cancellationToken.DoCancel)
                    )
                    {
                        // Progress text is throttled to about one update per second, while the
                        // loop polls every 10 ms.
                        if ((progressIndicator != null) &&
                            (DateTime.Now - lastProgressUpdateDateTime > new TimeSpan(0, 0, 1)))
                        {
                            lastProgressUpdateDateTime = DateTime.Now;
                            // TimeSpan.Seconds is only the seconds component, but by this point
                            // less than a minute remains, so it equals the whole seconds left; for
                            // example, 12.8 s remaining prints 12.
                            int noSecondsToRecord = (endRecordingDateTime - DateTime.Now).Seconds;
                            progressIndicator.Update(string.Format("Seconds remaining: {0}", noSecondsToRecord));
                        }

                        // The sleep happens while the lock is held, so every other command on this
                        // connection waits for the whole recording.
                        System.Threading.Thread.Sleep(10);
                    }
                }
                catch (VectoProvoTransportBrokenException)
                {
                    // Same handling as the other commands: clear the flag and rethrow.
                    _connected = false;
                    throw;
                }
                finally
                {
                    // Runs after normal completion, after cancellation and after an exception, so
                    // a started recording is asked to stop in each case; exceptions from stopping
                    // are swallowed so they cannot replace one that is already propagating.
                    try
                    {
                        if (progressIndicator != null)
                        {
                            progressIndicator.Update("Stopping timed recording...");
                        }
                        _protocol.StopTimedRecording();
                        if (progressIndicator != null)
                        {
                            progressIndicator.Update("Stopped timed recording successfully");
                        }
                    }
                    // Ignore exceptions when we're running in the background because we might be violating the defined 1 minute limit.
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Only the connected flag is checked here; this class tests no security level before
        /// sending the request.
        /// </summary>
        public void SetSecurityLevelPassword(ProvoGraphSecurityLevel level, string currentPassword,
            string newPassword)
        {
            lock (_locker)
            {
                CheckConnected();
                try
                {
                    _protocol.SetSecurityLevelPassword(level, currentPassword, newPassword);
                }
                catch (VectoProvoTransportBrokenException)
                {
                    _connected = false;
                    throw;
                }
            }
        }

        /// <remarks>
        /// This clears all existing recordings.
        /// 
        /// Automatically updates config with the response from the instrument so you can verify that it is setup as required.
        /// Also synchronizes the local system clock (UTC) with the clock on the instrument (easier that way)
        /// </remarks>
        public void SetConfiguration(ProvoGraphConfiguration configuration)
        {
            lock (_locker)
            {
                CheckConnected();
                CheckAccess(ProvoGraphSecurityLevel.Configure, "Set Configuration");
                try
                {
                    // The new configuration is encoded against the cached calibration, so Connect
                    // must already have read it.
                    _protocol.SetConfiguration(_calibration, configuration);
                    // The cached configuration becomes the copy read back from the instrument, not
                    // the object passed in, so later decoding uses what the instrument reports.
                    _configuration = _protocol.GetConfiguration(_calibration);
                    // The real-time data is decoded with the configuration just read back into
                    // _configuration.
                    _rtData = _protocol.GetRealtimeData(_calibration, _configuration);
                    // Called without a tolerance, so null is passed on as the allowable
                    // difference.
                    SyncClockUpdateRT();
                }
                catch (VectoProvoTransportBrokenException)
                {
                    _connected = false;
                    throw;
                }
            }
        }

        public ProvoGraphBasicInfo GetBasicInfo()
        {
            lock (_locker)
            {
                CheckConnected();
                CheckAccess(ProvoGraphSecurityLevel.View, "Get Basic Info");
                try
                {
                    // Returns a new reading but leaves the BasicInfo property at its value from
                    // Connect.
                    return _protocol.GetBasicInfo();
                }
                catch (VectoProvoTransportBrokenException)
                {
                    _connected = false;
                    throw;
                }
            }
        }

        public ProvoGraphRealTimeData GetRealtimeData()
        {
            lock (_locker)
            {
                CheckConnected();
                CheckAccess(ProvoGraphSecurityLevel.View, "Get Real-Time Data");
                try
                {
                    // Replaces the cache before returning, so RealtimeData matches the value
                    // returned here.
                    _rtData = _protocol.GetRealtimeData(_calibration, _configuration);
                    return _rtData;
                }
                catch (VectoProvoTransportBrokenException)
                {
                    _connected = false;
                    throw;
                }
            }
        }

        /// <summary>
        /// partialRecords and progressIndicator may be null; partialRecords goes unchanged to the
        /// decoder, and maxLocations goes to GetMemory.
        /// </summary>
        public ProvoGraphData GetData(
            long downloadHwm,
            int maxLocations,
            Dictionary<ProvoGraphVirtualRecorder, ProvoGraphRawRecord> partialRecords = null,
            IProgressIndicator progressIndicator = null
        )
        {
            lock (_locker)
            {
                CheckConnected();
                CheckAccess(ProvoGraphSecurityLevel.Retrieve, "Retrieve Recordings");

                // Kept because downloadHwm is passed by ref below and overwritten; the decoder
                // needs both the start and the end position.
                long originalDownloadHwm = downloadHwm;

                // -----------------------------------------------------
                // Get real-time data which is used to confirm that there
                // are no more records to download
                // -----------------------------------------------------

                if (progressIndicator != null)
                {
                    progressIndicator.Update("Retrieving instrument status...");
                }

                try
                {
                    // This reading supplies _rtData.MemoryHwm, which GetMemory receives inside
                    // _rtData and which is also passed to the decoder and copied onto the result.
                    _rtData = _protocol.GetRealtimeData(_calibration, _configuration);
                }
                catch (VectoProvoTransportBrokenException)
                {
                    _connected = false;
                    throw;
                }

                // -----------------------------------------------------
                // Get memory
                // -----------------------------------------------------

                if (progressIndicator != null)
                {
                    progressIndicator.Update("Starting download...");
                }

                TimeSpan downloadDuration;
                bool dataIsContiguous;
                // On return, downloadHwm holds the position reached. dataIsContiguous is false
                // when the download skipped a gap; the decoder receives it.
                List<ushort> data = _protocol.GetMemory(
                    ref downloadHwm, _rtData, maxLocations,
                    out downloadDuration,
                    out dataIsContiguous,
                    progressIndicator
                );

                // -----------------------------------------------------
                // Decode data
                // -----------------------------------------------------

                _log.Trace("Decoding data...");
                // Decoding gets the start position, the position reached, the instrument's
                // MemoryHwm, the elapsed download time and the contiguity flag, together with the
                // cached calibration and configuration.
                ProvoGraphData pgData = ProvoGraphDecoder.Decode(
                    _calibration, _configuration,
                    partialRecords,
                    originalDownloadHwm,
                    downloadHwm, _rtData.MemoryHwm,
                    downloadDuration,
                    data,
                    dataIsContiguous
                );

                // Taken from the real-time reading made before the download, so it describes
                // memory as it stood when the download began.
                pgData.MemoryHwm = _rtData.MemoryHwm;
                _log.Trace("Data decoded successfully");

                // Copies the sender's state after the download, so a link the sender reports as
                // lost also clears _connected.
                if (!_sender.Connected)
                {
                    _connected = false;
                }

                return pgData;
            }
        }
        
        public void Disconnect()
        {
            lock(_locker)
            {
                // _connected is cleared here, so Connected reads false after a disconnect
                // until the next successful Connect.
                _connected = false;
                // Called after the flag is cleared, so an exception from closing still leaves
                // Connected false.
                _sender.Disconnect();
            }
        }

        // ========================================================
        // PRIVATE METHODS
        // ========================================================

        private bool HasAccess(ProvoGraphSecurityLevel securityLevelRequired)
        {
            // A numerically lower level is the stronger one: access is granted when the current
            // level is at or below the required level, so a session at level 1 passes a check for
            // level 2 but fails a check for level 0.
            return _securityLevel <= securityLevelRequired;
        }

        private void CheckAccess(ProvoGraphSecurityLevel securityLevelRequired, string function)
        {
            if (!HasAccess(securityLevelRequired))
            {
                // The message shows both the number and the name of the required level and of the
                // current level.
                throw new ProvoGraphAccessDeniedException(string.Format(
                    "Security level {0} ({1}) is required for function \"{2}\". The connection currently only has security level {3} ({4}).",
                    (int)securityLevelRequired, securityLevelRequired, function, (int)_securityLevel, _securityLevel
                ));
            }
        }

        private void CheckConnected()
        {
            // Tests only the cached flag set by Connect; no exchange with the instrument happens
            // here.
            if (!Connected)
            {
                throw new ProvoGraphNotConnectedException("Connect first");
            }
        }

        private void SyncClockUpdateRT(TimeSpan? allowableDifference = null)
        {
            // When SynchronizeClock returns true, real-time data is read again so the cache
            // reflects the state after the change.
            if (_protocol.SynchronizeClock(_configuration, _rtData, allowableDifference))
            {
                _rtData = _protocol.GetRealtimeData(_calibration, _configuration);
            }
        }

        public override string ToString()
        {
            // Reads several properties that take the lock, so it waits for any running command to
            // finish.
            StringBuilder str = new StringBuilder();

            str.AppendLine(string.Format("MaxNoConnectAttempts              : {0}", MaxNoConnectAttempts));
            str.AppendLine(string.Format("ConnectRetryWait                  : {0}", ConnectRetryWait));
            str.AppendLine(string.Format("MaxNoSendReceiveAttempts          : {0}", MaxNoSendReceiveAttempts));
            str.AppendLine(string.Format("MaxNoReceiveAttempts              : {0}", MaxNoReceiveAttempts));
            str.AppendLine(string.Format("MaxNoMemorySectionReadAttempts    : {0}", MaxNoMemorySectionReadAttempts));
            str.AppendLine(string.Format("InstrumentNumber                  : {0}", InstrumentNumber));
            str.AppendLine(string.Format("Connected                         : {0}", Connected));
            // The FFFFFFF specifier prints fractional seconds only when they are non-zero and
            // drops trailing zeros.
            str.AppendLine(string.Format("LastOnlineDateTime                : {0}", LastOnlineDateTime.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            str.AppendLine(string.Format("SecurityLevel                     : {0}", SecurityLevel));

            str.AppendLine(string.Format(""));
            str.AppendLine(string.Format("------------------------------------------------------------------------------"));
            str.AppendLine(string.Format("BASIC INFORMATION:"));
            str.AppendLine(string.Format("------------------------------------------------------------------------------"));
            str.AppendLine(string.Format(""));
            if (BasicInfo == null)
            {
                str.AppendLine("<Not Available>");
            }
            else
            {
                str.Append(BasicInfo.ToString());
            }

            str.AppendLine(string.Format(""));
            str.AppendLine(string.Format("------------------------------------------------------------------------------"));
            // This section prints only its heading and has no body.
            str.AppendLine(string.Format("FIRMWARE INFORMATION:"));
            str.AppendLine(string.Format("------------------------------------------------------------------------------"));
            str.AppendLine(string.Format(""));

            str.AppendLine(string.Format("------------------------------------------------------------------------------"));
            str.AppendLine(string.Format("CALIBRATION:"));
            str.AppendLine(string.Format("------------------------------------------------------------------------------"));
            str.AppendLine(string.Format(""));
            if (Calibration == null)
            {
                str.AppendLine("<Not Available>");
            }
            else
            {
                str.Append(Calibration.ToString());
            }

            str.AppendLine(string.Format(""));
            str.AppendLine(string.Format("------------------------------------------------------------------------------"));
            str.AppendLine(string.Format("CONFIGURATION:"));
            str.AppendLine(string.Format("------------------------------------------------------------------------------"));
            str.AppendLine(string.Format(""));
            if (Configuration == null)
            {
                str.AppendLine("<Not Available>");
            }
            else
            {
                str.Append(Configuration.ToString());
            }

            str.AppendLine(string.Format(""));
            str.AppendLine(string.Format("------------------------------------------------------------------------------"));
            str.AppendLine(string.Format("REAL-TIME DATA:"));
            str.AppendLine(string.Format("------------------------------------------------------------------------------"));
            str.AppendLine(string.Format(""));
            if (RealtimeData == null)
            {
                str.AppendLine("<Not Available>");
            }
            else
            {
                str.Append(RealtimeData.ToString());
            }

            return str.ToString();
        }
    }
}
