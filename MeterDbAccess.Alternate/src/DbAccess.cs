/*
 * Declares two enums: codes for problems with decoder sets, meter configurations, cycle data and
 * segment ids, and the scopes a delete can target, from whole databases down to one meter point,
 * segment or date range.
 */
using MeterDataConverter;
using MeterDataLib.DbAccess;
using MeterDataLib.MeterDB;
using Logging;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Compatibility;
using AssemblyHelper;
using MeterDataLib.DebugLogDB;
using MeterDataLib.Configs.MeterDecoderConfigs;
using Microsoft.IdentityModel.Tokens;

namespace MeterDbAccess
{
    public enum DbAccessLogs
    {
        /// <summary>
        /// Members get implicit values starting at 0, so inserting or reordering shifts every later
        /// number.
        /// </summary>
        NoDecoderSet,
        ErrorLoadingDecoderSet,
        MeterConfigNotFound, // 2
        ErrorReadingCycleData,
        SegmentIdNotFound,
    }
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
        RestoreEmptyDatabase,
    }
}
