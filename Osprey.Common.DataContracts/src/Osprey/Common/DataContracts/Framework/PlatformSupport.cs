namespace Osprey.Common.DataContracts.Framework
{
	using System;

	/// <summary>
	/// Marker attribute for exported members.
	/// </summary>
	internal class ExportAttribute : Attribute
	{
		public ExportAttribute()
		{
		}

		public ExportAttribute(Type type)
		{
		}
	}

	/// <summary>
	/// Marker attribute for imported members.
	/// </summary>
	internal class ImportAttribute : Attribute
	{
		public ImportAttribute()
		{
		}

		public ImportAttribute(Type type)
		{
		}
	}
}
