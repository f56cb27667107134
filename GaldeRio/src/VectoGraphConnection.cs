/*
 * Wraps one VectoGraph instrument link: a VectoProvoSender owns the transport, and a
 * VectoGraphProtocol built on it issues the requests. Connect must run first. It turns the
 * password into a security level, then caches basic info, firmware info, calibration,
 * configuration and real-time data, which later calls reuse as decoding context. Most operations
 * run under one lock, check that Connect completed and, for most, that the granted level is
 * enough, then call the protocol. A broken transport caught around those calls clears the
 * connected flag and rethrows, so later calls fail with VectoGraphNotConnectedException until
 * Connect runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using NLog;
using Osprey.Common.Interfaces.Services;
using GaldeRio.Raw;
using GaldeRio.RecordTypes;
using ElreLin.Sender;
using ElreLin.Transport;

namespace GaldeRio
{
	/// <summary>
	/// Thrown by CheckAccess when the level granted by the password at Connect does not satisfy an
	/// operation.
	/// </summary>
	public class VectoGraphAccessDeniedException : Exception
	{
		public VectoGraphAccessDeniedException() : base() { }
		public VectoGraphAccessDeniedException(string message) : base(message) { }
		public VectoGraphAccessDeniedException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class VectoGraphProtocolException : Exception
	{
		public VectoGraphProtocolException() : base() { }
		public VectoGraphProtocolException(string message) : base(message) { }
		public VectoGraphProtocolException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class VectoGraphConnection
	{
		#region Data Members

		/// <summary>
		/// _sender owns the transport, the link state and the retry settings; _protocol sends every
		/// request through it, so both share one link.
		/// </summary>
		VectoProvoSender _sender;
		VectoGraphProtocol _protocol;

		/// <summary>
		/// These stay null until Connect reads them, which ToString reports as not available; some
		/// later calls overwrite them.
		/// </summary>
		VectoGraphBasicInfo _basicInfo;
		VectoGraphFirmwareInfo _firmwareInfo;
		VectoGraphCalibration _calibration;
		VectoGraphConfiguration _configuration;
		VectoGraphRealTimeData _rtData;

		/// <summary>
		/// Set from the password at Connect and stays None until then; Disconnect does not reset
		/// it.
		/// </summary>
		VectoGraphSecurityLevel _securityLevel = VectoGraphSecurityLevel.None;
		/// <summary>
		/// True only after Connect has finished all of its reads; cleared by Disconnect and by a
		/// broken transport in the wrapped calls.
		/// </summary>
		bool _connected = false;

		/// <summary>
		/// Guards _connected, the cached records and the forwarded sender and protocol settings.
		/// </summary>
		object _locker = new object();
		readonly Logger _log = LogManager.GetCurrentClassLogger();
		#endregion

		#region Construction

		/// <summary>
		/// Both hostname overloads end here with a TCP transport; the protocol is built over the
		/// same sender.
		/// </summary>
		public VectoGraphConnection(UInt16 instrumentNumber, IVectoProvoTransport transport)
		{
			_sender = new VectoProvoSender(VectoProvoInstrumentType.VectoGraph, instrumentNumber, transport);
			_protocol = new VectoGraphProtocol(_sender);
		}

		public VectoGraphConnection(UInt16 instrumentNumber, String hostname)
			:
			this(instrumentNumber, new VectoProvoTCPTransport(hostname)) { }

		public VectoGraphConnection(UInt16 instrumentNumber, String hostname, Int32 port)
			: 
			this(instrumentNumber, new VectoProvoTCPTransport(hostname, port)) { }
		#endregion

		#region Properties

		public Boolean Connected 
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
					// Comes from the sender's last receive time rather than from _connected, so it
					// can hold a value while Connected is false.
					return _sender.LatestReceiveDateTime;
				}
			}
		}

		/// <summary>
		/// Unlike the other settings, this passes through without taking _locker, so it can be
		/// assigned while a long call such as GetData holds the lock.
		/// </summary>
		public ICancellationToken CancellationToken
		{
			get
			{
				return _sender.CancellationToken;
			}
			set
			{
				_sender.CancellationToken = value;
			}
		}

		public UInt16 InstrumentNumber { get { return _sender.InstrumentNumber; } }

		/// <summary>
		/// The retry settings live on the sender; these properties only forward them under the
		/// lock, so a change cannot land in the middle of a locked operation.
		/// </summary>
		public int MaxNoSendReceiveAttempts
		{
			get
			{
				lock (_locker)
				{
					return _sender.MaxNoSendReceiveAttempts;
				}
			}
			set
			{
				lock (_locker)
				{
					_sender.MaxNoSendReceiveAttempts = value;
				}
			}
		}
		public int MaxNoReceiveAttempts
		{
			get
			{
				lock (_locker)
				{
					return _sender.MaxNoReceiveAttempts;
				}
			}
			set
			{
				lock (_locker)
				{
					_sender.MaxNoReceiveAttempts = value;
				}
			}
		}
		public int MaxNoConnectAttempts
		{
			get
			{
				lock (_locker)
				{
					return _sender.MaxNoConnectAttempts;
				}
			}
			set
			{
				lock (_locker)
				{
					_sender.MaxNoConnectAttempts = value;
				}
			}
		}
		public TimeSpan ConnectRetryWait
		{
			get
			{
				lock (_locker)
				{
					return _sender.ConnectRetryWait;
				}
			}
			set
			{
				lock (_locker)
				{
					_sender.ConnectRetryWait = value;
				}
			}
		}

		/// <summary>
		/// Forwarded to the protocol rather than the sender, since the protocol holds this setting.
		/// </summary>
		public int MaxNoMemorySectionReadAttempts
		{
			get
			{
				lock (_locker)
				{
					return _protocol.MaxNoMemorySectionReadAttempts;
				}
			}
			set
			{
				lock (_locker)
				{
					_protocol.MaxNoMemorySectionReadAttempts = value;
				}
			}
		}

		public VectoGraphSecurityLevel SecurityLevel { get { return _securityLevel; } }

		public VectoGraphBasicInfo BasicInfo { get { return _basicInfo; } }
		public VectoGraphFirmwareInfo FirmwareInfo { get { return _firmwareInfo; } }
		public VectoGraphCalibration Calibration { get { return _calibration; } }
		public VectoGraphConfiguration Configuration { get { return _configuration; } }

		public VectoGraphRealTimeData RealtimeData { get { return _rtData; } }

		/// <summary>
		/// Calls made directly on the protocol bypass the lock, the connected flag and the access
		/// checks in this class.
		/// </summary>
		public VectoGraphProtocol RawProtocol { get { return _protocol; } }

		#endregion

		#region Public Methods

		/// <summary>
		/// Opens the link, then resolves the password to a level before any read, because even the
		/// first reads need View access; if that check fails, VectoGraphAccessDeniedException is
		/// thrown and the caches and _connected keep their previous values.
		/// </summary>
		public void Connect(String password)
		{
			lock (_locker)
			{
				_sender.Connect();
				_securityLevel = _protocol.GetSecurityLevel(password);

				// Check we have getter-level access
				CheckAccess(VectoGraphSecurityLevel.View, "Connect");

				// The order matters: configuration is decoded with the calibration, and real-time
				// data with both, so reordering these reads would pass null or stale values.
				_basicInfo = _protocol.GetBasicInfo();
				_firmwareInfo = _protocol.GetFirmwareInfo();
				_calibration = _protocol.GetCalibration();
				_configuration = _protocol.GetConfiguration(_calibration);
				_rtData = _protocol.GetRealtimeData(_calibration, _configuration, false);
				// Set last, so on a first connect any read that throws leaves Connected false.
				_connected = true;
			}
		}

		/// <summary>
		/// allowableDifference goes straight to the protocol's clock sync; SetConfiguration passes
		/// null here.
		/// </summary>
		public void SyncClock(TimeSpan? allowableDifference)
		{
			lock (_locker)
			{
				CheckConnected();

				// Check we have setter/configurer-level access
				CheckAccess(VectoGraphSecurityLevel.Configure, "Synchronize Clock");

				try
				{
					// Refreh the real-time data, in case RTC has rolled-over since download started since then
					_rtData = _protocol.GetRealtimeData(_calibration, _configuration, false);

					SyncClockUpdateRT(allowableDifference);
				}
				catch (VectoProvoTransportBrokenException)
				{
					_connected = false;
					throw;
				}
			}
		}

		/// <summary>
		/// Only the connected flag is checked; no local security level is required, so the outcome
		/// rests on the protocol call and currentPassword.
		/// </summary>
		public void SetSecurityLevelPassword(VectoGraphSecurityLevel level, String currentPassword, String newPassword)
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

		public void SetConfiguration(VectoGraphConfiguration configuration)
		{
			lock (_locker)
			{
				CheckConnected();

				// Check we have setter/configurer-level access
				CheckAccess(VectoGraphSecurityLevel.Configure, "Set Configuration");

				try
				{
					// The new configuration is encoded against the calibration cached at Connect.
					_protocol.SetConfiguration(_calibration, configuration);

					// We will now read back the configuration, although this shouldn't be necessary to obtain correct
					// data to pass to the graph, as the SetConfiguration, above, resets the memory anyway.  But it's
					// better to have the tool reporting on the definitive state as read back from the instrument, rather
					// than our assumption of what has (presumably) been set.
					_configuration = _protocol.GetConfiguration(_calibration);

					// This uses the configuration just read back into _configuration.
					_rtData = _protocol.GetRealtimeData(_calibration, _configuration, false);

					// Runs without an allowed difference, after real-time data has been refreshed
					// for the configuration read back above.
					SyncClockUpdateRT();
				}
				catch (VectoProvoTransportBrokenException)
				{
					_connected = false;
					throw;
				}
			}
		}

		/// <summary>
		/// Returns a fresh read without updating _basicInfo, so BasicInfo keeps the value cached at
		/// Connect.
		/// </summary>
		public VectoGraphBasicInfo GetBasicInfo()
		{
			lock (_locker)
			{
				CheckConnected();

				// Check we have getter-level access
				CheckAccess(VectoGraphSecurityLevel.View, "Get Basic Info");

				try
				{
					return _protocol.GetBasicInfo();
				}
				catch (VectoProvoTransportBrokenException)
				{
					_connected = false;
					throw;
				}
			}
		}

		/// <summary>
		/// Unlike GetBasicInfo, this replaces the cached _rtData, with waveforms when getWaveforms
		/// is true, so RealtimeData shows the last call's result.
		/// </summary>
		public VectoGraphRealTimeData GetRealtimeData(bool getWaveforms)
		{
			lock (_locker)
			{
				CheckConnected();

				// Check we have getter-level access
				CheckAccess(VectoGraphSecurityLevel.View, "Get Real-Time Data");

				try
				{
					_rtData = _protocol.GetRealtimeData(_calibration, _configuration, getWaveforms);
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
		/// downloadHwm is passed by ref into GetMemory and comes back advanced. The decoder gets
		/// both the starting mark (originalDownloadHwm) and the new one, so the caller can resume the next
		/// incremental download from retval.
		/// </summary>
		public VectoGraphData GetData(Int64 downloadHwm, Int32 maxLocations, Dictionary<VectoGraphVirtualRecorder, VectoGraphRawRecord> partialRecords = null, IProgressIndicator progressIndicator = null)
		{
			lock (_locker)
			{
				CheckConnected();

				// Check we have retriever-level access
				CheckAccess(VectoGraphSecurityLevel.Retrieve, "Retrieve Recordings");

				// The downloadHwm is passed in (and then returned) in order to indicate what should be downloaded.
				Int64 originalDownloadHwm = downloadHwm;

				if (progressIndicator != null) { progressIndicator.Update("Retrieving instrument status..."); }
				// Real-time data is re-read so that GetMemory and the decoder see the instrument's
				// current memory high-water mark, not the one cached earlier.
				try
				{
					_rtData = _protocol.GetRealtimeData(_calibration, _configuration, false);
				}
				catch (VectoProvoTransportBrokenException)
				{
					_connected = false;
					throw;
				}

				if (progressIndicator != null) { progressIndicator.Update("Starting download..."); }
				TimeSpan memoryReadTime;
				Boolean dataIsContiguous;
				// The call also reports the read time and whether the words form one contiguous
				// run; the decoder needs both.
				List<UInt16> memoryWords = _protocol.GetMemory(ref downloadHwm, _rtData, maxLocations, out memoryReadTime, out dataIsContiguous, progressIndicator);

				_log.Trace("Decoding data...");
				// partialRecords may be null; it is handed to the decoder unchanged, together with
				// the cached firmware, calibration and configuration and both download marks.
				VectoGraphData retval = VectoGraphDecoder.Decode(_firmwareInfo, _calibration, _configuration, partialRecords, originalDownloadHwm, downloadHwm, _rtData.MemoryHwm, memoryReadTime, memoryWords, dataIsContiguous);
				retval.MemoryHwm = _rtData.MemoryHwm;
				_log.Trace("Data decoded successfully");

				// The sender may have lost the link during the memory read; mirroring that here
				// makes later calls fail in CheckConnected.
				if (!_sender.Connected)
				{
					_connected = false;
				}
				return retval;
			}
		}

		/// <summary>
		/// Disconnect also resets _connected, so Connected reads false afterward until the next
		/// successful Connect.
		/// </summary>
		public void Disconnect()
		{
			lock (_locker)
			{
				// The flag is cleared before the sender disconnects, so Connected reads false even
				// if _sender.Disconnect throws.
				_connected = false;
				_sender.Disconnect();
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Access passes when the current level compares less than or equal to the required one, so
		/// lower enum values grant more rights.
		/// </summary>
		private Boolean HasAccess(VectoGraphSecurityLevel securityLevelRequired)
		{
			return _securityLevel <= securityLevelRequired;
		}

		/// <summary>
		/// function only names the operation in the message, which gives both levels by number and
		/// by name.
		/// </summary>
		private void CheckAccess(VectoGraphSecurityLevel securityLevelRequired, String function)
		{
			if (!HasAccess(securityLevelRequired))
			{
				throw new VectoGraphAccessDeniedException(
					String.Format("Security level {0} ({1}) is required for function \"{2}\". The connection currently only has security level {3} ({4}).", (int)securityLevelRequired, securityLevelRequired, function, (int)_securityLevel, _securityLevel));
			}
		}

		/// <summary>
		/// This reads Connected, which takes _locker again; callers already hold that lock, and
		/// this works because Monitor locks are reentrant.
		/// </summary>
		private void CheckConnected()
		{
			if (!this.Connected) { throw new VectoGraphNotConnectedException("Connect first"); }
		}

		/// <summary>
		/// SynchronizeClock reports whether it changed anything; only then is real-time data read
		/// again, so the cache holds the new time.
		/// </summary>
		private void SyncClockUpdateRT(TimeSpan? allowableDifference = null)
		{
			if (_protocol.SynchronizeClock(_configuration, _rtData, allowableDifference))
			{
				_rtData = _protocol.GetRealtimeData(_calibration, _configuration, false);
			}
		}
		#endregion

		/// <summary>
		/// Each locked property takes _locker on its own, so the text is not one atomic snapshot;
		/// before Connect, the cached sections print as not available.
		/// </summary>
		public override string ToString()
		{
			StringBuilder retval = new StringBuilder();

			retval.AppendLine(String.Format("MaxNoConnectAttempts              : {0}", this.MaxNoConnectAttempts));
			retval.AppendLine(String.Format("ConnectRetryWait                  : {0}", this.ConnectRetryWait));
			retval.AppendLine(String.Format("MaxNoSendReceiveAttempts          : {0}", this.MaxNoSendReceiveAttempts));
			retval.AppendLine(String.Format("MaxNoReceiveAttempts              : {0}", this.MaxNoReceiveAttempts));
			retval.AppendLine(String.Format("MaxNoMemorySectionReadAttempts    : {0}", this.MaxNoMemorySectionReadAttempts));
			retval.AppendLine(String.Format("InstrumentNumber                  : {0}", this.InstrumentNumber));
			retval.AppendLine(String.Format("Connected                         : {0}", this.Connected));
			// FFFFFFF prints up to seven fractional-second digits and drops trailing zeros.
			retval.AppendLine(String.Format("LastOnlineDateTime                : {0}", this.LastOnlineDateTime.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
			retval.AppendLine(String.Format("SecurityLevel                     : {0}", this.SecurityLevel));
			retval.AppendLine();

			retval.AppendLine(String.Format("------------------------------------------------------------------------------"));
			retval.AppendLine(String.Format("BASIC INFORMATION:"));
			retval.AppendLine(String.Format("------------------------------------------------------------------------------"));
			retval.AppendLine();
			
			if (this.BasicInfo == null) { retval.AppendLine("<Not Available>"); }
			else { retval.Append(this.BasicInfo.ToString()); }
			retval.AppendLine();
		
			retval.AppendLine(String.Format("------------------------------------------------------------------------------"));
			retval.AppendLine(String.Format("FIRMWARE INFORMATION:"));
			retval.AppendLine(String.Format("------------------------------------------------------------------------------"));
			retval.AppendLine();
			
			if (this.FirmwareInfo == null) { retval.AppendLine("<Not Available>"); }
			else { retval.Append(this.FirmwareInfo.ToString()); }
			retval.AppendLine();
		
			retval.AppendLine(String.Format("------------------------------------------------------------------------------"));
			retval.AppendLine(String.Format("CALIBRATION:"));
			retval.AppendLine(String.Format("------------------------------------------------------------------------------"));
			retval.AppendLine();

			if (this.Calibration == null) { retval.AppendLine("<Not Available>"); }
			else { retval.Append(this.Calibration.ToString()); }
			retval.AppendLine();

			retval.AppendLine(String.Format("------------------------------------------------------------------------------"));
			retval.AppendLine(String.Format("CONFIGURATION:"));
			retval.AppendLine(String.Format("------------------------------------------------------------------------------"));
			retval.AppendLine();

			if (this.Configuration == null) { retval.AppendLine("<Not Available>"); }
			else { retval.Append(this.Configuration.ToString()); }
			retval.AppendLine();
		
			retval.AppendLine(String.Format("------------------------------------------------------------------------------"));
			retval.AppendLine(String.Format("REAL-TIME DATA:"));
			retval.AppendLine(String.Format("------------------------------------------------------------------------------"));
			retval.AppendLine();
			
			if (this.RealtimeData == null) { retval.AppendLine("<Not Available>"); }
			else { retval.Append(this.RealtimeData.ToString()); }
			return retval.ToString();
		}
	}
}
