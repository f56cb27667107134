namespace Osprey.Common.Interfaces.Factories
{
    /// <summary>
    /// TFactory is restricted to reference types, so Factory can be left null until assigned.
    /// </summary>
    public interface IProviderFactory<TFactory> where TFactory : class
    {
        /// <summary>
        /// Allows manual assignment of a specific factory class to the ProviderFactory
        /// </summary>
        TFactory Factory { get; set; }
    }
}
