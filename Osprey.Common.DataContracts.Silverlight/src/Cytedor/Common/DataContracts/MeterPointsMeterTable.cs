using System;
using System.IO;

namespace Osprey.Common.DataContracts
{
    #region MeterPointsMeterTable

    /// <summary>
    /// Represents a table with the following specifications:
    ///     Name: MeterMeterPoints
    ///     Timestamp: Indicates the last time this configuration was updated
    ///     Columns: MeterPointID, MeterPointName, Description, TopologyID, SupplyFrequency, VoltageLevel, Timestamp
    /// <example>
    ///     <code>WRITES in CSV</code> 
    ///     Meter Point ID, Meter Point Name, Description, Topology, Supply Frequency, Timestamp
    /// </example>    
    /// </summary>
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
        /// Parameterless constructor for serializers; it leaves every array null.
        /// </summary>
        private MeterPointsMeterTable()
        {}

        public MeterPointsMeterTable(int numRows)
        {
            this.MeterPointID = new int[numRows];
            this.MeterPointName = new string[numRows];
            this.Description = new string[numRows];
            this.TopologyID = new int[numRows];
            this.SupplyFrequency = new int[numRows];
            this.VoltageLevel = new int[numRows];
            this.Timestamp = new DateTime[numRows];
        }

        /// <summary>
        /// Writes csv file header
        /// </summary>        
        public static void WriteCsvHeader(StreamWriter writer)
        {
            // Six columns, which must stay in the same order as WriteToCsv; VoltageLevel is not
            // exported.
            writer.WriteLine("Meter Point ID,Meter Point Name,Description,Topology,Supply Frequency,Timestamp");
        }

        /// <summary>
        /// Writes csv file to the stream. Note that the stream will not be closed.
        /// </summary>        
        public void WriteToCsv(StreamWriter writer)
        {
            // The row count comes from MeterPointID. A name or description holding a comma, quote or
            // line break is enclosed in double quotes. The topology is written as its enum
            // name, and the timestamp uses the current culture's format.
            for (int i = 0; i < this.MeterPointID.Length; ++i)
            {
                writer.WriteLine("{0},{1},{2},{3},{4},{5}", this.MeterPointID[i],
                                                            QuoteCsvField(this.MeterPointName[i]),
                                                            QuoteCsvField(this.Description[i]),
                                                            (MeterPointTopologyEnum)this.TopologyID[i],
                                                            this.SupplyFrequency[i],
                                                            this.Timestamp[i]);
            }
        }

        internal static string QuoteCsvField(string value)
        {
            if (value == null || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return value;
            }

            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }

    #endregion
}
