/*
 * Adds a settable meter-point-event data-access property to that contract, outside WCF.
 */
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Common.Interfaces.Services
{
	public interface IMeterPointEventService: IMeterPointEventServiceContract
	{
		IMeterPointEventDal MeterPointEventDal { get; set; }
	}
}
