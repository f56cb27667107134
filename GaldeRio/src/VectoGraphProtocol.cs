using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices.ComTypes;
using NLog;
using Osprey.Common.Interfaces.Services;
using GaldeRio.Codec;
using GaldeRio.RecordTypes;
using ElreLin.Sender;
using ElreLin.Transport;
using ElreLin.Util;

namespace GaldeRio
{
	/// <summary>
	/// Implementation of the VectoGraph protocol: establish command response pairs for each function
	/// </summary>
	public class VectoGraphProtocol
	{
		// Fields
		private const byte SecurityLevelPasswordLength = 16;

		private ElreLin.Sender.VectoProvoSender _sender;
		private readonly Logger _log = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// The default of 5 attempts is used by GetMemorySectionWithRetries. The setter rejects
		/// values below 1.
		/// </summary>
		private int _maxNoMemorySectionReadAttempts = 5;

		// Construction
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sender">The sender used to communicate with the instrument</param>
		public VectoGraphProtocol(VectoProvoSender sender)
		{
			if (sender == null)
				throw new ArgumentNullException("sender");

			_sender = sender;
		}

		// Properties
		
		/// <summary>
		/// Gets or sets the maximun number of attempts to retrieve memory locations from the instrument
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">value was less than 1</exception>
		public int MaxNoMemorySectionReadAttempts
		{
			get { return _maxNoMemorySectionReadAttempts; }
			set
			{
				if (value < 1)
					throw new ArgumentOutOfRangeException("MaxNoMemorySectionReadAttempts", value, "Value must be greater than 0");

				_maxNoMemorySectionReadAttempts = value;
			}
		}

		// Methods
		
		/// <summary>
		/// Gets basic details about the insturment
		/// </summary>
		/// <returns>VectoGraphBasicInfo</returns>
		public VectoGraphBasicInfo GetBasicInfo()
		{
			VectoGraphBasicInfo basicInfo;

			try
			{
				_log.Trace("Getting basic information from instrument...");

				VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeBase.GetBasicInfo);

				basicInfo = VectoGraphBasicInfoCodec.DecodeReadResponsePayload(response);

				_log.Trace("Got basic information successfully");
			}
			catch (VectoProvoInvalidPayloadException e)
			{
				throw new VectoGraphProtocolException("Unable to get basic information.", e);
			}

			return basicInfo;
		}

		/// <summary>
		/// Gets calibration from the instrument
		/// </summary>
		/// <returns>VectoGraphCalibration</returns>
		public VectoGraphCalibration GetCalibration()
		{
			VectoGraphCalibration calibration;

			try
			{
				_log.Trace("Getting calibration information from instrument...");

				VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeBase.GetCalibrationData);

				calibration = VectoGraphCalibrationCodec.DecodeReadResponsePayload(response);

				_log.Trace("Got calibration information successfully");
			}
			catch (VectoProvoInvalidPayloadException e)
			{
				throw new VectoGraphProtocolException("Unable to get calibration.", e);
			}

