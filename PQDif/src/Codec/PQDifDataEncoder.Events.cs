/*
 * Builds one PQDIF observation record from an event by appending channel instances to its
 * TagOneChannelInst list in a fixed order: waveform instances first, then cycle-trend and
 * block-trend instances, then one magnitude/duration/time instance. Each instance is tied to a
 * channel definition through the shared definition list and a name-to-position dictionary, and it
 * stores both the position and the definition itself. Only after every instance has been appended
 * are the event's trigger flags matched against that list, so the trigger indices refer to final
 * positions in the observation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataContracts;
using PQDif.Data;
using PQDif.Logical;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;

namespace PQDif.Codec;
public static partial class PQDifDataEncoder {
    /// <summary>
    /// The four dictionaries map channel names to positions in channelDefinitions, one dictionary
    /// per kind of data. A name missing from the matching dictionary makes the lookup throw.
    /// </summary>
    static PQDifObservationRecord GetEventObservation(PQDifMeterPointRecord meterPoint, bool currentEnabled, PQDifEventRecord eventRec,
        List<PQDifChannelDefinitionRecord> channelDefinitions, Dictionary<string, int> waveformChannelDefinitionIndex,
        Dictionary<string, int> cycleChannelDefinitionIndex, Dictionary<string, int> blockChannelDefinitionIndex, Dictionary<string, int> eventChannelDefinitionIndex)
    {
        PQDifObservationRecord observationRecord = new PQDifObservationRecord();
        observationRecord.TagObservationName = eventRec.Name;
        observationRecord.TagTimeCreate = eventRec.StartTimestamp;
        observationRecord.TagTimeStart = eventRec.StartTimestamp;
        // The trigger method is always set to channel-triggered, whatever the event's monitor is.
        observationRecord.TagTriggerMethodID = PQDifTagOptions.AllOptions.TagTriggerMethodIDOption.ID_TRIGGER_METH_CHANNEL;
        observationRecord.TagDisturbanceCategoryID = eventRec.Category;
        observationRecord.TagCharactDuration = PQDifMath.GetDuration(eventRec.Duration);
        // The observation's TagTimeStart is passed on so that waveform time series are stored as
        // offsets from the event start.
        if (eventRec.Waveforms.Count > 0) {
            observationRecord.TagOneChannelInst.AddRange(GetWaveformChannelInstances(currentEnabled, observationRecord.TagTimeStart, eventRec.Waveforms,
                channelDefinitions, waveformChannelDefinitionIndex));
        }

        PQDifChannelInstanceRecord channelInstance;
        if (eventRec.CycleTrend.TrendRecords.Count > 0) {
            // The whole trend is encoded in one call, records 0 through Count-1, and its instances
            // are appended after the waveform instances. The block trend below repeats this with
            // its own definition index.
            observationRecord.TagOneChannelInst.AddRange(GetTrendChannelInstances(meterPoint, currentEnabled, eventRec.CycleTrend.MinMaxEnabled, observationRecord.TagTimeStart,
                0, eventRec.CycleTrend.TrendRecords.Count, eventRec.CycleTrend, channelDefinitions, cycleChannelDefinitionIndex));
        }

        if (eventRec.BlockTrend.TrendRecords.Count > 0) {
            observationRecord.TagOneChannelInst.AddRange(GetTrendChannelInstances(meterPoint, currentEnabled, eventRec.BlockTrend.MinMaxEnabled, observationRecord.TagTimeStart,
                0, eventRec.BlockTrend.TrendRecords.Count, eventRec.BlockTrend, channelDefinitions, blockChannelDefinitionIndex));
        }

        // A null result means no monitor channel name could be resolved, so the observation simply
        // has no magnitude instance.
        channelInstance = GetEventMagDurTimeInstance(meterPoint, currentEnabled, eventRec, channelDefinitions, eventChannelDefinitionIndex);
        if (channelInstance != null) {
            observationRecord.TagOneChannelInst.Add(channelInstance);
        }

        List<uint> triggeringChannelIndecies = new List<uint>();
        List<PQDifChannelInstanceRecord> triggeringChannels = new List<PQDifChannelInstanceRecord>();
        // Trigger flags are positional: flag 0 stands for channel 1 and flag 3 for channel 4.
        // GetTriggeringChannelInstance ignores any higher position.
        for (int i = 0; i < eventRec.ChannelTriggers.Length; i++) {
            if (eventRec.ChannelTriggers[i]) {
                // With exactly one instance, that instance is taken as the trigger without a name
                // check. For example, an event with no waveforms or trends has only its magnitude
                // instance, which is index 0. Otherwise the instance is found by voltage channel
                // name, and -1 means no match.
                int channelInstanceIndex = observationRecord.TagOneChannelInst.Count == 1 ? 0 : GetTriggeringChannelInstance(observationRecord.TagOneChannelInst, i);
                if (channelInstanceIndex > -1) {
                    triggeringChannelIndecies.Add((uint)channelInstanceIndex);
                    triggeringChannels.Add(observationRecord.TagOneChannelInst[channelInstanceIndex]);
                }
            }
        }
        // When no flag matched, both trigger tags are left unset rather than assigned empty
        // arrays.
        if (triggeringChannelIndecies.Count > 0) {
            observationRecord.TagChannelTriggerIdx = triggeringChannelIndecies.ToArray();
            observationRecord.TagChannelTrigger = triggeringChannels.ToArray();
        }

        return observationRecord;
    }

    /// <summary>
    /// Maps a trigger position from 0 to 3 onto that phase's instantaneous and RMS voltage names,
    /// then returns the first instance whose definition name equals either one. Because waveform
    /// instances come first, a V_INST instance from the earliest waveform wins over a trend RMS
    /// instance. For example, index 1 with instances [V_INST_1, V_INST_2, …] gives 1. Current
    /// channels are never matched.
    /// </summary>
    static int GetTriggeringChannelInstance(List<PQDifChannelInstanceRecord> channelInstances, int channelIndex) {
        string v_inst, v_rms;
        switch (channelIndex) {
            case 0: v_inst = Channel_V_INST_1; v_rms = Channel_V_RMS_1; break;
            case 1: v_inst = Channel_V_INST_2; v_rms = Channel_V_RMS_2; break;
            case 2: v_inst = Channel_V_INST_3; v_rms = Channel_V_RMS_3; break;
            case 3: v_inst = Channel_V_INST_4; v_rms = Channel_V_RMS_4; break;
            default: return -1;
        }

        int triggeringChannel = -1;
        for (int i = 0; i < channelInstances.Count; i++) {
            if (channelInstances[i].TagChannelDefn.TagChannelName.Equals(v_inst) || channelInstances[i].TagChannelDefn.TagChannelName.Equals(v_rms)) {
                triggeringChannel = i;
                break;
            }
        }
        return triggeringChannel;
    }

    static List<PQDifChannelInstanceRecord> GetWaveformChannelInstances(bool currentEnabled, DateTime tagTimeStart, Dictionary<DateTime, PQDifWaveform> waveforms,
        List<PQDifChannelDefinitionRecord> channelDefinitions, Dictionary<string, int> waveformChannelDefinitionIndex)
    {
        // Dictionary keys are ignored; waveforms are ordered by their own start timestamp, so the
        // instances of an earlier waveform precede those of later ones.
        PQDifWaveform[] waveformRecs = waveforms.Values.OrderBy(rec => rec.StartTimestamp).ToArray();
        List<PQDifChannelInstanceRecord> channelInstances = new List<PQDifChannelInstanceRecord>();
        for (int i = 0; i < waveformRecs.Length; i++) {
            // Records are sorted so that each time series is increasing.
            PQDifWaveformRecord[] records = waveformRecs[i].WaveformRecords.Values.OrderBy(rec => rec.Timestamp).ToArray();
            // Reset for each waveform. AddWaveformChannelInstance sets it to the position of the
            // last instance it added.
            int? timeShareChannelIndex = null;
            // The order of these calls fixes the instance order within a waveform: voltages 1 to
            // 4, then currents 1 to 4 when current is enabled.
            AddWaveformChannelInstance(channelInstances, ref timeShareChannelIndex, tagTimeStart, channelDefinitions, waveformChannelDefinitionIndex, waveformRecs[i], records, Channel_V_INST_1, 0, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE);
            AddWaveformChannelInstance(channelInstances, ref timeShareChannelIndex, tagTimeStart, channelDefinitions, waveformChannelDefinitionIndex, waveformRecs[i], records, Channel_V_INST_2, 1, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE);
            AddWaveformChannelInstance(channelInstances, ref timeShareChannelIndex, tagTimeStart, channelDefinitions, waveformChannelDefinitionIndex, waveformRecs[i], records, Channel_V_INST_3, 2, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE);
            AddWaveformChannelInstance(channelInstances, ref timeShareChannelIndex, tagTimeStart, channelDefinitions, waveformChannelDefinitionIndex, waveformRecs[i], records, Channel_V_INST_4, 3, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE);
            if (currentEnabled) {
                AddWaveformChannelInstance(channelInstances, ref timeShareChannelIndex, tagTimeStart, channelDefinitions, waveformChannelDefinitionIndex, waveformRecs[i], records, Channel_I_INST_1, 0, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT);
                AddWaveformChannelInstance(channelInstances, ref timeShareChannelIndex, tagTimeStart, channelDefinitions, waveformChannelDefinitionIndex, waveformRecs[i], records, Channel_I_INST_2, 1, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT);
                AddWaveformChannelInstance(channelInstances, ref timeShareChannelIndex, tagTimeStart, channelDefinitions, waveformChannelDefinitionIndex, waveformRecs[i], records, Channel_I_INST_3, 2, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT);
                AddWaveformChannelInstance(channelInstances, ref timeShareChannelIndex, tagTimeStart, channelDefinitions, waveformChannelDefinitionIndex, waveformRecs[i], records, Channel_I_INST_4, 3, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT);
            }
        }

        return channelInstances;
    }

    static void AddWaveformChannelInstance(List<PQDifChannelInstanceRecord> channelInstances, ref int? timeShareChannelIndex, DateTime tagTimeStart,
        List<PQDifChannelDefinitionRecord> channelDefinitions, Dictionary<string, int> waveformChannelDefinitionIndex, PQDifWaveform waveform, PQDifWaveformRecord[] waveformRecords,
        string channelName, int channelIndex, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption tagQuantityMeasuredID)
    {
        // A waveform without records adds nothing.
        if (waveformRecords.Length == 0)
            return;

        bool isVolt = tagQuantityMeasuredID == PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE;
        // Whether a phase is present is decided from the first record alone. Later records are not
        // checked, and their nullable values are boxed as they are.
        if (isVolt) {
            if (!waveformRecords[0].V_INST[channelIndex].HasValue)
                return;
        } else {
            if (!waveformRecords[0].I_INST[channelIndex].HasValue)
                return;
        }

        PQDifChannelInstanceRecord channelInstance = new PQDifChannelInstanceRecord();
        // Throws if the channel name was never registered in the waveform definition index.
        channelInstance.TagChannelDefnIdx = (uint)waveformChannelDefinitionIndex[channelName];
        channelInstance.TagChannelDefn = channelDefinitions[(int)channelInstance.TagChannelDefnIdx];

        // each channel instance has its own time series instance
        PQDifSeriesInstanceRecord timeSeriesInstance = new PQDifSeriesInstanceRecord();
        // Relies on the definition's series order: series 0 is time and series 1 holds the values.
        timeSeriesInstance.TagOneSeriesDefn = channelInstance.TagChannelDefn.TagOneSeriesDefn[0];
        // The current Count equals the position this instance will take when it is added at the
        // end.
        timeShareChannelIndex = channelInstances.Count;
        // Stored values are offsets from the observation start converted by PQDifMath.GetDuration,
        // while ResolvedValues keep the absolute timestamps.
        timeSeriesInstance.TagSeriesValues = new PQDifVectorElement(PQDifTags.AllTags.TagSeriesValues.Guid, PQDifPhysicalType.ID_PHYS_TYPE_REAL8,
            waveformRecords.Select(x => (object)PQDifMath.GetDuration(x.Timestamp - tagTimeStart)).ToArray());
        timeSeriesInstance.ResolvedPhysicalType = PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF;
        timeSeriesInstance.ResolvedValues = new List<object>(waveformRecords.Select(x => (object)x.Timestamp));
        channelInstance.TagSeriesInstances.Add(timeSeriesInstance);

        // populate the value series instance
        PQDifSeriesInstanceRecord voltSeriesInstance = new PQDifSeriesInstanceRecord();
        voltSeriesInstance.TagOneSeriesDefn = channelInstance.TagChannelDefn.TagOneSeriesDefn[1];
        // The same channelIndex selects the voltage or the current sample, depending on the
        // quantity being encoded.
        object[] values = waveformRecords.Select(x => isVolt ? (object)x.V_INST[channelIndex] : (object)x.I_INST[channelIndex]).ToArray();
        voltSeriesInstance.TagSeriesValues = new PQDifVectorElement(PQDifTags.AllTags.TagSeriesValues.Guid, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, values);
        voltSeriesInstance.ResolvedValues = new List<object>(values);
        voltSeriesInstance.ResolvedPhysicalType = PQDifPhysicalType.ID_PHYS_TYPE_REAL8;
        channelInstance.TagSeriesInstances.Add(voltSeriesInstance);

        channelInstances.Add(channelInstance);
    }

    /// <summary>
    /// Builds a single-point instance with three series (time, magnitude and duration) on the
    /// channel that detected the event. It returns null when that channel cannot be named.
    /// </summary>
    static PQDifChannelInstanceRecord GetEventMagDurTimeInstance(PQDifMeterPointRecord meterPoint, bool currentEnabled, PQDifEventRecord eventRec,
        List<PQDifChannelDefinitionRecord> channelDefinitions, Dictionary<string, int> eventChannelDefinitionIndex)
    {
        PQDifChannelInstanceRecord channelInstance = new PQDifChannelInstanceRecord();
        string monitorChannelName = null;
        // For digital I/O, the first set trigger flag chooses the channel, numbered from 1. For
        // example, flags [false, true, …] select digital channel 2.
        if (eventRec.Monitor == Monitors.DigitalIoMonitor) {
            for (int i = 0; i < eventRec.ChannelTriggers.Length; i++) {
                if (eventRec.ChannelTriggers[i]) {
                    monitorChannelName = meterPoint.GetDigitalIOChannelName(i + 1);
                    break;
                }
            }
        } else {
            monitorChannelName = PQDifUtil.GetMonitorChannelName(meterPoint, eventRec.Monitor);
        }

        // Reached when no trigger flag is set, or when the monitor has no channel name for this
        // meter point.
        if (monitorChannelName == null)
            return null;

        channelInstance.TagChannelDefnIdx = (uint)eventChannelDefinitionIndex[monitorChannelName];
        channelInstance.TagChannelDefn = channelDefinitions[(int)channelInstance.TagChannelDefnIdx];

        // The event fills its module-specific fields before any series are attached.
        eventRec.PopulateChannelInstanceModule(channelInstance);

        // The characteristic magnitude keeps a null value, while the series below store
        // GetValueOrDefault, which is 0.0 for null.
        double? magnitude = eventRec.GetMagnitude(meterPoint.Frequency);
        channelInstance.TagCharactMagnitude = magnitude;

        // populate the time series instance
        PQDifSeriesInstanceRecord timeSeriesInstance = new PQDifSeriesInstanceRecord();
        timeSeriesInstance.TagOneSeriesDefn = channelInstance.TagChannelDefn.TagOneSeriesDefn[0];
        // A single offset of 0.0 places the point at the observation start, because TagTimeStart
        // was set to the event's StartTimestamp.
        timeSeriesInstance.TagSeriesValues = new PQDifVectorElement(PQDifTags.AllTags.TagSeriesValues.Guid, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, new object[] { 0.0 });
        timeSeriesInstance.ResolvedPhysicalType = PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF;
        timeSeriesInstance.ResolvedValues = new List<object> { eventRec.StartTimestamp };
        channelInstance.TagSeriesInstances.Add(timeSeriesInstance);

        // populate the magnitude instance
        PQDifSeriesInstanceRecord valueSeriesInstance = new PQDifSeriesInstanceRecord();
        valueSeriesInstance.TagOneSeriesDefn = channelInstance.TagChannelDefn.TagOneSeriesDefn[1];
        // Magnitudes are expressed against the event's nominal value for this meter point.
        valueSeriesInstance.TagSeriesBaseQuantity = eventRec.GetNominal(meterPoint);
        valueSeriesInstance.TagSeriesValues = new PQDifVectorElement(PQDifTags.AllTags.TagSeriesValues.Guid, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, new object[] { magnitude.GetValueOrDefault() });
        valueSeriesInstance.ResolvedPhysicalType = PQDifPhysicalType.ID_PHYS_TYPE_REAL8;
        valueSeriesInstance.ResolvedValues = new List<object> { magnitude.GetValueOrDefault() };
        channelInstance.TagSeriesInstances.Add(valueSeriesInstance);

        // populate the duration instance
        PQDifSeriesInstanceRecord durationSeriesInstance = new PQDifSeriesInstanceRecord();
        durationSeriesInstance.TagOneSeriesDefn = channelInstance.TagChannelDefn.TagOneSeriesDefn[2];
        // Duration is written in seconds; for example, a 150 ms event is stored as 0.15, with a
        // base quantity of 0.0.
        durationSeriesInstance.TagSeriesValues = new PQDifVectorElement(PQDifTags.AllTags.TagSeriesValues.Guid, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, new object[] { eventRec.Duration.TotalSeconds });
        durationSeriesInstance.TagSeriesBaseQuantity = 0.0;
        durationSeriesInstance.ResolvedPhysicalType = PQDifPhysicalType.ID_PHYS_TYPE_REAL8;
        durationSeriesInstance.ResolvedValues = new List<object> { eventRec.Duration.TotalSeconds };
        channelInstance.TagSeriesInstances.Add(durationSeriesInstance);

        return channelInstance;
    }
}
