/*
 * Builds the channel instance records for one trend segment of a meter point by calling
 * AddTrendChannelInstance once per channel. Every call gets the same shared inputs, plus three
 * values of its own: a channel constant, an index and a getter method. The calls run in a fixed
 * source order against one list that starts empty; this method adds nothing to the list directly.
 * The frequency, flag, V_ and flicker channels are always requested, and currentEnabled adds the
 * I_ and P/Q/S families. minMaxEnabled adds min/max channels, and the I_ and K_FACTOR min/max
 * channels need both flags. Channels with a _1 to _4 suffix pass indices 0 to 3 with one shared
 * getter, while channels without a suffix and _TOTAL channels pass -1.
 */
using PQDif.Data;
using PQDif.Logical;
using System;
using System.Collections.Generic;
using static PQDif.Codec.PQDifDataEncoderHelper;

namespace PQDif.Codec
{
    public static partial class PQDifDataEncoder
    {


        /// <summary>
        /// meterPoint, trend, tagTimeStart, recordStartIndex, noRecords, channelDefinitions and
        /// trendChannelDefinitionIndex are never read or changed in this body; each is only
        /// forwarded, unchanged, to every AddTrendChannelInstance call. Only the two flags are used
        /// here, and they decide which calls run. A fresh list is created and returned on every
        /// call, so two segments never share one result list.
        /// </summary>
        private static List<PQDifChannelInstanceRecord> GetTrendChannelInstances(PQDifMeterPointRecord meterPoint, bool currentEnabled, bool minMaxEnabled, DateTime tagTimeStart, int recordStartIndex, int noRecords, PQDifTrend trend, List<PQDifChannelDefinitionRecord> channelDefinitions, Dictionary<string, int> trendChannelDefinitionIndex)
        {
            // Channel Instances
            List<PQDifChannelInstanceRecord> pQDifChannelInstanceRecords = new List<PQDifChannelInstanceRecord>();
            //RMS CHANNELS & FREQUENCY


            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_IEC_CONF_FLAG, -1, Get_IEC_CONF_FLAG);
            // Like the call above, this one passes -1 and a getter of its own,
            // Get_IEC_FLICKER_LT_FLAG. The two flag channels are requested before anything else,
            // so they are the first calls to receive the shared list.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_IEC_FLICKER_LT_FLAG, -1, Get_IEC_FLICKER_LT_FLAG);
            // Channel_FREQUENCY closes the group of three -1 calls that lead the method. Its
            // minimum and maximum forms are requested only later, inside the minMaxEnabled block,
            // also with -1.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FREQUENCY, -1, Get_FREQUENCY);

            // This is the first four-instance group. The same getter, Get_V_RMS, goes to all four
            // calls, and only the channel constant and the index change: _1 with 0, up to _4 with
            // 3. The index is therefore what separates the four Get_V_RMS calls from one another.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_1, 0, Get_V_RMS);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_2, 1, Get_V_RMS);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_3, 2, Get_V_RMS);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_4, 3, Get_V_RMS);

            // Get_V_RMS_UNDER follows the same 0 to 3 pattern as Get_V_RMS. The suffix and the
            // index must stay in step (_2 with 1, and so on); a mismatched pair would hand one
            // instance's channel constant to another instance's index.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_UNDER_1, 0, Get_V_RMS_UNDER);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_UNDER_2, 1, Get_V_RMS_UNDER);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_UNDER_3, 2, Get_V_RMS_UNDER);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_UNDER_4, 3, Get_V_RMS_UNDER);

            // V_RMS_OVER completes the three V_RMS-style quartets. After these four calls, fifteen
            // calls have been made against the list: the three -1 calls plus twelve indexed ones.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_OVER_1, 0, Get_V_RMS_OVER);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_OVER_2, 1, Get_V_RMS_OVER);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_OVER_3, 2, Get_V_RMS_OVER);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_RMS_OVER_4, 3, Get_V_RMS_OVER);


            // Get_V_THD is shared by four calls. Its min and max counterparts appear later under
            // minMaxEnabled with the same 0 to 3 indices, so a fifth instance would mean extending
            // all three V_THD groups.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_THD_1, 0, Get_V_THD);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_THD_2, 1, Get_V_THD);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_THD_3, 2, Get_V_THD);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_THD_4, 3, Get_V_THD);


