/*
 * Queues database delete and restore work as request objects instead of running it at once. Each
 * static factory builds a request holding one DeleteOptions value plus the meter point, segment,
 * dates or tables that option needs, and enqueues it on DbAccess.DeleteRequestQ. Whatever drains
 * that queue later calls process, which switches on the option and forwards the stored values to
 * the matching DbAccess method. The fields are private and set only inside this class, so a
 * request carries just what its factory filled in.
 */
using Osprey.Common.DataContracts;
using System;

namespace MeterDbAccess
{
    public class DeleteRequest
    {
        /// <summary>
        /// Selects the branch taken in process; the other fields are read only by the options that
        /// use them and keep their defaults otherwise.
        /// </summary>
        private DeleteOptions deleteOption;
        private string meterPointName;
        private int segmentId;
        private DateTime periodStart;
        private DateTime periodEnd;
        private string[] tablesToDelete;
        /// <summary>
        /// Read only by the RestoreEmptyDatabase branch, which takes .Value, so it must hold a
        /// database for that option; the RestoreEmptyDatabase factory sets it.
        /// </summary>
        public MeterDatabases? DbToRestore;

        public DeleteRequest()
        {
        }
        public DeleteOptions DeleteOption
        {
            get { return deleteOption; }
        }

        /// <summary>
        /// Runs the queued operation with the values stored by its factory, e.g.
        /// DeleteDataForSegment(7) stores segmentId 7 and this then calls
        /// DbAccess.DeleteDataForSegment(7). An option with no case here throws.
        /// </summary>
        public void process()
        {
            switch (deleteOption)
            {
                case (DeleteOptions.RestoreEmptyDatabases):
                    DbAccess.RestoreEmptyDatabases();
                    break;

                case (DeleteOptions.DeleteEverythingForAllMeterPoints):
                    DbAccess.DeleteEverythingForAllMeterPoints();
                    break;

                case (DeleteOptions.DeleteEverythingForSingleMeterPoint):
                    DbAccess.DeleteEverythingForSingleMeterPoint(meterPointName);
                    break;

                case (DeleteOptions.DeleteDataForAllMeterPoints):
                    DbAccess.DeleteDataForAllMeterPoints();
                    break;

                case (DeleteOptions.DeleteDataForSingleMeterPoint):
                    DbAccess.DeleteDataForSingleMeterPoint(meterPointName);
                    break;

                case (DeleteOptions.DeleteDataForSegment):
                    DbAccess.DeleteDataForSegment(segmentId);
                    break;

                // The DeleteDataForSingleMeterPointForDateRange factory never sets tablesToDelete,
                // so requests built by it pass null here.
                case (DeleteOptions.DeleteDataForSingleMeterPointForDateRange):
                    DbAccess.DeleteDataForSingleMeterPointForDateRange(meterPointName, periodStart, periodEnd, tablesToDelete);
                    break;

                case (DeleteOptions.DeleteDataForAllMeterPointsForDateRange):
                    DbAccess.DeleteDataForAllMeterPointsForDateRange(periodStart, periodEnd, tablesToDelete);
                    break;

                // Only periodEnd is stored for this option, and it goes through
                // DuoData.ConvertTimestamp before the DbAccess call.
                case (DeleteOptions.DeleteDataForTelemetryAndLogDB):
                    DbAccess.DeleteDataForTelemetryAndLogDB(DuoData.ConvertTimestamp(periodEnd));
                    break;

                // After the one database is restored, ValidateDatabaseIDs is called next as part
                // of the same request.
                case DeleteOptions.RestoreEmptyDatabase:
                    DbAccess.RestoreEmptyDatabase(DbToRestore.Value);
                    DbAccess.ValidateDatabaseIDs();
                    break;

                default:
                    throw new Exception(string.Format("Delete option {0} not supported.", deleteOption.ToString()));
            }
        }

