using System;
using System.IO;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using Newtonsoft.Json;
using Osprey.Common.DataContracts;
using Osprey.Light.DBUpgradeAssistant;
using Xunit;

namespace Osprey.Tests.Apps
{
    /// <summary>
    /// The DB upgrade assistant's logic on a scratch Firebird database: server and credentials
    /// from the environment variable OspreyLightDb, else SYSDBA on 127.0.0.1 with the password of
    /// /etc/firebird/3.0/SYSDBA.password.
    /// </summary>
    public class DbUpgradeTests : IDisposable
    {
        // A 005.003.003 database as the conversion reads it: configurations and monitors in columns.
        static readonly string[] Schema533 =
        {
            "CREATE TABLE DATABASE_VERSION (VERSION_NUMBER VARCHAR(11) NOT NULL PRIMARY KEY)",
            "CREATE TABLE TRANSDUCER_TYPES (TRANSDUCER_TYPE_ID INTEGER NOT NULL PRIMARY KEY, TRANSDUCER_TYPE_NAME VARCHAR(255), "
                + Cols("DOUBLE PRECISION", "MAG_POLY_1 MAG_POLY_2 MAG_POLY_3 MAG_POLY_4 MAG_POLY_5 ANGLE_POLY_1 ANGLE_POLY_2 ANGLE_POLY_3 ANGLE_POLY_4")
                + ", CURRENT_STREAM_OFFSET_US INTEGER, INPUT_TYPE CHAR(1))",
            "CREATE TABLE METERING_CONFIG (METERING_CONFIG_ID INTEGER NOT NULL PRIMARY KEY, INSTRUMENT_CONFIG_KEY VARCHAR(64), CREATIONTIME TIMESTAMP, "
                + Cols("CHAR(1)", "TEN_MINUTE_TREND TEN_MINUTE_TREND_HARMONICS MIN_MAX MIN_MAX_CYCLE HARM_EMMISSIONS THREE_SECOND_TREND THREE_SECOND_TREND_HARMONICS "
                    + "VARIABLE_TREND VARIABLE_BLOCK_TREND_HARMONICS FREQUENCY_TREND BILLING COMPRESS_WAVEFORMS VAR_TIME_TREND VAR_TIME_TREND_HARMONICS "
                    + "INVERT_CURRENT_1 INVERT_CURRENT_2 INVERT_CURRENT_3 INVERT_CURRENT_4 SYNCHROPHASOR_TREND IS_REALTIME_SYNCHRO_PHASOR GRID_FLICKER "
                    + "FREQ_BANDS_10M FREQ_BANDS_3S FREQ_BANDS_VAR_BLOCK FREQ_BANDS_VAR_TIME CONT_WAVE_REC CONT_CYCLE_REC CONT_WAVE_CURRENT IS_THREE_WIRE_V "
                    + "DUPLICATE_V0_TO_V12 DUPLICATE_V0_TO_V3") + ", "
                + Cols("INTEGER", "METER_POINT_ID VAR_BLOCKS_PER_PERIOD SUBSAMPLE_RATE VAR_TIME_TREND_INTERVAL CURRENT_SENSOR_TYPE_1 CURRENT_SENSOR_TYPE_2 "
                    + "CURRENT_SENSOR_TYPE_3 CURRENT_SENSOR_TYPE_4 MAX_EVENTS_PER_HOUR SYNCHROPHASOR_CYCLE_INTERVAL DERIVED_CURRENT_CHANNEL VT_TRANSDUCER_TYPE_ID "
                    + "CT_TRANSDUCER_TYPE_ID CS_TRANSDUCER_TYPE_ID VT_TRANSDUCER_4_TYPE_ID CT_TRANSDUCER_4_TYPE_ID CS_TRANSDUCER_4_TYPE_ID CONT_WAVE_MAX_CHAN "
                    + "CONT_WAVE_NUM_COMP_V CONT_WAVE_NUM_COMP_I") + ", "
                + Cols("NUMERIC(9,0)", "VOLTAGE_CH_MAP_1 VOLTAGE_CH_MAP_2 VOLTAGE_CH_MAP_3 VOLTAGE_CH_MAP_4 CURRENT_CH_MAP_1 CURRENT_CH_MAP_2 CURRENT_CH_MAP_3 CURRENT_CH_MAP_4") + ", "
                + Cols("DOUBLE PRECISION", "DECLARED_VOLTAGE RATED_CURRENT_1 RATED_CURRENT_2 RATED_CURRENT_3 RATED_CURRENT_4 VT_RATIO_1 VT_RATIO_2 VT_RATIO_3 VT_RATIO_4 "
                    + "CT_RATIO_1 CT_RATIO_2 CT_RATIO_3 CT_RATIO_4") + ", "
                + Cols("VARCHAR(255)", "TREND_FILTERS MAINS_SIGNALLING_FREQS IGNORE_PHASE") + ")",
            "CREATE TABLE METER_MONITORS (METER_MONITOR_ID INTEGER NOT NULL PRIMARY KEY, MONITOR_DESCRIPTION VARCHAR(255), DELAYRECORDINGTILL TIMESTAMP, "
                + Cols("INTEGER", "MONITOR_ID METERING_CONFIG_ID HOLDOFF MODE TOGGLE_RELAY PRE_START_DURATION POST_START_DURATION PRE_STOP_DURATION POST_STOP_DURATION "
                    + "PASSBAND_FREQUENCY STOP_BAND_FREQUENCY RECORDINGINTERVALHOURS RECORDINGINTERVALMINUTES RECORDINGINTERVALREPEAT MAINSSIGNALLINGFREQUENCY") + ", "
                + Cols("DOUBLE PRECISION", "LOWER_THRESHOLD LOWER_THRESHOLD_ALARM UPPER_THRESHOLD UPPER_THRESHOLD_ALARM HYSTERESIS") + ", "
                + Cols("CHAR(1)", "WAVEFORMS DISABLE_AUTO_RELAY_RESET MONITOR_DIGITAL_OUTPUTS ONESIXCYCLERMSANDPHASORS TENTWLVCYCLEBLOCKRMSANDPHASORS "
                    + "TENTWLVCYCLEBLOCKHARMONICS XTRIGGER RECORDINGWITHOUTDELAY DELAYEDRECORDING RECORDINGINTERVALHOURSENABLE RECORDINGINTERVALMINUTESENABLE "
                    + "RECORDINGINTERVALREPEATENABLE IS_FOURTH_CHANNEL") + ", "
                + Cols("NUMERIC(18,4)", "INTERHARMONICS_BIN ACTIVATION_V_PCT_DECL ACTIVATION_I") + ", "
                + Cols("VARCHAR(255)", "POSITION_IN_BIN_WINDOW LIMITS SPECIALIZATION PARAMETER_TO_MONITOR") + ")",
            "INSERT INTO TRANSDUCER_TYPES (TRANSDUCER_TYPE_ID, MAG_POLY_1, MAG_POLY_2, MAG_POLY_3, MAG_POLY_4, MAG_POLY_5, ANGLE_POLY_1, ANGLE_POLY_2, ANGLE_POLY_3, "
                + "ANGLE_POLY_4, CURRENT_STREAM_OFFSET_US, INPUT_TYPE) VALUES (3, 1, 0.5, 0, 0, 0, 0.25, 0, 0, 0, 40, 's')",
            "INSERT INTO METERING_CONFIG (METERING_CONFIG_ID, INSTRUMENT_CONFIG_KEY, METER_POINT_ID, TEN_MINUTE_TREND, MIN_MAX, SUBSAMPLE_RATE, DECLARED_VOLTAGE, "
                + "CREATIONTIME, CURRENT_SENSOR_TYPE_1, CURRENT_SENSOR_TYPE_2, CURRENT_SENSOR_TYPE_3, CURRENT_SENSOR_TYPE_4, VT_RATIO_1, VT_RATIO_2, VT_RATIO_3, "
                + "VT_RATIO_4, RATED_CURRENT_1, RATED_CURRENT_2, RATED_CURRENT_3, RATED_CURRENT_4, CS_TRANSDUCER_TYPE_ID, CT_TRANSDUCER_TYPE_ID, "
                + "MAINS_SIGNALLING_FREQS, IGNORE_PHASE, VOLTAGE_CH_MAP_2) "
                + "VALUES (7, 'key-7', 12, 'T', 'F', 2, 230, '2020-01-02 03:04:05', 0, 0, 0, 0, 1, 1, 1, 100, 5, 5, 5, 1, 3, 2, '110,220', 'FTF', 3)",
            "INSERT INTO METER_MONITORS (METER_MONITOR_ID, MONITOR_ID, METERING_CONFIG_ID, WAVEFORMS, LIMITS, DELAYRECORDINGTILL) "
                + "VALUES (4, 9, 7, 'T', '1.5,,2', '2020-01-02 03:04:05')",
        };

