/*
 * Holds shared package identifiers and the installer bitness, which the bootstrapper sets at
 * startup from the engine's Platform variable.
 */
using Osprey.Common;

namespace Osprey.Bootstrapper.UI
{
    public class Constants
    {
        public const string FirebirdPackageId_x86 = "FirebirdDB_x86";
        public const string FirebirdPackageId_x64 = "FirebirdDB_x64";
        public const string ElveTecInstallationPackage = "ElveTecInstallationPackage";

        public static string InstallerBitness = "";
    }
}
