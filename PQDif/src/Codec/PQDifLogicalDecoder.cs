using PQDif.Exceptions;
using PQDif.Logical;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;

namespace PQDif.Codec;

/// <summary>
/// Second stage of decoding: turns the physical records of a file into the logical tree. The first
/// record is the container; each data source is followed by its monitor settings and observations,
/// and an observation belongs to the monitor settings read last (or to none yet).
/// After decoding, every channel instance, channel setting and series instance is linked to its
/// definition, and every series carries its resolved values (times as timestamps, numbers as
/// doubles after scaling).
/// </summary>
public static class PQDifLogicalDecoder
{
    public static PQDifContainerRecord Decode(List<PQDifRecord> records)
    {
        // The list must hold at least one record; the first one is always read as the container.
        PQDifContainerRecord container = PQDifContainerRecord.Decode(records[0]);
        PQDifDataSourceRecord dataSource = null;
        PQDifMonitorSettingsObservations settingsObservations = null;

        for (int i = 1; i < records.Count; i++)
        {
            PQDifRecord record = records[i];
            switch (record.RecordType)
            {
                case PQDifRecordType.DataSource:
                    dataSource = PQDifDataSourceRecord.Decode(record);
                    container.TagRecDataSource.Add(dataSource);
                    // The current group is cleared so a new data source's observations never join
                    // the previous source's settings.
                    settingsObservations = null;
                    break;

                case PQDifRecordType.MonitorSettings:
                    RequireDataSource(record, dataSource);
                    PQDifMonitorSettingsRecord settings = PQDifMonitorSettingsRecord.Decode(record, dataSource);
                    foreach (PQDifChannelSettingRecord channelSetting in settings.TagOneChannelSetting)
                    {
                        // Channel settings are linked through the data source's definitions; an
                        // index out of range throws.
                        channelSetting.TagChannelDefn = GetChannelDefinition(record, dataSource, channelSetting.TagChannelDefnIdx);
                    }

                    settingsObservations = new PQDifMonitorSettingsObservations { TagRecMonitorSettings = settings };
                    dataSource.MonitorSettingsObservations.Add(settingsObservations);
                    break;

                case PQDifRecordType.Observations:
                    RequireDataSource(record, dataSource);
                    PQDifObservationRecord observation = PQDifObservationRecord.Decode(record, dataSource);
                    Resolve(record, dataSource, observation);
                    // An observation with no monitor settings before it gets a group without
                    // settings. Later observations join that group until the next settings record.
                    if (settingsObservations == null)
                    {
                        settingsObservations = new PQDifMonitorSettingsObservations();
                        dataSource.MonitorSettingsObservations.Add(settingsObservations);
                    }

                    settingsObservations.TagRecObservation.Add(observation);
                    break;

                // Any other record type, including a second container, is rejected.
                default:
                    throw new PQDifInvalidLogicalRecordException(record, record.Collection, PQDifTags.AllTags.TagContainer,
                        "Only the first record of a file may be a container.");
            }
        }

        return container;
    }

    private static void RequireDataSource(PQDifRecord record, PQDifDataSourceRecord dataSource)
    {
        if (dataSource == null)
        {
            throw new PQDifInvalidLogicalRecordException(record, record.Collection, PQDifTags.AllTags.TagRecDataSource,
                $"A {record.RecordType} record comes before any data source record.");
        }
    }

    private static PQDifChannelDefinitionRecord GetChannelDefinition(PQDifRecord record, PQDifDataSourceRecord dataSource, uint index)
    {
        if (index >= dataSource.TagOneChannelDefn.Count)
        {
            throw new PQDifInvalidLogicalRecordException(record, record.Collection, PQDifTags.AllTags.TagChannelDefnIdx,
                $"Channel definition index {index} is out of range; the data source defines {dataSource.TagOneChannelDefn.Count} channels.");
        }

        return dataSource.TagOneChannelDefn[(int)index];
    }

