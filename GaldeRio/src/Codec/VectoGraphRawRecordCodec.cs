/*
 * Turns one raw recorder record, a list of numeric words, into a typed event or trend and appends
 * it to the matching collection of a VectoGraphData. DecodeRawRecord picks a decoder by the
 * record's virtual recorder. Each decoder checks the word count, then walks the words in a fixed
 * layout with a running index, using DecodeDate for timestamps and the calibration and
 * configuration for scaling. A decoder returns null either because the word count does not fit its
 * layout or, after setting IsComplete on the raw record, because a marker or a sanity check fails.
 * The caller records success through SetDecoded.
 */
using System;
using GaldeRio.RecordTypes;
using GaldeRio.RecordTypes.Data;
using GaldeRio.Raw;
using ElreLin.Util;

namespace GaldeRio.Codec
{
    public static class VectoGraphRawRecordCodec
    {
        /// <summary>
        /// Scales the impulse threshold and, for newer firmware, the trend THD values.
        /// </summary>
        const double Sqrt2 = 1.4142135623730951; //Math.Sqrt(2.0);

        /// <summary>
        /// Returns the decoded record, or null if nothing was decoded. Every recorder except the
        /// default case reaches SetDecoded, so the raw record always learns whether decoding
        /// succeeded. An unknown recorder throws before SetDecoded is called.
        /// </summary>
        public static IVectoGraphDataRecord DecodeRawRecord(VectoGraphRawRecord rawRecord, VectoGraphFirmwareInfo firmwareInfo,
                                                            VectoGraphCalibration calibration, VectoGraphConfiguration configuration,
                                                            VectoGraphData data)
        {
            if (rawRecord == null)
            {
                throw new ArgumentNullException(nameof(rawRecord));
            }

            if (firmwareInfo == null)
            {
                throw new ArgumentNullException(nameof(firmwareInfo));
            }

            if (calibration == null)
            {
                throw new ArgumentNullException(nameof(calibration));
            }

            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            bool decoded = false;
            IVectoGraphDataRecord result = null;

            switch (rawRecord.VirtualRecorder)
            {
                // The System recorder carries two record kinds that differ only in length: 6 words
                // for a mains failure and 7 for a clock sync. The clock-sync decoder is tried only
                // after the mains-fail decoder rejects the length.
                case VectoGraphVirtualRecorder.System:
                    {
                        result = DecodeRawRecord_MainsFailEvent(rawRecord, configuration);
                        if (result != null)
                        {
                            data.MainsFailEvents.Add((VectoGraphMainsFailEvent)result);
                            decoded = true;
                        }
                        else
                        {
                            result = DecodeRawRecord_ClockSyncEvent(rawRecord, configuration);
                            if (result != null)
                            {
                                data.ClockSyncEvents.Add((VectoGraphClockSyncEvent)result);
                                decoded = true;
                            }
                        }

                        break;
                    }

                case VectoGraphVirtualRecorder.DipSurge:
                    {
                        result = DecodeRawRecord_DipSurgeEvent(rawRecord, calibration, configuration);
                        if (result != null)
                        {
                            data.DipSurgeEvents.Add((VectoGraphDipSurgeEvent)result);
                            decoded = true;
                        }

                        break;
                    }

                case VectoGraphVirtualRecorder.Phasor:
                    {
                        result = DecodeRawRecord_PhasorEvent(rawRecord, firmwareInfo, calibration, configuration);
                        if (result != null)
                        {
                            data.PhasorEvents.Add((VectoGraphPhasorEvent)result);
                            decoded = true;
                        }

                        break;
                    }

                case VectoGraphVirtualRecorder.Impulse:
                    {
                        result = DecodeRawRecord_ImpulseEvent(rawRecord, calibration, configuration);
                        if (result != null)
                        {
                            data.ImpulseEvents.Add((VectoGraphImpulseEvent)result);
                            decoded = true;
                        }

                        break;
                    }

                case VectoGraphVirtualRecorder.Trend:
                    {
                        result = DecodeRawRecord_Trend(rawRecord, firmwareInfo, calibration, configuration);
                        if (result != null)
                        {
                            data.Trends.Add((VectoGraphTrend)result);
                            decoded = true;
                        }

                        break;
                    }

                case VectoGraphVirtualRecorder.Relay:
                    {
                        // We don't expect anything to be in Relay recordings.
                        rawRecord.IsComplete = true;
                        // Relay records are marked complete and never produce a result.
                        decoded = false;
                        break;
                    }

                default:
                    throw new NotImplementedException(rawRecord.VirtualRecorder.ToString());
            }

            rawRecord.SetDecoded(decoded);

            return result;
        }

