using System.IO;

namespace Osprey.Common.DataContracts
{
    using System;

    [Serializable]
    public class MeterPointsMeterTable
    {
        /// <summary>
        /// Primary key
        /// </summary>
        public int[] MeterPointID;

        /// <summary>
        /// User-friendly name
        /// </summary>
        public string[] MeterPointName;

        /// <summary>
        /// User-friendly description
        /// </summary>
        public string[] Description;

        /// <summary>
        /// Refers to a row in MeterPointTopology
        /// </summary>
        public int[] TopologyID;

        /// <summary>
        /// Supply frequency at the MeterPoint.
        /// </summary>
        public int[] SupplyFrequency;

        /// <summary>
        /// Nominal supply voltage at the MeterPoint.
        /// </summary>
        public int[] VoltageLevel;

        /// <summary>
        /// Last date table was changed
        /// </summary>
        public DateTime[] Timestamp;

        public static void WriteCsvHeader(StreamWriter writer)
        {
            // Six columns, in the order WriteToCsv writes them. VoltageLevel is not part of the
            // export.
            writer.WriteLine("Meter Point ID,Meter Point Name,Description,Topology,Supply Frequency,Timestamp");
        }

        private MeterPointsMeterTable()
        {
        }

        private static string CsvField(string value)
        {
            if (value == null || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return value;
            }

            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Parallel column arrays of numRows entries. WriteToCsv indexes every column by
        /// MeterPointID's length, so no column may be shorter.
        /// </summary>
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
        /// Writes the CSV.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void WriteToCsv(StreamWriter writer)
        {
            for (var i = 0; i < MeterPointID.Length; i++)
            {
                // Text fields are quoted when they hold a comma, quote or line break, and the
                // topology is written by its enum name, not its numeric id.
                writer.WriteLine("{0},{1},{2},{3},{4},{5}",
                                 MeterPointID[i],
                                 CsvField(MeterPointName[i]),
                                 CsvField(Description[i]),
                                 (MeterPointTopologyEnum) TopologyID[i],
                                 SupplyFrequency[i],
                                 Timestamp[i]);
            }
        }
    }
}
