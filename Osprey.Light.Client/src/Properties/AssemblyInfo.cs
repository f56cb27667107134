using System.Reflection;

// The client's four-part file version, shown in its title: the product version the server reports, build 0.
[assembly: AssemblyFileVersion(Osprey.Common.DataContracts.Constants.VersionString + ".0")]