        /// <summary>
        /// Combines three consecutive words, placing each one 12 bits above the previous. For
        /// example, words 5, 1, 0 give 5 + 4096 = 4101.
        /// </summary>
        static long DecodeLong(VectoGraphRawRecord rawRecord, int index)
        {
            return rawRecord.Data[index] + (rawRecord.Data[index + 1] << 12) + (rawRecord.Data[index + 2] << 24);
        }

        /// <summary>
        /// Builds a timestamp from three words as an offset from ConfigurationDate. Whole seconds
        /// come from bits 8–11 of the first word, bits 0–11 of the second word shifted up by 4, and
        /// bits 0–11 of the third word shifted up by 16. The low byte of the first word is a
        /// half-cycle count. For example, first word 0x319 and second word 0x002 give 3 + 32 = 35
        /// seconds and 0x19 = 25 half-cycles.
        /// </summary>
        static DateTime DecodeDate(VectoGraphRawRecord rawRecord, int index, VectoGraphConfiguration configuration)
        {
            long seconds = ((rawRecord.Data[index + 0] >> 8) & 0x0000000F)
                           | ((rawRecord.Data[index + 1] << 4) & 0x0000FFF0)
                           | ((rawRecord.Data[index + 2] << 16) & 0x0FFF0000);

            long halfCycles = (rawRecord.Data[index + 0] & 0x000000FF);
            long fraction = 0;
            // Half-cycle counts above 150 add no fraction. With Frequency 50, 25 half-cycles give
            // 10,000,000 * 25 / 100 = 2,500,000 ticks, which is 0.25 s.
            if (halfCycles <= 150)
            {
                fraction = TimeSpan.TicksPerSecond * halfCycles / (2 * (int)configuration.Frequency);
            }

            return configuration.ConfigurationDate.AddTicks(TimeSpan.TicksPerSecond * seconds + fraction);
        }

        static VectoGraphMainsFailEvent DecodeRawRecord_MainsFailEvent(VectoGraphRawRecord rawRecord, VectoGraphConfiguration configuration)
        {
            // The word count must be exactly 6: a start date at word 0 and an end date at word 3.
            if (rawRecord.Data.Count != 6)
            {
                return null;
            }

            return new VectoGraphMainsFailEvent
            {
                StartTimestamp = DecodeDate(rawRecord, 0, configuration),
                EndTimestamp = DecodeDate(rawRecord, 3, configuration),
            };
        }

        static VectoGraphClockSyncEvent DecodeRawRecord_ClockSyncEvent(VectoGraphRawRecord rawRecord, VectoGraphConfiguration configuration)
        {
            if (rawRecord.Data.Count != 7)
            {
                return null;
            }

            VectoGraphClockSyncEvent clockSyncEvent = new VectoGraphClockSyncEvent();
            clockSyncEvent.Timestamp = DecodeDate(rawRecord, 0, configuration);

            // Words 3–5 hold the adjustment in seconds, truncated to int for the TimeSpan.
            long additionSeconds = DecodeLong(rawRecord, 3);
            clockSyncEvent.AdjustmentPeriod = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: (int)additionSeconds);

            // Word 6 must be 0xfff; any other value marks the raw record complete and discards the
            // event that was already built.
            if (rawRecord.Data[6] != 0xfff)
            {
                rawRecord.IsComplete = true;
                return null;
            }

