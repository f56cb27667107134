using System;
using System.Collections.Generic;
using System.IO;
using NLog;
using Osprey.Common.Interfaces.Services;
using ProvoGraphLib.Codec;
using ProvoGraphLib.RecordTypes;
using ElreLin.Sender;
using ElreLin.Transport;
using ElreLin.Util;

namespace ProvoGraphLib
{
    public class ProvoGraphProtocol
    {
        #region Fields

        private readonly Logger _log = LogManager.GetCurrentClassLogger();
        private VectoProvoSender _sender;
        private int _maxNoMemorySectionReadAttempts = 5;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor which sets the sender used to talk to the instrument
        /// </summary>
        /// <param name="sender">Sender to use</param>
        public ProvoGraphProtocol(VectoProvoSender sender)
        {
            if (sender == null)
            {
                throw new ArgumentNullException("sender");
            }

            _sender = sender;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets or sets the maximum number of attempts at reading a memory section
        /// </summary>
        public int MaxNoMemorySectionReadAttempts
        {
            get { return _maxNoMemorySectionReadAttempts; }
            set
            {
                // At least one attempt is required; GetMemorySectionWithRetries would otherwise
                // make no request.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException(
                        "MaxNoMemorySectionReadAttempts", value, "Value must be greater than 0");
                }

                _maxNoMemorySectionReadAttempts = value;
            }
        }

        /// <summary>
        /// Gets information about the instrument
        /// </summary>
        /// <returns>The basic information obtained</returns>
        public ProvoGraphBasicInfo GetBasicInfo()
        {
            try
            {
                _log.Trace("Getting basic information from instrument...");
                ProvoGraphBasicInfo payload =
                    ProvoGraphBasicInfoCodec.DecodeReadResponsePayload(_sender.SendReceive(MsgType.ReadBasic));
                _log.Trace("Got basic information successfully");

                return payload;
            }
            catch (VectoProvoInvalidPayloadException ex)
            {
                throw new ProvoGraphProtocolException("Unable to get basic information.", ex);
            }
        }

        /// <summary>
        /// Gets information about the calibration
        /// </summary>
        /// <returns>The calibration obtained</returns>
        public ProvoGraphCalibration GetCalibration()
        {
            try
            {
                _log.Trace("Getting calibration information from instrument...");
                ProvoGraphCalibration payload =
                    ProvoGraphCalibrationCodec.DecodeReadResponsePayload(_sender.SendReceive(MsgType.ReadCalibration));
                _log.Trace("Got calibration information successfully");

                return payload;
            }
            catch (VectoProvoInvalidPayloadException ex)
            {
                throw new ProvoGraphProtocolException("Unable to get calibration.", ex);
            }
        }

        /// <summary>
        /// Adjusts the instrument clock
        /// </summary>
        /// <param name="duration">The amount to adjust the clock by - can be negative to take off time</param>
        public void AdjustClock(TimeSpan duration)
        {
            _log.Debug(string.Format("Adjusting instrument clock by {0}...", duration));

            byte[] payload = new byte[4];
            BinaryWriter writer = new BinaryWriter(new MemoryStream(payload));
            // The adjustment is sent as a signed 32-bit count of whole seconds; any fraction is
            // truncated toward zero, so 2.9 s becomes 2 s and -2.9 s becomes -2 s.
            writer.WriteInt32((int)duration.TotalSeconds);

            VectoProvoPacket response = _sender.SendReceive(MsgType.AdjustClock, payload);
            // An empty reply or a false first byte means the instrument refused the change; this
            // is logged and not thrown.
            if (response.Payload.Length != 0 && response.Reader.ReadBoolean())
            {
                _log.Trace("Adjusted clock successfully");
            }
            else
            {
                _log.Info("Clock could not be adjusted - event is in progress.");
            }
        }

