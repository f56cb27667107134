using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.ReflectionModel;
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

		/// <summary>
		/// Callers add overlapping catalogs (an assembly twice, or a type and its assembly): a part type
		/// already in the container is left out, so each part is exported once.
		/// </summary>
		public void AddCatalog(ComposablePartCatalog catalog)
		{
			lock (_partTypes)
			{
				var newTypes = new HashSet<Type>();
				foreach (var part in catalog.Parts)
				{
					var type = PartType(part);
					if (!_partTypes.Contains(type))
						newTypes.Add(type);
				}
				_partTypes.UnionWith(newTypes);
				_catalog.Catalogs.Add(new FilteredCatalog(catalog, part => newTypes.Contains(PartType(part))));
			}
		}

		private readonly HashSet<Type> _partTypes = new HashSet<Type>();

		private static Type PartType(ComposablePartDefinition part)
		{
			return ReflectionModelServices.GetPartType(part).Value;
		}
	}
}