            return clockSyncEvent;
        }

        static VectoGraphDipSurgeEvent DecodeRawRecord_DipSurgeEvent(VectoGraphRawRecord rawRecord,
                                                                     VectoGraphCalibration calibration,
                                                                     VectoGraphConfiguration configuration)
        {
            // The fixed part is 17 words: a 3-word start date, one 3-word voltage profile, a flag
            // word, 3 minima, 3 maxima, a duration word and a 3-word end date. Each further
            // profile adds 3 words, so 23 words give lastVoltageProfileIndex 2, which means three
            // profiles.
            if (rawRecord.Data.Count < 17)
            {
                return null;
            }

            int restOfData = rawRecord.Data.Count - 17;
            int wordsPerProfile = 3;
            int lastVoltageProfileIndex = restOfData / wordsPerProfile;
            if (restOfData % wordsPerProfile != 0)
            {
                // Short or misaligned records return null without setting IsComplete, unlike the
                // later rejections.
                return null;
            }

            VectoGraphDipSurgeEvent dipSurgeEvent = new VectoGraphDipSurgeEvent(lastVoltageProfileIndex);
            dipSurgeEvent.VoltageProfilePeriod = configuration.HalfCyclePeriod;
            dipSurgeEvent.StartTimestamp = DecodeDate(rawRecord, 0, configuration);

            int dataIndex = 3;

            // Profile timestamps start one half-cycle before the event start and advance by one
            // HalfCyclePeriod per profile. With a 10 ms period and start T, profiles fall at T-10
            // ms, T and T+10 ms.
            DateTime voltageProfileTimestamp = dipSurgeEvent.StartTimestamp.Add(configuration.HalfCyclePeriod.Negate());
            // The bound is inclusive, so indices 0 through lastVoltageProfileIndex are written.
            for (int profileIndex = 0; profileIndex <= lastVoltageProfileIndex; profileIndex++)
            {
                for (int channelIndex = 0; channelIndex < 3; channelIndex++)
                {
                    dipSurgeEvent.VoltageProfiles[profileIndex].Timestamp = voltageProfileTimestamp;
                    dipSurgeEvent.VoltageProfiles[profileIndex].VRms[channelIndex] = calibration.AdcToVoltage((Channel)channelIndex, rawRecord.Data[dataIndex]) * configuration.VTRatio;
                    // VRms already includes VTRatio, so the percentage is of the declared voltage
                    // at that scale.
                    dipSurgeEvent.VoltageProfiles[profileIndex].VRmsPctDeclared[channelIndex] = 100.0 * dipSurgeEvent.VoltageProfiles[profileIndex].VRms[channelIndex] / configuration.DeclaredVoltage;

                    ++dataIndex;
                }

                voltageProfileTimestamp = voltageProfileTimestamp.Add(configuration.HalfCyclePeriod);
            }

            int incompleteFlag = rawRecord.Data[dataIndex];
            ++dataIndex;
            // Only 0xffe and 0xfff are accepted here; 0xfff sets Incomplete. Any other value marks
            // the raw record complete and yields no event.
            if (incompleteFlag != 0xffe && incompleteFlag != 0xfff)
            {
                rawRecord.IsComplete = true;
                return null;
            }

            dipSurgeEvent.Incomplete = incompleteFlag == 0xfff;
            // For example, a declared voltage of 230 and a lower threshold of 90 give 207; a
            // channel minimum below 207 sets IsDip.
            var dipThreshold = configuration.DipSurgeLowerThresholdPctDeclaredVoltage * configuration.DeclaredVoltage / 100.0;

            for (int channelIndex = 0; channelIndex < 3; channelIndex++)
            {
                dipSurgeEvent.VRmsMin[channelIndex] = calibration.AdcToVoltage((Channel)channelIndex, rawRecord.Data[dataIndex]) * configuration.VTRatio;
                if (dipSurgeEvent.VRmsMin[channelIndex] < dipThreshold)
                {
                    dipSurgeEvent.IsDip[channelIndex] = true;
                }

                ++dataIndex;
            }

            var surgeThreshold = configuration.DipSurgeUpperThresholdPctDeclaredVoltage * configuration.DeclaredVoltage / 100.0;

            for (int channelIndex = 0; channelIndex < 3; channelIndex++)
            {
                dipSurgeEvent.VRmsMax[channelIndex] = calibration.AdcToVoltage((Channel)channelIndex, rawRecord.Data[dataIndex]) * configuration.VTRatio;
                if (dipSurgeEvent.VRmsMax[channelIndex] > surgeThreshold)
                {
                    dipSurgeEvent.IsSurge[channelIndex] = true;
                }

                ++dataIndex;

                // A channel whose maximum is below its minimum rejects the whole record and marks
                // it complete.
                if (dipSurgeEvent.VRmsMax[channelIndex] < dipSurgeEvent.VRmsMin[channelIndex])
                {
                    rawRecord.IsComplete = true;
                    return null;
                }
            }

            // The duration word sits between the maxima and the end date, so it is read to advance
            // dataIndex to the end date.
            int durationSamples = rawRecord.Data[dataIndex];
            ++dataIndex;
            dipSurgeEvent.Duration = new TimeSpan(configuration.HalfCyclePeriod.Ticks * durationSamples);

            dipSurgeEvent.EndTimestamp = DecodeDate(rawRecord, dataIndex, configuration);
            // An end date earlier than the start marks the record complete and yields no event.
            if (dipSurgeEvent.EndTimestamp < dipSurgeEvent.StartTimestamp)
            {
                rawRecord.IsComplete = true;
                return null;
            }

            dipSurgeEvent.Duration = dipSurgeEvent.EndTimestamp - dipSurgeEvent.StartTimestamp;

            var lastVoltageProfile = dipSurgeEvent.VoltageProfiles[dipSurgeEvent.VoltageProfiles.Length - 1];
            var lastVoltageProfileDelta = dipSurgeEvent.EndTimestamp - lastVoltageProfile.Timestamp;
            // If the end falls after the last profile but no more than one period later, one more
            // profile is appended one period after the last, reusing the first profile's values.
            // With profiles at T-10 ms, T and T+10 ms and the end at T+15 ms, the gap is 5 ms, so
            // a profile at T+20 ms is added.
            if (lastVoltageProfileDelta.TotalSeconds > 0 && lastVoltageProfileDelta <= dipSurgeEvent.VoltageProfilePeriod)
            {
                VectoGraphDipSurgeVoltage extraVoltageProfile = new VectoGraphDipSurgeVoltage();
                extraVoltageProfile.Timestamp = lastVoltageProfile.Timestamp + dipSurgeEvent.VoltageProfilePeriod;
                extraVoltageProfile.VRms = dipSurgeEvent.VoltageProfiles[0].VRms;
                extraVoltageProfile.VRmsPctDeclared = dipSurgeEvent.VoltageProfiles[0].VRmsPctDeclared;

                var voltageProfiles = new VectoGraphDipSurgeVoltage[dipSurgeEvent.VoltageProfiles.Length + 1];
                Array.Copy(dipSurgeEvent.VoltageProfiles, voltageProfiles, dipSurgeEvent.VoltageProfiles.Length);
                voltageProfiles[voltageProfiles.Length - 1] = extraVoltageProfile;
                dipSurgeEvent.VoltageProfiles = voltageProfiles;
                dipSurgeEvent.VoltageProfilesComplete = true;
            }

            return dipSurgeEvent;
        }