            // From here to Channel_V_UNBALANCE every call passes -1, and each channel has a
            // dedicated getter. Magnitude and angle of one kind are requested as an adjacent pair,
            // MAG first.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_POS_MAG, -1, Get_V_POS_MAG);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_POS_ANG, -1, Get_V_POS_ANG);

            // The NEG pair repeats the MAG-then-ANG order of the POS pair. Nothing in this method
            // sorts or reorders the list, so only this source order decides which call sees the
            // list first.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_NEG_MAG, -1, Get_V_NEG_MAG);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_NEG_ANG, -1, Get_V_NEG_ANG);

            // The ZERO pair finishes the three MAG/ANG pairs, which makes six -1 calls in a row.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_ZERO_MAG, -1, Get_V_ZERO_MAG);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_ZERO_ANG, -1, Get_V_ZERO_ANG);

            // Channel_V_UNBALANCE is a lone -1 call here. Its _MIN and _MAX forms are the last two
            // calls of the part of the minMaxEnabled block that does not also depend on
            // currentEnabled.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_V_UNBALANCE, -1, Get_V_UNBALANCE);

            // The three flicker quartets (FLICKER, FLICKER_PST, FLICKER_PLT) each share one getter
            // across indices 0 to 3, the same layout as the V_RMS groups.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_1, 0, Get_FLICKER);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_2, 1, Get_FLICKER);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_3, 2, Get_FLICKER);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_4, 3, Get_FLICKER);

            // Get_FLICKER_PST covers instances 0 to 3. No min/max form of any flicker channel is
            // requested anywhere in this method, so flicker channels appear only in their plain
            // form.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_PST_1, 0, Get_FLICKER_PST);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_PST_2, 1, Get_FLICKER_PST);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_PST_3, 2, Get_FLICKER_PST);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_PST_4, 3, Get_FLICKER_PST);

