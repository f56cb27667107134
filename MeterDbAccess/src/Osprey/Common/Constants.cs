using System;
using System.IO;
using Osprey.Common.DataContracts;

namespace Osprey.Common
{
    /// <summary>
    /// Settings of the meter database library: the SQLite file names of a meter's stores and their
    /// empty templates, the folders of the packetizer and storer, and buffer sizes. The download row
    /// limits are in Osprey.Common.DataContracts.Constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The live stores are plain file names, opened in the working folder of the program
        /// (callers may combine them with another folder, as GetMetaConnection(workingFolder) does).
        /// </summary>
        public static readonly string MetaStoreDbFilename = "metastore.db";
        public static readonly string EnvDbFilename = "environment.db";
        public static readonly string DataStoreDbFilename = "datastore.db";
        public static readonly string DataStoreInMemDbFilename = "datastore_inmem.db";
        public static readonly string LogDbFilename = "log.db";
        public static readonly string TelemetryDbFilename = "telemetry.db";
        public static readonly string UserStoreDbFilename = "userstore.db";

        /// <summary>
        /// The empty templates ship with the program, in the EmptyDatabases folder beside it.
        /// </summary>
        public static readonly string EmptyDatabasesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EmptyDatabases");
        public static readonly string MetaStoreDbRestoreFilename = Path.Combine(EmptyDatabasesFolder, MetaStoreDbFilename);
        public static readonly string DataStoreDbRestoreFilename = Path.Combine(EmptyDatabasesFolder, DataStoreDbFilename);
        public static readonly string LogDbRestoreFilename = Path.Combine(EmptyDatabasesFolder, LogDbFilename);
        public static readonly string TelemetryDbRestoreFilename = Path.Combine(EmptyDatabasesFolder, TelemetryDbFilename);
        public static readonly string UserStoreRestoreFilename = Path.Combine(EmptyDatabasesFolder, UserStoreDbFilename);

        /// <summary>The packetizer's own configuration script.</summary>
        public static readonly string PacketizerConfigPath = "packetizer.lua";

        /// <summary>Files the storer picks up and loads into the stores (one folder per table).</summary>
        public static readonly string StorerDataFilePath = "StorerData";

        /// <summary>Blocks younger than this are held back from a download while their segment is open.</summary>
        public const int BlockDownloadDelaySeconds = 30;

        /// <summary>
        /// Largest stored harmonics blob: 64 harmonics and 64 interharmonics of up to 32 float values
        /// each (voltage and current magnitudes, percentages and powers per channel).
        /// </summary>
        public const int MaxHarmonicsRmsStructSize = HarmonicMask.NumHarmonics * 2 * 32 * sizeof(float);

        /// <summary>Largest stored harmonic angles blob: 64 harmonics of 8 channel angles.</summary>
        public const int MaxHarmonicAnglesStructSize = HarmonicMask.NumHarmonics * 8 * sizeof(float);

        public static class Packetizer
        {
            /// <summary>Folder of the instrument configuration scripts (one .lua file per meter index).</summary>
            public static readonly string ConfigPath = "InstrumentConfig";
        }

        public static class Meter
        {
            /// <summary>
            /// The instrument this program runs on; Undefined where it runs on a PC, which gives
            /// the full set of abilities.
            /// </summary>
            public static MeterTypeEnum MeterType { get; set; }
        }
    }
}
