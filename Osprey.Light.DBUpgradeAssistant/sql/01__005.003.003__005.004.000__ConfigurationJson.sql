/* 005.003.003 -> 005.004.000: metering configurations and meter monitors are kept as JSON
   (METERING_CONFIG.METERING_CONFIG_JSON, METER_MONITORS.METER_MONITOR_JSON). The upgrade assistant
   adds and fills both columns (ConfigConversionDbV5_3_3) before it runs this script. */
INSERT INTO DATABASE_VERSION (VERSION_NUMBER) VALUES ('005.004.000');
