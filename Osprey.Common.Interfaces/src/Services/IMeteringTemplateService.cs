/*
 * Adds a settable metering-template data-access property to that contract, outside WCF.
 */
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Common.Interfaces.Services
{
	public interface IMeteringTemplateService: IMeteringTemplateServiceContract
	{
		IMeteringTemplateDal MeteringTemplateDal { get; set; }
	}
}
