/// <summary>
/// The table of hidden strings UrlEscaper names by number. The strings themselves are not in the
/// repository (and are not decoded), so a lookup fails with the number it was asked for.
/// </summary>
internal static class ObfuscatedStrings
{
    public static string LookupString(int id)
    {
        throw new System.NotSupportedException($"Hidden string {id} is not in the repository.");
    }
}
