/*
 * Maps a type to its assembly-qualified name with ".DataContracts," rewritten as
 * ".DataContracts.Silverlight,"; a null type gives null.
 */
namespace Osprey.Light.Services.Services
{
    using System;
    using System.ServiceModel.Dispatcher;

    public class CustomTypeNameConverter
    {
        public string ConvertToTypeName(Type type)
        {
            string result = null;
            if (type != null)
            {
                result = type.AssemblyQualifiedName.Replace(".DataContracts,", ".DataContracts.Silverlight,");
            }

            return result;
        }
    }
}
