namespace Osprey.Common.DataContracts.Framework;

using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Osprey.Common.DataContracts.Interfaces;

/// <summary>
/// Maps source fields to database fields
/// </summary>
[Serializable]
public class FieldMapper : Dictionary<string, string>
{
    /// <summary>
    /// Filled from lines whose second field starts with "$"; each derivation keeps its source field
    /// and destination field names.
    /// </summary>
    public List<IDerivation> Derivations = new List<IDerivation>();

    public HashSet<string> DbColumnNames = new HashSet<string>();

    /// <summary>
    /// Database column type for each column.
    /// </summary>
    public Dictionary<string, DbType> DbColumnTypes = new Dictionary<string, DbType>();

    /// <summary>
    /// Optional (may be missing) field type override for data mapping
    /// </summary>
    public Dictionary<string, MonitorParameterTypes> ParameterTypeOverride = new Dictionary<string, MonitorParameterTypes>();

    /// <summary>
    /// System type for each column
    /// </summary>
    public Dictionary<string, Type> SystemType = new Dictionary<string, Type>();

    /// <summary>
    /// The destination table (or view) for the mapped data.
    /// </summary>
    public string DestinationTable;

    // maps function names to functions
    private Dictionary<string, MethodInfo> _functionMap = new Dictionary<string, MethodInfo>();

    /// <summary>
    /// Built lazily.
    /// </summary>
    private Dictionary<string, string> _reverseLookup = new Dictionary<string, string>();

    /// <summary>
    /// Creates an empty field mapper (exists for serialisation loading)
    /// </summary>
    public FieldMapper()
    {
    }

    /// <summary>
    /// Lets the dictionary base restore its entries during serialisation, and restores the mapper's own fields.
    /// </summary>
    protected FieldMapper(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
        Derivations = (List<IDerivation>)info.GetValue(nameof(Derivations), typeof(List<IDerivation>));
        DbColumnNames = (HashSet<string>)info.GetValue(nameof(DbColumnNames), typeof(HashSet<string>));
        DbColumnTypes = (Dictionary<string, DbType>)info.GetValue(nameof(DbColumnTypes), typeof(Dictionary<string, DbType>));
        ParameterTypeOverride = (Dictionary<string, MonitorParameterTypes>)info.GetValue(nameof(ParameterTypeOverride), typeof(Dictionary<string, MonitorParameterTypes>));
        SystemType = (Dictionary<string, Type>)info.GetValue(nameof(SystemType), typeof(Dictionary<string, Type>));
        DestinationTable = info.GetString(nameof(DestinationTable));
        _functionMap = (Dictionary<string, MethodInfo>)info.GetValue(nameof(_functionMap), typeof(Dictionary<string, MethodInfo>));
    }

