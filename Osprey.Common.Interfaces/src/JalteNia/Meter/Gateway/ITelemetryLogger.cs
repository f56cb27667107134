/*
 * Declares a telemetry logger that is started and stopped, records external readings from a binary
 * stream, and records internal per-channel values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Osprey.Common.DataContracts;

namespace JalteNia.Meter.Gateway
{
  /// <summary>
  /// Common Telemetry Logging Parameters and Version
  /// </summary>
  public interface ITelemetryLogger
  {
    void Dispose();
    void StartLogger();
    void StopLogger();

    void LogExtTelemetry( BinaryReader reader );

    void LogIntTelemetry( int channelId, double value );

    List<TelemetryChannel> GetChannels();
  }
}
