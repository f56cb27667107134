/*
 * Provides the base for logical PQDIF records: it holds the physical record and collection a
 * logical record was built from, and it builds the indentation prefixes that the ToStringVerbose
 * overrides shown here use to print nested records.
 */
using PQDif.Physical;

namespace PQDif.Logical;

/// <summary>
/// Base Class
/// </summary>
public abstract class PQDifLogicalBase
{
    private const int NoIndents = 20;

    public static readonly string[] MinusIndents;
    public static readonly string[] PlusIndents;

    #region Constructors

    /// <summary>
    /// Fills 20 prefixes; entry i is 4·i spaces followed by "- " or "+ ", so MinusIndents[2] is
    /// eight spaces then "- ", and a level of 20 or more throws IndexOutOfRangeException.
    /// </summary>
    static PQDifLogicalBase()
    {
        MinusIndents = new string[NoIndents];
        PlusIndents = new string[NoIndents];

        MinusIndents[0] = "- ";
        PlusIndents[0] = "+ ";

        string plain = "    ";
        for (int i = 1; i < NoIndents; i++)
        {
            MinusIndents[i] = plain + MinusIndents[i - 1];
            PlusIndents[i] = plain + PlusIndents[i - 1];
        }
    }

    public PQDifLogicalBase()
    { }

    public PQDifLogicalBase(PQDifRecord record, PQDifCollectionElement collection)
    {
        Record = record;
        Collection = collection;
    }

    #endregion Constructors

    public PQDifRecord Record { get; set; }

    public PQDifCollectionElement Collection { get; set; }

    public abstract string ToStringVerbose(int level);
}
