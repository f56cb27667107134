/*
 * Groups constant strings used as resource names; ValidationStrings is the only one.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client
{
    public static class Constants
    {
        public static class ResourceNames
        {
            public const string ValidationStrings = "ValidationStrings";
        }
    }
}
