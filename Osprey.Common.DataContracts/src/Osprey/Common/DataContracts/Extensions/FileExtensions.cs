/*
 * Deletes entries in a path's folder whose names are that file name followed by a wildcard,
 * ignoring any failure on a single entry.
 */
using System.IO;


namespace Osprey.Common.DataContracts.Extensions
{
    public static class FileExtensions
    {

        public static void Delete(string filename, string wildcard)
        {
            var dir = Path.GetDirectoryName(filename);
            wildcard = Path.GetFileName(filename) + wildcard;

            Directory.GetFileSystemEntries(dir, wildcard).ForEach(x => { try { File.Delete(x); } catch { } });
        }
    }
}
