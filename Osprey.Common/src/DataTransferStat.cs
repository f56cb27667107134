/*
 * Converts between .NET types and the assembly and type name strings that Json.NET writes, and
 * defines a holder for data transfer figures. BindToName records the assembly short name and full
 * type name. BindToType resolves those names in steps: it adjusts core library names for the
 * running runtime, then tries Type.GetType, then a static cache, then the named assembly. As a
 * last step it retries with a ".Core" suffix removed. Each resolved type is passed through
 * AllowedTypesBinder.Check before it is returned.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common
{
    internal class JsonSerializationBinder : ISerializationBinder
    {
        /// <summary>
        /// Static, so all binder instances share it; ConcurrentDictionary allows concurrent
        /// deserializations to read and write it.
        /// </summary>
        private static ConcurrentDictionary<string, Type> _typeLookup = new ConcurrentDictionary<string, Type>();

        public void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            assemblyName = serializedType.Assembly.GetName().Name;
            typeName = serializedType.FullName;
        }

        public Type BindToType(string assemblyName, string typeName)
        {
            // Below major version 6, System.Private.CoreLib names become mscorlib; otherwise the
            // reverse, so names written on either runtime can resolve.
            if (Environment.Version.Major < 6)
            {
                typeName = typeName.Replace("System.Private.CoreLib", "mscorlib");
            }
            else
            {
                typeName = typeName.Replace("mscorlib", "System.Private.CoreLib");
            }

            // Cache key, e.g. assembly "Foo" and type "Foo.Bar" give "Foo:Foo.Bar".
            string assemblyAndTypeName = assemblyName + ":" + typeName;
            Type cachedType;
            Type resultType;

            // .NET sometimes wants the long name, and sometimes the short name.  Try both.
            resultType = Type.GetType(typeName);
            if (resultType != null)
            {
                return AllowedTypesBinder.Check(resultType, typeName);
            }

            if (_typeLookup.TryGetValue(assemblyAndTypeName, out cachedType))
            {
                return AllowedTypesBinder.Check(cachedType, typeName);
            }

            try
            {
                // An already loaded assembly with a matching short name is preferred;
                // Assembly.Load runs only when none matches, and its FileNotFoundException is
                // swallowed so the later fallbacks still run.
                Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == assemblyName);
                if (assembly == null)
                {
                    assembly = Assembly.Load(assemblyName);
                }
                resultType = assembly.GetType(typeName);
                if (resultType != null)
                {
                    _typeLookup[assemblyAndTypeName] = resultType;
                    return AllowedTypesBinder.Check(resultType, typeName);
                }
            }
            catch (FileNotFoundException)
            {
            }

            resultType = Type.GetType(typeName);
            if (resultType != null)
            {
                _typeLookup[assemblyAndTypeName] = resultType;
                return AllowedTypesBinder.Check(resultType, typeName);
            }

            // For example, "App.Core" is retried as "App"; Replace removes every ".Core" in the
            // name.
            if (assemblyName.EndsWith(".Core"))
            {
                return BindToType(assemblyName.Replace(".Core", ""), typeName);
            }

            throw new TypeLoadException("Could not load " + typeName + " from " + assemblyName);
        }
    }

    /// <summary>
    /// Public fields only; nothing here computes TransferSpeed from the other values.
    /// </summary>
    public class TransferStat
    {
        public int TransferredBytes;
        public double TransferMilliseconds;
        public int RpcMilliseconds;
        public int OverheadMilliseconds;
        public double TransferSpeed;

    }
}
