/*
 * Plain data holder with settable properties: two names, a length and a directory flag.
 */
using System.ServiceModel;

namespace Osprey.Common.DataContracts
{
    public class FileInformation
    {
        public string FullName { get; set; }
        public string Name { get; set; }
        public long Length { get; set; }
        public bool IsDirectory { get; set; }
    }
}
