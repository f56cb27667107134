using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

namespace Osprey.Common.Interfaces.Framework
{
    /// <summary>
    /// MEF composition container
    /// </summary>
    public interface IMefComposer
    {
        /// <summary>
        /// Get container
        /// </summary>
        CompositionContainer Container { get; }

        /// <summary>
        /// Compose all  discovered parts in the environment and provide them with imports from the Catalog
        /// </summary>
        void Compose();

        /// <summary>
        /// Adds new part catalog to the container
        /// </summary>
        /// <param name="catalog">Catalog to add</param>
        void AddCatalog(ComposablePartCatalog catalog);
    }
}
