namespace Osprey.Common.Interfaces.Providers
{
    /// <summary>
    /// Supported database types
    /// </summary>
    public enum DbTypes
    {
        /// <summary>
        /// Each member names a database engine a SQL provider can target.
        /// </summary>
        Firebird, 
        Oracle
    }
}
