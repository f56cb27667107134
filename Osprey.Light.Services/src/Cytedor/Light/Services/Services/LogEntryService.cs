/*
 * Exposes paged reads and counts of log entries for a UTC time window by passing the arguments
 * straight to the log entry DAL.
 */
namespace Osprey.Light.Services.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Osprey.Common.DataAccess;
    using Osprey.Common.DataContracts;
    using Osprey.Common.Interfaces.DataAccess;

    [Export(typeof(LogEntryService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class LogEntryService
    {
        /// <summary>
        /// NonShared requires a DAL instance created for this import alone, not one shared with
        /// other parts in the container.
        /// </summary>
        [Import(typeof (ILogEntryDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
        public ILogEntryDal LogEntryDal { get; set; }

        public List<LogEntry> GetLogEntries(int first, int skip, DateTime periodStartUtc, DateTime periodEndUtc)
        {
            return LogEntryDal.GetLogEntries(first, skip, periodStartUtc, periodEndUtc);
        }

        public int GetCountLogEntries(DateTime periodStartUtc, DateTime periodEndUtc)
        {
            return LogEntryDal.GetCountLogEntries(periodStartUtc, periodEndUtc);
        }
    }
}
