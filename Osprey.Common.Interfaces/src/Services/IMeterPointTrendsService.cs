/*
 * Adds a settable trends data-access property to the trends contract, outside WCF.
 */
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Common.Interfaces.Services
{
	public interface IMeterPointTrendsService: IMeterPointTrendsServiceContract
	{
		IMeterPointTrendsDal MeterPointTrendsDal { get; set; }
	}
}