			return calibration;
		}

		/// <summary>
		/// Gets firmware information from the instrument
		/// </summary>
		/// <returns>VectoGraphFirmwareInfo</returns>
		public VectoGraphFirmwareInfo GetFirmwareInfo()
		{
			VectoGraphFirmwareInfo firmwareInfo;

			try
			{
				_log.Trace("Getting firmware information from instrument...");

				VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeBase.GetFirmwareInfo);

				firmwareInfo = VectoGraphFirmwareInfoCodec.DecodeReadResponsePayload(response);

				_log.Trace("Got firmware information successfully");
			}
			catch (VectoProvoInvalidPayloadException e)
			{
				throw new VectoProvoCommsFailureException("Unable to get firmware information.", e);
			}

			return firmwareInfo;
		}

		/// <summary>
		/// Adjusts the clock on the instrument
		/// </summary>
		/// <param name="duration">The amount of time to adjust the clock by</param>
		public void AdjustClock(TimeSpan duration)
		{
			_log.Debug(string.Format("Adjusting instrument clock by {0}...", duration));

			// Four-byte payload: the signed whole-second offset. Fractional seconds are truncated
			// toward zero.
			byte[] requestPayload = new byte[4];
			BinaryWriter requestWriter = new BinaryWriter(new MemoryStream(requestPayload));
			requestWriter.WriteInt32((Int32)duration.TotalSeconds);

			_sender.SendReceive((byte)VectoGraphOpcodeBase.AdjustClockForward, requestPayload);

			_log.Trace("Adjusted clock successfully");
		}

		/// <summary>
		/// Synchronizes the instrument clock if necessary
		/// </summary>
		/// <param name="configuration">The instrument configuration</param>
		/// <param name="rtData">The current real-time data</param>
		/// <param name="allowableDifference">The instrument time is synchronized only if this value is null or the time difference is equal or greater than this value</param>
		/// <returns>True iff the instrument time was synchronized</returns>
		public bool SynchronizeClock(VectoGraphConfiguration configuration,
			VectoGraphRealTimeData rtData, TimeSpan? allowableDifference)
		{
			_log.Debug("Synchronizing instrument clock...");

			double timeLag = rtData.TimeLag.TotalSeconds;
			
			// Lags under one second are ignored, both positive and negative.
			if (Math.Abs(timeLag) < 1)
			{
				_log.Trace("Synchronization not required as the lag is zero");
				return false; // time lag is not significant
			}

			if(allowableDifference != null)
			{
				// Sync happens when the absolute lag is at or above the allowance. A null
				// allowance always syncs once the lag is at least one second.
				if( Math.Abs(timeLag) < allowableDifference.Value.TotalSeconds )
				{
					_log.Debug("Synchronization not performed as the lag of {0}s is less than allowance of {1}s", timeLag, allowableDifference.Value.TotalSeconds);
					return false;
				}
			}

			TimeSpan newTimeLag = rtData.TimeLag;

			// The clock may not be moved back before the configuration date. Adding the lag moves
			// the instrument time (Timestamp - lag) to Timestamp; before that date the lag is capped
			// so the new instrument time lands exactly on ConfigurationDate.
			if (rtData.Timestamp < configuration.ConfigurationDate)
			{
				TimeSpan adjustedTimeLag = configuration.ConfigurationDate - rtData.Timestamp.Subtract(newTimeLag);

				_log.Info(string.Format("Cannot adjust instrument time to before configuration time. Changing time lag from {0} to {1}.", newTimeLag, adjustedTimeLag));

				newTimeLag = adjustedTimeLag;
			}

			AdjustClock(newTimeLag);

			_log.Trace("Synchronized instrument clock successfully");

			return true;
		}

		/// <summary>
		/// Gets the current security level
		/// </summary>
		/// <param name="password">The password</param>
		/// <returns>The security level</returns>
		public VectoGraphSecurityLevel GetSecurityLevel(string password)
		{
			try
			{
				_log.Trace("Getting security level from instrument...");

				// The password is sent as a fixed 16-byte null-terminated field. Longer passwords
				// are limited by WriteNullTerminatedString.
				byte[] requestPayload = new byte[SecurityLevelPasswordLength];
				BinaryWriter requestWriter = new BinaryWriter(new MemoryStream(requestPayload));
				requestWriter.WriteNullTerminatedString(password, SecurityLevelPasswordLength);

				VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeBase.GetAccess, requestPayload);
				response.ValidatePayloadMinLength(1);

				Int32 securityLevelNr = response.Payload[0];
				// Level bytes of 4 and above are mapped to None rather than cast to an undefined
				// enum value.
				VectoGraphSecurityLevel securityLevel = securityLevelNr >= 4 ? VectoGraphSecurityLevel.None : (VectoGraphSecurityLevel)securityLevelNr;

				_log.Trace("Got security level successfully");

				return securityLevel;
			}
			catch (VectoProvoInvalidPayloadException e)
			{
				throw new VectoGraphProtocolException("Unable to get security level.", e);
			}
		}

		/// <summary>
		/// Sets the password for a given security level
		/// </summary>
		/// <param name="level">The security level</param>
		/// <param name="currentPassword">The current password</param>
		/// <param name="newPassword">The new password</param>
		public void SetSecurityLevelPassword(VectoGraphSecurityLevel level, string currentPassword, string newPassword)
		{
			_log.Info("Setting password on instrument...");

			// Layout: 1 level byte followed by two 16-byte password fields, current then new, for
			// 33 bytes in total.
			byte[] requestPayload = new byte[1 + 2 * SecurityLevelPasswordLength];
			BinaryWriter requestWriter = new BinaryWriter(new MemoryStream(requestPayload));
			requestWriter.WriteByte((byte)level);
			requestWriter.WriteNullTerminatedString(currentPassword, SecurityLevelPasswordLength);
			requestWriter.WriteNullTerminatedString(newPassword, SecurityLevelPasswordLength);

			VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeBase.ChangeAccess, requestPayload);

			// The instrument reports a rejected change through UpdateFailed, not through an
			// exception.
			if (response.UpdateFailed)
				throw new VectoGraphProtocolException("Password could not be set.");

			_log.Trace("Set password successfully");
		}

		/// <summary>
		/// Gets the instrument configuration
		/// </summary>
		/// <param name="calibration">The instrument calibration</param>
		/// <returns>The instrument configuration</returns>
		public VectoGraphConfiguration GetConfiguration(VectoGraphCalibration calibration)
		{
			try
			{
				_log.Trace("Getting configuration from instrument...");

				// VR slots are decoded first because they fill in this configuration before the
				// per-recorder setups are read.
				VectoGraphConfiguration configuration = new VectoGraphConfiguration(false);

				// VR Config
				_log.Trace("Getting VR slots...");
				VectoProvoPacket vrSlotResponse = _sender.SendReceive((byte)VectoGraphOpcodeVR.GetSlots);
				VectoGraphVRSlotCodec.DecodeReadResponsePayload(vrSlotResponse, configuration);
				_log.Trace("Got VR slots successfully");

				GetConfigurationForVirtualRecorder(calibration, configuration, VectoGraphVirtualRecorder.System);
				GetConfigurationForVirtualRecorder(calibration, configuration, VectoGraphVirtualRecorder.DipSurge);
				GetConfigurationForVirtualRecorder(calibration, configuration, VectoGraphVirtualRecorder.Phasor);
				GetConfigurationForVirtualRecorder(calibration, configuration, VectoGraphVirtualRecorder.Impulse);
				GetConfigurationForVirtualRecorder(calibration, configuration, VectoGraphVirtualRecorder.Trend);
				GetConfigurationForVirtualRecorder(calibration, configuration, VectoGraphVirtualRecorder.Relay);


				// Scratch area
				_log.Trace("Getting scratch area...");
				byte[] scratchArea = GetScratchArea();
				VectoGraphScratchAreaCodec.DecodeScratchArea(scratchArea, configuration);
				_log.Trace("Got scratch area successfully");


				_log.Trace("Got configuration successfully");

				return configuration;
			}
			catch (VectoProvoInvalidPayloadException e)
			{
				throw new VectoGraphProtocolException("Unable to get configuration.", e);
			}
		}

		/// <summary>
		/// Sets the instrument configuration
		/// </summary>
		/// <param name="calibration">The calibration</param>
		/// <param name="configuration">The configuration to set</param>
		public void SetConfiguration(VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
		{
			if (calibration == null)
				throw new ArgumentNullException("calibration");
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			
			_log.Info("Setting configuration on instrument...");

			// Halt Recording the instrument
			this.SetHaltRecording(true, configuration);

			// VR Config
			// Update the configuration date as we are about to write the configuration
			DateTime now = DateTime.UtcNow;
			// Truncated to whole seconds. Both halt commands send this date, and SynchronizeClock
			// compares against it.
			configuration.ConfigurationDate = new DateTime(now.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Utc); // round the date down to the second
			
			_log.Trace("Setting VR slots...");
			{
				byte[] requestPayload = VectoGraphVRSlotCodec.EncodeWriteRequestPayload(configuration);

				_sender.SendReceive((byte)VectoGraphOpcodeVR.SetSlots, requestPayload);
			}
			_log.Trace("Set VR slots successfully");



			SetConfigurationForType(calibration, configuration, VectoGraphVirtualRecorder.System);

			SetConfigurationForType(calibration, configuration, VectoGraphVirtualRecorder.DipSurge);

			SetConfigurationForType(calibration, configuration, VectoGraphVirtualRecorder.Phasor);

			SetConfigurationForType(calibration, configuration, VectoGraphVirtualRecorder.Impulse);

			SetConfigurationForType(calibration, configuration, VectoGraphVirtualRecorder.Trend);

			SetConfigurationForType(calibration, configuration, VectoGraphVirtualRecorder.Relay);			


			// Scratch area
			_log.Trace("Setting scratch area...");

			//Now download the new scratch area

			byte[] scratchArea = VectoGraphScratchAreaCodec.EncodeScratchArea(configuration);

			// The scratch area is written in three parts covering bytes 20 to 599. The first 20
			// bytes are never written here, although GetScratchArea reads all 600.
			SetScratchAreaPart(scratchArea, 20, 180);
			SetScratchAreaPart(scratchArea, 200, 200);
			SetScratchAreaPart(scratchArea, 400, 200);

			_log.Trace("Set scratch area successfully");



			SetHaltRecording(false, configuration);


			_log.Trace("Set configuration successfully");
		}

		/// <summary>
		/// Gets real-time data from the instrument
		/// </summary>
		/// <remarks>
		/// This command fills up and returns an object containing real-time data.
		/// </remarks>
		/// <param name="calibration">The instrument calibration</param>
		/// <param name="configuration">The instrument configuration</param>
		/// <param name="getWaveforms">If true, waveforms are retrieved from the instrument</param>
		/// <returns>Real-time data</returns>
		public VectoGraphRealTimeData GetRealtimeData(VectoGraphCalibration calibration, VectoGraphConfiguration configuration, bool getWaveforms = false)
		{
			VectoGraphRealTimeData rtData;

			// RTD - get trends and various other values
			try
			{
				_log.Trace("Getting real-time data from instrument...");
				_log.Trace("Getting Trends...");

				rtData = new VectoGraphRealTimeData();

				VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeVR.GetRealTimeData);
				VectoGraphRealTimeDataCodec.DecodeReadResponsePayload_Trend(response, calibration, configuration, rtData);

				_log.Trace("Got Trends successfully...");


				if (getWaveforms)
				{
					// If the instrument has shown a waveform capture since the last time the real-time data was updated,
					// ask the instrument for those waveform values.
					GetWaveforms(calibration, configuration, rtData);
				}

				_log.Trace("Got real-time data successfully");
			}
			catch (VectoProvoInvalidPayloadException e)
			{
				throw new VectoGraphProtocolException("Unable to get real-time data.", e);
			}

			return rtData;
		}

		/// <summary>
		/// Gets new memory locations to the watermark (highwater)
		/// </summary>
		/// <seealso cref="GetMemorySection"/>
		/// <param name="downloadHwm">The absolute address of the last location that was downloaded</param>
		/// <param name="rtData">Real-time data</param>
		/// <param name="maxLocations">The maximum number of locations to return</param>
		/// <param name="downloadDuration">The duration the operation took</param>
		/// <param name="dataIsContiguous">True if the data is contiguous (no gap), false if there may be a gap</param>
		/// <param name="progressIndicator">Progress indicator</param>
		/// <returns>A list of locations</returns>
		public List<UInt16> GetMemory(
			ref Int64 downloadHwm,
			VectoGraphRealTimeData rtData,
			int maxLocations,
			out TimeSpan downloadDuration,
			out Boolean dataIsContiguous,
			IProgressIndicator progressIndicator = null
		)
		{
			if (rtData == null)
				throw new ArgumentNullException("rtData");

			#region Initialize output variables

			List<UInt16> locations = new List<UInt16>();
			Int64 initialDownloadHwm = downloadHwm;
			Int64 totalDownloadDurationTicks = 0;
			dataIsContiguous = true;

			#endregion

			#region Download memory

			try
			{
				_log.Trace("Getting outstanding memory buffer from instrument...");
				Int32 count = 0;
				Int64 memoryHighWatermark = rtData.MemoryHwm;
				// Loop until the download HWM reaches the memory HWM or enough locations are
				// collected. The bound is read from rtData on each pass, so it moves if
				// rtData.MemoryHwm changes while downloading. maxLocations is checked only between
				// sections, so the result can go past it by up to one section.
				while (downloadHwm < rtData.MemoryHwm && locations.Count < maxLocations)
				{
					// Loop until the memory HWM is a location above the download HWM or we have exceeded the number of requested locations
					bool sectionIsContiguous;
					VectoGraphMemorySection memorySection = GetMemorySection(ref downloadHwm, rtData, out sectionIsContiguous);
					dataIsContiguous &= sectionIsContiguous;

					// A gap means the locations gathered so far don't join up with the ones after
					// it. They are dropped so the caller only gets a contiguous run from after the
					// last gap. dataIsContiguous stays false for the rest of the call.
					if (!sectionIsContiguous)
					{
						#region Gap occurred - not an expected situation

						_log.Debug("Data is not contiguous - discarding data downloaded before the gap occurred.");

						// Discard the data
						locations = new List<UInt16>();

						// If memory hwm in the rt data is higher than the current memor hwm because the gap caused us to catch up with the instrument
						// we need to re-try to download the data, by looping until we have caught up with the instrument again.
						if ( rtData.MemoryHwm > memoryHighWatermark )
						{
							// Try up to 10 times to prevent infinite loop
							if (count < 10)
							{
								memoryHighWatermark = rtData.MemoryHwm;
								count++;
							}
							else
							{
								throw new VectoGraphProtocolException("Vectograph highwater keep increasing - unable to close gap.");
							}
						}

						#endregion
					}

			
					if (memorySection != null)
					{
						// Elevate the total download duration by the last memory section's download duration
						totalDownloadDurationTicks += memorySection.DownloadDuration.Ticks;

						// Add the locations from this memory section to the output list
						locations.AddRange(memorySection.Locations);

						if (progressIndicator != null)
						{
							// Example: MemoryHwm 5000, downloadHwm 4000 and MemoryNoLocations
							// 10000 shows "9000/10000" with 10.00% left. A MemoryNoLocations of
							// zero would make percentLeft infinite or NaN.
							Int32 remainingLocations = (Int32)(rtData.MemoryHwm - downloadHwm);
							Int32 totalLocations = rtData.MemoryNoLocations;
							double percentLeft = 100.0 * remainingLocations / totalLocations;

							// Each location is a UInt16, so the byte count is twice the number of
							// locations moved past. The count is taken from the HWM advance, so
							// locations discarded after a gap are still counted in the rate.
							Int32 bytes = (Int32)(downloadHwm - initialDownloadHwm) * VectoGraphRealTimeData.NoBytesPerMemoryLocation;
							double totalDownloadDurationSeconds = 1.0 * totalDownloadDurationTicks / TimeSpan.TicksPerSecond;
							double bytesPerSecond = 0;
							// Guards against divide-by-zero when the timed sections took no
							// measurable time.
							if (totalDownloadDurationSeconds > 0)
							{
								bytesPerSecond = bytes / totalDownloadDurationSeconds;
							}

							progressIndicator.Update(string.Format("{0}/{1} - {2:0} bytes/sec ({3:0.00}% left)", totalLocations - remainingLocations, totalLocations, bytesPerSecond, percentLeft));
						}
					}
				}
			}
			catch (VectoProvoTransportBrokenException e)
			{
				// if broken connection, rethrow the exception if no memory has been downloaded
				// If we have been able to download data and something went wrong while trying to download data
				// log a warning but return the data downloaded so far.
				if (initialDownloadHwm == downloadHwm)
					throw;
				else
					_log.Warn("Error downloading memory: " + e.Message);
			}
			catch (VectoProvoCommsFailureException e)
			{
				if (initialDownloadHwm == downloadHwm)
					throw;
				else
					_log.Warn("Error downloading memory: " + e.Message);
			}

			#endregion

			downloadDuration = new TimeSpan(totalDownloadDurationTicks);

			_log.Trace("Got outstanding memory buffer successfully");

			return locations;
		}

		/// <summary>
		/// Gets a memory section from the instrument
		/// </summary>
		/// <remarks>
		/// This operation handles exceptions thrown by the underlying operation and does a number of retries.
		/// The <see cref="MaxNoMemorySectionReadAttempts"/> property sets the number of retries.
		/// This method returns null if no locations are available or is the download high water mark is not reached.
		/// </remarks>
		/// <param name="downloadHwm">The high water mark indicanting the last absoulute position downloaded</param>
		/// <param name="rtData">The real-time instrument data</param>
		/// <param name="dataIsContiguous">True if the data is contiguous and there is no gap - false otherwise</param>
		/// <returns>The memory section or null if no locations are available</returns>
		public VectoGraphMemorySection 
			GetMemorySection(ref Int64 downloadHwm, VectoGraphRealTimeData rtData, out bool dataIsContiguous)
		{
			if (rtData == null)
				throw new ArgumentNullException("rtData");

			dataIsContiguous = true;

			// we have to get to the low water mark first
			if (downloadHwm < rtData.MemoryLwm)
			{
				dataIsContiguous = false;
				downloadHwm = rtData.MemoryLwm;
			}

			// This can only be null if MaxNoMemorySectionReadAttempts is below 1, and the property
			// setter prevents that. So the NewDownloadHwm access below is safe in practice.
			VectoGraphMemorySection section = GetMemorySectionWithRetries(downloadHwm, rtData);

			// The whole section is at or below the LWM, meaning the memory wrapped during the
			// read. Nothing usable came back, so move to the LWM and return null. The caller then
			// loops again from there.
			if (section.NewDownloadHwm <= rtData.MemoryLwm)
			{
				downloadHwm = rtData.MemoryLwm; // go to the low watermark as we don't have the locations anymore.
				dataIsContiguous = false;
				return null;
			}

			downloadHwm = section.NewDownloadHwm;

			// The section starts below the LWM because the instrument overwrote its front part
			// during the read. Example: OldDownloadHwm 100 and LWM 130 discards the first 30
			// locations.
			if (section.OldDownloadHwm < rtData.MemoryLwm)
			{
				// we got section that is no longer in memory
				// remove the locations we didn't want to return as they are not up to the LWM.
				section.DiscardLocations((int)(rtData.MemoryLwm - section.OldDownloadHwm));
				dataIsContiguous = false;
			}

			return section;
		}

		/// <summary>
		/// Gets a single new section of memory
		/// </summary>
		/// <seealso cref="GetMemorySection"/>
		/// <param name="downloadHwm">The absolute downloaded at the watermark</param>
		/// <param name="rtData">Real-time data</param>
		/// <returns>A new memory section</returns>
		public VectoGraphMemorySection GetMemorySectionWithRetries(long downloadHwm, VectoGraphRealTimeData rtData)
		{
			if (rtData == null)
				throw new ArgumentNullException("rtData");

			_log.Trace("Getting memory buffer section from instrument...");

			// The absolute HWM is mapped to the instrument's ring-buffer read index once, so every
			// retry requests the same index.
			int readIndex = rtData.GetMemoryNextReadIndex(downloadHwm);

			// The timer starts before the first attempt, so DownloadDuration includes the time
			// spent on failed retries.
			DateTime downloadStarted = DateTime.UtcNow;

			for (int attempt = 1; attempt <= MaxNoMemorySectionReadAttempts; attempt++)
			{
				try
				{
					_log.Trace(string.Format("Getting memory buffer section at index {0} from instrument (try {1}/{2})...", readIndex, attempt, MaxNoMemorySectionReadAttempts));

					byte[] requestPayload = VectoGraphMemorySectionCodec.EncodeReadRequestPayload(readIndex);

					VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeVR.GetMemorySection, requestPayload);

					DateTime downloadStopped = DateTime.UtcNow;

					VectoGraphMemorySection section =
						VectoGraphMemorySectionCodec.DecodeReadResponsePayload(response, readIndex, downloadHwm, rtData);

					section.DownloadDuration = downloadStopped - downloadStarted;

					_log.Trace(string.Format("Got memory buffer section successfully: {0} locations received", section.Locations.Length));

					return section;
				}
				catch (VectoGraphProtocolException e)
				{
					// Only protocol errors are retried. Transport and comms exceptions from
					// SendReceive go straight up to the caller.
					if (attempt == MaxNoMemorySectionReadAttempts)
						throw new VectoProvoCommsFailureException("Send/Receive Failure", e);
					else
						_log.Debug(e.Message);
				}
			}

			return null;
		}
		#region Helper Functions

		// Calls into the Instrument to Set the Recording Halt Status
		private void SetHaltRecording(bool halt, VectoGraphConfiguration configuration)
		{
			try
			{
				if (halt)
				{
					// Halt
					_log.Debug("Setting instrument recorder to halt...");
				}
				else
				{
					// Continue
					_log.Debug("Setting instrument recorder to continue...");
				}


				// Layout: 1 halt-flag byte followed by a 4-byte Unix timestamp of the
				// configuration date, converted to instrument time.
				byte[] requestPayload = new byte[5];
				BinaryWriter requestWriter = new BinaryWriter(new MemoryStream(requestPayload));
			
				// Halt Value
				requestWriter.WriteBoolean(halt);

				// Halt Date
				requestWriter.WriteUnixDateTimeUtc(configuration.ToInstrument(configuration.ConfigurationDate));

				VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeBase.SetHalt, requestPayload);

				response.ValidatePayloadMinLength(1);
				bool haltResponse = response.Reader.ReadBoolean();

				// The instrument echoes its resulting halt state. A mismatch means the command did
				// not take effect.
				if (halt != haltResponse)
				{
					throw new VectoGraphProtocolException(string.Format("The resulting halt state {0} is not what is expected {1}.", haltResponse, halt));
				}

				_log.Trace("Set halt/record successfully");
			}
			catch (VectoProvoInvalidPayloadException e)
			{
				throw new VectoGraphProtocolException("Unable to set recorder halt/continue.", e);
			}
		}

		/// <summary>
		/// Gets the configuration for a given virtual recorder
		/// </summary>
		/// <param name="calibration">The instrument calibration</param>
		/// <param name="configuration">The configuration to fill out</param>
		/// <param name="vr">The virtual recorder to get</param>
		public void GetConfigurationForVirtualRecorder(VectoGraphCalibration calibration, VectoGraphConfiguration configuration, VectoGraphVirtualRecorder vr)
		{
			try
			{
				_log.Trace(string.Format("Getting configuration for the {0} virtual recorder...", vr));

				byte[] requestPayload = VectoGraphConfigurationCodec.EncodeReadRequestPayload(vr);

				VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeVR.GetSetup, requestPayload, (byte)vr);

				VectoGraphConfigurationCodec.DecodeReadResponsePayload(response, calibration, configuration);

				_log.Trace(string.Format("Got configuration successfully", vr));
			}
			catch (VectoProvoInvalidPayloadException e)
			{
				throw new VectoGraphProtocolException("Unable to get configuration for virtual recorder.", e);
			}
		}

		/// <summary>
		/// Set the configuration for a given virtual recorder
		/// </summary>
		/// <param name="calibration">The VectoGraph calibration</param>
		/// <param name="configuration">The configuration</param>
		/// <param name="vr">The virtual recorder</param>
		public void SetConfigurationForType(VectoGraphCalibration calibration, VectoGraphConfiguration configuration, VectoGraphVirtualRecorder vr)
		{
			_log.Info(string.Format("Setting configuration for the {0} virtual recorder...", vr));

			byte[] requestPayload = VectoGraphConfigurationCodec.EncodeWriteRequestPayload(calibration, configuration, vr);

			_sender.SendReceive((byte)VectoGraphOpcodeVR.SetSetup, requestPayload, (byte)vr);

			_log.Trace(string.Format("Set configuration for the virtual recorder successfully", vr));
		}

		// Get Scratch Area
		private byte[] GetScratchArea()
		{
			try
			{
				// Init Vars
				byte[] finalScratchArea = new byte[600]; // Output
				int scratchPointer;
				byte requestSize = 200;
				
				// Get total scratch area
				for(int index = 0; index < 3; index++)
				{
					scratchPointer = index * 200;

					_log.Trace(string.Format("Getting {0} bytes of scratch area at position {1}...", requestSize, scratchPointer));

					byte[] requestPayload = VectoGraphScratchAreaCodec.EncodeReadRequestPayload(scratchPointer, requestSize);
				
					VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeBase.GetScratchData, requestPayload);
					byte[] scratchArea = VectoGraphScratchAreaCodec.DecodeReadResponsePayload(response, scratchPointer, requestSize);

					finalScratchArea.WriteBytes(scratchPointer, scratchArea);
				
					_log.Trace("Got bytes of scratch area successfully");
				}

				return finalScratchArea;
			}
			catch (VectoProvoInvalidPayloadException e)
			{
				throw new VectoGraphProtocolException("Unable to get scratch area.", e);
			}
        }

		// Set Part of the Scratch Area
        private void SetScratchAreaPart(byte[] scratchArea, int startPosition, byte noBytes)
		{   
			_log.Trace(string.Format("Setting {0} bytes in scratch area at position {1}...", noBytes, startPosition));

			byte[] requestPayload = VectoGraphScratchAreaCodec.EncodeWriteRequestPayload(scratchArea, startPosition, noBytes);
			
			VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeBase.SetScratchData, requestPayload);

			// Check that the data has been successfully wrote to the instrument
			Int32 respStartPosition = response.Reader.ReadInt32();
			byte respNoBytes = response.Reader.ReadByte();

			if (startPosition != respStartPosition)
			{
				throw new VectoGraphProtocolException(string.Format("Requested start position to write in the scratch area was {0} but {1} was reported by the instrument.", startPosition, respStartPosition));
			}

			if (noBytes != respNoBytes)
			{
				throw new VectoGraphProtocolException(string.Format("Requested number of bytes to write in scratch area was {0} but {1} was reported by the instrument.", noBytes, respNoBytes));
			}

			_log.Trace("Set bytes in scratch area successfully");
		}

		/// <summary>
		/// Gets the waveforms
		/// </summary>
		/// <param name="calibration">The instrument calibration</param>
		/// <param name="configuration">The instrument configuration</param>
		/// <param name="rtData">The real-time data with trends, which will be updated with waveforms</param>
		private void GetWaveforms(VectoGraphCalibration calibration, VectoGraphConfiguration configuration, VectoGraphRealTimeData rtData)
		{
			try
			{
				_log.Trace("Getting waveforms...");

				// This request comes before the segment reads; its response is not decoded here.
				// Segments 0 to 5 are then fetched one at a time.
				_sender.SendReceive((byte)VectoGraphOpcodeVR.GetWaveformData);

				for (int segmentNr = 0; segmentNr < 6; segmentNr++)
				{
					_log.Trace(string.Format("Getting waveform segment {0}...", segmentNr));

					VectoGraphWaveformSegment segment = (VectoGraphWaveformSegment)segmentNr;

					byte[] requestPayload = VectoGraphRealTimeDataCodec.EncodeReadRequestPayload_Waveform(segment);

					VectoProvoPacket response = _sender.SendReceive((byte)VectoGraphOpcodeVR.GetWaveformSegment, requestPayload, (byte)segmentNr);

					VectoGraphRealTimeDataCodec.DecodeReadResponsePayload_Waveform(response, calibration, configuration, rtData, segment);

					_log.Trace(string.Format("Got waveform segment successfully"));
				}

				// Now calculate the harmonics for this waveform
				rtData.DeriveHarmonics(configuration);

				_log.Trace("Got waveforms successfully");
			}
			catch (VectoProvoInvalidPayloadException e)
			{
				throw new VectoGraphProtocolException("Unable to get wave forms.", e);
			}
		}

		// End of Helper Functions
		#endregion
	}
}