        /// <summary>
        /// Builds a column list for CREATE TABLE from space-separated names that share one type,
        /// e.g. Cols("INTEGER", "A B") gives "A INTEGER, B INTEGER". A doubled space would produce
        /// a column with an empty name.
        /// </summary>
        static string Cols(string type, string names) => string.Join(", ", names.Split(' ').Select(n => n + " " + type));

        readonly string _connectionString;
        readonly System.Text.StringBuilder _log = new System.Text.StringBuilder();

        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own new database and
        /// drops it in Dispose.
        /// </summary>
        public DbUpgradeTests()
        {
            // An unset variable becomes an empty connection string, so the builder has no password
            // and the local SYSDBA fallback applies.
            var builder = new FbConnectionStringBuilder(Environment.GetEnvironmentVariable("OspreyLightDb") ?? "");
            // The fallback replaces only server, user and password. A database path given in the
            // variable is still used below to choose the folder.
            if (string.IsNullOrEmpty(builder.Password))
            {
                builder.DataSource = "127.0.0.1";
                builder.UserID = "SYSDBA";
                // Takes the first ISC_PASSWORD= line and strips its quotes. First throws if the
                // file has no such line.
                builder.Password = File.ReadAllLines("/etc/firebird/3.0/SYSDBA.password")
                    .First(l => l.StartsWith("ISC_PASSWORD=")).Substring("ISC_PASSWORD=".Length).Trim('"');
            }
            // The scratch file goes in the default Firebird 3.0 data folder, or beside the
            // configured database.
            var folder = string.IsNullOrEmpty(builder.Database) ? "/var/lib/firebird/3.0/data" : Path.GetDirectoryName(builder.Database);
            // The "N" format gives 32 hex digits with no hyphens, so every instance gets a
            // distinct file name.
            builder.Database = Path.Combine(folder, "osprey-tests-upgrade-" + Guid.NewGuid().ToString("N") + ".fdb");
            builder.Charset = "UTF8";
            _connectionString = builder.ConnectionString;
            // The second argument is the page size, here 16384 bytes.
            FbConnection.CreateDatabase(_connectionString, 16384);
            // This is static, so the upgrade and GetDbVersion use whichever database the latest
            // constructor created.
            DbConnection.ConnectionString = _connectionString;
            // The upgrade's output is collected so a failed Assert.True shows it as the message.
            Upgrade.Output = text => _log.Append(text);
        }

