/*
 * Holds a single value under a tag and turns it into text. The value is kept as a boxed object
 * whose runtime type must match what readers ask for, since GetValue and the rendering both cast
 * it directly. The IEEE rendering picks a format by physical type. For GUID values, or for tags
 * with an options enum, it also appends the option names the value maps to.
 */
using PQDif.Exceptions;
using PQDif.Tag;
using PQDif.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Text;

namespace PQDif.Physical;

/// <summary>
///     A scalar element, just a single value, of integer, double or string type.
/// </summary>
public class PQDifScalarElement : PQDifElement
{
    /// <summary>
    /// Stored as given; for GUID-typed scalars it must be a System.Guid, because the IEEE rendering
    /// casts it with (Guid).
    /// </summary>
    private object _value;

    public PQDifScalarElement(Guid elementTag, PQDifPhysicalType physicalType, object value = null) : base(elementTag, physicalType)
    {
        _value = value;
    }

    public PQDifScalarElement(PQDifGuid elementTag, PQDifPhysicalType physicalType, object value = null) : base(elementTag.Guid, physicalType)
    {
        _value = value;
    }


    public override PQDifElementType ElementType
    {
        get { return PQDifElementType.ID_ELEMENT_TYPE_SCALAR; }
    }

    public object Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public T GetValue<T>()
    {
        if (_value == null)
        {
            return default(T);
        }

        // An unboxing cast, so T must be exactly the stored type: a boxed int read as uint throws
        // InvalidCastException.
        return (T)_value;
    }

    public static void AddElement(List<PQDifElement> elements, PQDifGuid elementTag, PQDifPhysicalType physicalType, object value)
    {
        if (value != null)
        {
            // A PQDifGuid is unwrapped to its Guid so the stored value matches what the GUID
            // rendering casts to; a null value adds nothing.
            if (value is PQDifGuid)
            {
                elements.Add((PQDifElement)new PQDifScalarElement(elementTag.Guid, physicalType, ((PQDifGuid)value).Guid));
            }
            else
            {
                elements.Add(new PQDifScalarElement(elementTag.Guid, physicalType, value));
            }
        }
    }

    public override string ToString()
    {
        string value = "";

        if (_value != null)
        {
            value = _value.ToString();
        }

        return $"{TagName}={value} ({PhysicalType.ToString().Replace("ID_PHYS_TYPE_", "")})";
    }

    public override string ToStringIEEE(int level = 0)
    {
        var returnStr = new StringBuilder();

        returnStr.AppendLine($"{ElementIndents[level]}Scalar -- tag: {TagName} (type: {PhysicalType.ToString().Replace("ID_PHYS_TYPE_", "")})");

        if (PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF)
        {
            // Month, day and time fields have no leading zeros, and trailing zeros of the fraction
            // are removed.
            returnStr.Append($"{ValueIndents[level]}value: {((DateTime)_value).ToString("M/d/yyyy H:m:s.FFFFFFF")}");
        }
        else if (PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_GUID)
        {
            var guidText = _value.ToString();
            // Keeps the first 23 characters of the hyphenated form, skips the hyphen at index 23
            // and appends the next four digits, so 27 characters are shown and the last eight hex
            // digits are left out.
            guidText = guidText.Substring(0, 23) + guidText.Substring(24, 4);
            returnStr.Append($"{ValueIndents[level]}value: {{{guidText}}}");
        }
        else if (PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN1 ||
                 PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN2 ||
                 PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_BOOLEAN4)
        {
            returnStr.Append($"{ValueIndents[level]}value: '{_value.ToString().ToUpper()}'");
        }
        else if (PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_REAL4 || PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_REAL8)
        {
            // Real values show six decimals, so 1.5 appears as 1.500000.
            returnStr.Append($"{ValueIndents[level]}value: {_value:0.000000}");
        }
        else
        {
            returnStr.Append($"{ValueIndents[level]}value: {_value}");
        }

        if (PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_GUID)
        {
            var optionsReference = PQDifTagOptions.GetGuid((Guid)_value);
            if (optionsReference != null)
            {
                returnStr.Append($" - {optionsReference.Name}");
            }
        }
        else
        {
            if (ElementPQDifTag != null && ElementPQDifTag.OptionsEnumType != null)
            {
                // The value must be a boxed uint here, since GetValue<uint> does an exact unboxing
                // cast.
                var value = (int)GetValue<uint>();

                var optionsList = new List<string>();

                if (ElementPQDifTag.OptionsEnumType.IsDefined(typeof(FlagsAttribute), false))
                {
                    // Tests each power of two up to the highest set bit. For value 5 it checks 1,
                    // 2, 4 and 8 (8 < 10) and keeps the names for 1 and 4, joined by " | ". With
                    // value 0 the loop does not run and only " - " is written.
                    for (var i = 1; i < value * 2; i *= 2)
                    {
                        if ((value & i) == i)
                        {
                            var optionText = ElementPQDifTag.OptionsEnumType.GetEnumName(i);
                            optionsList.Add(optionText);
                        }
                    }
                }
                else
                {
                    // GetEnumName returns null when no member has this value, and appending null
                    // adds no text.
                    var optionText = ElementPQDifTag.OptionsEnumType.GetEnumName(value);
                    optionsList.Add(optionText);
                }

                returnStr.Append(" - ");
                for (var i = 0; i < optionsList.Count; i++)
                {
                    if (i > 0)
                    {
                        returnStr.Append(" | ");
                    }

                    returnStr.Append(optionsList[i]);
                }
            }
        }

        returnStr.AppendLine();

        return returnStr.ToString();
    }

    public override string ToStringVerbose(int level = 0)
    {
        string value;
        if (PhysicalType == PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF)
        {
            var dateValue = (DateTime)Value;
            // A different format from the IEEE rendering: zero-padded, 24-hour and always six
            // fraction digits.
            value = dateValue.ToString("yyyy-MM-dd HH:mm:ss.ffffff");
        }
        else
        {
            value = Value.ToString();
        }

        var returnStr = new StringBuilder();

        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.PlusIndents[level]}Scalar");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}BodyPosition    = {BodyPosition}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}ElementTag      = {(ElementTag == Guid.Empty ? "" : ElementTag.ToString())}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}ElementPQDifTag = {(ElementPQDifTag == null ? "" : ElementPQDifTag.Name)}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}ElementType     = {ElementType.ToString()}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}PhysicalType    = {PhysicalType.ToString()}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}Value           = {value}");

        return returnStr.ToString();
    }
}
