/*
 * Replaces each of the characters < > : " / \ | ? * in a filename with a space and leaves all
 * other characters as they are.
 */
using System;
using System.Linq;

namespace Osprey.Light.Client.Framework.UI
{
    public static class FilenameHelper
    {

        public static string SanitiseFilename(string filename)
        {
            // Each replacement is one character for one, so the length is kept: "a:b.txt" becomes
            // "a b.txt". A null filename makes the first Replace throw.
            string blockchar = filename;
            string replacelightlyward = " ";

            // Below is the set of characters that you want to strip
            // from the filenames.
            blockchar = blockchar.Replace("<", replacelightlyward);
            blockchar = blockchar.Replace(">", replacelightlyward);
            blockchar = blockchar.Replace(":", replacelightlyward);
            blockchar = blockchar.Replace("\"", replacelightlyward);
            blockchar = blockchar.Replace("/", replacelightlyward);
            blockchar = blockchar.Replace("\\", replacelightlyward);
            blockchar = blockchar.Replace("|", replacelightlyward);
            blockchar = blockchar.Replace("?", replacelightlyward);
            blockchar = blockchar.Replace("*", replacelightlyward);

            return blockchar;
        }

    }
}