    private static void Resolve(PQDifRecord record, PQDifDataSourceRecord dataSource, PQDifObservationRecord observation)
    {
        List<PQDifChannelInstanceRecord> instances = observation.TagOneChannelInst;

        foreach (PQDifChannelInstanceRecord instance in instances)
        {
            instance.TagChannelDefn = GetChannelDefinition(record, dataSource, instance.TagChannelDefnIdx);
            for (int s = 0; s < instance.TagSeriesInstances.Count; s++)
            {
                // Fewer series instances than definitions is accepted; more is not.
                if (s >= instance.TagChannelDefn.TagOneSeriesDefn.Count)
                {
                    throw new PQDifInvalidLogicalRecordException(record, record.Collection, PQDifTags.AllTags.TagOneSeriesInstance,
                        $"Channel '{instance.TagChannelDefn.TagChannelName}' has more series instances than series definitions.");
                }

                PQDifSeriesInstanceRecord series = instance.TagSeriesInstances[s];
                series.TagOneSeriesDefn = instance.TagChannelDefn.TagOneSeriesDefn[s];
                // Series without values are shared ones, left for the pass below. They may refer
                // to an instance that comes later in the list.
                if (series.TagSeriesValues != null)
                {
                    ResolveValues(observation, series);
                }
            }
        }

        // Shared series refer to another instance's series, whose resolved values they then show.
        foreach (PQDifSeriesInstanceRecord series in instances.SelectMany(i => i.TagSeriesInstances).Where(s => s.TagSeriesValues == null))
        {
            // A series with neither values nor share indexes fails here on Value.
            int channel = (int)series.TagSeriesShareChannelIdx.Value;
            int shared = (int)series.TagSeriesShareSeriesIdx.Value;
            if (channel >= instances.Count || shared >= instances[channel].TagSeriesInstances.Count)
            {
                throw new PQDifInvalidLogicalRecordException(record, record.Collection, PQDifTags.AllTags.TagSeriesShareSeriesIdx,
                    $"Shared series {channel}/{shared} does not exist in the observation.");
            }

            series.TagSeriesShareChannel = instances[channel];
            series.TagSeriesShareSeries = instances[channel].TagSeriesInstances[shared];
        }

        if (observation.TagChannelTriggerIdx != null)
        {
            // Trigger indexes past the last instance become null entries rather than throwing.
            observation.TagChannelTrigger = observation.TagChannelTriggerIdx
                .Select(i => i < instances.Count ? instances[(int)i] : null).ToArray();
        }
    }

    /// <summary>
    /// Values stored as increments are expanded, scaled values get scale and offset applied, and a
    /// time series stored as seconds becomes timestamps counted from the observation start.
    /// </summary>
    private static void ResolveValues(PQDifObservationRecord observation, PQDifSeriesInstanceRecord series)
    {
        PQDifSeriesDefinitionRecord definition = series.TagOneSeriesDefn;
        PQDifPhysicalType physicalType = series.TagSeriesValues.PhysicalType;
        object[] raw = series.TagSeriesValues.Values;

        // Timestamps and non-numeric types are kept as read, copied into a new list.
        if (physicalType == PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF || !IsNumber(physicalType))
        {
            series.ResolvedPhysicalType = physicalType;
            series.ResolvedValues = new List<object>(raw);
            return;
        }

        List<double> values = new List<double>();
        if ((definition.TagStorageMethodID & PQDifTagOptions.AllOptions.TagStorageMethodIDOptions.ID_SERIES_METHOD_INCREMENT) != 0)
        {
            // [number of runs, (count, increment) per run], counting up from 0.
            int runs = Convert.ToInt32(raw[0]);
            double value = 0;
            for (int run = 0; run < runs; run++)
            {
                int count = Convert.ToInt32(raw[1 + run * 2]);
                double increment = Convert.ToDouble(raw[2 + run * 2]);
                // The value carries on across runs and steps after each add. For example, [2, 3,
                // 0.5, 2, 1] gives 0, 0.5, 1.0, 1.5, 2.5.
                for (int n = 0; n < count; n++, value += increment)
                {
                    values.Add(value);
                }
            }
        }
        else
        {
            values.AddRange(raw.Select(Convert.ToDouble));
        }

        // Scaling applies after increments are expanded. A missing scale counts as 1 and a missing
        // offset as 0, so raw 100 with scale 0.1 and offset 5 gives 15.
        if ((definition.TagStorageMethodID & PQDifTagOptions.AllOptions.TagStorageMethodIDOptions.ID_SERIES_METHOD_SCALED) != 0)
        {
            double scale = series.TagSeriesScale == null ? 1 : Convert.ToDouble(series.TagSeriesScale.Value);
            double offset = series.TagSeriesOffset == null ? 0 : Convert.ToDouble(series.TagSeriesOffset.Value);
            values = values.Select(v => v * scale + offset).ToList();
        }

        // The time check comes after scaling, so a scaled value is the seconds offset. For
        // example, 1.5 becomes TagTimeStart plus 1.5 s.
        if (Equals(definition.TagValueTypeID, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_TIME))
        {
            series.ResolvedPhysicalType = PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF;
            series.ResolvedValues = values.Select(v => (object)(observation.TagTimeStart + PQDifMath.GetDuration(v))).ToList();
        }
        else
        {
            series.ResolvedPhysicalType = PQDifPhysicalType.ID_PHYS_TYPE_REAL8;
            series.ResolvedValues = values.Select(v => (object)v).ToList();
        }
    }

    /// <summary>
    /// Only these integer and real types are converted by ResolveValues; every other type keeps its
    /// raw values.
    /// </summary>
    private static bool IsNumber(PQDifPhysicalType physicalType)
    {
        switch (physicalType)
        {
            case PQDifPhysicalType.ID_PHYS_TYPE_INTEGER1:
            case PQDifPhysicalType.ID_PHYS_TYPE_INTEGER2:
            case PQDifPhysicalType.ID_PHYS_TYPE_INTEGER4:
            case PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER1:
            case PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER2:
            case PQDifPhysicalType.ID_PHYS_TYPE_UNS_INTEGER4:
            case PQDifPhysicalType.ID_PHYS_TYPE_REAL4:
            case PQDifPhysicalType.ID_PHYS_TYPE_REAL8:
                return true;
            default:
                return false;
        }
    }
}
