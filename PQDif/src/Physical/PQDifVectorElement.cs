/*
 * Holds, under one tag, either an array of boxed values or a single string for the one- and
 * two-byte character physical types. The constructor decides which field is filled: the string
 * constructor fills only the string, and the others fill only the array. Length, StringValue and
 * both renderings choose by physical type rather than by which field is set. Helpers turn the
 * values into a bracketed comma list and add vectors to an element list only when there is data.
 */
using PQDif.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Text;

namespace PQDif.Physical;

/// <summary>
///     A vector element can be used for simple lists of things, strings, dates or numbers (like csv files).
///     It can also be used for represing a single string value instead of using the scalar element.
/// </summary>
public class PQDifVectorElement : PQDifElement
{
    /// <summary>
    /// Null when built from a string; otherwise one slot per item, and a slot may hold null.
    /// </summary>
    private object[] _values;
    private string _stringValue;

    /// <summary>
    ///     Create a new vector of a certain no.
    /// </summary>
    public PQDifVectorElement(Guid elementTag, PQDifPhysicalType physicalType, int noElements) : base(elementTag, physicalType)
    {
        // Every slot starts as null until set through the indexer.
        _values = new object[noElements];
    }

    /// <summary>
    ///     Create a new vector holding the given values.
    /// </summary>
    public PQDifVectorElement(Guid elementTag, PQDifPhysicalType physicalType, object[] values) : base(elementTag, physicalType)
    {
        if (values == null)
        {
            throw new NullReferenceException($"Parameter [{nameof(values)}] may not be null.");
        }

        // The array is kept by reference, so writes through the indexer also show in the caller's
        // array.
        _values = values;
    }

    /// <summary>
    ///     Create a new vector with a string value (char type).
    /// </summary>
    public PQDifVectorElement(Guid elementTag, PQDifPhysicalType physicalType, string value) : base(elementTag, physicalType)
    {
        if (value == null)
        {
            throw new NullReferenceException($"Parameter [{nameof(value)}] may not be null.");
        }

        _stringValue = value;
    }

    public PQDifVectorElement(Guid elementTag, PQDifPhysicalType physicalType, List<object> values) : base(elementTag, physicalType)
    {
        if (values == null)
        {
            throw new NullReferenceException($"Parameter [{nameof(values)}] may not be null.");
        }

        // ToArray copies, so later changes to the list do not reach this vector.
        _values = values.ToArray();
    }

    public object[] Values
    {
        get { return _values; }
    }

    public override PQDifElementType ElementType
    {
        get { return PQDifElementType.ID_ELEMENT_TYPE_VECTOR; }
    }

    /// <summary>
    ///     Get the length of the element. This is either the length of the string, or the no. of
    ///     items in the vector's "vector".
    /// </summary>
    public int Length
    {
        get
        {
            if (PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR1 || PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR2)
            {
                if (_stringValue == null)
                {
                    return 1;
                }
                else
                {
                    // One more than the text length, so "abc" gives 4 and an unset string gives 1.
                    return _stringValue.Length + 1;
                }
            }
            else
            {
                return _values.Length;
            }
        }
    }

    public object this[int index]
    {
        get { return _values[index]; }
        set { _values[index] = value; }
    }

    public string StringValue
    {
        get
        {
            if (PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR1 || PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR2)
            {
                return _stringValue;
            }

            // Non-character vectors ignore _stringValue and rebuild the text from the values on
            // each call, so the setter below only changes the result for character types.
            return GetCSV(_values);
        }
        set { _stringValue = value; }
    }

    public T GetValue<T>(int index)
    {
        if (_values[index] == null)
        {
            return default(T);
        }

        // Exact unboxing cast as in the scalar element; a null slot gives default(T).
        return (T)_values[index];
    }

    /// <summary>
    /// Produces "[", the items joined by commas with no spaces, then "]": [1, null, 3] gives
    /// "[1,,3]", an empty sequence gives "[]" and a null sequence gives an empty string.
    /// </summary>
    public static string GetCSV<T>(IEnumerable<T> values)
    {
        if (values == null)
        {
            return "";
        }

        var stringValue = new StringBuilder();

        stringValue.Append("[");

        var i = 0;
        foreach (var val in values)
        {
            if (i > 0)
            {
                stringValue.Append(",");
            }

            var vals = "";
            if (val == null)
            {
                vals = "";
            }
            else if (val.GetType() == typeof(DateTime))
            {
                // Dates use a fixed zero-padded 24-hour form with six fraction digits, the same as
                // the scalar verbose rendering.
                vals = ((DateTime)(object)val).ToString("yyyy-MM-dd HH:mm:ss.ffffff");
            }
            else
            {
                vals = val.ToString();
            }

            stringValue.AppendFormat("{0}", vals);
            i++;
        }

        stringValue.Append("]");

        return stringValue.ToString();
    }

    public static void AddElement<T>(List<PQDifElement> elements, PQDifGuid elementTag, PQDifPhysicalType physicalType, T[] values)
    {
        if (values != null)
        {
            // Boxes each item into a new object array, so the vector does not share the caller's
            // array; a null array adds nothing.
            var valuesObj = Array.ConvertAll(values, item => (object)item);
            elements.Add((PQDifElement)new PQDifVectorElement(elementTag.Guid, physicalType, valuesObj));
        }
    }

    public static void AddElement(List<PQDifElement> elements, PQDifGuid elementTag, string s)
    {
        if (s != null)
        {
            // Strings are always stored as CHAR1; a null string adds nothing.
            elements.Add(new PQDifVectorElement(elementTag.Guid, PQDifPhysicalType.ID_PHYS_TYPE_CHAR1, s));
        }
    }

    public override string ToString()
    {
        return $"{TagName}={StringValue}";
    }

    public override string ToStringIEEE(int level = 0)
    {
        var returnStr = new StringBuilder();

        // For character vectors the count in brackets includes the extra one from the Length
        // property.
        returnStr.AppendLine($"{ElementIndents[level]}Vector -- tag: {TagName} (type: {PhysicalType.ToString().Replace("ID_PHYS_TYPE_", "")}) [ {Length} ]");
        returnStr.Append($"{ValueIndents[level]}");

        if (PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR1 || PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR2)
        {
            returnStr.Append("value: '" + StringValue + "'");
        }
        else
        {
            returnStr.Append("values: ");

            for (var i = 0; i < _values.Length; i++)
            {
                if (i > 0)
                {
                    returnStr.Append(", ");
                }

                // Unlike GetCSV, this joins with ", ", has no brackets and uses each value's
                // default ToString, dates included.
                returnStr.AppendFormat("{0}", _values[i] == null ? "" : _values[i].ToString());
            }
        }

        returnStr.AppendLine();

        return returnStr.ToString();
    }

    public override string ToStringVerbose(int level = 0)
    {
        var returnStr = new StringBuilder();

        var valueString = StringValue;

        // Only character text is quoted; other vectors show the bracketed list from GetCSV.
        if (PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR1 || PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_CHAR2)
        {
            valueString = "'" + valueString + "'";
        }

        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.PlusIndents[level]}Vector");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}BodyPosition    = {BodyPosition}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}ElementTag      = {(ElementTag == Guid.Empty ? "" : ElementTag.ToString())}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}ElementPQDifTag = {(ElementPQDifTag == null ? "" : ElementPQDifTag.Name)}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}ElementType     = {ElementType.ToString()}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}PhysicalType    = {PhysicalType.ToString()}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}Value           = {valueString}");

        return returnStr.ToString();
    }
}
