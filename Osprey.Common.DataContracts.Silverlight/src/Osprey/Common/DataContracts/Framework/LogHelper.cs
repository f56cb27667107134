/*
 * Writes a warning message to console output with nothing added to it.
 */
using System.Diagnostics.CodeAnalysis;
using System;


namespace Osprey.Common.DataContracts.Framework
{
    public static class LogHelper
    {
        public static void LogWarning(string message)
        {
            Console.WriteLine(message);
        }
    }
}
