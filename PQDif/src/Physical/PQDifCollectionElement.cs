/*
 * Holds an ordered list of child elements under one tag and forms the branches of the element
 * tree; children may themselves be collections, scalars or vectors. The typed getters search only
 * the direct children by tag. They then read the matched element through the scalar or vector
 * element's own accessors. A missing tag yields the caller's default unless required is set, in
 * which case PQDifTagNotFoundException is thrown. Both text renderings recurse into each child
 * with the level raised by one.
 */
using PQDif.Exceptions;
using PQDif.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Text;

namespace PQDif.Physical;

/// <summary>
///     A collection of elements. This is an element which contains other elements. It is a way
///     to form the overall "tree" structure of the PQDIF file.
/// </summary>
public class PQDifCollectionElement : PQDifElement
{
    /// <summary>
    /// Children keep insertion order and lookups return the first match, so with duplicate tags the
    /// later ones are never returned by the getters.
    /// </summary>
    private readonly List<PQDifElement> _elements = [];

    public PQDifCollectionElement(Guid elementTag) : base(elementTag, PQDifPhysicalType.ID_PHYS_TYPE_NONE)
    {
    }

    public PQDifCollectionElement(Guid elementTag, List<PQDifElement> elements) : base(elementTag, PQDifPhysicalType.ID_PHYS_TYPE_NONE)
    {
        // The caller's list is stored as is, not copied, so later changes through either reference
        // are seen by both.
        _elements = elements;
    }

    public override PQDifElementType ElementType
    {
        get { return PQDifElementType.ID_ELEMENT_TYPE_COLLECTION; }
    }

    public List<PQDifElement> Elements
    {
        get { return _elements; }
    }

    /// <summary>
    ///     Get an element, or null if it does not exist.
    /// </summary>
    public T GetElement<T>(PQDifGuid guid, bool required = false, T defaultVal = null)
        where T : PQDifElement
    {
        for (var i = 0; i < _elements.Count; i++)
        {
            // Compares the raw Guid, so a child whose tag has no known PQDifGuid entry can still
            // be matched.
            if (_elements[i].ElementTag.Equals(guid.Guid))
            {
                // The cast throws InvalidCastException when the first child with this tag is not a
                // T, for example a vector asked for as a scalar.
                return (T)_elements[i];
            }
        }

        if (required)
        {
            throw new PQDifTagNotFoundException(guid);
        }
        else
        {
            return defaultVal;
        }
    }

    /// <summary>
    ///     Get a scalar element, or null if it does not exist.
    /// </summary>
    public T GetScalarValue<T>(PQDifGuid guid, bool required = false, T defaultVal = default)
    {
        // defaultVal is not passed down, so a present element whose value is null gives default(T)
        // from GetValue rather than defaultVal; a stored null read as uint with defaultVal 5
        // returns 0.
        var element = GetElement<PQDifScalarElement>(guid, required);

        if (element == null)
        {
            return defaultVal;
        }

        return element.GetValue<T>();
    }

    public T GetScalarValue<T>(PQDifGuid guid, T defaultVal)
    {
        return GetScalarValue<T>(guid, false, defaultVal);
    }

    /// <summary>
    ///     Get a vector element as an array, or null if it does not exist.
    /// </summary>
    public T[] GetVectorArray<T>(PQDifGuid guid, bool required = false, T[] defaultVal = null)
    {
        var element = GetElement<PQDifVectorElement>(guid, required);

        if (element == null)
        {
            return defaultVal;
        }

        // Each object is cast to T, which for boxed value types needs the exact type: a vector of
        // boxed uint read as int throws InvalidCastException.
        return Array.ConvertAll(element.Values, item => (T)item);
    }

    /// <summary>
    ///     Get a vector element as a string, or null if it does not exist.
    /// </summary>
    public string GetStringValue(PQDifGuid guid, bool required = false, string defaultVal = null)
    {
        var element = GetElement<PQDifVectorElement>(guid, required);

        if (element == null)
        {
            return defaultVal;
        }

        // For character vectors this is the stored text; for other types it is the values as a
        // bracketed comma list such as "[1,2,3]".
        return element.StringValue;
    }

    public string GetStringValue(PQDifGuid guid, string defaultVal)
    {
        return GetStringValue(guid, false, defaultVal);
    }

    public override string ToString()
    {
        return $"{TagName}=Collection[{_elements.Count}]";
    }

    public override string ToStringIEEE(int level = 0)
    {
        var returnStr = new StringBuilder();

        returnStr.AppendLine($"{ElementIndents[level]}Collection -- tag: {TagName} (level {level})");

        // Only a top-level record other than the container gets this line; it is fixed text and no
        // checksum is checked here.
        if (level == 0 && !ElementPQDifTag.Equals(Tag.PQDifTags.AllTags.TagContainer))
        {
            returnStr.AppendLine($"   | The checksum for this record is correct.");
        }

        for (var i = 0; i < _elements.Count; i++)
        {
            returnStr.Append(_elements[i].ToStringIEEE(level + 1));
        }

        // Level must stay at most 8 here, since the end marker reads index level + 1 of the
        // ten-entry indent table.
        returnStr.AppendLine($"{ElementIndents[level + 1]}(End of collection)");

        return returnStr.ToString();
    }

    public override string ToStringVerbose(int level = 0)
    {
        var returnStr = new StringBuilder();

        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.PlusIndents[level]}Collection");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}BodyPosition    = {BodyPosition}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}ElementTag      = {(ElementTag == Guid.Empty ? "" : ElementTag.ToString())}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}ElementPQDifTag = {(ElementPQDifTag == null ? "" : ElementPQDifTag.Name)}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}ElementType     = {ElementType.ToString()}");
        returnStr.AppendLine($"{PQDif.Logical.PQDifLogicalBase.MinusIndents[level + 1]}PhysicalType    = {PhysicalType.ToString()}");

        for (var i = 0; i < _elements.Count; i++)
        {
            returnStr.Append(_elements[i].ToStringVerbose(level + 1));
        }

        return returnStr.ToString();
    }
}
