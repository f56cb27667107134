/*
 * Column-oriented table in which each public array is one column and index i across all arrays is
 * one row, so the arrays must keep the same length and be filled together.
 */
#pragma warning disable 1591
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Osprey.Common.DataContracts;

[SuppressMessage("ReSharper", "InconsistentNaming")]
[SuppressMessage("ReSharper", "InvertIf")]
[SuppressMessage("ReSharper", "CheckNamespace")]
[SuppressMessage("ReSharper", "CheckNamespace")]
[Serializable()]
public class InstrumentConfigurationMeterTable
{
        
    public string[] ConfigKey;
        
    public string[] MeterPointName;
        
    public System.DateTime[] Timestamp;
        
    public string[] Config;

    public MeterConfig[] MeterConfig;
    
    public int[] LocalConfigId;
        
    /// <summary>
    /// Allocates every column with numRows slots; string and MeterConfig entries start null,
    /// timestamps at DateTime.MinValue and ids at zero.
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
