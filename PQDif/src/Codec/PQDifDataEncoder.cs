/*
 * Builds the channel definitions, monitor settings and trend observations that the PQDif encoder
 * writes for a meter point. Channel definitions are appended to a shared list, and a
 * name-to-position dictionary records where each one landed. Later steps find channels by name
 * through that dictionary. Channel settings refer to definitions by list position, so the
 * definition list must be complete before GetChannelSettings runs. Each definition carries two
 * series: a time axis in seconds, then the measured values. Trend and harmonic trend records are
 * split into observations of a fixed maximum size, each marked as periodically triggered.
 */
using PQDif.Data;
using PQDif.Logical;
using PQDif.Tag;
using PQDif.Util;
using System;
using System.Collections.Generic;

namespace PQDif.Codec
{
    public static partial class PQDifDataEncoder
    {
        /// <summary>
        /// Appends the harmonic trend channels for every harmonic number in harmNos. Each harmonic
        /// gets two quality flag channels and four average voltage channels, plus four average
        /// current channels when the meter point has current enabled. When minMaxEnabled is set, it
        /// also gets four minimum and four maximum voltage channels, and the matching eight current
        /// channels if current is enabled. That is up to 26 channels per harmonic, all named with
        /// an " H{harmNo}" suffix so they stay distinct across harmonics. An empty harmNos adds
        /// nothing.
        /// </summary>
        private static void AddTrendHarmChannelDefinitions(PQDifMeterPointRecord meterPoint, bool minMaxEnabled, List<PQDifChannelDefinitionRecord> channelDefinitions,
            double tagProbInterval, PQDifGuid tagQuantityTypeID, Dictionary<string, int> channelDefinitionIndex, List<decimal> harmNos)
        {
            // Reused for each group below and reassigned before every group, so each block sets
            // the measured quantity it needs before its calls.
            PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption tagQuantityMeasuredID;

            //For each harmNo add all of the quality channel and trend channel definitions
            foreach (var harmo in harmNos)
            {
                // Every value channel in this loop uses the spectra characteristic. The two
                // quality channels ignore it and pick their own flagging characteristic.
                PQDifGuid tagQuantityCharacteristicID = PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPECTRA;

                // The two quality channels pass channelIndex -1, so they get no physical channel
                // number. Their phase comes from GetPhase with -1. The false/true argument selects
                // the IEC 61000-4-30 flagging characteristic for the first and plain flagging for
                // the second.
                AddQualityChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, false, Channel_IEC_CONF_FLAG, -1, harmo);
                AddQualityChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, true, Channel_IEC_FLICKER_LT_FLAG, -1, harmo);

