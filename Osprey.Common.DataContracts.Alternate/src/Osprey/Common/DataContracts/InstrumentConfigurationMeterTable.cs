/*
 * Stores configuration rows column-wise, as parallel arrays in which index i across all six arrays
 * describes one row.
 */
using System;

namespace Osprey.Common.DataContracts
{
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
        /// Every array gets numRows slots, so the columns stay equal in length; a negative count
        /// throws OverflowException.
        /// </summary>
        public InstrumentConfigurationMeterTable(int numRows)
        {
            ConfigKey = new string[numRows];
            MeterPointName = new string[numRows];
            Config = new string[numRows];
            MeterConfig = new MeterConfig[numRows];
            Timestamp = new DateTime[numRows];
            LocalConfigId = new int[numRows];
        }
    }
}
