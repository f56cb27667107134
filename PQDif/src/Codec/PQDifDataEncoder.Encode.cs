using Osprey.Common.DataContracts;
using PQDif.Data;
using PQDif.Logical;
using PQDif.Tag;
using PQDif.Util;
using AllOptions = PQDif.Tag.PQDifTagOptions.AllOptions;

namespace PQDif.Codec;

public static partial class PQDifDataEncoder
{
    /// <summary>
    /// First stage of encoding: one data source per meter point. Its channel definitions cover the
    /// trends, harmonic trends, waveforms, event cycle and block trends and the event
    /// magnitude-duration channels it holds. The first monitor settings carry the trend
    /// observations (at most trendMaxRecordsPerObservation records each); every event follows with
    /// its own monitor settings (its thresholds) and observation. Records are zlib compressed.
    /// </summary>
    public static PQDifContainerRecord Encode(string tagFileName, IEnumerable<PQDifMeterPointRecord> meterPoints, int trendMaxRecordsPerObservation)
    {
        // The container is built fresh per call, and data sources are added in the order the meter
        // points are enumerated.
        PQDifContainerRecord container = new PQDifContainerRecord();
        container.TagFileName = tagFileName;
        container.TagCompressionAlgorithmID = AllOptions.TagCompressionAlgorithmIDOption.ID_COMP_ALG_ZLIB;

        foreach (PQDifMeterPointRecord meterPoint in meterPoints)
        {
            container.TagRecDataSource.Add(GetDataSource(meterPoint, trendMaxRecordsPerObservation));
        }

        return container;
    }

    private static PQDifDataSourceRecord GetDataSource(PQDifMeterPointRecord meterPoint, int trendMaxRecordsPerObservation)
    {
        PQDifDataSourceRecord dataSource = new PQDifDataSourceRecord();
        dataSource.TagNameDS = meterPoint.MeterPointName;
        dataSource.TagVendorID = meterPoint.InstrumentManufacturer;
        dataSource.TagEquipmentID = meterPoint.InstrumentType;
        dataSource.TagEffective = meterPoint.EffectiveFrom;
        // Custom source info is created only when there is a serial number to store; otherwise the
        // tag stays unset.
        if (meterPoint.InstrumentSerialNumber != null)
        {
            dataSource.TagCustomSourceInfo = new PQDifCustomSourceInfoRecord { TagInstrumentModelNumber = meterPoint.InstrumentSerialNumber };
        }

        // This is the data source's own list, so definitions land in it directly. Each one's
        // position in the list is the index that settings and observations refer to. The calls
        // below must therefore keep their order: trends, harmonic trends, waveforms, cycle trends,
        // block trends, then event channels.
        List<PQDifChannelDefinitionRecord> channelDefinitions = dataSource.TagOneChannelDefn;
        // Observations from every trend are gathered here and all go under the one default monitor
        // settings.
        List<PQDifObservationRecord> trendObservations = new List<PQDifObservationRecord>();

        AddTrend(meterPoint, meterPoint.TenMinTrend, "10 Minute Trend", channelDefinitions, trendObservations, trendMaxRecordsPerObservation);
        AddTrend(meterPoint, meterPoint.ThreeSecTrend, "3 Second Trend", channelDefinitions, trendObservations, trendMaxRecordsPerObservation);
        foreach (PQDifTrend trend in meterPoint.VarTrends.Values)
        {
            AddTrend(meterPoint, trend, "Trend " + trend.TrendPeriod, channelDefinitions, trendObservations, trendMaxRecordsPerObservation);
        }

        AddTrendHarms(meterPoint, meterPoint.TenMinTrendHarms, "10 Minute Harmonics Trend", channelDefinitions, trendObservations, trendMaxRecordsPerObservation);
        AddTrendHarms(meterPoint, meterPoint.ThreeSecTrendHarms, "3 Second Harmonics Trend", channelDefinitions, trendObservations, trendMaxRecordsPerObservation);
        foreach (PQDifTrendHarms trendHarms in meterPoint.VarTrendsHarms.Values)
        {
            AddTrendHarms(meterPoint, trendHarms, "Harmonics Trend " + trendHarms.TrendPeriod, channelDefinitions, trendObservations, trendMaxRecordsPerObservation);
        }

        // Each kind keeps its own name-to-position map, so the same channel name can be defined
        // once per kind without the kinds colliding.
        Dictionary<string, int> waveformIndex = new Dictionary<string, int>();
        Dictionary<string, int> cycleIndex = new Dictionary<string, int>();
        Dictionary<string, int> blockIndex = new Dictionary<string, int>();
        Dictionary<string, int> eventIndex = new Dictionary<string, int>();

        if (meterPoint.ContainsWaveform)
        {
            AddWaveformChannelDefinitions(meterPoint, channelDefinitions, waveformIndex);
        }

        // Event trends are phasor channels: the decoder attaches those to the event.
        if (meterPoint.ContainsCycleTrend)
        {
            AddTrendChannelDefinitions(meterPoint, meterPoint.CycleTrendMinMaxEnabled, channelDefinitions,
                GetEventTrendPeriod(meterPoint.CycleTrendPeriod, meterPoint.Events.Select(e => e.CycleTrend)),
                AllOptions.TagQuantityTypeIDOptions.ID_QT_PHASOR, cycleIndex);
        }

        if (meterPoint.ContainsBlockTrend)
        {
            AddTrendChannelDefinitions(meterPoint, meterPoint.BlockTrendMinMaxEnabled, channelDefinitions,
                GetEventTrendPeriod(meterPoint.BlockTrendPeriod, meterPoint.Events.Select(e => e.BlockTrend)),
                AllOptions.TagQuantityTypeIDOptions.ID_QT_PHASOR, blockIndex);
        }

        // With no events this adds no definitions.
        AddEventChannelDefinitions(meterPoint, channelDefinitions, eventIndex);

        // The default settings are built only after every channel definition is in place, since
        // they are given the complete list.
        PQDifMonitorSettingsObservations trendSettings = new PQDifMonitorSettingsObservations();
        trendSettings.TagRecMonitorSettings = GetDefaultMonitorSettings(meterPoint, channelDefinitions);
        trendSettings.TagRecObservation.AddRange(trendObservations);
        // This group is always added first, even with no trend observations. Event groups
        // therefore start at the second position.
        dataSource.MonitorSettingsObservations.Add(trendSettings);

        // Each event gets its own group, in event order. The decoder attaches an observation to
        // the settings read just before it, so each event's observation must directly follow that
        // event's settings.
        foreach (PQDifEventRecord eventRecord in meterPoint.Events)
        {
            PQDifMonitorSettingsObservations eventSettings = new PQDifMonitorSettingsObservations();
            eventSettings.TagRecMonitorSettings = GetMonitorSettings(meterPoint, eventRecord, channelDefinitions);
            eventSettings.TagRecObservation.Add(GetEventObservation(meterPoint, meterPoint.CurrentEnabled, eventRecord, channelDefinitions,
                waveformIndex, cycleIndex, blockIndex, eventIndex));
            dataSource.MonitorSettingsObservations.Add(eventSettings);
        }

        return dataSource;
    }

