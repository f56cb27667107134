/*
 * Requests the channel definitions of one trend record by calling AddQualityChannelDefinition
 * twice and then AddChannelDefinition once per channel, in a fixed order. Each
 * AddChannelDefinition call names a channel and passes a phase index from 0 to 3, or -1 for a
 * single-value channel, together with quantity measured, value type, unit and characteristic tags.
 * The list and the name index map are handed unchanged to every call, so whatever those helpers
 * add to them builds up across the whole run. Two flags, meterPoint.CurrentEnabled and
 * minMaxEnabled, decide which blocks run. The voltage and flicker means always come first, then
 * the current and power means, then the minimum and maximum channels.
 */
using System.Collections.Generic;
using PQDif.Data;
using PQDif.Logical;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;

namespace PQDif.Codec
{
    public static partial class PQDifDataEncoder
    {
        /// <summary>
        /// Requests every channel of one trend record, in a fixed order. It passes the same list,
        /// name index map, meter point, tagProbInterval and tagQuantityTypeID to every helper call,
        /// so all channels of the record share one quantity type and one interval. Mean channels
        /// are always requested. Current and power means need meterPoint.CurrentEnabled. Minimum
        /// and maximum channels need minMaxEnabled, and their current part needs both flags. After
        /// the two quality calls, the number of AddChannelDefinition calls is 36 with neither flag,
        /// 108 with current only, 64 with min/max only, and 170 with both (36 + 72 + 28 + 34).
        /// Nothing here clears the list or the map, so entries the caller put in them stay ahead of
        /// these.
        /// </summary>
        private static void AddTrendChannelDefinitions(PQDifMeterPointRecord meterPoint, bool minMaxEnabled,
            List<PQDifChannelDefinitionRecord> channelDefinitions, double tagProbInterval, PQDifGuid tagQuantityTypeID,
            Dictionary<string, int> channelDefinitionIndex)
        {
            // The two quality channels are requested first, whatever the flags, so they always
            // come ahead of every measured channel. This helper takes no measured quantity, unit
            // or characteristic. The two calls differ only in the boolean argument and in the flag
            // channel they name.
            AddQualityChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, false, Channel_IEC_CONF_FLAG);
            // The true argument goes with the long-term flicker flag and false with the one above.
            // Swapping the booleans would give each flag channel the other one's setting.
            AddQualityChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, true, Channel_IEC_FLICKER_LT_FLAG);

            // quantity measured
            PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption qmVoltage = PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE;

