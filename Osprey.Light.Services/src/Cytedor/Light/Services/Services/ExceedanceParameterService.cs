/*
 * A shared MEF export that returns the exceedance parameter list straight from the imported
 * data-access object, with no filtering or caching; composition must set that property before the
 * call.
 */
namespace Osprey.Light.Services.Services
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Osprey.Common.DataContracts;
    using Osprey.Common.Interfaces.DataAccess;

    [Export(typeof(ExceedanceParameterService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ExceedanceParameterService
    {
        [Import(typeof(IExceedanceParametersDal))]
        public IExceedanceParametersDal ExceedanceParametersDal { get; set; }

        public List<ExceedanceParameters> GetExceedanceParameters()
        {
            return ExceedanceParametersDal.GetExceedanceParameters();
        }
    }
}
