/*
 * Escapes text for single-quoted literals by doubling each single quote, and joins arrays or
 * sequences into comma-separated quoted items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Osprey.Common.Data
{
    class StringSanitation
    {
        public static string Clean(string s)
        {
            return s.Replace("'", "''");
        }

        public static string CleanToList(string[] strings)
        {
            // A null or empty array yields one empty quoted literal, so the result is never an
            // empty string.
            if (strings == null || strings.Length == 0)
                return "''";
            string list = "";
            foreach (string s in strings)
            {
                if (list.Length > 0)
                    list += ", ";
                // For example, { "it's", "a" } becomes 'it''s', 'a'.
                list += "'" + Clean(s) + "'";
            }
            return list;
        }

        public static string CleanToList(IEnumerable<string> strings)
        {
            return CleanToList(strings.ToArray());
        }
    }
}
