/*
 * Adds a settable monitors data-access property to IMonitorsServiceContract, off the WCF wire.
 */
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Common.Interfaces.Services
{
	public interface IMonitorsService: IMonitorsServiceContract
	{
		IMonitorsDal MonitorsDal { get; set; }
	}
}