            // FLICKER_PLT is the last unconditional group. When both flags are false, the method
            // stops after this quartet and returns a list built from exactly 38 calls.
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_PLT_1, 0, Get_FLICKER_PLT);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_PLT_2, 1, Get_FLICKER_PLT);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_PLT_3, 2, Get_FLICKER_PLT);
            AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                Channel_FLICKER_PLT_4, 3, Get_FLICKER_PLT);


            // currentEnabled gates the 72 calls below and is checked again inside the
            // minMaxEnabled block. With it false, none of the calls from Channel_I_RMS_1 to
            // Channel_P_ANGLE_FUND_TOTAL run.
            if (currentEnabled)
            {
                // Get_I_RMS is shared across indices 0 to 3, mirroring the V_RMS quartet. Its MIN
                // and MAX quartets come later under the nested check.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_RMS_1, 0, Get_I_RMS);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_RMS_2, 1, Get_I_RMS);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_RMS_3, 2, Get_I_RMS);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_RMS_4, 3, Get_I_RMS);

                // The I_THD quartet matches the V_THD one call for call, with the same indices and
                // the same one-getter layout.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_THD_1, 0, Get_I_THD);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_THD_2, 1, Get_I_THD);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_THD_3, 2, Get_I_THD);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_THD_4, 3, Get_I_THD);


                // I_TDD has no V_ counterpart, but its four calls still follow the 0 to 3 pattern.
                // I_TDD_MIN and I_TDD_MAX are requested only when minMaxEnabled is also true.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_TDD_1, 0, Get_I_TDD);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_TDD_2, 1, Get_I_TDD);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_TDD_3, 2, Get_I_TDD);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_TDD_4, 3, Get_I_TDD);


                // The I_ MAG/ANG pairs run in the same POS, NEG, ZERO order as the V_ pairs, each
                // with -1 and a getter of its own.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_POS_MAG, -1, Get_I_POS_MAG);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_POS_ANG, -1, Get_I_POS_ANG);

                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_NEG_MAG, -1, Get_I_NEG_MAG);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_NEG_ANG, -1, Get_I_NEG_ANG);

                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_ZERO_MAG, -1, Get_I_ZERO_MAG);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_ZERO_ANG, -1, Get_I_ZERO_ANG);

                // As in the V_ group, the I_ MAG/ANG pairs end with a single -1 UNBALANCE call.
                // Its min and max forms sit in the nested block.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_I_UNBALANCE, -1, Get_I_UNBALANCE);


                // This CREST_FACTOR quartet runs only when currentEnabled is true. Its MIN and MAX
                // quartets further down are inside minMaxEnabled but outside the nested
                // currentEnabled check, so they run whenever minMaxEnabled is true, even if this
                // quartet does not.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_1, 0, Get_CREST_FACTOR);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_2, 1, Get_CREST_FACTOR);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_3, 2, Get_CREST_FACTOR);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_4, 3, Get_CREST_FACTOR);

                // K_FACTOR uses the same four-call layout. Unlike CREST_FACTOR, its _MIN and _MAX
                // quartets are inside the nested check and so need both flags.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_K_FACTOR_1, 0, Get_K_FACTOR);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_K_FACTOR_2, 1, Get_K_FACTOR);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_K_FACTOR_3, 2, Get_K_FACTOR);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_K_FACTOR_4, 3, Get_K_FACTOR);


                // From here on each family has five calls: indices 0 to 3 share one getter, and a
                // fifth _TOTAL call passes -1 with a separate getter such as Get_P_TOTAL. There
                // are nine such families, 45 calls in all.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_1, 0, Get_P);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_2, 1, Get_P);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_3, 2, Get_P);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_4, 3, Get_P);
                // The _TOTAL call pairs -1 with its own getter rather than reusing Get_P. No
                // getter in this method is ever passed both -1 and an index from 0 to 3, so -1
                // never acts as a fifth instance of a quartet getter.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_TOTAL, -1, Get_P_TOTAL);

                // Q follows P's five-call shape exactly: Get_Q for indices 0 to 3 and Get_Q_TOTAL
                // for -1.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_Q_1, 0, Get_Q);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_Q_2, 1, Get_Q);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_Q_3, 2, Get_Q);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_Q_4, 3, Get_Q);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_Q_TOTAL, -1, Get_Q_TOTAL);

                // S is the third five-call family, so P, Q and S run in that order. The FUND
                // families below repeat P, Q, S and then P_ANGLE, but there is no FUND form of
                // P_FACTOR.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_S_1, 0, Get_S);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_S_2, 1, Get_S);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_S_3, 2, Get_S);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_S_4, 3, Get_S);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_S_TOTAL, -1, Get_S_TOTAL);

                // P_ANGLE has both this plain family and a FUND family at the end of the block,
                // each with separate getters for the quartet and the total.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_ANGLE_1, 0, Get_P_ANGLE);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_ANGLE_2, 1, Get_P_ANGLE);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_ANGLE_3, 2, Get_P_ANGLE);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_ANGLE_4, 3, Get_P_ANGLE);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_ANGLE_TOTAL, -1, Get_P_ANGLE_TOTAL);

                // P_FACTOR is the only five-call family with no FUND version. It is the last plain
                // family before the FUND ones start.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_FACTOR_1, 0, Get_P_FACTOR);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_FACTOR_2, 1, Get_P_FACTOR);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_FACTOR_3, 2, Get_P_FACTOR);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_FACTOR_4, 3, Get_P_FACTOR);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_FACTOR_TOTAL, -1, Get_P_FACTOR_TOTAL);

                // P_FUND begins the four FUND families, which take up the last 20 calls of the
                // currentEnabled block.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_FUND_1, 0, Get_P_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_FUND_2, 1, Get_P_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_FUND_3, 2, Get_P_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_FUND_4, 3, Get_P_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_FUND_TOTAL, -1, Get_P_FUND_TOTAL);

                // Q_FUND uses Get_Q_FUND and Get_Q_FUND_TOTAL, never the plain Get_Q getters, so
                // its values come through a different method pair than the Q family above.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_Q_FUND_1, 0, Get_Q_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_Q_FUND_2, 1, Get_Q_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_Q_FUND_3, 2, Get_Q_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_Q_FUND_4, 3, Get_Q_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_Q_FUND_TOTAL, -1, Get_Q_FUND_TOTAL);

                // S_FUND keeps the P, Q, S order within the FUND families.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_S_FUND_1, 0, Get_S_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_S_FUND_2, 1, Get_S_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_S_FUND_3, 2, Get_S_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_S_FUND_4, 3, Get_S_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_S_FUND_TOTAL, -1, Get_S_FUND_TOTAL);

                // P_ANGLE_FUND is the final family gated only by currentEnabled.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_ANGLE_FUND_1, 0, Get_P_ANGLE_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_ANGLE_FUND_2, 1, Get_P_ANGLE_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_ANGLE_FUND_3, 2, Get_P_ANGLE_FUND);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_ANGLE_FUND_4, 3, Get_P_ANGLE_FUND);
                // This _TOTAL call is the last of the 72 currentEnabled calls. With only
                // currentEnabled set, the method makes 38 + 72 = 110 calls in all.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_P_ANGLE_FUND_TOTAL, -1, Get_P_ANGLE_FUND_TOTAL);
            }
            // minMaxEnabled is checked independently of currentEnabled, so min/max channels can be
            // requested without any of the currentEnabled calls above. Its unconditional part
            // makes 28 calls.
            if(minMaxEnabled)
            {
               // FREQUENCY_MIN and FREQUENCY_MAX pass -1 like Channel_FREQUENCY, each with a
               // getter of its own. Throughout this block the MIN form of a channel is always
               // requested before its MAX form.
               AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_FREQUENCY_MIN, -1, Get_FREQUENCY_MIN);
               AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_FREQUENCY_MAX, -1, Get_FREQUENCY_MAX);

                // V_RMS_MIN reuses the V_RMS quartet layout, one getter for indices 0 to 3. No
                // min/max forms of V_RMS_UNDER or V_RMS_OVER are requested.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_RMS_MIN_1, 0, Get_V_RMS_MIN);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_RMS_MIN_2, 1, Get_V_RMS_MIN);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_RMS_MIN_3, 2, Get_V_RMS_MIN);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_RMS_MIN_4, 3, Get_V_RMS_MIN);

                // V_RMS_MAX mirrors V_RMS_MIN with Get_V_RMS_MAX. The two quartets are separate
                // calls, so each V_RMS instance index is passed twice here, once per getter.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_RMS_MAX_1, 0, Get_V_RMS_MAX);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_RMS_MAX_2, 1, Get_V_RMS_MAX);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_RMS_MAX_3, 2, Get_V_RMS_MAX);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_RMS_MAX_4, 3, Get_V_RMS_MAX);


                // V_THD_MIN opens the pair of V_THD min/max quartets, indices 0 to 3.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_THD_MIN_1, 0, Get_V_THD_MIN);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_THD_MIN_2, 1, Get_V_THD_MIN);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_THD_MIN_3, 2, Get_V_THD_MIN);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_THD_MIN_4, 3, Get_V_THD_MIN);


                // V_THD_MAX ends the V_THD min/max calls. After these four calls, 18 of the
                // block's calls have run.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_THD_MAX_1, 0, Get_V_THD_MAX);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_THD_MAX_2, 1, Get_V_THD_MAX);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_THD_MAX_3, 2, Get_V_THD_MAX);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_THD_MAX_4, 3, Get_V_THD_MAX);


                // CREST_FACTOR_MIN and _MAX use getters of their own, separate from
                // Get_CREST_FACTOR, with the usual 0 to 3 indices.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_MIN_1, 0, Get_CREST_FACTOR_MIN);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_MIN_2, 1, Get_CREST_FACTOR_MIN);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_MIN_3, 2, Get_CREST_FACTOR_MIN);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_MIN_4, 3, Get_CREST_FACTOR_MIN);

                // CREST_FACTOR_MAX brings the block to 26 calls before the two V_UNBALANCE calls.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_MAX_1, 0, Get_CREST_FACTOR_MAX);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_MAX_2, 1, Get_CREST_FACTOR_MAX);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_MAX_3, 2, Get_CREST_FACTOR_MAX);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_CREST_FACTOR_MAX_4, 3, Get_CREST_FACTOR_MAX);

                // V_UNBALANCE_MIN and _MAX pass -1, matching Channel_V_UNBALANCE. They are calls
                // 27 and 28, the last ones that minMaxEnabled allows on its own.
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_UNBALANCE_MIN, -1, Get_V_UNBALANCE_MIN);
                AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                    Channel_V_UNBALANCE_MAX, -1, Get_V_UNBALANCE_MAX);

                // This nested check makes the 34 calls below need both flags. With only
                // minMaxEnabled set the method makes 38 + 28 = 66 calls; with both set it makes 38
                // + 72 + 28 + 34 = 172.
                if (currentEnabled)
                {
                    // I_RMS_MIN uses indices 0 to 3 with Get_I_RMS_MIN, matching the V_RMS_MIN
                    // layout.
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_RMS_MIN_1, 0, Get_I_RMS_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_RMS_MIN_2, 1, Get_I_RMS_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_RMS_MIN_3, 2, Get_I_RMS_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_RMS_MIN_4, 3, Get_I_RMS_MIN);

                    // I_RMS_MAX follows, so the I_ groups keep the MIN-before-MAX order of the V_
                    // groups above.
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_RMS_MAX_1, 0, Get_I_RMS_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_RMS_MAX_2, 1, Get_I_RMS_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_RMS_MAX_3, 2, Get_I_RMS_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_RMS_MAX_4, 3, Get_I_RMS_MAX);


                    // I_THD_MIN and I_THD_MAX form two quartets, eight calls, in the same shape as
                    // the V_THD min/max calls.
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_THD_MIN_1, 0, Get_I_THD_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_THD_MIN_2, 1, Get_I_THD_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_THD_MIN_3, 2, Get_I_THD_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_THD_MIN_4, 3, Get_I_THD_MIN);


                    // Get_I_THD_MAX is shared by these four calls, and the channel suffix and the
                    // index keep moving together, _1 with 0 through _4 with 3.
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_THD_MAX_1, 0, Get_I_THD_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_THD_MAX_2, 1, Get_I_THD_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_THD_MAX_3, 2, Get_I_THD_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_THD_MAX_4, 3, Get_I_THD_MAX);


                    // I_TDD_MIN and I_TDD_MAX have no V_ counterparts in the min/max block, just
                    // as I_TDD has none among the plain channels.
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_TDD_MIN_1, 0, Get_I_TDD_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_TDD_MIN_2, 1, Get_I_TDD_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_TDD_MIN_3, 2, Get_I_TDD_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_TDD_MIN_4, 3, Get_I_TDD_MIN);

                    // After this I_TDD_MAX quartet, 24 of the 34 nested calls have run.
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_TDD_MAX_1, 0, Get_I_TDD_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_TDD_MAX_2, 1, Get_I_TDD_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_TDD_MAX_3, 2, Get_I_TDD_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_TDD_MAX_4, 3, Get_I_TDD_MAX);

                    // I_UNBALANCE_MIN and _MAX are the only -1 calls in the nested block, each
                    // with a getter of its own.
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_UNBALANCE_MIN, -1, Get_I_UNBALANCE_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_I_UNBALANCE_MAX, -1, Get_I_UNBALANCE_MAX);

                    // K_FACTOR_MIN and K_FACTOR_MAX make up the final eight calls of the nested
                    // block.
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_K_FACTOR_MIN_1, 0, Get_K_FACTOR_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_K_FACTOR_MIN_2, 1, Get_K_FACTOR_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_K_FACTOR_MIN_3, 2, Get_K_FACTOR_MIN);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_K_FACTOR_MIN_4, 3, Get_K_FACTOR_MIN);

                    // K_FACTOR_MAX repeats the quartet layout with Get_K_FACTOR_MAX.
                    // Channel_K_FACTOR_MAX_4 is the last channel requested when both flags are
                    // true.
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_K_FACTOR_MAX_1, 0, Get_K_FACTOR_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_K_FACTOR_MAX_2, 1, Get_K_FACTOR_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_K_FACTOR_MAX_3, 2, Get_K_FACTOR_MAX);
                    AddTrendChannelInstance(meterPoint, pQDifChannelInstanceRecords, tagTimeStart, recordStartIndex, noRecords, channelDefinitions, trendChannelDefinitionIndex, trend,
                        Channel_K_FACTOR_MAX_4, 3, Get_K_FACTOR_MAX);
                }
            }



            // The list is returned as built. It is empty only if none of the calls added to it.
            // Nothing in this method checks its length, removes duplicates or sorts it.
            return pQDifChannelInstanceRecords;


        }
    }
}
