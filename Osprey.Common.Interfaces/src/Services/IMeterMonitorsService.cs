/*
 * Adds a settable meter-monitor data-access property to that contract, outside WCF.
 */
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Common.Interfaces.Services
{
	public interface IMeterMonitorsService: IMeterMonitorsServiceContract
	{
		IMeterMonitorsDal MeterMonitorsDal { get; set; }
	}
}
