using System;
using System.IO;
using Osprey.Common;

namespace MeterDbAccess
{
    /// <summary>
    /// The members the storer loaders and LogSysEvent (Access.Osprey.cs) write with: the class
    /// logger and the layout of a spooled system-log record.
    /// </summary>
    public static partial class DbAccess
    {
        private static IOspreyLogger<OspreyCommonLogs> Logger => _logger;

        /// <summary>Makes spooled file names unique; callers lock it while drawing.</summary>
        private static readonly Random _logRnd = new Random();

        /// <summary>First field of a spooled system-log record: the version of its layout.</summary>
        private const int _logHeader = 1;

        /// <summary>
        /// Writes a string field of a spooled record: a flag telling whether a value follows, then
        /// the length-prefixed text, so a null stays distinct from an empty string.
        /// </summary>
        private static void WriteStorerDataString(BinaryWriter writer, string value)
        {
            writer.Write(value != null);
            if (value != null)
            {
                writer.Write(value);
            }
        }
    }
}
