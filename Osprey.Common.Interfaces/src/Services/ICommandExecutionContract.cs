/*
 * A WCF service contract that starts a command string and returns a Guid, which the other
 * operations take to poll completion, read output or error text, or kill it.
 */
using System;
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
	[ServiceContract]
	public interface ICommandExecutionContract
	{
		[OperationContract]
		Guid ExecuteCommand(string command);

		[OperationContract]
		bool IsCommandExecutionComplete(Guid id);

		[OperationContract]
		string GetCommandStdOutput(Guid id);

		[OperationContract]
		string GetCommandStdError(Guid id);

		[OperationContract]
		void KillCommand(Guid id);
	}
}
