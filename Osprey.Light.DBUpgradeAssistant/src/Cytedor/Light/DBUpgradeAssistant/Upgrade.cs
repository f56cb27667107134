using System;
using System.IO;
using System.Linq;
using FirebirdSql.Data.Isql;

namespace Osprey.Light.DBUpgradeAssistant
{
    /// <summary>
    /// Brings the database to <see cref="TargetVersion"/>: from the stored version it runs, one after
    /// the other, the script in <see cref="ScriptFolder"/> whose source version is the current one
    /// (file names per <see cref="SqlFile"/>); each script records its target version in
    /// DATABASE_VERSION. Before each script the 5.3.3 -> 5.4 configuration conversion gets its chance
    /// (it acts only on 005.003.003), and a database left above 5.3.3 without its JSON columns is
    /// repaired first.
    /// </summary>
    static class Upgrade
    {
        public const string TargetVersion = "005.012.001";

        public static string ScriptFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sql");

        /// <summary>
        /// Where the log goes; the main window points it at its log box.
        /// </summary>
        public static Action<string> Output = Console.Write;

        /// <summary>
        /// Writes a line and an empty line after it.
        /// </summary>
        public static void WriteLn2(string text)
        {
            Output(text + Environment.NewLine + Environment.NewLine);
        }

        /// <summary>
        /// True when the database ends at the target version; failures are written to the log.
        /// </summary>
        public static bool Run()
        {
            try
            {
                var scripts = Directory.GetFiles(ScriptFolder, "*.sql").Select(f => new SqlFile(Path.GetFileName(f))).ToList();
                scripts.Sort();
                ConfigConversionDbV5_3_3.CheckBrokenUpgrade();
                var version = DbConnection.GetDbVersion();
                WriteLn2("Database version " + version);
                while (version != TargetVersion)
                {
                    var script = scripts.FirstOrDefault(s => s.VersionFrom == version);
                    if (script == null)
                    {
                        WriteLn2("No upgrade script from version " + version);
                        return false;
                    }
                    ConfigConversionDbV5_3_3.DoConfigConversion();
                    ConfigConversionDbV5_3_3.DoMonitorConversion();
                    WriteLn2("Running " + script.FileName);
                    RunScript(Path.Combine(ScriptFolder, script.FileName));
                    version = DbConnection.GetDbVersion();
                    if (version != script.VersionTo)
                    {
                        WriteLn2(script.FileName + " left the database at version " + version);
                        return false;
                    }
                    WriteLn2("Database version " + version);
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteLn2("Upgrade failed: " + ex.Message);
                return false;
            }
        }

        static void RunScript(string path)
        {
            var script = new FbScript(File.ReadAllText(path));
            script.Parse();
            using (var connection = DbConnection.GetConnectionFromConfiguration())
            {
                connection.Open();
                var batch = new FbBatchExecution(connection);
                batch.AppendSqlStatements(script);
                batch.Execute();
            }
        }
    }
}