            // Mean/min/max frequency (1 channel)
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FREQUENCY, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_HERTZ, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FREQUENCY);

            // Mean/min/max voltage rms (4 channels)
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
            // Per-phase groups pass the phase indices 0, 1, 2 and 3 in that order, one per call.
            // Single-value channels such as frequency, sequence, unbalance and the power totals
            // pass -1. Within a group, the index and the channel name are the only arguments that
            // change from line to line. A copied line that keeps a stale index would repeat an
            // index inside its group.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
            // Counting only AddChannelDefinition calls, with the frequency call as 1, this is call
            // 4. In every per-phase group the name suffix is one more than the index passed, so _3
            // goes with 2. When matching a channel to a phase, read the index argument rather than
            // the suffix.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
            // Call 5 closes the voltage RMS means. Its volts unit appears in no other per-phase
            // voltage mean group. The under-condition, over-condition and THD groups that follow
            // all pass percent.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);

            // Mean/min/max voltage rms undercondition (4 channels)
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_UNDER_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
            // These use the same RMS characteristic, voltage quantity and average value type as
            // the plain voltage RMS group, but in percent instead of volts. Apart from the channel
            // name, the unit is the only tag that differs from the RMS channel of the same phase.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_UNDER_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
            // Call 8. An under-condition channel uses the same index as the voltage RMS channel of
            // its phase, here 2 for both _3 names. The two can therefore be matched by index.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_UNDER_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
            // Call 9 ends the under-condition group at index 3. Nothing in this method loops over
            // phases. A further phase would need its own channel name and a call with index 4 in
            // every per-phase group.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_UNDER_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);

            // Mean/min/max voltage rms overcondition (4 channels)
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_OVER_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
            // The over-condition group passes exactly the same tag arguments as the
            // under-condition group: percent, RMS, average and phases 0 to 3. Only the channel
            // names separate the two groups. Neither group is repeated in the min/max block.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_OVER_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
            // Call 12. This group passes the same tags as the under-condition group. Swapping the
            // two blocks would leave every channel's tags as they are and change only where each
            // group falls in the call order.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_OVER_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
            // Call 13 ends the over-condition group. With it, twelve calls carry ID_QC_RMS under
            // qmVoltage: four in volts and eight in percent. Only the four in volts get minimum
            // and maximum counterparts later.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_OVER_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);

            // Mean/min/max voltage THD (4 channels)
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
            // Call 15. Voltage THD pairs ID_QC_TOTAL_THD with percent and the average value type.
            // The min/max block later repeats this group twice, once with MIN and once with MAX as
            // the value type.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
            // Call 16, index 2. The voltage THD minimum and maximum calls further down pass the
            // same indices 0 to 3. The mean, minimum and maximum of one phase therefore share one
            // index.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
            // Call 17 is the last per-phase voltage mean before the sequence channels. From here
            // up to and including the voltage unbalance call, every voltage channel passes -1
            // instead of a phase index.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);

            // Mean/min/max voltage pos/neg/zero sequence mag and ang (1 channel each)
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_POS_MAG, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS);
            // Each sequence component gets two single-value channels. The magnitude uses the plain
            // average value type and volts. The angle uses the phase-angle average value type and
            // degrees. Every angle channel in this method uses that same value type and unit
            // pairing. Sequence channels have no minimum or maximum counterparts in the min/max
            // block.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_POS_ANG, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS);
            // Call 20. The sequence pairs run positive, then negative, then zero, with the
            // magnitude first and the angle second in each pair. Both calls of the negative pair
            // use ID_QC_SNEG.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_NEG_MAG, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG);
            // Call 21. The negative-sequence angle keeps ID_QC_SNEG from the magnitude above. As
            // in the positive pair, only the value type and the unit change between magnitude and
            // angle.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_NEG_ANG, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG);
            // Zero sequence repeats the magnitude-then-angle pattern with its own characteristic
            // ID.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_ZERO_MAG, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO);
            // Call 23 ends the six voltage sequence calls, 18 to 23. The current block repeats the
            // same six-call order under qmCurrent as calls 49 to 54.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_ZERO_ANG, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO);

            // Mean/min/max voltage unbalance (1 channel)
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_UNBALANCE, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL);

            // Mean flicker (4 channels)
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLTSLIDE);
            // All three flicker groups use the plain value type rather than an average and carry
            // no unit. Within a group, only the phase index and the channel name change. Across
            // groups, only the characteristic ID changes. None of the flicker channels has a
            // minimum or maximum counterpart.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLTSLIDE);
            // Call 27. The first flicker group carries ID_QC_FLKR_PLTSLIDE. Index 2 with the _3
            // name follows the same suffix-minus-one rule as the voltage groups, and the plain
            // value type replaces the average.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLTSLIDE);
            // Call 28. Flicker channels pass qmVoltage and no unit, so every flicker channel in
            // the record carries the voltage quantity measured. Changing qmVoltage earlier in the
            // method would change these tags too.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLTSLIDE);

            // Mean flicker (4 channels)
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_PST_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PST);
            // This group has the same shape as the flicker group above. The characteristic ID is
            // the tag that separates them.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_PST_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PST);
            // Call 31. Each index from 0 to 3 appears once in each of the three flicker groups.
            // One phase thus gets three flicker channels that share its index and differ only by
            // characteristic and name.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_PST_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PST);
            // Call 32 ends the ID_QC_FLKR_PST group. The headers above the three flicker groups
            // read alike, so only the characteristic ID shows which group a call belongs to.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_PST_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PST);

            // Mean flicker (4 channels)
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_PLT_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLT);
            // This group has the same shape again, with its own characteristic ID.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_PLT_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLT);
            // Call 35. ID_QC_FLKR_PLT and ID_QC_FLKR_PLTSLIDE start with the same letters. A
            // copied call that took the wrong one would match the other group in every argument
            // except the name, and no other argument would show it.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_PLT_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLT);
            // Call 36 is the last call made whatever the flags. Every later call sits inside a
            // check on CurrentEnabled, minMaxEnabled or both. With both flags clear, the method
            // returns after this call.
            AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FLICKER_PLT_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_VAL, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FLKR_PLT);

            // which current channels are enabled?
            if (meterPoint.CurrentEnabled)
            {
                // quantity measured
                PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption qmCurrent = PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT;

                // Mean/min/max current RMS (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                // Everything from the current RMS group to the end of this block depends only on
                // meterPoint.CurrentEnabled. That covers 27 calls (current RMS, THD, TDD, K-factor
                // and the voltage-tagged crest factor at four each, six sequence calls and one
                // unbalance call) and 45 power calls, 72 in all. All the other voltage and flicker
                // calls come before this block, so turning the flag off drops these calls without
                // moving the ones above.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                // Call 39 when CurrentEnabled is set. Current RMS shares ID_QC_RMS with the
                // voltage RMS channels at calls 2 to 5. Only qmCurrent and amps keep the two
                // groups' tags apart.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                // Call 40 ends current RMS at index 3. The current RMS minimum and maximum calls
                // pass the same four indices, and they are made only when minMaxEnabled is also
                // set.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);

                // Mean/min/max current THD (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                // Current THD matches voltage THD in value type, unit, characteristic and phase
                // indices. Only the measured quantity and the channel names differ.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                // Call 43, index 2. The current THD group sits between current RMS and TDD. It
                // therefore keeps calls 41 to 44 whenever CurrentEnabled is set, whatever
                // minMaxEnabled is.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                // Call 44 closes current THD. The TDD group that follows starts at call 45 and
                // keeps the same index pattern and percent unit.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);

                // Mean/min/max current TDD (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);
                // TDD uses the same percent unit and average value type as THD. The characteristic
                // ID and the channel names are the only differences between the two groups.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);
                // Call 47. TDD has no voltage counterpart in this method. It is requested only
                // under qmCurrent, here and in the current min/max block, so it exists only when
                // CurrentEnabled is set.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);
                // Call 48 ends TDD at index 3. The sequence calls after it go back to -1, as the
                // voltage sequence calls do.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);

                // Mean/min/max current pos/neg/zero sequence mag and ang (1 channel each)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_POS_MAG, -1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS);
                // The current sequence channels follow the voltage pattern. Magnitudes are
                // averages in amps, and angles use the phase-angle average in degrees. Each
                // sequence channel is a single-value channel.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_POS_ANG, -1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SPOS);
                // Call 51. The negative-sequence current magnitude mirrors the voltage one at call
                // 20, with qmCurrent and amps in place of qmVoltage and volts. ID_QC_SNEG and -1
                // stay the same.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_NEG_MAG, -1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG);
                // Call 52. The negative-sequence current angle differs from the voltage angle at
                // call 21 only in quantity measured and name. Degrees and the phase-angle average
                // stay the same.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_NEG_ANG, -1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SNEG);
                // Call 53 is the zero-sequence current magnitude, in amps with ID_QC_SZERO and -1.
                // Its angle follows as call 54.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_ZERO_MAG, -1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO);
                // Call 54 closes the six current sequence calls. None of them has a minimum or
                // maximum counterpart later, and neither do the voltage sequence calls. Turning on
                // minMaxEnabled leaves sequence channels as means only.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_ZERO_ANG, -1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_SZERO);

                // Mean/min/max current unbalance (1 channel)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_UNBALANCE, -1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL);

                // Mean/min/max crest factor (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);
                // Crest factor per phase is a unitless average here, with voltage as the measured
                // quantity, like its minimum and maximum below.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);
                // Call 58. Crest factor sits inside the current block yet passes qmVoltage.
                // Clearing CurrentEnabled therefore removes four channels that carry the voltage
                // quantity measured, not just current and power ones.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);
                // Call 59 ends the mean crest factor group. Its minimum and maximum calls are in
                // the min/max block outside the current check. With minMaxEnabled set and
                // CurrentEnabled clear, those eight calls run while these four do not.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);

                // Mean/min/max K-factor (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);
                // K-factor uses the same tags as crest factor except the characteristic ID.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);
                // Call 62. K-factor passes qmCurrent, while the crest factor group just above
                // passes qmVoltage. The two groups share the unitless unit, the average value type
                // and indices 0 to 3.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);
                // Call 63 is the last per-phase call before the power groups. From here on, each
                // group adds a fifth call for its total, so each power group spans five call
                // numbers instead of four.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);

                // quantity measured
                PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption qmPower = PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_POWER;

                // Mean/min/max watts per phase (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_1, 0, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P);
                // Each power group has five calls: phases 0 to 3 and a total that passes -1. The
                // nine groups below therefore make 5 × 9 = 45 calls. The total carries the same
                // unit, value type and characteristic as its phases, so only the index and the
                // channel name tell it apart.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_2, 1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P);
                // Call 66. The watts groups use ID_QC_P, which the angle group further down also
                // passes. The value type and the unit are what set the watts and angle channels
                // apart.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_3, 2, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P);
                // Call 67, index 3, ends the per-phase watts channels. The total follows straight
                // after, before the reactive power group begins.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_4, 3, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P);
                // Call 68. The watts total passes -1, as the single-value voltage and current
                // channels do, and it comes straight after its four phases. For a group starting
                // at call N, the total is call N + 4, here 64 + 4.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_TOTAL, -1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P);

                // Mean/min/max vars per phase (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_Q_1, 0, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q);
                // The reactive power group has the same five-call layout, in vars.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_Q_2, 1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q);
                // Call 71. Reactive power pairs ID_QC_Q with vars. Index 2 again goes with the _3
                // name, and qmPower stays in place for every call up to the end of the current
                // block.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_Q_3, 2, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q);
                // Call 72, index 3, the last per-phase vars channel. No minimum or maximum
                // counterpart exists for it or for any other power channel.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_Q_4, 3, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q);
                // Call 73 is the vars total with -1, following the same N + 4 rule: 69 + 4. The
                // total keeps ID_QC_Q and vars, so only its index and name differ from the phases.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_Q_TOTAL, -1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q);

                // Mean/min/max VAs per phase (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_S_1, 0, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S);
                // The apparent power group has the same five-call layout, in volt-amperes.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_S_2, 1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S);
                // Call 76. Apparent power pairs ID_QC_S with the VA unit. Index 2 goes with the
                // third name, in the same way as the watts and vars groups.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_S_3, 2, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S);
                // Call 77, index 3, the fourth apparent power phase. Its total follows as call 78.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_S_4, 3, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S);
                // Call 78 closes the apparent power group with its -1 total. The next group, the
                // angles, starts at call 79 and keeps qmPower.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_S_TOTAL, -1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S);

                // Mean/min/max angle per phase (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_ANGLE_1, 0, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P);
                // The angle group reuses the active-power characteristic ID_QC_P that the watt
                // channels use. The phase-angle average value type and the degree unit are the
                // only tag arguments that set these channels apart from the watts group. Changing
                // one of the two without the other would leave an angle channel tagged half like a
                // watt channel.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_ANGLE_2, 1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P);
                // Call 81. The angle keeps qmPower even though its unit is degrees, so a reader
                // filtering by quantity measured finds angles among the power channels.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_ANGLE_3, 2, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P);
                // Call 82, index 3, the last per-phase angle. The total follows as call 83 with
                // the same tags.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_ANGLE_4, 3, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P);
                // Call 83. The angle total keeps ID_QC_P, the phase-angle average and degrees. It
                // matches the per-phase angles in every tag except the index, which is -1.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_ANGLE_TOTAL, -1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P);

                // Mean/min/max power factor per phase (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_FACTOR_1, 0, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_PF);
                // Power factor is unitless and uses the plain average value type, not the
                // phase-angle one, even though it sits between the angle groups.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_FACTOR_2, 1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_PF);
                // Call 86. Power factor pairs ID_QC_PF with no unit and the plain average. Index 2
                // goes with the third name.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_FACTOR_3, 2, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_PF);
                // Call 87, index 3, the last per-phase power factor. The -1 total follows.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_FACTOR_4, 3, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_PF);
                // Call 88 is the power factor total with -1. It keeps the plain average value
                // type, so none of the five power factor calls is tagged as a phase angle.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_FACTOR_TOTAL, -1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_PF);

                // Mean/min/max watts per phase fundamental (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_FUND_1, 0, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P_FUND);
                // The fundamental groups repeat the layout of the matching total groups: phases 0
                // to 3, then a total with -1. Each uses the matching fundamental characteristic in
                // place of the plain one, with the same unit.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_FUND_2, 1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P_FUND);
                // Call 91. ID_QC_P_FUND takes the place of the ID_QC_P used by the watts group at
                // calls 64 to 68. The unit, value type and indices are the same.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_FUND_3, 2, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P_FUND);
                // Call 92, index 3, the last per-phase fundamental watts channel. Its total comes
                // next.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_FUND_4, 3, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P_FUND);
                // Call 93 is the fundamental watts total with -1, following the N + 4 rule: 89 +
                // 4.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_FUND_TOTAL, -1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_WATTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_P_FUND);

                // Mean/min/max VARs per phase fundamental (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_Q_FUND_1, 0, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q_FUND);
                // Call 95. Fundamental vars pair ID_QC_Q_FUND with vars, the unit of the reactive
                // power group at calls 69 to 73. Index 1 goes with the second name.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_Q_FUND_2, 1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q_FUND);
                // Call 96, index 2. Only the characteristic separates this channel from the
                // reactive power channel of the same phase at call 71.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_Q_FUND_3, 2, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q_FUND);
                // Call 97, index 3, the last per-phase fundamental vars channel.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_Q_FUND_4, 3, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q_FUND);
                // Call 98 is the fundamental vars total with -1, matching the vars total at call
                // 73 in everything except characteristic and name.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_Q_FUND_TOTAL, -1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VARS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_Q_FUND);

                // Mean/min/max VAs per phase fundamental (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_S_FUND_1, 0, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S_FUND);
                // Call 100. Fundamental apparent power pairs ID_QC_S_FUND with VA, the unit of the
                // apparent power group at calls 74 to 78. Index 1 goes with the second name.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_S_FUND_2, 1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S_FUND);
                // Call 101, index 2. It pairs with apparent power call 76 for the same phase.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_S_FUND_3, 2, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S_FUND);
                // Call 102, index 3, the last per-phase fundamental apparent power channel.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_S_FUND_4, 3, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S_FUND);
                // Call 103 is the fundamental apparent power total with -1. The fundamental angle
                // group follows as the last group of the current block.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_S_FUND_TOTAL, -1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VA, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_S_FUND);

                // Mean/min/max fundamental angle per phase (4 channels)
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_ANGLE_FUND_1, 0, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_ANGLE_FUND);
                // The fundamental angle group has its own characteristic, unlike the total angle
                // group, which borrows the watts characteristic. Its value type and unit match
                // every other angle channel: phase-angle average in degrees.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_ANGLE_FUND_2, 1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_ANGLE_FUND);
                // Call 106. Fundamental angles pass ID_QC_ANGLE_FUND with qmPower, degrees and the
                // phase-angle average. Index 2 goes with the third name.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_ANGLE_FUND_3, 2, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_ANGLE_FUND);
                // Call 107, index 3, the last per-phase fundamental angle.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_ANGLE_FUND_4, 3, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_ANGLE_FUND);
                // Call 108 is the last call of the current block. With CurrentEnabled clear,
                // control goes from call 36 straight to the min/max check, so the min/max calls
                // are numbered from 37 instead of 109.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_P_ANGLE_FUND_TOTAL, -1, tagQuantityTypeID, qmPower, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_PHASEANGLE_AVG, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_DEGREES, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_ANGLE_FUND);
            }

            // Every min/max call comes after every mean call, including the current and power
            // means. Turning min/max on therefore adds calls at the end and leaves the order of
            // the mean calls as it was. This block requests frequency, voltage RMS and THD, crest
            // factor and voltage unbalance, which is 28 calls. Under- and over-condition,
            // sequence, flicker and power channels get no minimum or maximum here.
            if (minMaxEnabled)
            {
                // quantity measured
                qmVoltage = PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE;

                // Minimum and maximum come in pairs. Each pair has the same quantity, unit,
                // characteristic and phase index as its mean channel; only the value type changes,
                // MIN first and then MAX.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FREQUENCY_MIN, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_HERTZ, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FREQUENCY);
                // Call 38 with CurrentEnabled clear, or 110 with it set, because the current block
                // puts 72 calls ahead of it. The maximum frequency differs from the minimum above
                // only in value type and name. Both pass -1 and hertz, like the mean at call 1.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_FREQUENCY_MAX, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_HERTZ, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_FREQUENCY);

                // All four phase minimums come before all four phase maximums instead of
                // alternating per phase. The THD, crest factor, current RMS, THD, TDD and K-factor
                // groups below keep the same order.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MIN_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                // Call 40 with current off, 112 with it on. It pairs with the mean voltage RMS at
                // call 3 for index 1. Under- and over-condition share ID_QC_RMS but get no minimum
                // in this block.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MIN_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                // Call 41, or 113. Index 2 pairs it with the mean at call 4 and with the maximum
                // four calls later.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MIN_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                // Call 42, or 114, ends the voltage RMS minimums. Because all minimums come first,
                // the maximum for an index is always four calls after the minimum for that index.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MIN_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);

                // Call 43, or 115. The first voltage RMS maximum, index 0, comes four calls after
                // the minimum for index 0 at call 39 or 111. It keeps volts and ID_QC_RMS.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MAX_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                // Call 44, or 116, maximum for index 1. It pairs with the mean at call 3 and the
                // minimum at call 40 or 112.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MAX_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                // Call 45, or 117, maximum for index 2.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MAX_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                // Call 46, or 118, ends the voltage RMS maximums. Voltage THD minimums start at
                // the next call.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_RMS_MAX_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);

                // Call 47, or 119. The voltage THD minimum for index 0 keeps percent and
                // ID_QC_TOTAL_THD from the mean at call 14. Only the value type changes.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_MIN_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                // Call 48, or 120, minimum for index 1, pairing with the mean THD at call 15.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_MIN_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                // Call 49, or 121, minimum for index 2.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_MIN_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                // Call 50, or 122, ends the voltage THD minimums.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_MIN_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);

                // Call 51, or 123. The voltage THD maximum for index 0, four calls after its
                // minimum.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_MAX_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                // Call 52, or 124, maximum for index 1.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_MAX_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                // Call 53, or 125, maximum for index 2.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_MAX_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                // Call 54, or 126, ends the voltage THD maximums. Crest factor follows, still
                // under the minMaxEnabled check only.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_THD_MAX_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);

                // Call 55, or 127. The crest factor minimum for index 0 runs whenever
                // minMaxEnabled is set. With current on, it pairs with the mean crest factor at
                // call 56. With current off, no mean crest factor call is made at all.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_MIN_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);
                // Call 56, or 128. It keeps qmVoltage and no unit, like the mean crest factor
                // group, and passes index 1.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_MIN_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);
                // Call 57, or 129, minimum for index 2.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_MIN_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);
                // Call 58, or 130, ends the crest factor minimums.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_MIN_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);

                // Call 59, or 131. The crest factor maximum for index 0, four calls after its
                // minimum. Like the minimums, it does not depend on CurrentEnabled.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_MAX_1, 0, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);
                // Call 60, or 132, maximum for index 1.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_MAX_2, 1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);
                // Call 61, or 133, maximum for index 2.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_MAX_3, 2, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);
                // Call 62, or 134, ends the crest factor maximums. The voltage unbalance pair
                // follows as calls 63 and 64, or 135 and 136.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_CREST_FACTOR_MAX_4, 3, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_CREST_FACTOR);

                // The voltage unbalance minimum and maximum are single-value channels. They pass
                // -1 and percent, matching the mean voltage unbalance channel.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_UNBALANCE_MIN, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL);
                // MAX follows MIN, as with every pair in this block.
                AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_V_UNBALANCE_MAX, -1, tagQuantityTypeID, qmVoltage, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL);

                // This tests the same flag as the mean current block. Current minimum and maximum
                // channels are therefore only requested when the current means are, and only when
                // minMaxEnabled is also set. With both flags set, this adds 34 calls: RMS, THD,
                // TDD and K-factor at eight each, and unbalance at two.
                if (meterPoint.CurrentEnabled)
                {
                    // quantity measured
                    PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption qmCurrent = PQDifTagOptions.AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT;

                    // The current RMS minimums are in amps for phases 0 to 3. The four maximums
                    // follow as their own group.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MIN_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                    // Call 138, reached only with both flags set. The current RMS minimum for
                    // index 1 pairs with the mean at call 38. Amps and ID_QC_RMS carry over from
                    // that mean.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MIN_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                    // Call 139, minimum for index 2, pairing with the mean at call 39.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MIN_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                    // Call 140 ends the current RMS minimums at index 3.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MIN_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);

                    // Call 141. The current RMS maximum for index 0, four calls after its minimum
                    // at call 137. It keeps qmCurrent and amps.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MAX_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                    // Call 142, maximum for index 1.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MAX_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                    // Call 143, maximum for index 2.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MAX_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);
                    // Call 144 ends the current RMS maximums. Current THD minimums start at call
                    // 145.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_RMS_MAX_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_RMS);

                    // The current THD minimum and maximum groups keep the percent unit and
                    // total-THD characteristic of the mean current THD group.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_MIN_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                    // Call 146. The current THD minimum for index 1 pairs with the mean at call
                    // 42. qmCurrent keeps it apart from the voltage THD minimum of the same index.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_MIN_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                    // Call 147, minimum for index 2.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_MIN_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                    // Call 148 ends the current THD minimums.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_MIN_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);

                    // Call 149. The current THD maximum for index 0 comes four calls after its
                    // minimum at call 145.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_MAX_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                    // Call 150, maximum for index 1.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_MAX_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                    // Call 151, maximum for index 2.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_MAX_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);
                    // Call 152 ends the current THD maximums. The TDD minimums start at call 153.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_THD_MAX_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TOTAL_THD);

                    // The TDD minimum and maximum groups keep the TDD characteristic and percent
                    // unit of the mean TDD group.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_MIN_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);
                    // Call 154. The TDD minimum for index 1 pairs with the mean at call 46. TDD
                    // gets minimum and maximum channels only here, under qmCurrent.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_MIN_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);
                    // Call 155, minimum for index 2.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_MIN_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);
                    // Call 156 ends the TDD minimums.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_MIN_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);

                    // Call 157. The TDD maximum for index 0, four calls after its minimum at call
                    // 153.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_MAX_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);
                    // Call 158, maximum for index 1.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_MAX_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);
                    // Call 159, maximum for index 2.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_MAX_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);
                    // Call 160 ends the TDD maximums. The current unbalance pair follows as calls
                    // 161 and 162.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_TDD_MAX_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_TDD);

                    // Current unbalance min/max are single-value channels passing -1, placed
                    // between the TDD and K-factor groups.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_UNBALANCE_MIN, -1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL);
                    // Call 162. The current unbalance maximum follows its minimum and pairs with
                    // the mean at call 55. All three pass -1, percent and ID_QC_AVG_IMBAL.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_I_UNBALANCE_MAX, -1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_AVG_IMBAL);

                    // The K-factor minimum and maximum groups come last. They keep the unitless
                    // tags and phase indices of the mean K-factor group.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_MIN_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);
                    // Call 164. The K-factor minimum for index 1 pairs with the mean at call 61
                    // and keeps qmCurrent, unlike the crest factor minimums, which pass qmVoltage.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_MIN_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);
                    // Call 165, minimum for index 2.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_MIN_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);
                    // Call 166 ends the K-factor minimums.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_MIN_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MIN, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);

                    // Call 167. The K-factor maximum for index 0, four calls after its minimum at
                    // call 163.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_MAX_1, 0, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);
                    // Call 168, maximum for index 1.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_MAX_2, 1, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);
                    // Call 169, maximum for index 2.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_MAX_3, 2, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);
                    // Call 170 is the last call the method can make, reached only with both flags
                    // set. That matches the total of 36 + 72 + 28 + 34.
                    AddChannelDefinition(channelDefinitions, channelDefinitionIndex, meterPoint, tagProbInterval, Channel_K_FACTOR_MAX_4, 3, tagQuantityTypeID, qmCurrent, PQDifTagOptions.AllOptions.TagValueTypeIDOptions.ID_SERIES_VALUE_TYPE_MAX, PQDifTagOptions.AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE, PQDifTagOptions.AllOptions.TagQuantityCharacteristicIDOptions.ID_QC_K_FACTOR);

                }
            }
        }
    }
}
