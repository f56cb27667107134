using MoonSharp.Interpreter;
using System;
using System.Collections.Generic;

namespace MeterDbAccess
{
    public static class MoonSharpExtensions
    {
        /// <summary>
        /// Reads the raw field as TOrigType first, then converts it to TCastType, so a Lua number
        /// (a double) can become an int or a nullable int.
        /// </summary>
        public static TCastType CastOrDefault<TCastType, TOrigType>(this Table table, String fieldName)
                where TOrigType : IConvertible
        {
            DynValue pdDyn = table.RawGet(fieldName);
            // A missing field and an explicit nil both give default(TCastType); a value that is
            // not a TOrigType throws InvalidCastException.
            if (pdDyn == null || pdDyn == DynValue.Nil)
                return default(TCastType);
            return table.ValueOrDefault<TCastType>((IConvertible)(TOrigType)(pdDyn.ToObject()));
        }

        /// <summary>
        /// Extension method for retrieving a value from the given <see cref="Table"/> or a default value
        /// if it cannot be found.
        /// </summary>
        /// <typeparam name="T">Type of value to retrieve</typeparam>
        public static T ValueOrDefault<T>(this Table table, String fieldName)
        {
            DynValue pdDyn = table.RawGet(fieldName);
            if (pdDyn == null || pdDyn == DynValue.Nil)
                return default(T);
            // Tables, functions and other non-convertible Lua values skip conversion and are cast
            // directly, which throws if the type does not match.
            IConvertible tempParamVal = pdDyn.ToObject() as IConvertible;
            if (tempParamVal == null)
                return (T)pdDyn.ToObject();
            return table.ValueOrDefault<T>(tempParamVal);
        }

        /// <summary>
        /// Extension method that can be used to convert a value taken from a MoonSharp lua table to the target type
        /// </summary>
        /// <typeparam name="TCastType">Target type for the cast of origValue. May include Nullable types.</typeparam>
        /// <param name="table">The table extended with this method</param>
        /// <param name="origValue">The original value to cast</param>
        /// <returns>The value converted to the type specified by TCastType</returns>
        public static TCastType ValueOrDefault<TCastType>(this Table table, IConvertible origValue)
        {
            Type castType = typeof(TCastType);
            // Nullable<T> cannot be the target of IConvertible.ToType, so the value is converted
            // to the underlying T and wrapped with the Nullable constructor.
            if (castType.IsGenericType && castType.IsValueType && castType.Name.StartsWith("Nullable"))
            {
                Type NullableType = castType.GetGenericArguments()[0];
                return (TCastType)castType.GetConstructors()[0].Invoke(new Object[] { ((IConvertible)origValue).ToType(NullableType, null) });
            }
            else
            {
                return (TCastType)origValue.ToType(typeof(TCastType), null);
            }
        }

        public static TCastType[] ReadArray<TCastType, TOrigType>(this Table table, string fieldName, Boolean mayBeNull)
            where TOrigType : IConvertible
        {
            // Get (not RawGet) is used here, and the table parameter is replaced by the nested
            // table for the rest of the method.
            table = table.Get(fieldName).Table;
            if (table == null)
            {
                if (mayBeNull)
                    return null;
                else
                    throw new Exception("Field not table or not found: " + fieldName);
            }
            List<TCastType> results = new List<TCastType>();
            // Values are taken in the table's enumeration order; a nil element (the serializers
            // write nil for a blank name) keeps its place as the default value.
            foreach (var cTable in table.Values)
            {
                results.Add(cTable.IsNil() ? default(TCastType) : table.ValueOrDefault<TCastType>((IConvertible)(TOrigType)cTable.ToObject()));
            }
            return results.ToArray();
        }
    }
}
