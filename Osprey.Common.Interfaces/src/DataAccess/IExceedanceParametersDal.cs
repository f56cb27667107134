using System.Collections.Generic;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Interface defining metods for exceedance parameters
    /// </summary>
    public interface IExceedanceParametersDal
    {
        /// <summary>
        /// Returns available exceedance parameters
        /// </summary>
        /// <returns>List of Exceedance parameters</returns>
        List<ExceedanceParameters> GetExceedanceParameters();
    }
}