        /// <summary>
        /// Synchronizes the instrument clock from real-time data if the lag exists
        /// </summary>
        /// <param name="configuration">Configuration downloaded from the instrument</param>
        /// <param name="rtData">Real-time data downloaded from instrument</param>
        /// <param name="allowableDifference">Limit on the lag to use for synchronization, if positive</param>
        /// <returns>True if synchronization occurred</returns>
        public bool SynchronizeClock(
            ProvoGraphConfiguration configuration,
            ProvoGraphRealTimeData rtData,
            TimeSpan? allowableDifference)
        {
            _log.Trace("Synchronizing instrument clock...");

            double lagInSeconds = rtData.TimeLag.TotalSeconds;
            // A lag under one second in either direction is treated as no lag, since the clock is
            // adjusted in whole seconds.
            if (Math.Abs(lagInSeconds) < 1)
            {
                _log.Trace("Synchronization not required as the lag is zero");
                return false;
            }

            // A lag exactly equal to the allowance is still synchronized; only smaller lags are
            // skipped.
            if (allowableDifference != null && Math.Abs(lagInSeconds) < allowableDifference.Value.TotalSeconds)
            {
                _log.Debug(
                    "Synchronization not performed as the lag of {0}s is less than allowance of {1}s",
                    lagInSeconds,
                    allowableDifference.Value.TotalSeconds);
                return false;
            }

            TimeSpan timeLag = rtData.TimeLag;
            // The clock must not be moved earlier than the configuration date. Adding the lag
            // moves the instrument time (Timestamp - lag) to Timestamp; before that date the
            // adjustment is cut so the new instrument time lands exactly on that date.
            if (rtData.Timestamp < configuration.ConfigurationDate)
            {
                TimeSpan newTimeLag = configuration.ConfigurationDate - (rtData.Timestamp - timeLag);
                _log.Info(
                    "Cannot adjust instrument time to before configuration time. Changing time lag from {0} to {1}.",
                    timeLag,
                    newTimeLag);
                timeLag = newTimeLag;
            }

            AdjustClock(timeLag);

            _log.Trace("Synchronized instrument clock successfully");
            return true;
        }

        /// <summary>
        /// Starts the timed recording
        /// </summary>
        public void StartTimedRecording()
        {
            _log.Debug("Setting timed recording to start");

            byte[] payload = new byte[1];
            // Start and stop share one message type; the single boolean byte picks the action.
            BinaryWriter writer = new BinaryWriter(new MemoryStream(payload));
            writer.WriteBoolean(true);

            _sender.SendReceive(MsgType.StartStopTimedRecording, payload);

            _log.Trace("Set timed recording successfully");
        }

        /// <summary>
        /// Stops the timed recording
        /// </summary>
        public void StopTimedRecording()
        {
            _log.Debug("Setting timed recording to stop");

            byte[] payload = new byte[1];
            BinaryWriter writer = new BinaryWriter(new MemoryStream(payload));
            writer.WriteBoolean(false);

            _sender.SendReceive(MsgType.StartStopTimedRecording, payload);

            _log.Trace("Set timed recording successfully");
        }

        /// <summary>
        /// Gets the security level from the instrument
        /// </summary>
        /// <param name="password">The password to use to authenticate the request</param>
        /// <returns>The security level decoded</returns>
        public ProvoGraphSecurityLevel GetSecurityLevel(string password)
        {
            try
            {
                _log.Trace("Getting security level from instrument...");
                byte[] payload = new byte[16];
                BinaryWriter writer = new BinaryWriter(new MemoryStream(payload));
                // Passwords are lower-cased before sending, so they match without regard to case,
                // and each fills a fixed 16-byte null-terminated field.
                writer.WriteNullTerminatedString(password.ToLower(), 16);

                VectoProvoPacket response = _sender.SendReceive(MsgType.SecurityLevel, payload);
                response.ValidatePayloadMinLength(1);

                int level = response.Payload[0];
                // Any level byte of 4 or above is mapped to None rather than cast to an undefined
                // enum value.
                ProvoGraphSecurityLevel securityLevel = level >= 4
                    ? ProvoGraphSecurityLevel.None
                    : (ProvoGraphSecurityLevel)level;

                _log.Trace("Got security level successfully");
                return securityLevel;
            }
            catch (VectoProvoInvalidPayloadException ex)
            {
                throw new ProvoGraphProtocolException("Unable to get security level.", ex);
            }
        }