        /// <summary>
        /// The factories only enqueue and touch no database, so the work happens whenever the queue
        /// is processed.
        /// </summary>
        public static void RestoreEmptyDatabases()
        {
            DeleteRequest d = new DeleteRequest();
            d.deleteOption = DeleteOptions.RestoreEmptyDatabases;
            DbAccess.DeleteRequestQ.Enqueue(d);
        }

        /// <summary>
        /// Meta is refused before anything is queued, so this exception reaches the caller at once
        /// rather than the queue consumer.
        /// </summary>
        public static void RestoreEmptyDatabase(MeterDatabases database)
        {
            if (database == MeterDatabases.Meta)
            {
                throw new Exception("Cannot restore Meta, instead perform instrument factory reset");
            }
            var d = new DeleteRequest() { deleteOption = DeleteOptions.RestoreEmptyDatabase, DbToRestore = database };
            DbAccess.DeleteRequestQ.Enqueue(d);
        }

        public static void DeleteEverythingForAllMeterPoints()
        {
            DeleteRequest d = new DeleteRequest();
            d.deleteOption = DeleteOptions.DeleteEverythingForAllMeterPoints;
            DbAccess.DeleteRequestQ.Enqueue(d);
        }

        public static void DeleteEverythingForSingleMeterPoint(string meterPointName)
        {
            DeleteRequest d = new DeleteRequest();
            d.deleteOption = DeleteOptions.DeleteEverythingForSingleMeterPoint;
            d.meterPointName = meterPointName;
            DbAccess.DeleteRequestQ.Enqueue(d);
        }

        public static void DeleteDataForAllMeterPoints()
        {
            DeleteRequest d = new DeleteRequest();
            d.deleteOption = DeleteOptions.DeleteDataForAllMeterPoints;
            DbAccess.DeleteRequestQ.Enqueue(d);
        }

        public static void DeleteDataForTelemetryAndLogDB(DateTime periodEndUtc)
        {
            var d = new DeleteRequest
            {
                periodEnd = periodEndUtc,
                deleteOption = DeleteOptions.DeleteDataForTelemetryAndLogDB
            };
            DbAccess.DeleteRequestQ.Enqueue(d);
        }

        public static void DeleteDataForSingleMeterPoint(string meterPointName)
        {
            DeleteRequest d = new DeleteRequest();
            d.deleteOption = DeleteOptions.DeleteDataForSingleMeterPoint;
            d.meterPointName = meterPointName;
            DbAccess.DeleteRequestQ.Enqueue(d);
        }

        public static void DeleteDataForSegment(int segmentId)
        {
            DeleteRequest d = new DeleteRequest();
            d.deleteOption = DeleteOptions.DeleteDataForSegment;
            d.segmentId = segmentId;
            DbAccess.DeleteRequestQ.Enqueue(d);
        }

        public static void DeleteDataForSingleMeterPointForDateRange(string meterPointName, DateTime periodStartUtc, DateTime periodEndUtc)
        {
            DeleteRequest d = new DeleteRequest();
            d.deleteOption = DeleteOptions.DeleteDataForSingleMeterPointForDateRange;
            d.meterPointName = meterPointName;
            d.periodStart = periodStartUtc;
            d.periodEnd = periodEndUtc;
            DbAccess.DeleteRequestQ.Enqueue(d);
        }

        /// <summary>
        /// tablesToDeleteFrom defaults to null and is stored unchanged.
        /// </summary>
        public static void DeleteDataForAllMeterPointsForDateRange(DateTime periodStartUtc, DateTime periodEndUtc, string[] tablesToDeleteFrom = null)
        {
            DeleteRequest d = new DeleteRequest();
            d.deleteOption = DeleteOptions.DeleteDataForAllMeterPointsForDateRange;
            d.periodStart = periodStartUtc;
            d.periodEnd = periodEndUtc;
            d.tablesToDelete = tablesToDeleteFrom;
            DbAccess.DeleteRequestQ.Enqueue(d);
        }
    }
}
