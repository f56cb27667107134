/*
 * Telemetry channel identifiers with explicit values, grouped by source. The values are not
 * contiguous: 5, 6, 46–49, 54–59 and 1005 name no channel. Looping over a numeric range or
 * treating these values as array indexes therefore meets unnamed values, so enumerate the defined
 * members instead.
 */
namespace Osprey.Common.DataContracts
{
    public enum TelemetryChannelIds
    {
        #region Telemetry Channels -----------------------------------------------

        BatteryChargerTemperature   = 1,
        BatteryDisplayTemperature   = 2,
        DigitalTempRTC              = 3,
        DigitalTempCPU              = 4,

        /// <summary>
        /// Each power rail takes four consecutive IDs in the order shunt voltage, bus voltage,
        /// current, power: External 7–10, Battery 11–14, USB0 15–18 and USB1 19–22. For example,
        /// USB1Current is 19 + 2 = 21.
        /// </summary>
        ExternalShuntVoltage        = 7,
        ExternalBusVoltage          = 8,
        ExternalCurrent             = 9,
        ExternalPower               = 10,
        
        BatteryShuntVoltage         = 11,
        BatteryBusVoltage           = 12,
        BatteryCurrent              = 13,
        BatteryPower                = 14,
        
        USB0ShuntVoltage            = 15,
        USB0BusVoltage              = 16,
        USB0Current                 = 17,
        USB0Power                   = 18,

        USB1ShuntVoltage            = 19,
        USB1BusVoltage              = 20,
        USB1Current                 = 21,
        USB1Power                   = 22,

        BatteryTemperature          = 23,
        BatteryVoltage              = 24,

        /// <summary>
        /// Each billing meter takes four channels, so meter m channel c is 25 + 4m + c; for example
        /// BillingMeter1Channel2 is 25 + 4 + 2 = 31.
        /// </summary>
        BillingMeter0Channel0       = 25,
        BillingMeter0Channel1       = 26,
        BillingMeter0Channel2       = 27,
        BillingMeter0Channel3       = 28,

        BillingMeter1Channel0       = 29,
        BillingMeter1Channel1       = 30,
        BillingMeter1Channel2       = 31,
        BillingMeter1Channel3       = 32,

        DataDiskSpace               = 33,
        EOSDiskSpace                = 34,

        Eth0Sent                    = 35,
        Eth0Received                = 36,

        Eth1Sent                    = 37,
        Eth1Received                = 38,

        BatteryRemainingCapacity    = 39,
        BatteryCycleCount           = 40,
        BatteryStateOfCharge        = 41,

        GPSLatitude                 = 42,
        GPSLongitude                = 43,
        GPSAltitude                 = 44,

        StorerFreeSpace             = 45,

        /// <summary>
        /// Jumps to 50 after StorerFreeSpace (45), leaving 46 to 49 unnamed.
        /// </summary>
        FreeMemory                  = 50,

        MeterGatewayMemory          = 51,
        MeterGatewayGCMemory        = 52,
        
        TotalCPUUsage               = 53,

        /// <summary>
        /// Jumps to 60 after TotalCPUUsage (53), leaving 54 to 59 unnamed.
        /// </summary>
        BackPlateTemperature        = 60,
        Kernel_DMA_BufferDepth      = 61,

        WifiReceptionQuality        = 62,
        WifiSignalStrength          = 63,
        WifiReceiverNoiseLevel      = 64,
        WifiBytesReceived           = 65,
        WifiBytesTransmitted        = 66,

        ModemBytesReceived          = 67,
        ModemBytesTransmitted       = 68,
        ModemSignalStrengthDbm      = 69,

        CpuLoadAverage              = 70,
        TimeAdjust                  = 71,
        FpgaSysTimeDiff             = 72,

        // IDs for External sensors
        ExtTemp1                    = 1000,
        ExtTemp2                    = 1001,
        ExtTemp3                    = 1002,
        ExtTemp4                    = 1003,
        /// <summary>
        /// FuelLevel is 1004 and the generic block starts at 1006, so 1005 is unnamed.
        /// </summary>
        FuelLevel                   = 1004,

        // IDs for Generic sensors
        Generic1                    = 1006,
        /// <summary>
        /// GenericN is 1005 + N, e.g. Generic2 is 1007 and Generic12 is 1017.
        /// </summary>
        Generic2                    = 1007,
        Generic3                    = 1008,
        Generic4                    = 1009,
        Generic5                    = 1010,
        Generic6                    = 1011,
        Generic7                    = 1012,
        Generic8                    = 1013,
        Generic9                    = 1014,
        Generic10                   = 1015,
        Generic11                   = 1016,
        Generic12                   = 1017,

        #endregion
    }
}
