/*
 * Stores meter point rows column-wise, one array per field, with index i across all arrays forming
 * row i, and writes them as separated-value text. WriteCsvHeader emits the column titles once,
 * then WriteToCsv writes one line per row, passing the free-text name and description through
 * CsvField. The row count comes from MeterPointID.Length, so every other written array must be at
 * least that long.
 */
#pragma warning disable 1591
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Serialization;

namespace Osprey.Common.DataContracts
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "InvertIf")]
    [SuppressMessage("ReSharper", "CheckNamespace")]
    [Serializable]
    public class MeterPointsMeterTable
    {
        public int[] MeterPointID;
        public string[] MeterPointName;
        public string[] Description;
        public int[] TopologyID;
        public int[] SupplyFrequency;
        public int[] VoltageLevel;
        public DateTime[] Timestamp;

        /// <summary>
        /// Leaves every column null, so the arrays must be assigned before WriteToCsv, which reads
        /// MeterPointID.Length first.
        /// </summary>
        [Obsolete("Do not use - public only for serialization")]
        public MeterPointsMeterTable() { }

        public MeterPointsMeterTable(int numRows)
        {
            MeterPointID = new int[numRows];
            MeterPointName = new string[numRows];
            Description = new string[numRows];
            TopologyID = new int[numRows];
            SupplyFrequency = new int[numRows];
            VoltageLevel = new int[numRows];
            Timestamp = new DateTime[numRows];
        }

        /// <summary>
        /// The titles follow the order of the fields written by WriteToCsv, so the two methods must
        /// be changed together.
        /// </summary>
        public static void WriteCsvHeader(StreamWriter writer, string separator)
        {
            writer.WriteLine($"Meter Point ID" +
                             $"{separator}Meter Point Name" +
                             $"{separator}Description" +
                             $"{separator}Topology" +
                             $"{separator}Supply Frequency" +
                             $"{separator}Timestamp");
        }
        public void WriteToCsv(StreamWriter writer, string separator)
        {
            for (var i = 0; i < MeterPointID.Length; i++)
            {
                // TopologyID is printed as its MeterPointTopologyEnum name, or as plain digits if
                // no member matches. Timestamp is formatted with the current culture. A name or
                // description holding the separator, a quote or a line break is quoted.
                writer.WriteLine($"{MeterPointID[i]}" +
                                 $"{separator}{CsvField(MeterPointName[i], separator)}" +
                                 $"{separator}{CsvField(Description[i], separator)}" +
                                 $"{separator}{(MeterPointTopologyEnum)TopologyID[i]}" +
                                 $"{separator}{SupplyFrequency[i]}" +
                                 $"{separator}{Timestamp[i]}");
            }
        }

        /// <summary>
        /// Returns null, or a value holding no separator character, quote, CR or LF, unchanged;
        /// otherwise wraps it in quotes and doubles inner quotes, so a"b with separator ";" becomes
        /// "a""b". Each character of a multi-character separator triggers quoting on its own.
        /// </summary>
        internal static string CsvField(string value, string separator)
        {
            if (value == null || value.IndexOfAny((separator + "\"\r\n").ToCharArray()) < 0)
            {
                return value;
            }

            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
