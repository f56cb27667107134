using System.Collections.Generic;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the InstrumentConfigurations class
    /// </summary>
    public interface IInstrumentConfigurationsDal
    {
        /// <summary>
        /// Gets all instrument configurations for the specified meter point
        /// </summary>
        /// <param name="meterPointId">The id of the met point to which data refers</param>
        /// <returns>A list of instrument configurations</returns>
        IEnumerable<InstrumentConfiguration> GetInstrumentConfigurations(int meterPointId);
        /// <summary>
        /// Looks up one configuration by meter id and instrument config key.
        /// </summary>
        InstrumentConfiguration GetInstrumentConfiguration(int meterId, string instrumentConfigKey);
    }
}
