/*
 * Defines ten delete choices numbered zero to nine in declaration order; appending keeps existing
 * values stable, while inserting shifts the later ones.
 */
using MoonSharp.Interpreter;
using System.Data.SQLite;

namespace MeterDbAccess
{
    public enum DeleteOptions
    {
        RestoreEmptyDatabases,
        DeleteEverythingForAllMeterPoints,
        DeleteEverythingForSingleMeterPoint,
        DeleteDataForAllMeterPoints,
        DeleteDataForSingleMeterPoint,
        DeleteDataForSegment,
        DeleteDataForSingleMeterPointForDateRange,
        DeleteDataForAllMeterPointsForDateRange,
        DeleteDataForTelemetryAndLogDB,
        /// <summary>
        /// This member is separate from RestoreEmptyDatabases: that one has value zero and this one
        /// has value nine.
        /// </summary>
        RestoreEmptyDatabase
        
    }
}
