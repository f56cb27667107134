using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.Framework.Wcf
{
	public class MonoDictionaryBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			try
			{
				// IntEqualityComparer resolves from Osprey.Common.DataContracts.dll beside this
				// assembly, not from the assembly named in the stream. Every other type uses the
				// given assembly name. A type that is not found or not allowed is refused.
				return AllowedTypesBinder.Check(Type.GetType(typeName == "System.Collections.Generic.IntEqualityComparer"  
					? $"{typeName}, {AssemblyName.GetAssemblyName(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Osprey.Common.DataContracts.dll")).FullName}" 
					: $"{typeName}, {assemblyName}"), typeName);
			}
			catch (Exception exc)
			{
				OspreyLogManager.GetLogger<OspreyCommonLogs>().Error(OspreyCommonLogs.MonoBinderError,
					"Error loading mono binder for assemblyname = {0}, typeName = {1}", exc,
					new object[] {assemblyName, typeName});
				// Errors are logged and rethrown: a null type would leave the formatter to bind the type itself.
				throw;
			}
		}
	}
}
