using System;
using System.Linq;

namespace Osprey.Common.Data
{
    class StringSanitation
    {
        /// <summary>
        /// Public method sanitize the strings input
        /// </summary>
        public static string Clean(string s)
        {
            return s.Replace("'", "''");
        }

        /// <summary>
        /// converts an array of strings to a list to return to the database
        /// </summary>
        public static string CleanToList(string[] strings)
        {
            // Returns an empty quoted value rather than an empty string, so the text dropped into
            // the query is never blank.
            if (strings == null || strings.Length == 0)
                return "''";
            string o = "";
            foreach (var s in strings)
            {
                // The separator goes only between items, so {"a", "O'Neil"} gives 'a', 'O''Neil'.
                if (o.Length > 0)
                    o += ", ";
                o = o + "'" + Clean(s) + "'";
            }
            return o;
        }

        /// <summary>
        /// converts an Enumerable of strings to a list to return to the database.
        /// </summary>
        public static string CleanToList(System.Collections.Generic.IEnumerable<String> strings)
        {
            // A null sequence throws here instead of reaching the empty-value case.
            return CleanToList(strings.ToArray());
        }
    }
}
