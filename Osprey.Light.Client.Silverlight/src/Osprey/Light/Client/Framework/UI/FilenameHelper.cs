/*
 * Replaces each of the characters < > : " / \ | ? * with a space, so the length never changes; for
 * example, a:b?c becomes "a b c". A null argument throws.
 */
namespace Osprey.Light.Client.Framework.UI
{
    public static class FilenameHelper
    {
        public static string SanitiseFilename(string filename)
        {
            var filteredName = filename
                .Replace("<", " ").Replace(">", " ")
                .Replace(":", " ").Replace("\"", " ")
                .Replace("/", " ").Replace("\\", " ")
                .Replace("|", " ").Replace("?", " ")
                .Replace("*", " ");

            return filteredName;
        }
    }
}
