/*
 * Exposes a settable SQL provider, constrained to ISqlProvider, for data-access classes.
 */
using Osprey.Common.Interfaces.Providers;

namespace Osprey.Common.Interfaces.DataAccess
{
    public interface IDalBase<TSqlProvider> where TSqlProvider : ISqlProvider
    {
        TSqlProvider SqlProvider { get; set; }
    }
}