                // The last numeric argument, 0 to 3, feeds both the phase lookup for the meter
                // topology and TagPhysicalChannel. The four voltage channels therefore map to
                // physical channels 0, 1, 2 and 3.
                tagQuantityMeasuredID = PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE;

                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_1, 0, tagQuantityTypeID, tagQuantityMeasuredID,
                    PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_2, 1, tagQuantityTypeID, tagQuantityMeasuredID,
                   PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_3, 2, tagQuantityTypeID, tagQuantityMeasuredID,
                    PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_4, 3, tagQuantityTypeID, tagQuantityMeasuredID,
                    PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                // Current channels depend on the meter point's own CurrentEnabled flag, while
                // min/max channels depend on the minMaxEnabled argument.
                if (meterPoint.CurrentEnabled)
                {
                    tagQuantityMeasuredID = PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT;

                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_1, 0, tagQuantityTypeID, tagQuantityMeasuredID,
                    PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);

                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_2, 1, tagQuantityTypeID, tagQuantityMeasuredID,
                       PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);

                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_3, 2, tagQuantityTypeID, tagQuantityMeasuredID,
                        PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);

                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_4, 3, tagQuantityTypeID, tagQuantityMeasuredID,
                        PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);
                }

                // The min and max voltage channels reuse the same physical channels 0 to 3 as the
                // averages. They differ only in value type and name.
                if (minMaxEnabled)
                {
                    tagQuantityMeasuredID = PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE;
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MIN_1, 0, tagQuantityTypeID, tagQuantityMeasuredID,
                        PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MIN_2, 1, tagQuantityTypeID, tagQuantityMeasuredID,
                        PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MIN_3, 2, tagQuantityTypeID, tagQuantityMeasuredID,
                        PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MIN_4, 3, tagQuantityTypeID, tagQuantityMeasuredID,
                        PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MAX_1, 0, tagQuantityTypeID, tagQuantityMeasuredID,
                        PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MAX_2, 1, tagQuantityTypeID, tagQuantityMeasuredID,
                        PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MAX_3, 2, tagQuantityTypeID, tagQuantityMeasuredID,
                        PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MAX_4, 3, tagQuantityTypeID, tagQuantityMeasuredID,
                        PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, tagQuantityCharacteristicID, harmo);

                    // The current min/max channels are added only when both minMaxEnabled and
                    // CurrentEnabled hold, so they always follow the voltage min/max channels in
                    // the list.
                    if (meterPoint.CurrentEnabled)
                    {
                        tagQuantityMeasuredID = PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT;
                        AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MIN_1, 0, tagQuantityTypeID, tagQuantityMeasuredID,
                            PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);

                        AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MIN_2, 1, tagQuantityTypeID, tagQuantityMeasuredID,
                            PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);

                        AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MIN_3, 2, tagQuantityTypeID, tagQuantityMeasuredID,
                            PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);

                        AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MIN_4, 3, tagQuantityTypeID, tagQuantityMeasuredID,
                            PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);

                        AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MAX_1, 0, tagQuantityTypeID, tagQuantityMeasuredID,
                            PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);

                        AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MAX_2, 1, tagQuantityTypeID, tagQuantityMeasuredID,
                            PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);

                        AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MAX_3, 2, tagQuantityTypeID, tagQuantityMeasuredID,
                            PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);

                        AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MAX_4, 3, tagQuantityTypeID, tagQuantityMeasuredID,
                            PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, tagQuantityCharacteristicID, harmo);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the final channel name, which is also the key in the name-to-position dictionary.
        /// A null harmNo returns the name unchanged. Otherwise " H" and the number are appended,
        /// for example "V1" with harmonic 3 gives "V1 H3". The number is formatted by decimal's own
        /// formatting under the current culture, so 3.0m would give "H3.0" and not "H3".
        /// </summary>
        private static string GetChannelName(string channelName, decimal? harmNo)
        {
            if (harmNo != null)
            {
                return $"{channelName} H{harmNo.Value}";
            }

            return channelName;
        }

        /// <summary>
        /// Creates one channel definition with a time series and a value series, and records its
        /// list position under its final name. The name is registered in the dictionary before the
        /// record is built. If the name already exists, Dictionary.Add throws ArgumentException and
        /// nothing is added to the list, so duplicate names stop the build.
        /// </summary>
        private static void AddChannelDefinition(List<PQDifChannelDefinitionRecord> channelDefinitions, Dictionary<string, int> channelDefinitionIndex, PQDifMeterPointRecord meterPoint,
            double tagProbInterval, string channelName, int channelIndex, PQDifGuid tagQuantityTypeID, PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption tagQuantityMeasuredID,
            PQDifGuid tagValueTypeID, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption tagQuantityUnitsID, PQDifGuid tagQuantityCharacteristicID, decimal? harmNo = null)
        {
            channelName = GetChannelName(channelName, harmNo);

            // The position is taken before insertion and equals the index the record will occupy.
            // Inserting at Count at the end appends, so the dictionary entry matches the list.
            int index = channelDefinitions.Count;
            channelDefinitionIndex.Add(channelName, index);

            // A negative channelIndex, as used by quality channels, still goes through the phase
            // lookup. Only TagPhysicalChannel is skipped for it below.
            PQDifTagOptions.AllOptions.TagPhaseIDOption tagPhaseID = PQDifUtil.GetPhase(meterPoint.Topology, channelIndex);
            PQDifChannelDefinitionRecord channelDefinition = new PQDifChannelDefinitionRecord();

            channelDefinition.TagChannelName = channelName;
            channelDefinition.TagPhaseID = tagPhaseID;
            channelDefinition.TagQuantityTypeID = tagQuantityTypeID;
            channelDefinition.TagQuantityMeasuredID = tagQuantityMeasuredID;
            // The check keeps the uint cast away from negative indices. A negative value would
            // otherwise wrap to a very large channel number.
            if (channelIndex >= 0)
            {
                channelDefinition.TagPhysicalChannel = (uint)channelIndex;
            }

            // The first series is always the time axis, in seconds, with an instantaneous
            // characteristic, stored as plain values.
            var seriesDefinition = new PQDifSeriesDefinitionRecord();
            seriesDefinition.TagValueTypeID = PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_TIME;
            seriesDefinition.TagQuantityUnitsID = PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_SECONDS;
            seriesDefinition.TagQuantityCharacteristicID = PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_INSTANTANEOUS;
            if (tagQuantityTypeID.Equals(PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_WAVEFORM))
            {
                seriesDefinition.TagStorageMethodID = PQDifTagOptions.AllOptions.TagStorageMethodIDOptions.ID_SERIES_METHOD_VALUES;
            }
            else
            {
                seriesDefinition.TagStorageMethodID = PQDifTagOptions.AllOptions.TagStorageMethodIDOptions.ID_SERIES_METHOD_VALUES;
            }
            channelDefinition.TagOneSeriesDefn.Add(seriesDefinition);


            // The second series holds the measured values, with the caller's value type, units and
            // characteristic.
            seriesDefinition = new PQDifSeriesDefinitionRecord();
            seriesDefinition.TagValueTypeID = tagValueTypeID;
            seriesDefinition.TagQuantityUnitsID = tagQuantityUnitsID;
            seriesDefinition.TagQuantityCharacteristicID = tagQuantityCharacteristicID;
            seriesDefinition.TagStorageMethodID = PQDifTagOptions.AllOptions.TagStorageMethodIDOptions.ID_SERIES_METHOD_VALUES;

            // The nominal value is set only for voltage and current channels. Channels measuring
            // anything else leave TagSeriesNominalQuantity unset.
            if (tagQuantityMeasuredID == PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE)
            {
                // Delta topologies keep the voltage level as it is, while other topologies divide
                // it by PQDifMath.Sqrt3. Taking that as √3, a 400 level on a non-delta meter gives
                // about 230.9, and on a delta meter gives 400.
                double factor = (meterPoint.Topology == Osprey.Common.DataContracts.MeterPointTopologyEnum.Delta || meterPoint.Topology == Osprey.Common.DataContracts.MeterPointTopologyEnum.DeltaPhaseCurrent) ? 1 : 1 / PQDifMath.Sqrt3;
                // Waveform channels scale the result by Sqrt2 as well. Taking that as √2, the
                // non-delta 400 case becomes about 326.6 and the delta case about 565.7.
                if (tagQuantityTypeID.Equals(PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_WAVEFORM))
                {
                    factor *= PQDifMath.Sqrt2;
                }
                seriesDefinition.TagSeriesNominalQuantity = (double)meterPoint.VoltageLevel * factor;
            }
            else if (tagQuantityMeasuredID == PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT)
            {
                // The rated current is used directly, with no topology scaling, through a nullable
                // cast.
                seriesDefinition.TagSeriesNominalQuantity = (double?)meterPoint.RatedCurrent;
            }

            // Waveform channels get no TagProbInterval. Every other quantity type carries the
            // caller's interval on its value series.
            if (!tagQuantityTypeID.Equals(PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_WAVEFORM))
            {
                seriesDefinition.TagProbInterval = tagProbInterval;
            }
            channelDefinition.TagOneSeriesDefn.Add(seriesDefinition);
            // Insert at index, which equals Count here, appends the record at the position already
            // stored in channelDefinitionIndex.
            channelDefinitions.Insert(index, channelDefinition);
        }

        /// <summary>
        /// Creates a status-flag channel stored as a value log, with no units and a status value
        /// type. It follows the same name registration and two-series layout as
        /// AddChannelDefinition. The defaults of channelIndex -1 and a null harmNo give a channel
        /// with no physical channel number and an unsuffixed name.
        /// </summary>
        private static void AddQualityChannelDefinition(List<PQDifChannelDefinitionRecord> channelDefinitions, Dictionary<string, int> channelDefinitionIndex, PQDifMeterPointRecord meterPoint,
            double tagProbInterval, bool createFlicker, string channelName, int channelIndex = -1, decimal? harmNo = null)
        {
            PQDifGuid tagQuantityTypeID = PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_VALUELOG;
            PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption tagQuantityMeasuredID = PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_STATUS;
            PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption tagQuantityUnitsID = PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE;
            PQDifGuid tagValueTypeID = PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_STATUS;

            // createFlicker true gives the plain flagging characteristic, and false gives the IEC
            // 61000-4-30 flagging characteristic.
            PQDifGuid tagQuantityCharacteristicID = createFlicker ? PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLAGGING : PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLAGGING_IEC_61000_4_30;

            channelName = GetChannelName(channelName, harmNo);

            int index = channelDefinitions.Count;
            // Dictionary.Add throws on a name that is already registered, before the list is
            // touched. Each flag channel name plus harmonic suffix must therefore be unique.
            channelDefinitionIndex.Add(channelName, index);

            // The phase is looked up even for the default -1 index. The physical channel is set
            // only for non-negative indices.
            PQDifTagOptions.AllOptions.TagPhaseIDOption tagPhaseID = PQDifUtil.GetPhase(meterPoint.Topology, channelIndex);
            PQDifChannelDefinitionRecord channelDefinition = new PQDifChannelDefinitionRecord();

            channelDefinition.TagChannelName = channelName;
            channelDefinition.TagPhaseID = tagPhaseID;
            channelDefinition.TagQuantityTypeID = tagQuantityTypeID;
            channelDefinition.TagQuantityMeasuredID = tagQuantityMeasuredID;
            if (channelIndex >= 0)
            {
                channelDefinition.TagPhysicalChannel = (uint)channelIndex;
            }

            var seriesDefinition = new PQDifSeriesDefinitionRecord();
            seriesDefinition.TagValueTypeID = PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_TIME;
            seriesDefinition.TagQuantityUnitsID = PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_SECONDS;
            seriesDefinition.TagQuantityCharacteristicID = PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_INSTANTANEOUS;
            seriesDefinition.TagStorageMethodID = PQDifTagOptions.AllOptions.TagStorageMethodIDOptions.ID_SERIES_METHOD_VALUES;

            channelDefinition.TagOneSeriesDefn.Add(seriesDefinition);

            seriesDefinition = new PQDifSeriesDefinitionRecord();
            seriesDefinition.TagValueTypeID = tagValueTypeID;
            seriesDefinition.TagQuantityUnitsID = tagQuantityUnitsID;
            seriesDefinition.TagQuantityCharacteristicID = tagQuantityCharacteristicID;
            seriesDefinition.TagStorageMethodID = PQDifTagOptions.AllOptions.TagStorageMethodIDOptions.ID_SERIES_METHOD_VALUES;
            // Unlike value channels, flag channels always carry the probability interval, because
            // they are never waveforms.
            seriesDefinition.TagProbInterval = tagProbInterval;

            channelDefinition.TagOneSeriesDefn.Add(seriesDefinition);
            // Appends at the position stored in the dictionary, which keeps name lookups valid as
            // long as nothing is inserted earlier in the list.
            channelDefinitions.Insert(index, channelDefinition);
        }

        /// <summary>
        /// Builds monitor settings from the meter point alone, with the effective and installation
        /// times both taken from the meter point's EffectiveFrom.
        /// </summary>
        private static PQDifMonitorSettingsRecord GetDefaultMonitorSettings(PQDifMeterPointRecord meterPoint, List<PQDifChannelDefinitionRecord> channelDefinitions)
        {
            var monitorSettings = new PQDifMonitorSettingsRecord();
            monitorSettings.TagEffective = meterPoint.EffectiveFrom;
            monitorSettings.TagTimeInstalled = meterPoint.EffectiveFrom;
            monitorSettings.TagUseCalibration = false;
            monitorSettings.TagUseTransducer = false;
            // Frequency is truncated to an integer and then widened to double. Its numeric value
            // becomes the nominal frequency directly, so that value must already be in hertz.
            monitorSettings.TagNominalFrequency = (double)(int)meterPoint.Frequency;
            monitorSettings.TagSettingPhysicalConnection = PQDifUtil.GetTopology(meterPoint.Topology);
            // A newly constructed event record is passed, so trigger levels come from whatever
            // that record holds by default and not from a real event.
            monitorSettings.TagOneChannelSetting = GetChannelSettings(meterPoint, new PQDifEventRecord(), channelDefinitions);
            return monitorSettings;
        }

        /// <summary>
        /// Same as the default settings, except the effective and installation times come from the
        /// event record. The event's thresholds also feed the trigger levels of the channel
        /// settings.
        /// </summary>
        private static PQDifMonitorSettingsRecord GetMonitorSettings(PQDifMeterPointRecord meterPoint, PQDifEventRecord eventRecord, List<PQDifChannelDefinitionRecord> channelDefinitions)
        {
            var monitorSettings = new PQDifMonitorSettingsRecord();
            monitorSettings.TagEffective = eventRecord.EffectiveFrom;
            monitorSettings.TagTimeInstalled = eventRecord.EffectiveFrom;
            monitorSettings.TagUseCalibration = false;
            monitorSettings.TagUseTransducer = false;
            monitorSettings.TagNominalFrequency = (double)(int)meterPoint.Frequency;
            monitorSettings.TagSettingPhysicalConnection = PQDifUtil.GetTopology(meterPoint.Topology);
            monitorSettings.TagOneChannelSetting = GetChannelSettings(meterPoint, eventRecord, channelDefinitions);
            return monitorSettings;
        }

        /// <summary>
        /// Produces one channel setting per definition, in the same order. Trigger levels are
        /// filled only for waveform and phasor channels, which a matching threshold must exist for.
        /// </summary>
        private static List<PQDifChannelSettingRecord> GetChannelSettings(PQDifMeterPointRecord meterPoint, PQDifEventRecord eventRecord, List<PQDifChannelDefinitionRecord> channelDefinitions)
        {
            var channelSettings = new List<PQDifChannelSettingRecord>();

            for (int i = 0; i < channelDefinitions.Count; i++)
            {
                var channelDefinition = channelDefinitions[i];
                var channelSetting = new PQDifChannelSettingRecord();
                // Channel settings point back to definitions by list position. Reordering or
                // inserting definitions after this call would make these indices point at the
                // wrong channel.
                channelSetting.TagChannelDefnIdx = (uint)i;
                channelSetting.TagChannelDefn = channelDefinition;

                // Maps the channel's phase to a threshold slot. A result of -1 means the phase has
                // no slot, and that channel gets no trigger values.
                var index = PQDifUtil.GetChannelIndex(channelDefinition.TagPhaseID);

                // Only waveform and phasor channels take thresholds. Trend, value log and other
                // channels get a setting with just the definition link.
                if (channelDefinition.TagQuantityTypeID.Equals(PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_WAVEFORM) || channelDefinition.TagQuantityTypeID.Equals(PQDifTagOptions.AllOptions.TagQuantityTypeIDOptions.ID_QT_PHASOR))
                {
                    // The index test comes first, so the short-circuit never indexes the threshold
                    // arrays with -1. A null entry leaves the trigger level unset.
                    if (index > -1 && eventRecord.UpperThreshold[index] != null)
                    {
                        channelSetting.TagTriggerHigh = eventRecord.UpperThreshold[index];
                    }
                    if (index > -1 && eventRecord.LowerThreshold[index] != null)
                    {
                        channelSetting.TagTriggerLow = eventRecord.LowerThreshold[index];
                    }
                }

                // Inserting at i, which equals the current count, appends, so setting i always
                // pairs with definition i.
                channelSettings.Insert(i, channelSetting);
            }

            return channelSettings;
        }

        /// <summary>
        /// Splits the trend records into observations of at most trendMaxRecordsPerObservation
        /// records each. For example, 250 records with a maximum of 100 start observations at
        /// records 0, 100 and 200. An empty record list yields an empty observation list.
        /// </summary>
        private static List<PQDifObservationRecord> GetTrendObservations(PQDifMeterPointRecord meterPoint, bool currentEnabled, bool minMaxEnabled, PQDifTrend trend,
            List<PQDifChannelDefinitionRecord> channelDefinitions, Dictionary<string, int> trendChannelDefinitionIndex, int trendMaxRecordsPerObservation, string tagObservationName)
        {
            var observations = new List<PQDifObservationRecord>();

            // i steps by trendMaxRecordsPerObservation, so that value must be positive. A value of
            // zero never advances the loop once there are records.
            for (int i = 0; i < trend.TrendRecords.Count; i += trendMaxRecordsPerObservation)
            {
                var observation = new PQDifObservationRecord();
                observation.TagObservationName = tagObservationName;
                // Creation and start time are both the timestamp of the first record in the chunk,
                // so observations are ordered as the records are.
                observation.TagTimeCreate = trend.TrendRecords[i].Timestamp;
                observation.TagTimeStart = observation.TagTimeCreate;
                observation.TagTriggerMethodID = PQDifTagOptions.AllOptions.TagTriggerMethodIDOption.ID_TRIGGER_METH_PERIODIC;
                // The chunk's starting offset i and the maximum size are passed down, so the
                // channel instances cover the records from i onward within that chunk. The
                // channels are found by name through trendChannelDefinitionIndex.
                observation.TagOneChannelInst.AddRange(GetTrendChannelInstances(meterPoint, currentEnabled, minMaxEnabled, trend.TrendRecords[i].Timestamp, i, trendMaxRecordsPerObservation, trend, channelDefinitions, trendChannelDefinitionIndex));
                observations.Add(observation);

            }

            return observations;
        }

        /// <summary>
        /// Does the same chunking as GetTrendObservations, separately for each harmonic in
        /// trendHarms. Each harmonic starts its own observations at record 0, so a chunk never
        /// mixes records from two harmonics.
        /// </summary>
        private static List<PQDifObservationRecord> GetTrendHarmsObservations(PQDifMeterPointRecord meterPoint, bool currentEnabled, bool minMaxEnabled, PQDifTrendHarms trendHarms,
            List<PQDifChannelDefinitionRecord> channelDefinitions, Dictionary<string, int> trendChannelDefinitionIndex, int trendMaxRecordsPerObservation, string tagObservationName)
        {
            var observations = new List<PQDifObservationRecord>();

            // Harmonics are processed in the collection's enumeration order, which sets the order
            // of the resulting observations.
            foreach (KeyValuePair<decimal, PQDifTrendHarm> entry in trendHarms.TrendHarms)
            {
                decimal dcHarmNo = entry.Key;
                PQDifTrendHarm trendHarm = entry.Value;

                // The step is trendMaxRecordsPerObservation again, so it must be positive. A
                // harmonic with no records adds no observation.
                for (int i = 0; i < trendHarm.TrendRecords.Count; i += trendMaxRecordsPerObservation)
                {
                    var observation = new PQDifObservationRecord();
                    // The harmonic number is appended in parentheses, for example "Trend" and 3
                    // give "Trend (3)". This lets observations of different harmonics be told
                    // apart.
                    observation.TagObservationName = tagObservationName + " (" + dcHarmNo.ToString() + ")";
                    observation.TagTimeCreate = trendHarm.TrendRecords[i].Timestamp;
                    observation.TagTimeStart = observation.TagTimeCreate;
                    observation.TagTriggerMethodID = PQDifTagOptions.AllOptions.TagTriggerMethodIDOption.ID_TRIGGER_METH_PERIODIC;
                    // The harmonic number is passed down so the channel instances can be matched
                    // to channel names carrying the same " H{harmNo}" suffix.
                    observation.TagOneChannelInst.AddRange(GetTrendHarmsChannelInstances(meterPoint, currentEnabled, minMaxEnabled, trendHarm.TrendRecords[i].Timestamp, i, trendMaxRecordsPerObservation, trendHarm, channelDefinitions, trendChannelDefinitionIndex, dcHarmNo));
                    observations.Add(observation);
                }
            }

            return observations;
        }
    }
}