    /// <summary>
    /// Seconds between the records of the events' cycle or block trends: their period, or where none
    /// was set (event trends are made without one), the smallest step between records. The decoder
    /// tells cycle from block trends by this interval.
    /// </summary>
    private static double GetEventTrendPeriod(TimeSpan period, IEnumerable<PQDifTrend> trends)
    {
        // A positive period is used as is; zero or a negative period falls back to the measured
        // step.
        if (period > TimeSpan.Zero)
            return period.TotalSeconds;

        // Zero means no step found yet. It is also the result when no trend has two distinct
        // timestamps.
        double smallest = 0;
        foreach (PQDifTrend trend in trends)
        {
            // The timestamps are sorted so every step is non-negative. For example, 0 s, 0.2 s,
            // 0.2 s and 0.5 s give steps 0.2, 0 and 0.3; the zero is skipped, so the result is
            // 0.2.
            List<DateTime> timestamps = trend.TrendRecords.Select(r => r.Timestamp).OrderBy(t => t).ToList();
            for (int i = 1; i < timestamps.Count; i++)
            {
                double step = (timestamps[i] - timestamps[i - 1]).TotalSeconds;
                if (step > 0 && (smallest == 0 || step < smallest))
                    smallest = step;
            }
        }

        return smallest;
    }

    private static void AddTrend(PQDifMeterPointRecord meterPoint, PQDifTrend trend, string observationName,
        List<PQDifChannelDefinitionRecord> channelDefinitions, List<PQDifObservationRecord> observations, int trendMaxRecordsPerObservation)
    {
        // A trend without records adds neither channel definitions nor observations.
        if (trend.TrendRecords.Count == 0)
            return;

        // This index is fresh per trend: its names map only to the definitions this trend adds.
        Dictionary<string, int> index = new Dictionary<string, int>();
        AddTrendChannelDefinitions(meterPoint, trend.MinMaxEnabled, channelDefinitions, trend.TrendPeriod.TotalSeconds,
            AllOptions.TagQuantityTypeIDOptions.ID_QT_VALUELOG, index);
        observations.AddRange(GetTrendObservations(meterPoint, meterPoint.CurrentEnabled, trend.MinMaxEnabled, trend, channelDefinitions, index,
            trendMaxRecordsPerObservation, observationName));
    }

