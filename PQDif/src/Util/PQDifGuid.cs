using PQDif.Physical;

namespace PQDif.Util;

/// <summary>
/// A tag or tag option of the standard: its GUID together with the name, element and physical type,
/// the array flag, a comment and, for option-coded tags, the enum that names the values.
/// Two instances are equal when their GUIDs are; a plain Guid compares equal to the instance holding it.
/// </summary>
public sealed class PQDifGuid : IEquatable<PQDifGuid>
{
    public static readonly PQDifGuid Empty = new PQDifGuid(Guid.Empty, "", PQDifElementType.ID_ELEMENT_TYPE_NONE,
        PQDifPhysicalType.ID_PHYS_TYPE_NONE, false, "");

    public PQDifGuid(Guid guid, string name, PQDifElementType elementType, PQDifPhysicalType physicalType,
        bool isArray, string comment, Type optionsEnumType = null)
    {
        Guid = guid;
        Name = name;
        ElementType = elementType;
        PhysicalType = physicalType;
        IsArray = isArray;
        Comment = comment;
        OptionsEnumType = optionsEnumType;
    }

    public Guid Guid { get; }
    public string Name { get; }
    public PQDifElementType ElementType { get; }
    public PQDifPhysicalType PhysicalType { get; }
    public bool IsArray { get; }
    public string Comment { get; }

    /// <summary>The enum naming the values of an option-coded scalar tag, or null.</summary>
    public Type OptionsEnumType { get; }

    public bool Equals(PQDifGuid other) => other is not null && Guid.Equals(other.Guid);

    public override bool Equals(object obj) => obj switch
    {
        PQDifGuid tag => Equals(tag),
        Guid guid => Guid.Equals(guid),
        _ => false
    };

    public override int GetHashCode() => Guid.GetHashCode();

    public static bool operator ==(PQDifGuid left, PQDifGuid right) =>
        left is null ? right is null : left.Equals(right);

    public static bool operator !=(PQDifGuid left, PQDifGuid right) => !(left == right);

    public override string ToString() => Name;
}
