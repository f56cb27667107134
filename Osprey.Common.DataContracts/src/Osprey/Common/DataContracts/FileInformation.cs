/*
 * Plain holder for a file system entry's full name, name, length and directory flag.
 */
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