        /// <summary>
        /// Sets the password on the instrument
        /// </summary>
        /// <param name="level">The security level to set the password for</param>
        /// <param name="currentPassword">The current password</param>
        /// <param name="newPassword">The new password</param>
        public void SetSecurityLevelPassword(ProvoGraphSecurityLevel level, string currentPassword, string newPassword)
        {
            _log.Info("Setting password on instrument...");

            // 33 bytes: one byte of level, then two 16-byte password fields.
            byte[] payload = new byte[33];
            BinaryWriter writer = new BinaryWriter(new MemoryStream(payload));
            writer.WriteByte((byte)level);
            writer.WriteNullTerminatedString(currentPassword.ToLower(), 16);
            writer.WriteNullTerminatedString(newPassword.ToLower(), 16);

            VectoProvoPacket response = _sender.SendReceive(MsgType.SetSecurityLevelPassword, payload);
            // A failed update is thrown as an error, unlike AdjustClock, which only logs a
            // refusal.
            if (response.UpdateFailed)
            {
                throw new ProvoGraphProtocolException("Password could not be set.");
            }

            _log.Debug("Set password successfully");
        }

        /// <summary>
        /// Gets the configuration from the instrument
        /// </summary>
        /// <param name="calibration">Calibration read from the instrument</param>
        /// <returns>The decoded configuration from the instrument</returns>
        public ProvoGraphConfiguration GetConfiguration(ProvoGraphCalibration calibration)
        {
            try
            {
                _log.Trace("Getting configuration from instrument...");

                // Both reads below fill this one object in turn: the scratch area first, then the
                // system configuration.
                ProvoGraphConfiguration configuration = new ProvoGraphConfiguration(false);

                _log.Trace("Getting Scratch Area...");
                ProvoGraphScratchAreaCodec.DecodeReadResponsePayload(
                    _sender.SendReceive(MsgType.ReadScratchArea), calibration, configuration);
                _log.Trace("Got Scratch Area successfully");

                _log.Trace("Getting System Configuration...");
                ProvoGraphConfigurationCodec.DecodeReadResponsePayload(
                    _sender.SendReceive(MsgType.ReadSysConfig), calibration, configuration);
                _log.Trace("Got System Configuration successfully");

                return configuration;
            }
            catch (VectoProvoInvalidPayloadException ex)
            {
                throw new ProvoGraphProtocolException("Unable to get configuration.", ex);
            }
        }

        /// <summary>
        /// Sets the configuration on the instrument
        /// </summary>
        /// <param name="calibration">Calibration obtained from instrument</param>
        /// <param name="configuration">Configuration to set - its configuration date is also updated</param>
        public void SetConfiguration(ProvoGraphCalibration calibration, ProvoGraphConfiguration configuration)
        {
            if (calibration == null)
            {
                throw new ArgumentNullException("calibration");
            }

            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            _log.Info("Setting configuration on instrument...");
            // The configuration date is truncated to whole seconds in UTC; e.g. 12:00:05.730
            // becomes 12:00:05.000. The passed object is changed before the write, so the caller
            // sees the new date even if a later send fails.
            configuration.ConfigurationDate = new DateTime(
                DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, 
                DateTimeKind.Utc);

            _log.Trace("Getting System Configuration...");
            // System configuration is written before the scratch area; a failure between the two
            // leaves only the first written.
            byte[] sysConfigPayload = ProvoGraphConfigurationCodec.EncodeWriteRequestPayload(
                calibration, configuration);
            _sender.SendReceive(MsgType.WriteSysConfig, sysConfigPayload);
            _log.Trace("Got System Configuration successfully");

            _log.Trace("Getting Scratch Area...");
            byte[] scratchAreaPayload = ProvoGraphScratchAreaCodec.EncodeWriteRequestPayload(
                calibration, configuration);
            _sender.SendReceive(MsgType.WriteScratchArea, scratchAreaPayload);
            _log.Trace("Got Scratch Area successfully");

            _log.Trace("Set configuration successfully");
        }

        /// <summary>
        /// Gets real-time data
        /// </summary>
        /// <param name="calibration">Calibration of the instrument</param>
        /// <param name="configuration">Configuration on the instrument</param>
        /// <returns>The decoded real-time data</returns>
        public ProvoGraphRealTimeData GetRealtimeData(
            ProvoGraphCalibration calibration, ProvoGraphConfiguration configuration)
        {
            try
            {
                _log.Trace("Getting real-time data from instrument...");
                ProvoGraphRealTimeData data = ProvoGraphRealTimeDataCodec.DecodeReadResponsePayload(
                    _sender.SendReceive(MsgType.ReadRealtimeData), calibration, configuration);
                _log.Trace("Got real-time data successfully");
                return data;
            }
            catch (VectoProvoInvalidPayloadException ex)
            {
                throw new ProvoGraphProtocolException("Unable to get real-time data.", ex);
            }
        }

