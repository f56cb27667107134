using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Exceptions;

namespace Osprey.Common.Framework.Wcf
{
    /// <summary>
    /// Resolves serialized type names during deserialization, redirecting IntEqualityComparer to
    /// the assembly built from Osprey.Common.DataContracts.dll beside this assembly.
    /// </summary>
    public class MonoDictionaryBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            try
            {
                // This is a hack to fix an issue where the int key comparer is not found
                if (typeName == "System.Collections.Generic.IntEqualityComparer")
                     return Type.GetType(string.Format("{0}, {1}", typeName, AssemblyName.GetAssemblyName(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Osprey.Common.DataContracts.dll")).FullName));
                // This Type.GetType overload returns null rather than throwing when the type is
                // missing.
                return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
            }
            catch (Exception ex)
            {
                var logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();
                logger.Error(OspreyCommonLogs.System54, "Error loading mono binder for assemblyname = {0}, typeName = {1}", ex, assemblyName, typeName);
                // A null result lets the formatter fall back to its default binding.
                return null;
            }
        }
    }
}
