/*
 * Defines five named values numbered zero to four in declaration order, so inserting a member
 * shifts every later value.
 */
using MoonSharp.Interpreter;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.IO.Compression;

namespace MeterDbAccess
{
    public enum DbAccessLogs
    {
        NoDecoderSet,
        ErrorLoadingDecoderSet,
        MeterConfigNotFound,
        ErrorReadingCycleData,
        SegmentIdNotFound,
    }
}