        /// <summary>
        /// Gets the memory from the instrument
        /// </summary>
        /// <param name="downloadHwm">High Water Mark for the memory to download</param>
        /// <param name="rtData">Real-time data to use</param>
        /// <param name="maxLocations">Maximum number of locations to download</param>
        /// <param name="downloadDuration">Returns the download duration</param>
        /// <param name="dataIsContiguous">True if the data is contiguous</param>
        /// <param name="progressIndicator">Optional progress indicator</param>
        /// <returns>List of locations</returns>
        public List<ushort> GetMemory(
            ref long downloadHwm,
            ProvoGraphRealTimeData rtData,
            int maxLocations,
            out TimeSpan downloadDuration,
            out bool dataIsContiguous,
            IProgressIndicator progressIndicator = null)
        {
            if (rtData == null)
            {
                throw new ArgumentNullException("rtData");
            }

            List<ushort> locations = new List<ushort>();
            long downloadHwmStart = downloadHwm;
            long totalDownloadTime = 0;
            dataIsContiguous = true;

            _log.Trace("Getting outstanding memory buffer from instrument...");
            try
            {
                // maxLocations is checked between sections, so the result can exceed it by up to
                // one section's worth of locations.
                while (downloadHwm < rtData.MemoryHwm && locations.Count < maxLocations)
                {
                    bool curSectionContiguous;
                    // GetMemorySection moves downloadHwm forward itself, including past any gap,
                    // so each loop either gains locations or skips ahead.
                    ProvoGraphMemorySection section = GetMemorySection(ref downloadHwm, rtData, out curSectionContiguous);
                    dataIsContiguous = dataIsContiguous && curSectionContiguous;

                    if (!curSectionContiguous)
                    {
                        _log.Debug("Data is not contiguous - discarding data downloaded before the gap occurred.");
                        // Locations read before a gap would not join up with what follows, so the
                        // list restarts; the loop bound then counts only locations after the most
                        // recent gap.
                        locations = new List<ushort>();
                    }

                    if (section != null)
                    {
                        totalDownloadTime += section.DownloadDuration.Ticks;
                        locations.AddRange(section.Locations);
                        if (progressIndicator != null)
                        {
                            // Progress figures: with MemoryHwm 1000, downloadHwm 750 and
                            // MemoryNoLocations 1000, 250 locations remain, giving 25.00% left and
                            // "750/1000".
                            int remainingLocations = (int)(rtData.MemoryHwm - downloadHwm);
                            int noLocations = rtData.MemoryNoLocations;
                            double percentRemaining = 100.0 * remainingLocations / noLocations;

                            // The bytes downloaded so far in this call, two bytes per location;
                            // e.g. 500 locations give 1000 bytes, and over 2 s of summed section
                            // time that shows 500 bytes/sec.
                            int downloadedBytes = (int)(downloadHwm - downloadHwmStart) * ProvoGraphRealTimeData.NoBytesPerMemoryLocation;
                            double downloadSpeedDuration = 1.0 * totalDownloadTime / TimeSpan.TicksPerSecond;
                            double downloadBytesPerSecond = 0.0;
                            // Guards against dividing by zero before any section time has been
                            // recorded.
                            if (downloadSpeedDuration > 0)
                            {
                                downloadBytesPerSecond = downloadedBytes / downloadSpeedDuration;
                            }

                            progressIndicator.Update(string.Format(
                                "{0}/{1} - {2:0} bytes/sec ({3:0.00}% left)",
                                noLocations - remainingLocations,
                                noLocations,
                                downloadBytesPerSecond,
                                percentRemaining));
                        }
                    }
                }
            }
            catch (VectoProvoTransportBrokenException ex)
            {
                // Rethrown only when nothing was downloaded yet; otherwise the partial download is
                // kept.
                if (downloadHwmStart == downloadHwm)
                {
                    throw;
                }

                _log.Warn("Error downloading memory: " + ex.Message);
            }
            catch (VectoProvoCommsFailureException ex)
            {
                if (downloadHwmStart == downloadHwm)
                {
                    throw;
                }

                _log.Warn("Error downloading memory: " + ex.Message);
            }

            downloadDuration = new TimeSpan(totalDownloadTime);

            _log.Trace("Got outstanding memory buffer successfully");
            // On a broken link or comms failure after at least one section was read, the error is
            // logged and the locations gathered so far are returned with downloadHwm already
            // advanced, so the caller keeps partial data and can resume from that mark.
            return locations;
        }

