/*
 * Extends the exceedance-parameters contract with a settable data-access property that stays off
 * the WCF wire.
 */
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Common.Interfaces.Services
{
	public interface IExceedanceParametersService: IExceedanceParametersServiceContract
	{
		IExceedanceParametersDal ExceedanceParametersDal { get; set; }
	}
}
