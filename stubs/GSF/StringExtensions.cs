// Stand-in for GSF's StringExtensions (GSF.StringExtensions): the one member the code calls, ToUnsecureString.
using System.Runtime.InteropServices;
using System.Security;

namespace GSF;

public static class StringExtensions
{
    /// <summary>
    /// The plain text of a SecureString (null for null).
    /// </summary>
    public static string ToUnsecureString(this SecureString value)
    {
        if (value == null)
            return null;

        var pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
        try
        {
            return Marshal.PtrToStringUni(pointer);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(pointer);
        }
    }
}