        static VectoGraphPhasorEvent DecodeRawRecord_PhasorEvent(VectoGraphRawRecord rawRecord, VectoGraphFirmwareInfo firmwareInfo,
                                                                 VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            // Firmware below 1.11 marks the record complete before its length is even checked.
            if (firmwareInfo.FirmwareVersionNumber < 1.11)
            {
                rawRecord.IsComplete = true;
                return null;
            }

            // The fixed part is 26 words: a 3-word start date, one 6-word profile (3 magnitudes,
            // then 3 angles), a flag, 3 maximum magnitudes, 3 maximum angles, 3 minimum
            // magnitudes, 3 minimum angles, a duration word and a 3-word end date. Each further
            // profile adds 6 words.
            if (rawRecord.Data.Count < 26)
            {
                return null;
            }

            int restOfData = rawRecord.Data.Count - 26;
            int wordsPerProfile = 6;
            int lastVoltageProfileIndex = restOfData / wordsPerProfile;
            if (restOfData % wordsPerProfile != 0)
            {
                return null;
            }

            VectoGraphPhasorEvent phasorEvent = new VectoGraphPhasorEvent(lastVoltageProfileIndex);
            phasorEvent.VoltageProfilePeriod = configuration.HalfCyclePeriod;
            phasorEvent.StartTimestamp = DecodeDate(rawRecord, 0, configuration);

            int dataIndex = 3;

            DateTime voltageProfileTimestamp = phasorEvent.StartTimestamp.Add(configuration.HalfCyclePeriod.Negate());
            for (int profileIndex = 0; profileIndex <= lastVoltageProfileIndex; profileIndex++)
            {
                for (int channelIndex = 0; channelIndex < 3; channelIndex++)
                {
                    phasorEvent.VoltageProfiles[profileIndex].Timestamp = voltageProfileTimestamp;
                    phasorEvent.VoltageProfiles[profileIndex].VFund[channelIndex] = calibration.AdcToVoltage((Channel)channelIndex, rawRecord.Data[dataIndex]) * configuration.VTRatio;

                    ++dataIndex;
                }

                for (int channelIndex = 0; channelIndex < 3; channelIndex++)
                {
                    // Angles are stored in tenths; a word of 1205 gives 120.5.
                    phasorEvent.VoltageProfiles[profileIndex].VFundAngle[channelIndex] = rawRecord.Data[dataIndex] / 10.0;
                    ++dataIndex;
                }

                voltageProfileTimestamp = voltageProfileTimestamp.Add(configuration.HalfCyclePeriod);
            }

            int incompleteFlag = rawRecord.Data[dataIndex];
            ++dataIndex;
            // The same 0xffe/0xfff rule as for dip/surge applies, but unlike there, maximum and
            // minimum magnitudes are not compared.
            if (incompleteFlag != 0xffe && incompleteFlag != 0xfff)
            {
                rawRecord.IsComplete = true;
                return null;
            }

            phasorEvent.Incomplete = incompleteFlag == 0xfff;

            // The four blocks below must stay in this order: maximum magnitudes, maximum angles,
            // minimum magnitudes, then minimum angles.
            for (int channelIndex = 0; channelIndex < 3; channelIndex++)
            {
                phasorEvent.VFundMax[channelIndex] = calibration.AdcToVoltage((Channel)channelIndex, rawRecord.Data[dataIndex]) * configuration.VTRatio;
                ++dataIndex;
            }

            for (int channelIndex = 0; channelIndex < 3; channelIndex++)
            {
                phasorEvent.VFundAngleMax[channelIndex] = rawRecord.Data[dataIndex] / 10.0;
                ++dataIndex;
            }

            for (int channelIndex = 0; channelIndex < 3; channelIndex++)
            {
                phasorEvent.VFundMin[channelIndex] = calibration.AdcToVoltage((Channel)channelIndex, rawRecord.Data[dataIndex]) * configuration.VTRatio;
                ++dataIndex;
            }

            for (int channelIndex = 0; channelIndex < 3; channelIndex++)
            {
                phasorEvent.VFundAngleMin[channelIndex] = rawRecord.Data[dataIndex] / 10.0;
                ++dataIndex;
            }

            // The duration word is read so that dataIndex reaches the end date.
            int durationSamples = rawRecord.Data[dataIndex];
            ++dataIndex;
            phasorEvent.Duration = new TimeSpan(configuration.HalfCyclePeriod.Ticks * durationSamples);

            phasorEvent.EndTimestamp = DecodeDate(rawRecord, dataIndex, configuration);
            if (phasorEvent.EndTimestamp < phasorEvent.StartTimestamp)
            {
                rawRecord.IsComplete = true;
                return null;
            }

            phasorEvent.Duration = phasorEvent.EndTimestamp - phasorEvent.StartTimestamp;

            var lastVoltageProfile = phasorEvent.VoltageProfiles[phasorEvent.VoltageProfiles.Length - 1];
            var lastVoltageProfileDelta = phasorEvent.EndTimestamp - lastVoltageProfile.Timestamp;
            // The same one-period rule as for dip/surge applies; the appended profile reuses the
            // first profile's magnitudes and angles.
            if (lastVoltageProfileDelta.TotalSeconds > 0 && lastVoltageProfileDelta <= phasorEvent.VoltageProfilePeriod)
            {
                VectoGraphPhasorVoltage extraVoltageProfile = new VectoGraphPhasorVoltage();
                extraVoltageProfile.Timestamp = lastVoltageProfile.Timestamp + phasorEvent.VoltageProfilePeriod;
                extraVoltageProfile.VFund = phasorEvent.VoltageProfiles[0].VFund;
                extraVoltageProfile.VFundAngle = phasorEvent.VoltageProfiles[0].VFundAngle;

                var voltageProfiles = new VectoGraphPhasorVoltage[phasorEvent.VoltageProfiles.Length + 1];
                Array.Copy(phasorEvent.VoltageProfiles, voltageProfiles, phasorEvent.VoltageProfiles.Length);
                voltageProfiles[voltageProfiles.Length - 1] = extraVoltageProfile;
                phasorEvent.VoltageProfiles = voltageProfiles;
                phasorEvent.VoltageProfilesComplete = true;
            }

            return phasorEvent;
        }

