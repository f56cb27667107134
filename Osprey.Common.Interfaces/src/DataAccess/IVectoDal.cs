using Osprey.Common.DataContracts;
using System.Data;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the Vecto class
    /// </summary>
    public interface IVectoDal
    {
        /// <summary>
        /// Gets the Vecto (Current Transformer Label App) configuration of a specified meter
        /// </summary>
        /// <param name="meteringConfigId">The id of the metering configuration to get</param>
        /// <returns>The Vecto configuration and monitors</returns>
        VectoConfiguration GetVectoConfig(int meteringConfigId);

        /// <summary>
        /// Gets the latest Vecto (Current Transformer Label App) configuration of a specified meter point
        /// </summary>
        /// <param name="meterPointId">The id of the meter point to get</param>
        /// <returns>The latest Vecto configuration and monitors</returns>
        VectoConfiguration GetVectoConfigLatest(int meterPointId);

        /// <summary>
        /// Inserts a new Vecto configuration to the database
        /// </summary>
        /// <param name="config">The configuration</param>
        /// <param name="connection">Database Connection</param>
        /// <param name="transaction">Transaction</param>
        void InsertVectoConfig(VectoConfiguration config, IDbConnection connection, IDbTransaction transaction);

        /// <summary>
        /// Inserts a new Vecto configuration to the database
        /// </summary>
        /// <param name="config">The configuration</param>
        void InsertVectoConfig(VectoConfiguration config);
    }
}
