using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Exceptions;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.Framework.Wcf
{
    public class MonoDictionaryBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            try
            {
                // A type that is not found or not allowed is refused.
                // This is a hack to fix an issue where the int key comparer is not found
                if (typeName == "System.Collections.Generic.IntEqualityComparer")
                     return AllowedTypesBinder.Check(Type.GetType(string.Format("{0}, {1}", typeName, AssemblyName.GetAssemblyName(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Osprey.Common.DataContracts.dll")).FullName)), typeName);
                return AllowedTypesBinder.Check(Type.GetType(String.Format("{0}, {1}", typeName, assemblyName)), typeName);
            }
            catch (Exception ex)
            {
                var logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();
                logger.Error(OspreyCommonLogs.System54, "Error loading mono binder for assemblyname = {0}, typeName = {1}", ex, assemblyName, typeName);
                // Rethrown: a null type would leave the formatter to bind the type itself.
                throw;
            }
        }
    }
}