        static VectoGraphImpulseEvent DecodeRawRecord_ImpulseEvent(VectoGraphRawRecord rawRecord, VectoGraphCalibration calibration,
                                                                   VectoGraphConfiguration configuration)
        {
            // The word count must be exactly 6: a 3-word timestamp and one peak word per channel.
            if (rawRecord.Data.Count != 6)
            {
                return null;
            }

            VectoGraphImpulseEvent impulseEvent = new VectoGraphImpulseEvent();
            impulseEvent.Timestamp = DecodeDate(rawRecord, 0, configuration);

            int dataIndex = 3;
            // The threshold multiplies the declared voltage, VTRatio, the multiplier and root two.
            // For example, 230 * 1 * 2 * 1.414 ≈ 650.5; a peak above that sets IsImpulse for the
            // channel.
            impulseEvent.VThreshold = configuration.DeclaredVoltage * configuration.VTRatio * configuration.ImpulseThresholdMultiplierForDeclaredVoltage * Sqrt2;

            for (int channelIndex = 0; channelIndex < 3; channelIndex++)
            {
                impulseEvent.VPeak[channelIndex] = calibration.ImpulseToVoltage((Channel)channelIndex, rawRecord.Data[dataIndex]) * configuration.VTRatio;

                impulseEvent.IsImpulse[channelIndex] = impulseEvent.VPeak[channelIndex] > impulseEvent.VThreshold;

                ++dataIndex;
            }

            return impulseEvent;
        }

