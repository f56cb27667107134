/*
 * Base for every node of the element tree. It keeps the raw tag Guid, the matching known tag
 * looked up once at construction (null when the tag is unknown), the physical type and the
 * record-buffer offset. Each subclass supplies the element kind and two text renderings, and all
 * of them share the static indent tables for the IEEE-style rendering.
 */
using PQDif.Tag;
using PQDif.Util;
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;

namespace PQDif.Physical;
/// <summary>
///     Approximately maps to [Element].
/// </summary>
public abstract class PQDifElement
{
    public static readonly string[] ElementIndents;

    public static readonly string[] ValueIndents;

    private const int NoIndents = 10;
    private int _bodyPosition = 0;
    private Guid _elementTag;
    private PQDifGuid _elementPQDifTag;

    private PQDifPhysicalType _physicalType;

    /// <summary>
    /// Builds each deeper level by prefixing "   |" to the previous one, so ElementIndents[2] is "
    /// |   +-" and ValueIndents[2] is "   |   |  "; indexes 0 to 9 exist.
    /// </summary>
    static PQDifElement()
    {
        ElementIndents = new string[NoIndents];
        ValueIndents = new string[NoIndents];

        ElementIndents[0] = "-";
        ElementIndents[1] = "   +-";

        ValueIndents[0] = "";
        ValueIndents[1] = "   |  ";

        var addStr = "   |";

        for (var i = 2; i < NoIndents; i++)
        {
            ElementIndents[i] = addStr + ElementIndents[i - 1];
            ValueIndents[i] = addStr + ValueIndents[i - 1];
        }
    }

    public PQDifElement(Guid elementTag, PQDifPhysicalType physicalType)
    {
        _elementTag = elementTag;
        // A null result here leaves ElementPQDifTag null, which TagName and the renderings handle
        // by showing a placeholder or empty text.
        _elementPQDifTag = Tag.PQDifTags.GetTag(elementTag);
        _physicalType = physicalType;
    }

    /// <summary>
    ///     The position where this Element is located in the record buffer.
    /// </summary>
    public int BodyPosition
    {
        get { return _bodyPosition; }
        set { _bodyPosition = value; }
    }

    public Guid ElementTag
    {
        get { return _elementTag; }
    }

    public PQDifGuid ElementPQDifTag
    {
        get { return _elementPQDifTag; }
    }

    public PQDifPhysicalType PhysicalType
    {
        get { return _physicalType; }
    }

    /// <summary>
    ///     Return the name of the tag, or "[Unknown Tag]" otherwise.
    /// </summary>
    protected string TagName
    {
        get
        {
            if (ElementPQDifTag != null)
            {
                return ElementPQDifTag.Name;
            }
            else
            {
                return "[Unknown Tag]";
            }
        }
    }

    public static void AddElement(List<PQDifElement> elements, PQDifElement element)
    {
        // A null element is skipped, so callers can pass optional children without checking first.
        if (element != null)
        {
            elements.Add(element);
        }
    }

    public abstract PQDifElementType ElementType { get; }

    public abstract string ToStringIEEE(int level = 0);

    public abstract string ToStringVerbose(int level = 0);
}
