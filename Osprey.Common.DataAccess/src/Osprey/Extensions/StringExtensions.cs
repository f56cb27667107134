namespace Osprey.Extensions
{
    /// <summary>
    /// String helpers the DAL's SQL building uses.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// string.Format with the invariant culture, so numbers written into SQL text keep '.' as
        /// the decimal separator whatever the server's culture.
        /// </summary>
        public static string FormatString(this string format, params object[] args)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args);
        }
    }
}