        static VectoGraphTrend DecodeRawRecord_Trend(VectoGraphRawRecord rawRecord, VectoGraphFirmwareInfo firmwareInfo,
                                                     VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            // The word total must equal 3 timestamp words plus NoTrendMemoryLocations. The enabled
            // sections below then read consecutively from word 3 in a fixed order: RMS, THD,
            // unbalance, phasors, harmonics.
            if (rawRecord.Data.Count != 3 + configuration.NoTrendMemoryLocations)
            {
                return null;
            }

            VectoGraphTrend trend = new VectoGraphTrend(configuration.TrendHarmonicsEnabled);
            trend.Timestamp = DecodeDate(rawRecord, 0, configuration);

            int dataIndex = 3;

            if (configuration.TrendRmsEnabled)
            {
                for (int channelIndex = 0; channelIndex < 3; channelIndex++)
                {
                    trend.VRms[channelIndex] = calibration.AdcToVoltage((Channel)channelIndex, rawRecord.Data[dataIndex]) * configuration.VTRatio;
                    trend.VRmsPctDeclared[channelIndex] = 100.0 * trend.VRms[channelIndex] / configuration.DeclaredVoltage;
                    // VRms is split into a distance below or above 100 %. For example, 95 % gives
                    // Under 5 and Over 0, while 104 % gives Under 0 and Over 4.
                    if (trend.VRmsPctDeclared[channelIndex] < 100.0)
                    {
                        trend.VRmsUnder[channelIndex] = 100.0 - trend.VRmsPctDeclared[channelIndex];
                        trend.VRmsOver[channelIndex] = 0.0;
                    }
                    else
                    {
                        trend.VRmsUnder[channelIndex] = 0.0;
                        trend.VRmsOver[channelIndex] = trend.VRmsPctDeclared[channelIndex] - 100.0;
                    }

                    ++dataIndex;
                }
            }

            if (configuration.TrendThdEnabled)
            {
                // THD words are tenths, scaled by root two from firmware 1.16 onward. A word of 50
                // gives 5.0, or about 7.07 with the scaling.
                var thdMultiplier = firmwareInfo.FirmwareVersionNumber >= 1.16 ? Sqrt2 : 1.0;

                for (int channelIndex = 0; channelIndex < 3; channelIndex++)
                {
                    trend.VThd[channelIndex] = rawRecord.Data[dataIndex] * 0.1 * thdMultiplier;
                    ++dataIndex;
                }
            }

            if (configuration.TrendUnbalanceEnabled)
            {
                // A single unbalance word in tenths covers all channels.
                trend.VUnbalance = rawRecord.Data[dataIndex] * 0.1;
                ++dataIndex;
            }

            if (configuration.TrendPhasorsEnabled)
            {
                for (int channelIndex = 0; channelIndex < 3; channelIndex++)
                {
                    trend.VFund[channelIndex] = calibration.AdcToVoltage((Channel)channelIndex, rawRecord.Data[dataIndex]) * configuration.VTRatio;
                    trend.VFundPctDeclared[channelIndex] = 100.0 * trend.VFund[channelIndex] / configuration.DeclaredVoltage;

                    ++dataIndex;
                }
            }

            if (configuration.TrendHarmonicsEnabled)
            {
                // Each enabled harmonic uses 3 words and sets IsCalculated; disabled harmonics use
                // no words and are left untouched.
                for (int harmonicIndex = 0; harmonicIndex < configuration.HarmonicsEnabled.Length; harmonicIndex++)
                {
                    if (!configuration.HarmonicsEnabled[harmonicIndex])
                    {
                        continue;
                    }

                    trend.Harmonics[harmonicIndex].IsCalculated = true;

                    for (int channelIndex = 0; channelIndex < 3; channelIndex++)
                    {
                        trend.Harmonics[harmonicIndex].VRms[channelIndex] = calibration.AdcToVoltage((Channel)channelIndex, rawRecord.Data[dataIndex]) * configuration.VTRatio;
                        trend.Harmonics[harmonicIndex].VRmsPctDeclared[channelIndex] = 100.0 * trend.Harmonics[harmonicIndex].VRms[channelIndex] / configuration.DeclaredVoltage;
                        // The percentage of fundamental divides by the trend's VFund, which is
                        // filled only in the phasor section above, so this section must follow it.
                        trend.Harmonics[harmonicIndex].VRmsPctFundamental[channelIndex] = 100.0 * trend.Harmonics[harmonicIndex].VRms[channelIndex] / trend.VFund[channelIndex];
                        ++dataIndex;
                    }
                }
            }

            return trend;
        }
    }
}
