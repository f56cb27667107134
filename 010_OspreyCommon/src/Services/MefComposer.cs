using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using Osprey.Common.Interfaces.Framework;

namespace Osprey.Common.Services
{
	/// <summary>
	/// The process-wide MEF container: callers add catalogs (assemblies, types), then Compose;
	/// parts are taken from Container afterwards.
	/// </summary>
	public class MefComposer : IMefComposer
	{
		private static readonly MefComposer _instance = new MefComposer();
		private readonly AggregateCatalog _catalog = new AggregateCatalog();

		private MefComposer()
		{
			Container = new CompositionContainer(_catalog, true);
		}

		public static MefComposer Instance => _instance;

		public CompositionContainer Container { get; }

		public void Compose()
		{
			Container.Compose(new CompositionBatch());
		}

		public void AddCatalog(ComposablePartCatalog catalog)
		{
			_catalog.Catalogs.Add(catalog);
		}
	}
}
