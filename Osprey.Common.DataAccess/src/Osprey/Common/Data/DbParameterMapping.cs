using System;
using System.Data;

namespace Osprey.Common.Data
{
    /// <summary>
    /// One named, typed value for a command parameter. The DAL classes build lists of these and
    /// DbHelper turns each into a parameter of the command it runs; the SQL text of the provider
    /// names the parameter with the provider's ParameterPrefix.
    /// </summary>
    public class DbParameterMapping
    {
        public string Name { get; private set; }

        public DbType DbType { get; private set; }

        public object Value { get; private set; }

        public static DbParameterMapping Create(string name, DbType dbType, object value)
        {
            return new DbParameterMapping { Name = name, DbType = dbType, Value = value };
        }
    }
}
