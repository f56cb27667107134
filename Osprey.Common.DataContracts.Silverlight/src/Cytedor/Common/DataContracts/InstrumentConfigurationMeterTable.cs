using System;

namespace Osprey.Common.DataContracts
{
    #region InstrumentConfigurationMeterTable
    /// <summary>
    /// Represents a table with the following specifications:
    ///     Name: InstrumentConfiguration | MeterPoint
    ///     Timestamp: Creation time of this instrumentconfiguration in the UTC timezone
    ///     Columns: string ConfigKey, string MeterPointName, DateTime Timestamp, string Config, MeterConfig MeterConfig, int LocalConfigId
    /// </summary>    
    [Serializable]
    public class InstrumentConfigurationMeterTable
    {
        public string[] ConfigKey;
        public string[] MeterPointName;
        public DateTime[] Timestamp;
        public string[] Config;
        public MeterConfig[] MeterConfig;
        public int[] LocalConfigId;

        /// <summary>
        /// All columns are allocated to numRows with default values; the caller fills them.
        /// </summary>
        public InstrumentConfigurationMeterTable(int numRows)
        {
            this.ConfigKey = new string[numRows];
            this.MeterPointName = new string[numRows];
            this.Config = new string[numRows];
            this.MeterConfig = new MeterConfig[numRows];
            this.Timestamp = new DateTime[numRows];
            this.LocalConfigId = new int[numRows];
        }
    }
    #endregion
}
