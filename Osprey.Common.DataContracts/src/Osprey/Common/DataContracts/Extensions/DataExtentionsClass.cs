/*
 * Adds extension helpers for ADO.NET commands and readers. They add parameters, run scalar queries
 * and read fields, converting raw database values into requested .NET types. GetField and
 * ExecuteScalar end in GetValueOfType, which maps DBNull and null to a default and passes exact
 * type matches through. Otherwise it dispatches on nullable, enum, bool and convertible targets,
 * and hands nullable targets to the Type-based overload with their underlying type. Text booleans
 * are read by TryHandleBool and enums by ParseEnumValue. The class keeps no state, and both byte
 * readers copy binary columns in chunks of up to 1024 bytes.
 */
using System;
using System.Data;
using System.IO;
using Osprey.Common.DataContracts.Framework;


namespace Osprey.Common.DataContracts.Extensions
{
    public static class DataExtentionsClass
    {
        /// <summary>
        /// Creates the parameter through the command so it suits the provider, then sets name and
        /// value and attaches it; DbType is not set here.
        /// </summary>
        public static IDbDataParameter AddNewParameter(this IDbCommand cmd, string name, object value)
        {
            var param = cmd.CreateParameter();
            param.ParameterName = name;
            param.Value = value;
            cmd.Parameters.Add(param);
            return param;
        }

        /// <summary>
        /// Adds a typed parameter whose Value stays unset until assigned, for instance later by
        /// SetParameterValue at its index.
        /// </summary>
        public static IDbDataParameter AddNewParameter(this IDbCommand cmd, string name, DbType type)
        {
            var param = cmd.CreateParameter();
            param.ParameterName = name;
            param.DbType = type;
            cmd.Parameters.Add(param);
            return param;
        }

        /// <summary>
        /// Unlike the other overloads, a repeated name returns the parameter already in the
        /// collection instead of adding a duplicate.
        /// </summary>
        public static IDbDataParameter AddNewParameter(this IDbCommand cmd, string name)
        {
            if (cmd.Parameters.Contains(name))
                return (IDbDataParameter)cmd.Parameters[name];

            var param = cmd.CreateParameter();
            param.ParameterName = name;
            cmd.Parameters.Add(param);
            return param;
        } 

        /// <summary>
        /// The text goes through String.Format, so placeholders such as {0} are filled from args,
        /// and literal braces in the command text must be doubled as "{{" and "}}".
        /// </summary>
        public static IDbCommand CreateCommand(this IDbConnection connection, string commandTextFormatString, params Object[] args)
        {
            var cmd = connection.CreateCommand();
            cmd.CommandText = String.Format(commandTextFormatString, args);
            return cmd;
        }

        /// <summary>
        /// Index is the position in Parameters, which follows the order in which the parameters
        /// were added.
        /// </summary>
        public static void SetParameterValue(this IDbCommand cmd, int index, object value)
        {
            ((IDbDataParameter)cmd.Parameters[index]).Value = value;
        }

        /// <summary>
        /// Same as the name/value overload, but DbType is also set, after the value.
        /// </summary>
        public static IDbDataParameter AddNewParameter(this IDbCommand cmd, string name, DbType type, object value)
        {
            var param = cmd.CreateParameter();
            param.ParameterName = name;
            param.Value = value;
            param.DbType = type;
            cmd.Parameters.Add(param);
            return param;
        }

        /// <summary>
        /// The query runs once, and its value is converted to T.
        /// </summary>
        public static T ExecuteScalar<T>(this IDbCommand cmd)
        {
            // ExecuteScalar gives null when no row comes back and DBNull for a NULL cell; both
            // become the default of T here, e.g. 0 for int.
            var val = cmd.ExecuteScalar();
            return GetValueOfType<T>(val); 
        }

