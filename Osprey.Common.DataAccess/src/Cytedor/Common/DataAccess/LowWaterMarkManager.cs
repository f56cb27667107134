/*
 * Keeps, for each id passed in, a value drawn from the gen_row_id database sequence, and reports
 * the smallest of them as the low water mark. Every set or clear rewrites the stored environment
 * value through a config DAL. All public methods lock the same dictionary, so the in-memory set
 * and the stored value change together.
 */
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Services;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// Tracks one pending sequence mark per running job id and mirrors the whole set into the
    /// "Osprey.LowWaterMarkSeries" environment value.
    /// </summary>
    public static class LowWaterMarkManager
    {
        private static Dictionary<string, long> _lowWaterMarks = new Dictionary<string, long>();
        private static readonly IOspreySqlProvider SqlProvider = MefComposer.Instance.Container.GetExportedValue<IOspreySqlProvider>();
        /// <summary>
        /// This must stay below SqlProvider. Static initializers run in textual order, so moving it
        /// above would give the DAL a null provider.
        /// </summary>
        private static OspreyConfigDal _configDal = new OspreyConfigDal
        {
            SqlProvider = SqlProvider
        };

        public static void SetLowWaterMark(string id)
        {
            lock (_lowWaterMarks)
            {
                // Setting an id that is already present replaces its mark with a newly drawn
                // sequence value.
                _lowWaterMarks[id] = GetNextSequenceVal();
                _configDal.SetEnvironmentValue("Osprey.LowWaterMarkSeries", _lowWaterMarks.Values.Concat(","));
            }
        }

        public static void ClearLowWaterMark(string id)
        {
            lock (_lowWaterMarks)
            {
                _lowWaterMarks.Remove(id);
                _configDal.SetEnvironmentValue("Osprey.LowWaterMarkSeries", _lowWaterMarks.Values.Concat(","));
            }
        }

        public static long GetLowWaterMark()
        {
            lock (_lowWaterMarks)
            {
                if (_lowWaterMarks.Count > 0)
                {
                    // For example, marks 120 and 95 give 95.
                    return _lowWaterMarks.Values.Min();
                }
                else
                {
                    // With no pending marks, a fresh sequence value is drawn and returned, which
                    // also uses up that value.
                    return GetNextSequenceVal();
                }
            }
        }

        private static long GetNextSequenceVal()
        {
            using (DbConnection conn = DbHelper.CreateDbConnection(SqlProvider.DbName))
            {
                conn.Open();
                var command = conn.CreateCommand();
                command.CommandText = "select next value for gen_row_id FROM RDB$DATABASE";
                return command.ExecuteScalar<long>();
            }
        }
    }
}