    /// <summary>
    /// The dictionary base writes only its entries; the mapper's own fields go with them.
    /// </summary>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue(nameof(Derivations), Derivations);
        info.AddValue(nameof(DbColumnNames), DbColumnNames);
        info.AddValue(nameof(DbColumnTypes), DbColumnTypes);
        info.AddValue(nameof(ParameterTypeOverride), ParameterTypeOverride);
        info.AddValue(nameof(SystemType), SystemType);
        info.AddValue(nameof(DestinationTable), DestinationTable);
        info.AddValue(nameof(_functionMap), _functionMap);
    }

    public string ReverseLookup(string dbFieldName)
    {
        // Locks the lookup itself, so callers on several threads build it at most once.
        lock (this._reverseLookup)
        {
            // An empty lookup is taken as unbuilt; for a mapper whose fields are all "@" or "$"
            // entries it is rebuilt on every call.
            if (this._reverseLookup.Count == 0)
            {
                this.CreateReverseLookup();
            }

            return this._reverseLookup.TryGetValue(dbFieldName, out var monitorName) ? monitorName : null;
        }
    }

    /// <summary>
    /// Create an instance of a field mapper from an array of strings
    /// </summary>
    /// <param name="lines">Array of strings</param>
    /// <returns>FieldMapper</returns>
    public static FieldMapper Create(string[] lines)
    {
        var mapper = new FieldMapper();
        foreach (var line in lines)
        {
            // Blank lines and lines starting with "#" are skipped.
            if (line.StartsWith("#") || string.IsNullOrWhiteSpace(line))
            {
                continue;
            }

            // "Table name" sets the destination table; a later Table line replaces an earlier one.
            if (line.StartsWith("Table "))
            {
                mapper.DestinationTable = line.Substring(6).Trim();
                continue;
            }

            // Fields are comma separated and trimmed. "Speed, speed_col, Double" maps source Speed
            // to column speed_col with DbType and System type Double.
            var split = line.Split(',');
            for (var i = 0; i < split.Length; i++)
            {
                split[i] = split[i].Trim();
            }

            // A line needs at least three fields unless its second field starts with "@".
            if (!split[1].StartsWith("@") && (split.Length < 3))
            {
                throw new Exception("Unexpected line in decoder spec: " + line);
            }

            // A line starting with "@" names a function: the third field is a public static method
            // on Constants, which GetFieldValue later calls for that source name.
            if (line.StartsWith("@"))
            {
                if (split.Length != 4)
                {
                    throw new Exception("Unexpected line in decoder spec: " + line);
                }

                // GetMethod returns null for an unknown name, and that only fails later when
                // GetFieldValue invokes it.
                mapper._functionMap[split[0]] = typeof(Constants).GetMethod(split[2]);
            }
            else if (split[1].StartsWith("$"))
            {
                if (split.Length != 4)
                {
                    throw new Exception("Unexpected line in decoder spec: " + line);
                }

                switch (split[1])
                {
                    case "$COS":
                        mapper.Derivations.Add(new CosDerivation(split[0], split[2]));
                        break;
                    case "$TIMESTAMP_TO_DATE":
                        mapper.Derivations.Add(new TimestampToDateDerivation(split[0], split[2]));
                        break;
                    case "$INV":
                        mapper.Derivations.Add(new InvertDerivation(split[0], split[2]));
                        break;
                    case "$TIMES_TEN":
                        mapper.Derivations.Add(new TimesTen(split[0], split[2]));
                        break;
                    default:
                        throw new ArgumentException("Unexpected derivation type: " + split[1]);
                }
            }

            // Every line that reaches here, including "@" and "$" lines, is also stored as an
            // entry from the first field to this destination.
            var destField = split[1].Trim();

            /* Allow map destination fields to be prefixed with an override (monitor) type - the prefix is in square brackets */
            if (destField[0] == '[')
            {
                var typeEnd = destField.IndexOf(']', 1);
                var typeToParse = destField.Substring(1, typeEnd - 1);
                if (!Enum.TryParse(typeToParse, out MonitorParameterTypes typeOverride))
                {
                    throw new Exception($"Unable to parse destination field type {typeToParse} from {destField} for {split[0]} in for field map for {mapper.DestinationTable}");
                }

                destField = destField.Substring(typeEnd + 1);

                mapper[split[0]] = destField;

                mapper.ParameterTypeOverride[destField] = typeOverride;
            }

            mapper[split[0]] = destField;
            // For derivations the column is the first field, and its type comes from the fourth
            // field.
            if (destField.StartsWith("$"))
            {
                destField = split[0].Trim();
                mapper.DbColumnNames.Add(destField);
                // The same column named on several lines must give the same DbType and System type
                // each time, or creation fails.
                var dbType = (DbType)Enum.Parse(typeof(DbType), split[3]);
                if (!mapper.DbColumnTypes.TryGetValue(destField, out var existingDbType))
                {
                    mapper.DbColumnTypes.Add(destField, dbType);
                }
                else
                {
                    if (existingDbType != dbType)
                    {
                        throw new Exception("Mismatched DB column type for " + destField);
                    }
                }

                // The type name must resolve as a System type, for example "Double" becomes
                // System.Double; DbType names with no such type fail here.
                var systemType = Type.GetType("System." + split[3]);
                if (systemType == null)
                {
                    throw new Exception("Unable to create system type on line: " + line);
                }

                if (!mapper.SystemType.TryGetValue(destField, out var existingSystemType))
                {
                    mapper.SystemType.Add(destField, systemType);
                }
                else
                {
                    if (systemType != existingSystemType)
                    {
                        throw new Exception("Mismatched system type for " + destField);
                    }
                }
            }
            else if (split[0].StartsWith("@"))
            {
                mapper.DbColumnNames.Add(destField);
                var dbType = (DbType)Enum.Parse(typeof(DbType), split[3]);
                if (!mapper.DbColumnTypes.TryGetValue(destField, out var existingDbType))
                {
                    mapper.DbColumnTypes.Add(destField, dbType);
                }
                else
                {
                    if (existingDbType != dbType)
                    {
                        throw new Exception("Mismatched DB column type for " + destField);
                    }
                }

                var systemType = Type.GetType("System." + split[3]);
                if (systemType == null)
                {
                    throw new Exception("Unable to create system type on line: " + line);
                }

                if (!mapper.SystemType.TryGetValue(destField, out var existingSystemType))
                {
                    mapper.SystemType.Add(destField, systemType);
                }
                else
                {
                    if (systemType != existingSystemType)
                    {
                        throw new Exception("Mismatched system type for " + destField);
                    }
                }
            }
            else if (!destField.StartsWith("@"))
            {
                mapper.DbColumnNames.Add(destField);

                var dbType = (DbType)Enum.Parse(typeof(DbType), split[2]);
                if (!mapper.DbColumnTypes.TryGetValue(destField, out var existingDbType))
                {
                    mapper.DbColumnTypes.Add(destField, dbType);
                }
                else
                {
                    if (existingDbType != dbType)
                    {
                        throw new Exception("Mismatched DB column type for " + destField);
                    }
                }

                var typeName = "System." + split[2];
                var systemType = Type.GetType(typeName);
                if (systemType == null)
                {
                    throw new Exception("Unable to create system type on line: " + line + " - no such type as " + typeName);
                }

                if (!mapper.SystemType.TryGetValue(destField, out var existingSystemType))
                {
                    mapper.SystemType.Add(destField, systemType);
                }
                else
                {
                    if (systemType != existingSystemType)
                    {
                        throw new Exception("Mismatched system type for " + destField);
                    }
                }
            }
        }

        // A spec with no Table line is rejected.
        if (mapper.DestinationTable == null)
        {
            throw new Exception("Destination table not defined");
        }

        return mapper;
    }

    /// <summary>
    /// Retrives the raw field value (ie. no scaling, offsets etc applied).
    /// </summary>
    /// <param name="sourceField">The source field</param>
    /// <param name="sourceValue">The source value</param>
    /// <param name="type">The type</param>
    /// <returns>The raw field value</returns>
    public object GetFieldValue(string sourceField, object sourceValue, Type type = null)
    {
        // Throws KeyNotFoundException for a source field that has no "@" function line.
        var res = this._functionMap[sourceField].Invoke(null, new[] { sourceValue });
        var val = type != null ? Convert.ChangeType(res, type) : res;
        // NaN and infinite doubles or floats become null, so no such value reaches a column.
        return val is double resDouble ? double.IsNaN(resDouble) || double.IsInfinity(resDouble) ? (object)null : resDouble :
               val is float resFloat ? float.IsNaN(resFloat) || float.IsInfinity(resFloat) ? (object)null : resFloat : val;
    }

    private void CreateReverseLookup()
    {
        lock (this._reverseLookup)
        {
            foreach (var kv in this)
            {
                // Function and derivation entries are left out, so only plain mappings can be
                // looked up by column. Where two sources share a column, the last one wins.
                if (kv.Value.StartsWith("@") || kv.Value.StartsWith("$") || kv.Key.StartsWith("@") || kv.Key.StartsWith("$"))
                {
                    continue;
                }

                this._reverseLookup[kv.Value] = kv.Key;
            }
        }
    }

    /// <summary>
    /// Represents a field mapping derivation - converts a source field into a destination field
    /// </summary>
    [Serializable]
    private abstract class Derivation : IDerivation
    {
        /// <summary>
        /// Initialises a derivation to convert a source field to a destination field
        /// </summary>
        /// <param name="destFieldName">The destination field name</param>
        /// <param name="sourceFieldName">The source field name</param>
        public Derivation(string destFieldName, string sourceFieldName)
        {
            this.DestFieldName = destFieldName;
            this.SourceFieldName = sourceFieldName;
        }

        /// <summary>
        /// Gets or sets the destination field name
        /// </summary>
        public string DestFieldName { get; set; }

        /// <summary>
        /// Gets or sets the source field name
        /// </summary>
        public string SourceFieldName { get; set; }

        /// <summary>
        /// Derive a raw unscaled value from the input
        /// </summary>
        /// <param name="input">the input</param>
        /// <returns>The unscaled derived raw value</returns>
        public abstract object Derive(object input);
    }

    /// <summary>
    /// Derives a cos value (in degrees) of a source field
    /// </summary>
    [Serializable]
    private class CosDerivation : Derivation
    {
        /// <summary>
        /// Initialises a cos derivation to convert a source field to a destination field
        /// </summary>
        /// <param name="destFieldName">The destination field name</param>
        /// <param name="sourceFieldName">The source field name</param>
        public CosDerivation(string destFieldName, string sourceFieldName) : base(destFieldName, sourceFieldName)
        {
        }

        /// <summary>
        /// Derive a cos derived value from the input
        /// </summary>
        /// <param name="input">The input</param>
        /// <returns>The cos derived input</returns>
        public override object Derive(object input)
        {
            if (input is not double)
            {
                input = Convert.ChangeType(input, typeof(double));
            }

            // The input is in degrees: 60 gives cos(pi/3) = 0.5.
            return Math.Cos(Math.PI * (double)input / 180);
        }
    }

    /// <summary>
    /// Derives the invert of the input
    /// </summary>
    [Serializable]
    private class InvertDerivation : Derivation
    {
        /// <summary>
        /// Initialises an invert derivation to convert a source field to a destination field
        /// </summary>
        /// <param name="destFieldName">The destination field name</param>
        /// <param name="sourceFieldName">The source field name</param>
        public InvertDerivation(string destFieldName, string sourceFieldName) : base(destFieldName, sourceFieldName)
        {
        }

        /// <summary>
        /// Derive the invert of the input
        /// </summary>
        /// <param name="input">The input</param>
        /// <returns>The inverted input</returns>
        public override object Derive(object input)
        {
            if (input is not double)
            {
                input = Convert.ChangeType(input, typeof(double));
            }

            // Double division, so an input of 0 gives positive infinity rather than an exception;
            // 4 gives 0.25.
            return 1 / (double)input;
        }
    }

    /// <summary>
    /// Multiplies the input (which must be a decimal) by 10 (which is also a decimal)
    /// </summary>
    [Serializable]
    private class TimesTen : Derivation
    {
        /// <summary>
        /// Initialises a times ten derivation to convert a source field to a destination field
        /// </summary>
        /// <param name="destFieldName">The destination field name</param>
        /// <param name="sourceFieldName">The source field name</param>
        public TimesTen(string destFieldName, string sourceFieldName) : base(destFieldName, sourceFieldName)
        {
        }

        /// <summary>
        /// Times the input by 10, where both are decimals
        /// </summary>
        /// <param name="input">The input</param>
        /// <returns>The input times 10</returns>
        public override object Derive(object input)
        {
            if (input is not decimal)
            {
                input = Convert.ChangeType(input, typeof(decimal));
            }

            // Decimal arithmetic keeps the scale exact: 1.25 gives 12.50.
            return 10m * (decimal)input;
        }
    }

    [Serializable]
    private class TimestampToDateDerivation : Derivation
    {
        public TimestampToDateDerivation(string destFieldName, string sourceFieldName) : base(destFieldName, sourceFieldName)
        {
        }

        public override object Derive(object input)
        {
            if (input is not long)
            {
                input = Convert.ChangeType(input, typeof(long));
            }

            return DuoData.ConvertTimestamp((long)input);
        }
    }
}