        /// <summary>
        /// Tries its cases in this order: null or DBNull, exact type, Nullable&lt;&gt;, enum, bool,
        /// a Guid source, IConvertible through Convert.ChangeType, and finally a plain cast.
        /// </summary>
        public static T GetValueOfType<T>(this object value)
        {
            Type t = typeof(T);
            if (value == DBNull.Value || value == null)
            {
                // Activator gives the zero value for plain value types (0, false,
                // DateTime.MinValue) and null for a Nullable<> target, so int? reads NULL as null
                // rather than 0.
                if (t.IsValueType)               
                    return (T)Activator.CreateInstance(t);
                else 
                    return default(T);
            }

            if (t == value.GetType())
                return (T)value;

            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                Type nt = Nullable.GetUnderlyingType(t);

                // The underlying type always differs from T, so the Type-based overload converts
                // the value and the boxed result is cast back. For example, a long 5 read as int?
                // becomes int 5 and then int? 5.
                if (typeof(T) != nt)
                    return (T)GetValueOfType(nt, value);

                T result;
                //Handle Bool cases, if value is empty to be false forced
                if (nt == typeof(bool) && TryHandleBool<T>(value, out result))
                    return result;

                //Handle other types
                value = Convert.ChangeType(value, nt);
                return (T)((Activator.CreateInstance(t, new object[] { value })));
            }
            
            // Names are parsed, numbers are kept only if they are defined, and anything else
            // leaves the enum's default.
            if(t.IsEnum)
            {
                return ParseEnumValue<T>(value);
            }

            // If TryHandleBool cannot read the value, control skips the whole else-if chain and
            // reaches the final cast.
            if (t == typeof(bool))
            {
                T result;
                if (TryHandleBool<T>(value, out result))
                    return result;
            }
            else if (typeof(Guid) == value.GetType())
            {
                // A Guid source is turned into its hyphenated string form first, and that text is
                // then converted to T.
                return (T)Convert.ChangeType(value.ToString(), t);
            }
            else if (typeof(DateTime) == value.GetType() && t == typeof(DateTime)) 
            {
                return (T)Convert.ChangeType(value, typeof(DateTime));
            }
            else if (typeof(String) == value.GetType() && t == typeof(String))
            {
                return (T)Convert.ChangeType(value, typeof(String));
            }
            else if (typeof(IConvertible).IsInstanceOfType(value))
            {
                // Convert.ChangeType rounds half to even and checks the range: decimal 12.5 to int
                // gives 12, while 3000000000L to int throws OverflowException.
                return (T)Convert.ChangeType(value, t);
            }
            else if (typeof(Object).IsInstanceOfType(value))
            {
                // Every non-null value is an Object, so for non-bool targets the chain always ends
                // here with a direct cast.
                return ((T)value);
            }
            
            // Reached only when T is bool and TryHandleBool returned false.
            return (T)(value);
        }

        /// <summary>
        /// Boxed twin of GetValueOfType&lt;T&gt;, used where the target is known only at run time,
        /// such as the underlying type of a Nullable&lt;&gt;.
        /// </summary>
        public static object GetValueOfType(Type type, object value)
        {
            if (value == DBNull.Value || value == null)
            {
                if (type.IsValueType)
                    return Activator.CreateInstance(type);
                else
                    return null;
            }

            if (type == value.GetType())
                return (value);

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                Type nt = Nullable.GetUnderlyingType(type);

                // The recursion returns a box holding the plain underlying value, e.g. a bool,
                // which the generic caller casts to bool?.
                if (type != nt)
                    return GetValueOfType(nt, value);

                //Handle Bool cases, if value is empty to be false forced
                bool? result;
                if (nt == typeof(bool) && TryHandleBool<bool?>(value, out result))
                    return result;

                //Handle other types
                value = Convert.ChangeType(value, nt);
                return (Activator.CreateInstance(type, new object[] { value }));
            }
            else if(type.IsEnum)
            {
                // Uses the Type-based ParseEnumValue, whose default is the enum's zero value from
                // Activator.
                return ParseEnumValue(type, value);
            }

            if (type == typeof(bool))
            {
                // A bool target that TryHandleBool cannot read falls through to the final return
                // and gets the value back unchanged.
                bool result;
                if (TryHandleBool<bool>(value, out result))
                    return result;
            }
            else if (typeof(Guid) == value.GetType())
            {
                return Convert.ChangeType(value.ToString(), type);
            }
            else if (typeof(DateTime) == value.GetType())
            {
                    return Convert.ChangeType(value, typeof(DateTime));
            }
            else if (typeof(string) == value.GetType() && type == typeof(string))
            {
                return Convert.ChangeType(value, typeof(string));
            }
            else if (typeof(IConvertible).IsInstanceOfType(value))
            {
                return Convert.ChangeType(value, type);
            }
            else if (typeof(Object).IsInstanceOfType(value))
            {
                return (value);
            }

