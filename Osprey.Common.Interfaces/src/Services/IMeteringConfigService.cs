/*
 * Adds a settable metering-config data-access property to that contract, outside WCF.
 */
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Common.Interfaces.Services
{
	public interface IMeteringConfigService: IMeteringConfigServiceContract
	{
		IMeteringConfigDal MeteringConfigDal { get; set; }
	}
}
