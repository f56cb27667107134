namespace Osprey.Common.DataContracts.Framework;

using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;

/// <summary>
/// Binds only the types that calls, results and DuoData carry between the programs: the contract
/// assemblies' types, primitives, enums and the few framework types and generic collections their
/// fields and the services' parameters use. Any other type is refused with a SerializationException
/// (a binder that returned null would leave the formatter to bind the type itself).
/// </summary>
public sealed class AllowedTypesBinder : SerializationBinder
{
    // Dictionary<,> (with its key/value pairs and default comparer), List<>, IList<> and Nullable<> come from the contracts' fields.
    private static readonly HashSet<Type> AllowedGenerics = new HashSet<Type> { typeof(List<>), typeof(Nullable<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>),
        typeof(IList<>), EqualityComparer<string>.Default.GetType().GetGenericTypeDefinition() };

    // object: the contracts' List<object> columns; IDisposable: PhasorsTable's list of pooled items;
    // IPAddress: SetSNMPServer's parameter; Version: GetFirmwareVersion's result.
    private static readonly HashSet<Type> AllowedTypes = new HashSet<Type> { typeof(object), typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid),
        typeof(IDisposable), typeof(IPAddress), typeof(Version) };

    // The contract assemblies: this one and Osprey.Common.Interfaces (its RemoteTerminalInfo and FileInformation), which references it.
    private static readonly HashSet<string> AllowedAssemblies = new HashSet<string> { typeof(AllowedTypesBinder).Assembly.GetName().Name, "Osprey.Common.Interfaces" };

    public override Type BindToType(string assemblyName, string typeName)
    {
        return Check(Type.GetType(typeName + ", " + assemblyName, false), typeName);
    }

    /// <summary>
    /// Returns type when it may be deserialized; throws a SerializationException for a type that
    /// is not found (null) or not allowed.
    /// </summary>
    public static Type Check(Type type, string typeName)
    {
        if (type == null || !IsAllowed(type))
        {
            throw new SerializationException($"Type not allowed: {typeName}");
        }
        return type;
    }

    private static bool IsAllowed(Type type)
    {
        if (type.IsArray)
        {
            return IsAllowed(type.GetElementType());
        }
        if (type.IsGenericType)
        {
            return AllowedGenerics.Contains(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsAllowed);
        }
        return type.IsPrimitive || type.IsEnum || AllowedTypes.Contains(type) || AllowedAssemblies.Contains(type.Assembly.GetName().Name);
    }
}
