/*
 * Declares a WCF contract for log entries in a time window; GetCountLogEntries takes the same two
 * bounds, so a client can pair a count with pages fetched through first and skip.
 */
using System;
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
	[ServiceContract(Name="LogEntryService", Namespace="http://www.vendor.example/Osprey/LogEntry/1.0.0")]
	public interface	ILogEntryServiceContract
	{
		[OperationContract]
		IEnumerable<LogEntry> GetLogEntries(int first, int skip, DateTime periodStartUtc, DateTime periodEndUtc);

		[OperationContract]
		int GetCountLogEntries(DateTime periodStartUtc, DateTime periodEndUtc);
	}

}
