/*
 * Adds a settable log-entry data-access property to that contract, outside WCF.
 */
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Common.Interfaces.Services
{
	public interface ILogEntryService: ILogEntryServiceContract
	{
		ILogEntryDal LogEntryDal { get; set; }
	}
}