        /// <summary>
        /// Gets the memory section from the instrument
        /// </summary>
        /// <param name="downloadHwm">High Water Mark for the memory to download</param>
        /// <param name="rtData">Real-time data to use</param>
        /// <param name="dataIsContiguous">True if data is contiguous</param>
        /// <returns>Memory section retrieved</returns>
        public ProvoGraphMemorySection GetMemorySection(
            ref long downloadHwm, ProvoGraphRealTimeData rtData, out bool dataIsContiguous)
        {
            if (rtData == null)
            {
                throw new ArgumentNullException("rtData");
            }

            dataIsContiguous = true;
            // Data below the low water mark is no longer held by the instrument, so reading starts
            // at the low water mark and the gap is reported as non-contiguous.
            if (downloadHwm < rtData.MemoryLwm)
            {
                dataIsContiguous = false;
                downloadHwm = rtData.MemoryLwm;
            }

            ProvoGraphMemorySection section = GetMemorySectionWithRetries(downloadHwm, rtData);

            // The instrument has already overwritten everything this section covered, so no
            // location in it is usable; the mark jumps to the low water mark and null tells the
            // caller to read again from there.
            if (section.NewDownloadHwm <= rtData.MemoryLwm)
            {
                downloadHwm = rtData.MemoryLwm;
                dataIsContiguous = false;
                return null;
            }

            downloadHwm = section.NewDownloadHwm;

            // Only the oldest part of the section was overwritten: the locations below the low
            // water mark are dropped. For example, with OldDownloadHwm 100 and MemoryLwm 130, the
            // first 30 locations are discarded.
            if (section.OldDownloadHwm < rtData.MemoryLwm)
            {
                section.DiscardLocations((int)(rtData.MemoryLwm - section.OldDownloadHwm));
                dataIsContiguous = false;
            }

            return section;
        }

        /// <summary>
        /// Gets the outstanding memory section from the instrument with retrying
        /// </summary>
        /// <param name="downloadHwm">High Water Mark for the memory to download</param>
        /// <param name="rtData">Real-time data to use</param>
        /// <returns>Memory section retrieved</returns>
        public ProvoGraphMemorySection GetMemorySectionWithRetries(long downloadHwm, ProvoGraphRealTimeData rtData)
        {
            if (rtData == null)
            {
                throw new ArgumentNullException("rtData");
            }

            _log.Trace("Getting memory buffer section from instrument...");

            int nextReadIndex = rtData.GetMemoryNextReadIndex(downloadHwm);

            // The start time is taken once before the retries, so DownloadDuration includes the
            // time spent on failed attempts.
            DateTime startTime = DateTime.UtcNow;

            for (int attempt = 1; attempt <= MaxNoMemorySectionReadAttempts; attempt++)
            {
                try
                {
                    _log.Trace(
                        "Getting memory buffer section at index {0} from instrument (try {1}/{2})...",
                        nextReadIndex,
                        attempt,
                        MaxNoMemorySectionReadAttempts);

                    byte[] payload = ProvoGraphMemorySectionCodec.EncodeReadRequestPayload(nextReadIndex);
                    VectoProvoPacket response = _sender.SendReceive(MsgType.ReadMemoryBuffSect, payload);

                    DateTime finishTime = DateTime.UtcNow;
                    ProvoGraphMemorySection section =
                        ProvoGraphMemorySectionCodec.DecodeReadResponsePayload(
                            response, nextReadIndex, downloadHwm, rtData);
                    section.DownloadDuration = finishTime - startTime;
                    _log.Trace("Got memory buffer section successfully: {0} locations received", section.Locations.Length);

                    return section;
                }
                catch (ProvoGraphProtocolException ex)
                {
                    // Decode failures are retried; the last one is turned into a comms failure,
                    // which GetMemory treats like a link error.
                    if (attempt == MaxNoMemorySectionReadAttempts)
                    {
                        throw new VectoProvoCommsFailureException("Send/Receive Failure", ex);
                    }

                    _log.Debug(ex.Message);
                }
            }

            // Reached only if the loop does not run, which the setter's minimum of 1 on
            // MaxNoMemorySectionReadAttempts prevents.
            return null;
        }
        #endregion
    }
}