    private static void AddTrendHarms(PQDifMeterPointRecord meterPoint, PQDifTrendHarms trendHarms, string observationName,
        List<PQDifChannelDefinitionRecord> channelDefinitions, List<PQDifObservationRecord> observations, int trendMaxRecordsPerObservation)
    {
        // The set is skipped unless at least one harmonic has records.
        if (!trendHarms.TrendHarms.Values.Any(h => h.TrendRecords.Count > 0))
            return;

        // All harmonics share one set of definitions. Min/max channels are therefore defined when
        // the set or any single harmonic enables them.
        bool minMaxEnabled = trendHarms.MinMaxEnabled || trendHarms.TrendHarms.Values.Any(h => h.MinMaxEnabled);
        Dictionary<string, int> index = new Dictionary<string, int>();
        AddTrendHarmChannelDefinitions(meterPoint, minMaxEnabled, channelDefinitions, trendHarms.TrendPeriod.TotalSeconds,
            AllOptions.TagQuantityTypeIDOptions.ID_QT_VALUELOG, index, trendHarms.TrendHarms.Keys.ToList());
        observations.AddRange(GetTrendHarmsObservations(meterPoint, meterPoint.CurrentEnabled, minMaxEnabled, trendHarms, channelDefinitions, index,
            trendMaxRecordsPerObservation, observationName));
    }

    /// <summary>
    /// The instantaneous voltage channels, and the current ones when current is measured.
    /// </summary>
    private static void AddWaveformChannelDefinitions(PQDifMeterPointRecord meterPoint, List<PQDifChannelDefinitionRecord> channelDefinitions,
        Dictionary<string, int> index)
    {
        string[] voltage = { Channel_V_INST_1, Channel_V_INST_2, Channel_V_INST_3, Channel_V_INST_4 };
        string[] current = { Channel_I_INST_1, Channel_I_INST_2, Channel_I_INST_3, Channel_I_INST_4 };
        for (int channel = 0; channel < 4; channel++)
        {
            AddChannelDefinition(channelDefinitions, index, meterPoint, 0, voltage[channel], channel, AllOptions.TagQuantityTypeIDOptions.ID_QT_WAVEFORM,
                AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE, AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL,
                AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_INSTANTANEOUS);
        }

        // Voltage waveform channels are always defined; current ones only when current is
        // measured.
        if (!meterPoint.CurrentEnabled)
            return;

        for (int channel = 0; channel < 4; channel++)
        {
            AddChannelDefinition(channelDefinitions, index, meterPoint, 0, current[channel], channel, AllOptions.TagQuantityTypeIDOptions.ID_QT_WAVEFORM,
                AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT, AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL,
                AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_INSTANTANEOUS);
        }
    }

    /// <summary>
    /// One magnitude-duration-time channel per monitor that raised an event, named as
    /// GetEventMagDurTimeInstance looks it up; digital I/O events get one per triggered I/O channel.
    /// The channel identifier holds the monitor's name, from which the decoder takes it back.
    /// </summary>
    private static void AddEventChannelDefinitions(PQDifMeterPointRecord meterPoint, List<PQDifChannelDefinitionRecord> channelDefinitions,
        Dictionary<string, int> index)
    {
        foreach (PQDifEventRecord eventRecord in meterPoint.Events)
        {
            if (eventRecord.Monitor == Monitors.DigitalIoMonitor)
            {
                // Array.IndexOf finds only the first triggered I/O channel, so each event adds at
                // most one definition. With none triggered it returns -1 and nothing is added.
                int trigger = Array.IndexOf(eventRecord.ChannelTriggers, true);
                if (trigger >= 0)
                {
                    // Channel numbers passed to the name and phase lookups count from 1, hence
                    // trigger + 1.
                    AddEventChannelDefinition(channelDefinitions, index, meterPoint.GetDigitalIOChannelName(trigger + 1), eventRecord.Monitor,
                        PQDifUtil.GetGeneralTagPhaseID(trigger + 1), null);
                }
            }
            else
            {
                string name = PQDifUtil.GetMonitorChannelName(meterPoint, eventRecord.Monitor);
                // Monitors without a channel name get no definition, and their events get no
                // magnitude-duration channel.
                if (name != null)
                {
                    int? channel = PQDifUtil.GetMonitorChannel(eventRecord.Monitor);
                    // A null channel becomes -1 for the phase lookup. The physical channel stays
                    // null when the channel is null or negative, because a lifted comparison with
                    // null is false.
                    AddEventChannelDefinition(channelDefinitions, index, name, eventRecord.Monitor,
                        PQDifUtil.GetPhase(meterPoint.Topology, channel ?? -1), channel >= 0 ? (uint?)channel : null);
                }
            }
        }
    }

