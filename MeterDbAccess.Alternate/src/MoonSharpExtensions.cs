/*
 * Extension methods that read a named field from a MoonSharp table and convert it to a requested
 * .NET type. A missing or nil field gives default, IConvertible values go through the converting
 * ValueOrDefault overload, and ReadArray applies that conversion to each value of a subtable.
 */
using System.Collections.Concurrent;
using MeterDataLib.MeterDB;
using MeterDataLib.DebugLogDB;
using Logging;
using MoonSharp.Interpreter;
using NodaTime;
using MoonSharp.Interpreter.Compatibility;
using AssemblyHelper;

namespace MeterDbAccess
{
    public static class MoonSharpExtensions
    {
        public static TCastType CastOrDefault<TCastType, TOrigType>(this Table table, string fieldName) where TOrigType: IConvertible
        {
            DynValue dynValue = table.RawGet(fieldName);
            if (dynValue == null || dynValue == DynValue.Nil)
            {
                return default(TCastType);
            }
            // The cast throws if the stored object is not a TOrigType.
            return table.ValueOrDefault<TCastType>((TOrigType)dynValue.ToObject());
        }

        public static T ValueOrDefault<T>(this Table table, string fieldName)
        {
            DynValue dynValue = table.RawGet(fieldName);
            if (dynValue == null || dynValue == DynValue.Nil)
            {
                return default(T);
            }
            if ((dynValue.ToObject() is IConvertible convertible))
            {
                return table.ValueOrDefault<T>(convertible);
            }
            else
            {
                // Values that are not IConvertible, such as tables, are cast directly to T.
                return (T)dynValue.ToObject();

            }
        }

        public static TCastType ValueOrDefault<TCastType>(
          this Table table, IConvertible origValue)
        {
            Type castType = typeof(TCastType);
            // ToType cannot target Nullable<T> directly, so it converts to the underlying type and
            // wraps the result: an int? target with value 3.0 gives int 3, then new
            // Nullable<int>(3).
            if ((castType.IsGenericType && (castType.IsValueType)) && (castType.Name.StartsWith("Nullable")))
            {
                Type underlyingType = castType.GetGenericArguments()[0];
                return (TCastType)(castType.GetConstructors()[0].Invoke(new object[]
                {
                    origValue.ToType(underlyingType, null)
                }));
            }
            else
            {
                return (TCastType)(origValue.ToType(typeof(TCastType), null));
            }
        }

        public static TCastType[] ReadArray<TCastType, TOrigType>(
          this Table table, string fieldName, bool mayBeNull) where TOrigType: IConvertible
        {
            // A field that is missing or is not a table leaves table null here.
            table = table.Get(fieldName).Table;

            if (table is null)
            {
                if (mayBeNull)
                    return null;
                else
                    throw new Exception("Field not table or not found: " + fieldName);
            }

            List<TCastType> values = new List<TCastType>();
            // Results follow the table's own iteration order.
            foreach (DynValue dynValue in table.Values)
            {
                values.Add(table.ValueOrDefault<TCastType>((TOrigType)dynValue.ToObject()));
            }
            return values.ToArray();
        }
    }
}
