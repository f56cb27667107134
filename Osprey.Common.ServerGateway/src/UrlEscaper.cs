/*
 * Escapes a value by replacing one looked-up text with another. It also joins an array of values,
 * each wrapped in that same searched text, with a looked-up separator.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Escapes single values and joins lists of escaped, delimited values.
/// </summary>
internal sealed class UrlEscaper
{
    public UrlEscaper()
    {
    }

    public static string EscapeSegment(string value)
    {
        return value.Replace(ObfuscatedStrings.LookupString(-980082440), ObfuscatedStrings.LookupString(-980082496));
    }

    public static string EscapeSegments(string[] values)
    {
        // A null or empty array returns the same text EscapeSegment substitutes in, not an empty
        // string.
        if (values == null || values.Length == 0)
        {
            return ObfuscatedStrings.LookupString(-980082496);
        }

        string result = string.Empty;
        foreach (string value in values)
        {
            // The separator goes only before the second and later items, so three values get two
            // separators.
            if (result.Length > 0)
            {
                result += ObfuscatedStrings.LookupString(-980082473);
            }
            result = result + ObfuscatedStrings.LookupString(-980082440) + EscapeSegment(value) + ObfuscatedStrings.LookupString(-980082440);
        }
        return result;
    }

    public static string EscapeSegmentsEnumerable(IEnumerable<string> values)
    {
        // A null sequence throws from ToArray.
        return EscapeSegments(values.ToArray());
    }
}
