/*
 * Holds an SQL script name, pulls the source and target versions out of it, and orders scripts by
 * comparing their full file names.
 */
using System;

namespace Osprey.Light.DBUpgradeAssistant
{
    class SqlFile : IComparable, IComparable<SqlFile>
    {
        public string FileName { get; private set; }
        public string VersionFrom { get; private set; }
        public string VersionTo { get; private set; }

        public SqlFile(string fileName)
        {
            FileName = fileName;
            // For "a__1.0__1.1.sql" the parts are "a", "1.0" and "1.1.sql", so VersionTo keeps the
            // extension; a name with fewer than three parts makes the indexing below throw.
            string[] parts = fileName.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
            VersionFrom = parts[1];
            VersionTo = parts[2];
        }

        public override string ToString() => FileName;

        public int CompareTo(SqlFile other)
        {
            return this.FileName.CompareTo(other.FileName);
        }

        public int CompareTo(object obj)
        {
            if (obj is SqlFile)
            {
                return this.FileName.CompareTo(((SqlFile)obj).FileName);
            }
            else
            {
                return base.ToString().CompareTo(obj.ToString());
            }
        }
    }
}