            return (value);
        }

        /// <summary>
        /// Reads a bool from a bool, an integer or text, and returns whether it succeeded; callers
        /// pass bool or bool? as T, and res matters only on success.
        /// </summary>
        public static bool TryHandleBool<T>(object value, out T res)
        {
            if (value is bool && typeof(T).IsInstanceOfType(value) )
                try
                {
                    res = (T)value;
                    return true;
                }
                catch { }

            // short, int and long are judged by their digits: 1 is true, 0 is false, and any other
            // number such as 2 or -1 is rejected. Other integer types such as byte take the text
            // path below.
            if (typeof(short).IsInstanceOfType(value) || typeof(int).IsInstanceOfType(value) || typeof(long).IsInstanceOfType(value))
            {
                bool t;
                string val = value==null ? "" : value.ToString().ToLower();
                if (Boolean.TryParse(val, out t))
                {
                    res = (T)(object)t;
                    return true;
                }
                else if (val == "1")
                {
                    res = (T)(object)true;
                    return true;
                }
                else if (val == "0" || String.IsNullOrWhiteSpace(val))
                {
                    res = ((T)(object)false);
                    return true;
                }
            }
            else
            {
                bool t;
                string val = value == null ? "" : value.ToString().ToLower();
                if (Boolean.TryParse(val, out t))
                {
                    res = (T)(object)t;
                    return true;
                }
                else if (val == "1" || val.StartsWith("t"))
                {
                    res = (T)(object)true;
                    return true;
                }
                else if (val == "0" || val.StartsWith("f") || String.IsNullOrWhiteSpace(val))
                {
                    res = ((T)(object)false);
                    return true;
                }
            }

            // Rejected input leaves res false and returns false.
            res = (T)(object)false;
            return false;
        }

        public static T GetField<T>(this IDataReader reader, int fieldIndex)
        {
            return GetValueOfType<T>(reader[fieldIndex]);
        }

        /// <summary>
        /// Names are compared case-insensitively by lower-casing both sides, and columns are
        /// scanned in order, so the first match wins when names repeat. No match throws a plain
        /// Exception that names the field.
        /// </summary>
        public static T GetField<T>(this IDataReader reader, string fieldName)
        {
            int fieldCount = reader.FieldCount;
            string fieldNameLower = fieldName.ToLower();

            for (int i = 0; i < fieldCount; i++)
            {
                if (reader.GetName(i).ToLower() == fieldNameLower)
                    return GetValueOfType<T>(reader[i]);
            }

            throw new Exception(String.Format("Field {0} not found in result", fieldName));
        }

        public static bool IsDBNull(this IDataReader reader, string fieldName)
        {
            return reader.IsDBNull(reader.GetOrdinal(fieldName));
        }

        /// <summary>
        /// Only "T" or "1" after upper-casing counts as true, so "t" does too. "TRUE", "Y" and
        /// DBNull give false.
        /// </summary>
        public static bool ParseBool(this IDataReader reader, int index)
        {
            var val = reader[index];
            if (val != DBNull.Value)
            {
                string str = val.ToString().ToUpper();

                if (str == "T" || str == "1")
                    return true;
            }
            return false;
        }

        public static bool ParseBool(this IDataReader reader, string fieldName)
        {
            return ParseBool(reader[fieldName]);
        }

        /// <summary>
        /// Unlike the ordinal overload this also accepts "TRUE", so a boxed bool true (text "True")
        /// reads as true. Null, DBNull and any other text give false.
        /// </summary>
        public static bool ParseBool(object value)
        {
            if (value != DBNull.Value && value != null)
            {
                string str = value.ToString().ToUpper();

                if (str == "T" || str == "1" || str == "TRUE")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// DBNull gives null. Otherwise only the exact text "T" or "1" is true, since no case
        /// folding is done, so "t" gives false.
        /// </summary>
        public static bool? ParseNullableBool(this IDataReader reader, string fieldName)
        {
            var val = reader[fieldName];

            if (val != DBNull.Value)
            {
                var str = val.ToString();

                return (bool?)(str == "T" || str == "1");
            }
            return null;
        }

        /// <summary>
        /// Both overloads pass the raw column value to ParseEnumValue, so NULL and undefined
        /// numbers give the enum's default.
        /// </summary>
        public static TEnum ParseEnum<TEnum>(this IDataReader reader, string fieldName) where TEnum : IComparable, IFormattable, IConvertible
        {
            return ParseEnumValue<TEnum>(reader.GetValue(reader.GetOrdinal(fieldName)));
        }

        public static TEnum ParseEnum<TEnum>(this IDataReader reader, int fieldIndex) where TEnum : IComparable, IFormattable, IConvertible
        {
            return ParseEnumValue<TEnum>(reader.GetValue(fieldIndex));
        }

        /// <summary>
        /// Starts from the enum's zero value. Strings go to Enum.Parse, which is case-sensitive and
        /// throws on unknown names. Numbers go through Convert.ToInt32 and are kept only if
        /// defined, e.g. 7 for an enum without a 7 member stays at the default.
        /// </summary>
        private static object ParseEnumValue(Type type, object value)
        {
            object eVal = Activator.CreateInstance(type);

            if (value != DBNull.Value && value != null)
            {
                if (value is string)                
                    eVal = Enum.Parse(type, value.ToString());
                else
                {
                    int eValInt = Convert.ToInt32(value);
                    if (Enum.IsDefined(type, eValInt))
                        eVal = Enum.ToObject(type, eValInt);
                }
            }

            return eVal;
        }

        /// <summary>
        /// Generic twin of the Type-based version; its start value is default(T), the enum's zero
        /// value.
        /// </summary>
        private static T ParseEnumValue<T>(object value)
        {
            T eVal = default(T);
            Type type = typeof(T);

            if (value != DBNull.Value && value != null)
            {
                if (value is string)
                    eVal = (T)Enum.Parse(type, value.ToString());
                else
                {
                    int eValInt = Convert.ToInt32(value);
                    if (Enum.IsDefined(type, eValInt))
                        eVal = (T)Enum.ToObject(type, eValInt);
                }
            }

            return eVal;
        }

        public static void GetBytes(this IDataReader reader, string fieldName, BufferPoolItem buffer)
        {
            GetBytes(reader, reader.GetOrdinal(fieldName), buffer);
        }

        /// <summary>
        /// NULL sets BufferLength to 0. Otherwise bytes are read straight into their final position
        /// in the pooled buffer, and BufferLength ends as the count copied.
        /// </summary>
        public static void GetBytes(this IDataReader reader, int col, BufferPoolItem buffer)
        {
            if (reader.IsDBNull(col))
            {
                buffer.BufferLength = 0;
                return;
            }

            int r = 0;
            int pos = 0;

            // Each call reads at field offset pos into the same buffer offset. The loop stops when
            // the field is exhausted or the buffer is full, since the requested length then drops
            // to 0. For a 2500-byte value and a 4096-byte buffer the reads return 1024, 1024, 452
            // and 0, giving BufferLength 2500. Bytes beyond the buffer's capacity are not copied.
            while ((r = (int)reader.GetBytes(col, pos, buffer.Buffer, pos, Math.Min(1024, buffer.Buffer.Length - pos))) > 0)
                pos += r;

            buffer.BufferLength = pos;
        }

        /// <summary>
        /// NULL gives null rather than an empty array. Otherwise the value is gathered in a
        /// MemoryStream as pos advances the field offset, e.g. 2500 bytes arrive as reads of 1024,
        /// 1024 and 452.
        /// </summary>
        public static byte[] GetBytes(this IDataReader reader, string fieldName)
        {
            int col = reader.GetOrdinal(fieldName);
            if (reader.IsDBNull(col))
                return null;

            using (MemoryStream s = new MemoryStream())
            {
                byte[] buffer = new byte[1024];
                int count;
                int pos = 0;

                while ((count = (int)reader.GetBytes(col, pos, buffer, 0, 1024)) > 0)
                {
                    s.Write(buffer, 0, count);
                    pos += count;
                }

                return s.ToArray();
            }
        }
    }
}
