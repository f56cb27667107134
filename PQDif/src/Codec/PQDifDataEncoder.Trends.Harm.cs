/*
 * Builds the channel instances for one harmonic order of a harmonic trend, turning selected
 * columns of the trend records into channels that each carry a time series and a value series.
 * GetTrendHarmsChannelInstances chooses which channels to request and hands each one, with a
 * column getter and a phase index, to AddTrendChannelInstance. AddTrendChannelInstance resolves
 * the channel definition by name, gathers the non-null values inside the requested record window
 * and appends a finished instance to the shared list. Channels with no values in the window are
 * left out, so the returned list follows the call order minus the skipped channels.
 */
using PQDif.Data;
using PQDif.Logical;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PQDif.Codec
{
    public static partial class PQDifDataEncoder
    {
        /// <summary>
        /// Returns the instances for harmonic order harmNo over records recordStartIndex to
        /// recordStartIndex + noRecords - 1. The two flag channels and the four voltage phases are
        /// always requested. Current channels need currentEnabled, voltage min/max channels need
        /// minMaxEnabled, and current min/max channels need both.
        /// </summary>
        private static List<PQDifChannelInstanceRecord> GetTrendHarmsChannelInstances(
            PQDifMeterPointRecord meterPoint,
            bool currentEnabled,
            bool minMaxEnabled,
            DateTime tagTimeStart,
            int recordStartIndex,
            int noRecords,
            PQDifTrendHarm trendHarm,
            List<PQDifChannelDefinitionRecord> channelDefinitions,
            Dictionary<string, int> trendChannelDefinitionIndex,
            decimal harmNo)
        {
            // Shared output list that every AddTrendChannelInstance call below appends to, so the
            // order of the calls is the order of the result.
            List<PQDifChannelInstanceRecord> channelInstances = new List<PQDifChannelInstanceRecord>();

            // The flag channels pass -1 as the channel index because they are not tied to a phase;
            // trendColumnGetter is null, so the harmonic getter supplies the values.
            AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_IEC_CONF_FLAG, -1, null, PQDifDataEncoderHelperHarm.Get_IEC_CONF_FLAG, harmNo);
            AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_IEC_FLICKER_LT_FLAG, -1, null, PQDifDataEncoderHelperHarm.Get_IEC_FLICKER_LT_FLAG, harmNo);

            // The four voltage phases use indexes 0 to 3, and those indexes are passed to the
            // getter to pick the phase column.
            AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_1, 0, null, PQDifDataEncoderHelperHarm.Get_V_RMS, harmNo);
            AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_2, 1, null, PQDifDataEncoderHelperHarm.Get_V_RMS, harmNo);
            AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_3, 2, null, PQDifDataEncoderHelperHarm.Get_V_RMS, harmNo);
            AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_4, 3, null, PQDifDataEncoderHelperHarm.Get_V_RMS, harmNo);

            // Current channels mirror the voltage ones, using the same phase indexes with the
            // current getter.
            if (currentEnabled)
            {
                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_1, 0, null, PQDifDataEncoderHelperHarm.Get_I_RMS, harmNo);
                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_2, 1, null, PQDifDataEncoderHelperHarm.Get_I_RMS, harmNo);
                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_3, 2, null, PQDifDataEncoderHelperHarm.Get_I_RMS, harmNo);
                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_4, 3, null, PQDifDataEncoderHelperHarm.Get_I_RMS, harmNo);
            }

            if (minMaxEnabled)
            {
                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_MIN_1, 0, null, PQDifDataEncoderHelperHarm.Get_V_RMS_MIN, harmNo);
                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_MIN_2, 1, null, PQDifDataEncoderHelperHarm.Get_V_RMS_MIN, harmNo);
                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_MIN_3, 2, null, PQDifDataEncoderHelperHarm.Get_V_RMS_MIN, harmNo);
                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_MIN_4, 3, null, PQDifDataEncoderHelperHarm.Get_V_RMS_MIN, harmNo);

                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_MAX_1, 0, null, PQDifDataEncoderHelperHarm.Get_V_RMS_MAX, harmNo);
                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_MAX_2, 1, null, PQDifDataEncoderHelperHarm.Get_V_RMS_MAX, harmNo);
                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_MAX_3, 2, null, PQDifDataEncoderHelperHarm.Get_V_RMS_MAX, harmNo);
                AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_V_RMS_MAX_4, 3, null, PQDifDataEncoderHelperHarm.Get_V_RMS_MAX, harmNo);

                // Nested inside the min/max block, so current min/max channels need both switches.
                if (currentEnabled)
                {
                    AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_MIN_1, 0, null, PQDifDataEncoderHelperHarm.Get_I_RMS_MIN, harmNo);
                    AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_MIN_2, 1, null, PQDifDataEncoderHelperHarm.Get_I_RMS_MIN, harmNo);
                    AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_MIN_3, 2, null, PQDifDataEncoderHelperHarm.Get_I_RMS_MIN, harmNo);
                    AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_MIN_4, 3, null, PQDifDataEncoderHelperHarm.Get_I_RMS_MIN, harmNo);

                    AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_MAX_1, 0, null, PQDifDataEncoderHelperHarm.Get_I_RMS_MAX, harmNo);
                    AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_MAX_2, 1, null, PQDifDataEncoderHelperHarm.Get_I_RMS_MAX, harmNo);
                    AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_MAX_3, 2, null, PQDifDataEncoderHelperHarm.Get_I_RMS_MAX, harmNo);
                    AddTrendChannelInstance<PQDifTrendHarm, PQDifTrendHarmRecord>(meterPoint, channelInstances, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trendHarm, Channel_I_RMS_MAX_4, 3, null, PQDifDataEncoderHelperHarm.Get_I_RMS_MAX, harmNo);
                }
            }

            return channelInstances;
        }

        /// <summary>
        /// Exactly one getter is used: trendColumnGetter when it is non-null, otherwise
        /// trendHarmColumnGetter. Each record is cast to the getter's record type, so U must be
        /// PQDifTrendRecord or PQDifTrendHarmRecord to match, or the cast fails. The new instance
        /// is added to channelInstances only if at least one value was found.
        /// </summary>
        private static void AddTrendChannelInstance<T,U>(
            PQDifMeterPointRecord meterPoint,
            List<PQDifChannelInstanceRecord> channelInstances,
            DateTime tagTimeStart,
            int recordStartIndex,
            int noRecords,
            List<PQDifChannelDefinitionRecord> channelDefinitions,
            Dictionary<string, int> trendChannelDefinitionIndex,
            T trend,
            string channelName,
            int channelIndex,
            PQDifDataEncoderHelper.TrendColumnGetterDelegate trendColumnGetter,
            PQDifDataEncoderHelperHarm.TrendHarmColumnGetterDelegate trendHarmColumnGetter = null,
            decimal? harmNo = null)
            where T : PQDifTrendBase<U>
            where U : PQDifTrendRecordBase, new()
        {
            PQDifChannelInstanceRecord channelInstance = new PQDifChannelInstanceRecord();

            // When harmNo is given, the channel frequency is the harmonic order times the meter
            // point's frequency; for example, order 5 at 50 gives 250.0. The name is also
            // rewritten through GetChannelName, so the definition lookup below uses the
            // harmonic-specific key.
            if (harmNo.HasValue)
            {
                channelInstance.TagChannelFrequency = Convert.ToDouble(harmNo.Value * meterPoint.Frequency);
                channelName = GetChannelName(channelName, harmNo);
            }

            // The dictionary indexer throws KeyNotFoundException if no definition was registered
            // under this name, so the index must be filled for every channel requested above.
            channelInstance.TagChannelDefnIdx = Convert.ToUInt32(trendChannelDefinitionIndex[channelName]);
            // The index is stored as uint on the record and converted back to int to pick the same
            // definition from channelDefinitions.
            channelInstance.TagChannelDefn = channelDefinitions[Convert.ToInt32(channelInstance.TagChannelDefnIdx)];

            // series1Values holds offsets from tagTimeStart, series2Values the matching DateTime
            // stamps, and resolvedValues the measured values; all three grow together.
            List<object> series1Values = new List<object>();
            List<object> series2Values = new List<object>();
            List<object> resolvedValues = new List<object>();

            // Clamps the window to the records that exist; for example, start 90 with 20 records
            // and a count of 100 gives 100, so indexes 90 to 99 are read. A start at or beyond the
            // count gives an empty loop and the early return below.
            int length = Math.Min(recordStartIndex + noRecords, trend.TrendRecords.Count);

            for (int i = recordStartIndex; i < length; i++)
            {
                U trendRecord = trend.TrendRecords[i];

                // The getter receives the phase index and one record and returns null when that
                // record has no value for this column.
                double? value = trendColumnGetter != null ? trendColumnGetter(channelIndex, (PQDifTrendRecord)(object)trendRecord) : trendHarmColumnGetter(channelIndex, (PQDifTrendHarmRecord)(object)trendRecord);

                // Null values are skipped together with their timestamps, so the time and value
                // lists stay aligned position by position.
                if (value != null)
                {
                    // The offset is measured from tagTimeStart, so every channel built with the
                    // same start time shares one time origin.
                    double duration = PQDifMath.GetDuration(trendRecord.Timestamp - tagTimeStart);

                    series1Values.Add(duration);
                    series2Values.Add(trendRecord.Timestamp);
                    resolvedValues.Add(value.Value);
                }
            }

            // Returning here drops the instance without adding it, so channels with no data in the
            // window never reach the output.
            if (series1Values.Count == 0)
            {
                return;
            }

            // The series instance is attached before it is filled; it is the same object, so
            // setting its fields afterwards still updates the instance.
            PQDifSeriesInstanceRecord series1Instance = new PQDifSeriesInstanceRecord();
            channelInstance.TagSeriesInstances.Add(series1Instance);

            // Series definition 0 is taken as the time axis and 1 as the values, so the channel
            // definition must hold at least two series definitions.
            series1Instance.TagOneSeriesDefn = channelInstance.TagChannelDefn.TagOneSeriesDefn[0];
            // The time series is written as REAL8 offsets, while its resolved form is the list of
            // DateTime stamps marked with the timestamp type.
            series1Instance.TagSeriesValues = new PQDifVectorElement(PQDifTags.AllTags.TagSeriesValues.Guid, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, series1Values);
            series1Instance.ResolvedPhysicalType = PQDifPhysicalType.ID_PHYS_TYPE_TIMESTAMPPQDIF;
            series1Instance.ResolvedValues = series2Values;

            PQDifSeriesInstanceRecord series2Instance = new PQDifSeriesInstanceRecord();
            channelInstance.TagSeriesInstances.Add(series2Instance);

            series2Instance.TagOneSeriesDefn = channelInstance.TagChannelDefn.TagOneSeriesDefn[1];
            // The same resolvedValues list is passed as both the stored and the resolved values,
            // since the values need no conversion.
            series2Instance.TagSeriesValues = new PQDifVectorElement(PQDifTags.AllTags.TagSeriesValues.Guid, PQDifPhysicalType.ID_PHYS_TYPE_REAL8, resolvedValues);
            series2Instance.ResolvedPhysicalType = PQDifPhysicalType.ID_PHYS_TYPE_REAL8;
            series2Instance.ResolvedValues = resolvedValues;

            // The instance is appended only after both series are complete.
            channelInstances.Add(channelInstance);
        }
    }
}