        public void Dispose()
        {
            // Pooled connections left by the helpers and the upgrade keep the database attached,
            // so they are released first or the drop fails.
            FbConnection.ClearAllPools();
            FbConnection.DropDatabase(_connectionString);
        }

        /// <summary>
        /// Runs the statements in order on one connection, so the tables exist before the inserts
        /// that use them.
        /// </summary>
        void Execute(params string[] statements)
        {
            using (var connection = new FbConnection(_connectionString))
            {
                connection.Open();
                foreach (var sql in statements)
                    using (var command = new FbCommand(sql, connection))
                        command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row.
        /// </summary>
        object Scalar(string sql)
        {
            using (var connection = new FbConnection(_connectionString))
            {
                connection.Open();
                using (var command = new FbCommand(sql, connection))
                    return command.ExecuteScalar();
            }
        }

        [Fact]
        public void UpgradesA533DatabaseToTheServerVersionWithItsConfigurationsAsJson()
        {
            Execute(Schema533);
            Execute("INSERT INTO DATABASE_VERSION (VERSION_NUMBER) VALUES ('005.003.003')");

            // On failure the upgrade log becomes the assertion message.
            Assert.True(Upgrade.Run(), _log.ToString());

            // A 005.003.003 database is taken all the way to 005.012.001.
            Assert.Equal("005.012.001", DbConnection.GetDbVersion());
            var config = JsonConvert.DeserializeObject<MeteringConfigExt>((string)Scalar("SELECT METERING_CONFIG_JSON FROM METERING_CONFIG WHERE METERING_CONFIG_ID = 7"));
            Assert.Equal("key-7", config.InstrumentConfigKey);
            Assert.True(config.TenMinuteTrend);
            // The '110,220' column becomes an int array.
            Assert.Equal(new[] { 110, 220 }, config.MainsSignallingFreqs);
            // Each character of 'FTF' becomes one flag.
            Assert.Equal(new[] { false, true, false }, config.IgnorePhase);
            // Only VOLTAGE_CH_MAP_2 is set, to 3, and it lands at index 1. The null entries give
            // 0, 2 and 3.
            Assert.Equal(new[] { 0, 3, 2, 3 }, config.VoltageChannelMap);
            // VT_RATIO_1..4 were inserted as 1, 1, 1, 100.
            Assert.Equal(new float[] { 1, 1, 1, 100 }, config.VtRatios);
            // CS_TRANSDUCER_TYPE_ID 3 selects the TRANSDUCER_TYPES row whose INPUT_TYPE is 's'.
            Assert.Equal(HarmonicLinearization.InputTypes.CurrentSensor, config.CSLinearization.InputType);
            // MAG_POLY_1..5 of transducer row 3, in column order.
            Assert.Equal(new float[] { 1, 0.5f, 0, 0, 0 }, config.CSLinearization.MagPoly);
            Assert.Null(config.CTLinearization); // transducer ids up to 2 are not looked up
            // No CT_RATIO column was filled, so the ratios stay null rather than becoming an array
            // of zeros.
            Assert.Null(config.CtRatios);
            var monitor = JsonConvert.DeserializeObject<MeterMonitor>((string)Scalar("SELECT METER_MONITOR_JSON FROM METER_MONITORS WHERE METER_MONITOR_ID = 4"));
            Assert.Equal(9, monitor.MonitorId);
            Assert.True(monitor.Waveforms);
            // The empty middle entry of '1.5,,2' is dropped, leaving two limits.
            Assert.Equal(new[] { 1.5f, 2f }, monitor.Limits);
            Assert.Null(monitor.Specialization);
            // RDB$NULL_FLAG 1 means the new JSON column was created NOT NULL once every row had
            // been filled.
            Assert.Equal((short)1, Convert.ToInt16(Scalar("SELECT RDB$NULL_FLAG FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = 'METER_MONITORS' AND RDB$FIELD_NAME = 'METER_MONITOR_JSON'")));
        }

        [Fact]
        public void RepairsADatabasePast533WithoutItsJsonColumns()
        {
            Execute(Schema533);
            // The version already claims 005.012.001 but the tables still lack the JSON columns.
            // The upgrade must add them and fill them anyway.
            Execute("INSERT INTO DATABASE_VERSION (VERSION_NUMBER) VALUES ('005.012.001')");

            Assert.True(Upgrade.Run(), _log.ToString());

            var config = JsonConvert.DeserializeObject<MeteringConfigExt>((string)Scalar("SELECT METERING_CONFIG_JSON FROM METERING_CONFIG"));
            // METER_POINT_ID was inserted as 12.
            Assert.Equal(12, config.MeterPointID);
            Assert.NotEmpty((string)Scalar("SELECT METER_MONITOR_JSON FROM METER_MONITORS"));
        }

        [Fact]
        public void StopsWhenNoScriptStartsAtTheDatabaseVersion()
        {
            // Only DATABASE_VERSION exists. No script starts at 004.000.000, so Run returns false
            // and leaves the version as it was.
            Execute(Schema533[0], "INSERT INTO DATABASE_VERSION (VERSION_NUMBER) VALUES ('004.000.000')");

            Assert.False(Upgrade.Run());
            Assert.Equal("004.000.000", DbConnection.GetDbVersion());
        }
    }
}
