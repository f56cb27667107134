/*
 * Exposes a SQL provider's parameter prefix, database name and database type.
 */
namespace Osprey.Common.Interfaces.Providers
{
	public interface ISqlProvider
	{
		string ParameterPrefix { get; }
		string DbName { get; }

		DbTypes DbType { get; }
	}
}
