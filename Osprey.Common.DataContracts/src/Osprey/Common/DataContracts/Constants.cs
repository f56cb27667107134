namespace Osprey.Common.DataContracts;

using System;

/// <summary>
/// Values shared by the server, the meter gateways, the transcoder and the data contracts.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Start of Unix time, the zero point of meter clock seconds.
    /// </summary>
    public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// The product version shown at server start.
    /// </summary>
    public const string VersionString = "5.4.0";

    /// <summary>
    /// Size in bytes of the buffer a legacy (BinaryFormatter) DuoData is read into.
    /// </summary>
    public const int LegacyDuoDataSize = 64 * 1024 * 1024;

    /// <summary>
    /// Largest serialized call result in bytes. Hosts set it at start (the meter gateway raises it to 100 MiB).
    /// </summary>
    public static int BigResultBufferSize = 32 * 1024 * 1024;

    /// <summary>
    /// Nominal voltage levels (V) a meter point can be declared at, ascending; the last entry, -1, is "other"
    /// (a level typed in by the user).
    /// </summary>
    public static readonly int[] VoltageLevels = { 110, 400, 550, 600, 2200, 3300, 6600, 11000, 22000, 33000, 63500, 66000, 88000, 120000, 132000, 220000, 320000, 400000, -1 };

    /// <summary>
    /// The client's own settings (a JSON map of strings, e.g. "lang"), kept per user on this machine.
    /// </summary>
    public static readonly string LocalClientConfigDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Osprey", "Light");

    public static readonly string LocalClientConfigPath = Path.Combine(LocalClientConfigDir, "client.json");

    /// <summary>
    /// Bit 0 of a row's IECConformanceFlags: the row is flagged (IEC 61000-4-30) by a dip, swell or interruption.
    /// </summary>
    public const short IECConformanceFlag = 0x01;

    /// <summary>
    /// Bit 1 of a row's IECConformanceFlags: the long-term flicker interval of the row is flagged.
    /// </summary>
    public const short FlickerLTFlag = 0x02;

    /// <summary>
    /// Null when the row has no flags; field mappers name this function in "@" lines.
    /// </summary>
    public static bool? IECConformanceBool(short? flags)
    {
        return flags.HasValue ? (flags.Value & IECConformanceFlag) != 0 : null;
    }

    public static bool? IsFlickerLTFlaggedBool(short? flags)
    {
        return flags.HasValue ? (flags.Value & FlickerLTFlag) != 0 : null;
    }

    /// <summary>
    /// The server gateway a meter connection or discovery request goes through.
    /// </summary>
    public enum ServerGatewayTypes
    {
        None = 0,
        Unknown = 1,
        MainServer = 2,
        Network = 3,
        WebServer = 4,
        DnpServer = 5,
        ModbusClients = 6
    }

    /// <summary>
    /// Build-time facts about the meter firmware this code runs in.
    /// </summary>
    public static class Meter
    {
        /// <summary>
        /// The second Ethernet device of a meter.
        /// </summary>
        public const string Eth1Device = "eth1";

        /// <summary>
        /// True only in a Kudu meter firmware build; this build is not one.
        /// </summary>
        public const bool IsKudu = false;

        public static bool IsUnix => Environment.OSVersion.Platform == PlatformID.Unix;
    }

    /// <summary>
    /// Names of the power-quality fields decoded from meter blobs: per channel "Name_channel", and for a
    /// minimum or maximum table "_Min" / "_Max" after it (e.g. VRms_0, VRms_0_Max, Frequency_Min).
    /// </summary>
    public static class PQFields
    {
        public const string StartPreStoreTime = "StartPreStoreTime";
        public const string StartPostStoreTime = "StartPostStoreTime";
        public const string StopPreStoreTime = "StopPreStoreTime";
        public const string StopPostStoreTime = "StopPostStoreTime";
        public const string IsUpperLimitExceeded = "IsUpperLimitExceeded";

        public static string GetFieldName(string fieldName, int channel, bool? isMax = null)
        {
            return GetFieldName(fieldName + "_" + channel, isMax);
        }

        public static string GetFieldName(string fieldName, bool? isMax)
        {
            return isMax switch
            {
                true => fieldName + "_Max",
                false => fieldName + "_Min",
                _ => fieldName
            };
        }
    }

    /// <summary>
    /// Rows fetched per download request, by measured transfer speed (DataDownloadSettings.SetRetrievalSpeed).
    /// </summary>
    public static class DownloadSettings
    {
        public const int MaxTrendSlow = 250;
        public const int MaxTrendMedium = 500;
        public const int MaxTrendFast = 1000;
        public const int MaxTrendVeryFast = 2000;

        public const int MaxBlocksSlow = 5;
        public const int MaxBlocksMedium = 10;
        public const int MaxBlocksFast = 20;
        public const int MaxBlocksVeryFast = 40;

        public const int MaxContWavesSlow = 2;
        public const int MaxContWavesMedium = 5;
        public const int MaxContWavesFast = 10;
        public const int MaxContWavesVeryFast = 20;

        public const int MaxHyperWavesSlow = 1;
        public const int MaxHyperWavesMedium = 2;
        public const int MaxHyperWavesFast = 4;
        public const int MaxHyperWavesVeryFast = 8;

        public const int MaxFreqBandSlow = 250;
        public const int MaxFreqBandMedium = 500;
        public const int MaxFreqBandFast = 1000;
        public const int MaxFreqBandVeryFast = 2000;

        public const int MaxFrequencySlow = 2000;
        public const int MaxFrequencyMedium = 5000;
        public const int MaxFrequencyFast = 10000;
        public const int MaxFrequencyVeryFast = 20000;

        public const int MaxPhasorsSlow = 1000;
        public const int MaxPhasorsMedium = 2500;
        public const int MaxPhasorsFast = 5000;
        public const int MaxPhasorsVeryFast = 10000;

        public const int MaxBillingSlow = 500;
        public const int MaxBillingMedium = 1000;
        public const int MaxBillingFast = 2000;
        public const int MaxBillingVeryFast = 4000;

        public const int MaxTelemetrySlow = 500;
        public const int MaxTelemetryMedium = 1000;
        public const int MaxTelemetryFast = 2000;
        public const int MaxTelemetryVeryFast = 4000;

        public const int MaxPQEventsSlow = 50;
        public const int MaxPQEventsMedium = 100;
        public const int MaxPQEventsFast = 200;
        public const int MaxPQEventsVeryFast = 400;

        public const int MaxSysLogEventsSlow = 250;
        public const int MaxSysLogEventsMedium = 500;
        public const int MaxSysLogEventsFast = 1000;
        public const int MaxSysLogEventsVeryFast = 2000;

        public const int MaxSmallSignalsSlow = 100;
        public const int MaxSmallSignalsMedium = 250;
        public const int MaxSmallSignalsFast = 500;
        public const int MaxSmallSignalsVeryFast = 1000;

        public const int MaxUserDefinedSlow = 100;
        public const int MaxUserDefinedMedium = 250;
        public const int MaxUserDefinedFast = 500;
        public const int MaxUserDefinedVeryFast = 1000;
    }
}