    private static void AddEventChannelDefinition(List<PQDifChannelDefinitionRecord> channelDefinitions, Dictionary<string, int> index,
        string channelName, Monitors monitor, AllOptions.TagPhaseIDOption phase, uint? physicalChannel)
    {
        // Definitions are keyed by name. Later events on the same channel reuse the first one,
        // whose monitor and phase stand.
        if (index.ContainsKey(channelName))
            return;

        // The position is recorded before the add, so it equals the definition's index in the
        // list.
        index.Add(channelName, channelDefinitions.Count);

        PQDifChannelDefinitionRecord channelDefinition = new PQDifChannelDefinitionRecord();
        channelDefinition.TagChannelName = channelName;
        channelDefinition.TagOtherChannelIdentifier = monitor.ToString();
        channelDefinition.TagPhaseID = phase;
        channelDefinition.TagPhysicalChannel = physicalChannel;
        channelDefinition.TagQuantityTypeID = AllOptions.TagQuantityTypeIDOptions.ID_QT_MAGDURTIME;
        channelDefinition.TagQuantityMeasuredID = PQDifUtil.GetMonitorQuantityMeasuredID(monitor);

        // The series order is time, value, duration. Readers of these channels take the series by
        // this position.
        AllOptions.TagQuantityUnitsIDOption units = PQDifUtil.GetMonitorQuantityUnitsId(monitor);
        channelDefinition.TagOneSeriesDefn.Add(new PQDifSeriesDefinitionRecord
        {
            TagValueTypeID = AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_TIME,
            TagQuantityUnitsID = AllOptions.TagQuantityUnitsIDOption.ID_QU_SECONDS,
            TagQuantityCharacteristicID = AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_INSTANTANEOUS,
            TagStorageMethodID = AllOptions.TagStorageMethodIDOptions.ID_SERIES_METHOD_VALUES
        });
        channelDefinition.TagOneSeriesDefn.Add(new PQDifSeriesDefinitionRecord
        {
            TagValueTypeID = AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL,
            TagQuantityUnitsID = units,
            TagQuantityCharacteristicID = units == AllOptions.TagQuantityUnitsIDOption.ID_QU_HERTZ
                ? AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FREQUENCY
                : AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS,
            TagStorageMethodID = AllOptions.TagStorageMethodIDOptions.ID_SERIES_METHOD_VALUES
        });
        channelDefinition.TagOneSeriesDefn.Add(new PQDifSeriesDefinitionRecord
        {
            TagValueTypeID = AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_DURATION,
            TagQuantityUnitsID = AllOptions.TagQuantityUnitsIDOption.ID_QU_SECONDS,
            TagQuantityCharacteristicID = AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_INSTANTANEOUS,
            TagStorageMethodID = AllOptions.TagStorageMethodIDOptions.ID_SERIES_METHOD_VALUES
        });

        channelDefinitions.Add(channelDefinition);
    }

    /// <summary>
    /// The plain (non-harmonic) trend form of AddTrendChannelInstance, whose record type cannot be
    /// inferred from a PQDifTrend argument.
    /// </summary>
    private static void AddTrendChannelInstance(PQDifMeterPointRecord meterPoint, List<PQDifChannelInstanceRecord> channelInstances,
        DateTime tagTimeStart, int recordStartIndex, int noRecords, List<PQDifChannelDefinitionRecord> channelDefinitions,
        Dictionary<string, int> trendChannelDefinitionIndex, PQDifTrend trend, string channelName, int channelIndex,
        PQDifDataEncoderHelper.TrendColumnGetterDelegate trendColumnGetter)
    {
        AddTrendChannelInstance<PQDifTrend, PQDifTrendRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords,
            channelDefinitions, trendChannelDefinitionIndex, trend, channelName, channelIndex, trendColumnGetter);
    }
}
