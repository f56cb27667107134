/*
 * Fills a caller-supplied Dictionary with a fixed list of quantity-characteristic tags, keyed by
 * each tag's Guid. PopulateTags makes one Add call per tag and pairs each PQDifGuid with its own
 * Guid property, so a later lookup by a raw Guid returns the matching tag object. The method keeps
 * no state of its own: everything it builds lives in the dictionary the caller passes in and owns.
 */
using PQDif.Util;
using System;
using System.Collections.Generic;

namespace PQDif.Tag
{
    public static partial class PQDifTagOptions
    {
        public static partial class AllOptions
        {
            public partial class TagQuantityCharacteristicIDOptions
            {
                /// <summary>
                /// Registers each ID_QC_ tag in guids under the value of its own Guid property. It
                /// uses Dictionary.Add, not the indexer, so a Guid that is already a key throws
                /// ArgumentException instead of silently replacing the earlier entry. The exception
                /// stops the method partway, and entries added before the failing line stay in the
                /// dictionary. A second call on the same dictionary therefore throws at the first
                /// Add. A null guids, or a null tag field, throws NullReferenceException at the
                /// first dereference. Nothing is returned; the caller sees the result only through
                /// guids.
                /// </summary>
                internal static void PopulateTags(Dictionary<Guid, PQDifGuid> guids)
                {
                    // The key is read from the tag itself rather than written out separately, so
                    // each key always matches its value's Guid. For example, a lookup with
                    // ID_QC_NONE.Guid returns ID_QC_NONE.
                    guids.Add(ID_QC_NONE.Guid, ID_QC_NONE);
                    guids.Add(ID_QC_INSTANTANEOUS.Guid, ID_QC_INSTANTANEOUS);
                    guids.Add(ID_QC_SPECTRA.Guid, ID_QC_SPECTRA);
                    guids.Add(ID_QC_PEAK.Guid, ID_QC_PEAK);
                    guids.Add(ID_QC_RMS.Guid, ID_QC_RMS);
                    guids.Add(ID_QC_HRMS.Guid, ID_QC_HRMS);
                    guids.Add(ID_QC_FREQUENCY.Guid, ID_QC_FREQUENCY);
                    // The three THD entries differ only in name and Guid. Each has its own Add
                    // call, so each needs a distinct Guid or the later Add throws.
                    guids.Add(ID_QC_TOTAL_THD.Guid, ID_QC_TOTAL_THD);
                    guids.Add(ID_QC_EVEN_THD.Guid, ID_QC_EVEN_THD);
                    guids.Add(ID_QC_ODD_THD.Guid, ID_QC_ODD_THD);
                    guids.Add(ID_QC_CREST_FACTOR.Guid, ID_QC_CREST_FACTOR);
                    guids.Add(ID_QC_FORM_FACTOR.Guid, ID_QC_FORM_FACTOR);
                    guids.Add(ID_QC_ARITH_SUM.Guid, ID_QC_ARITH_SUM);
                    guids.Add(ID_QC_S0S1.Guid, ID_QC_S0S1);
                    guids.Add(ID_QC_S2S1.Guid, ID_QC_S2S1);
                    guids.Add(ID_QC_SPOS.Guid, ID_QC_SPOS);
                    guids.Add(ID_QC_SNEG.Guid, ID_QC_SNEG);
                    guids.Add(ID_QC_SZERO.Guid, ID_QC_SZERO);
                    guids.Add(ID_QC_AVG_IMBAL.Guid, ID_QC_AVG_IMBAL);
                    // The _RMS THD variants are separate tags from the plain THD ones above, with
                    // their own Guids and their own dictionary entries.
                    guids.Add(ID_QC_TOTAL_THD_RMS.Guid, ID_QC_TOTAL_THD_RMS);
                    guids.Add(ID_QC_ODD_THD_RMS.Guid, ID_QC_ODD_THD_RMS);
                    guids.Add(ID_QC_EVEN_THD_RMS.Guid, ID_QC_EVEN_THD_RMS);
                    guids.Add(ID_QC_TID.Guid, ID_QC_TID);
                    guids.Add(ID_QC_TID_RMS.Guid, ID_QC_TID_RMS);
                    guids.Add(ID_QC_IHRMS.Guid, ID_QC_IHRMS);
                    guids.Add(ID_QC_SPECTRA_HGROUP.Guid, ID_QC_SPECTRA_HGROUP);
                    guids.Add(ID_QC_SPECTRA_IGROUP.Guid, ID_QC_SPECTRA_IGROUP);
                    guids.Add(ID_QC_DURATION.Guid, ID_QC_DURATION);
                    guids.Add(ID_QC_TIME_OFFSET.Guid, ID_QC_TIME_OFFSET);
                    guids.Add(ID_QC_HRMS_ODD.Guid, ID_QC_HRMS_ODD);
                    guids.Add(ID_QC_HRMS_EVEN.Guid, ID_QC_HRMS_EVEN);
                    guids.Add(ID_QC_HRMS_TRIPLEN.Guid, ID_QC_HRMS_TRIPLEN);
                    guids.Add(ID_QC_THD_TRIPLEN.Guid, ID_QC_THD_TRIPLEN);
                    guids.Add(ID_QC_TIF.Guid, ID_QC_TIF);
                    // The FLKR tags follow. Dictionary enumeration order is not something to rely
                    // on, so grouping them here affects only how the source reads, not how lookups
                    // behave.
                    guids.Add(ID_QC_FLKR_MAG_AVG.Guid, ID_QC_FLKR_MAG_AVG);
                    guids.Add(ID_QC_FLKR_MAX_DVV.Guid, ID_QC_FLKR_MAX_DVV);
                    guids.Add(ID_QC_FLKR_FREQ_MAX.Guid, ID_QC_FLKR_FREQ_MAX);
                    guids.Add(ID_QC_FLKR_MAG_MAX.Guid, ID_QC_FLKR_MAG_MAX);
                    guids.Add(ID_QC_FLKR_WGT_AVG.Guid, ID_QC_FLKR_WGT_AVG);
                    guids.Add(ID_QC_FLKR_SPECTRUM.Guid, ID_QC_FLKR_SPECTRUM);
                    guids.Add(ID_QC_FLKR_PST.Guid, ID_QC_FLKR_PST);
                    guids.Add(ID_QC_FLKR_PLT.Guid, ID_QC_FLKR_PLT);
                    guids.Add(ID_QC_TIF_RMS.Guid, ID_QC_TIF_RMS);
                    guids.Add(ID_QC_FLKR_PLTSLIDE.Guid, ID_QC_FLKR_PLTSLIDE);
                    guids.Add(ID_QC_FLKR_PILPF.Guid, ID_QC_FLKR_PILPF);
                    guids.Add(ID_QC_FLKR_PIMAX.Guid, ID_QC_FLKR_PIMAX);
                    guids.Add(ID_QC_FLKR_PIROOT.Guid, ID_QC_FLKR_PIROOT);
                    guids.Add(ID_QC_FLKR_PIROOTLPF.Guid, ID_QC_FLKR_PIROOTLPF);
                    guids.Add(ID_QC_FLKR_PINST.Guid, ID_QC_FLKR_PINST);
                    guids.Add(ID_QC_RVC_DELTA_UMAX.Guid, ID_QC_RVC_DELTA_UMAX);
                    guids.Add(ID_QC_RVC_DELTA_USS.Guid, ID_QC_RVC_DELTA_USS);
                    guids.Add(ID_QC_IT.Guid, ID_QC_IT);
                    // The demand-related tags begin here. Each keeps a separate key, so a lookup
                    // for one demand Guid never returns a different demand tag.
                    guids.Add(ID_QC_RMS_DEMAND.Guid, ID_QC_RMS_DEMAND);
                    guids.Add(ID_QC_ANSI_TDF.Guid, ID_QC_ANSI_TDF);
                    guids.Add(ID_QC_K_FACTOR.Guid, ID_QC_K_FACTOR);
                    guids.Add(ID_QC_TDD.Guid, ID_QC_TDD);
                    guids.Add(ID_QC_RMS_PEAK_DEMAND.Guid, ID_QC_RMS_PEAK_DEMAND);
                    // Single-letter names such as ID_QC_P, ID_QC_Q and ID_QC_S are used as they
                    // stand. They are registered exactly like the longer names.
                    guids.Add(ID_QC_P.Guid, ID_QC_P);
                    guids.Add(ID_QC_Q.Guid, ID_QC_Q);
                    guids.Add(ID_QC_S.Guid, ID_QC_S);
                    guids.Add(ID_QC_PF.Guid, ID_QC_PF);
                    guids.Add(ID_QC_DF.Guid, ID_QC_DF);
                    guids.Add(ID_QC_P_DEMAND.Guid, ID_QC_P_DEMAND);
                    guids.Add(ID_QC_Q_DEMAND.Guid, ID_QC_Q_DEMAND);
                    guids.Add(ID_QC_S_DEMAND.Guid, ID_QC_S_DEMAND);
                    guids.Add(ID_QC_DF_DEMAND.Guid, ID_QC_DF_DEMAND);
                    guids.Add(ID_QC_PF_DEMAND.Guid, ID_QC_PF_DEMAND);
                    guids.Add(ID_QC_P_PRED_DEMAND.Guid, ID_QC_P_PRED_DEMAND);
                    guids.Add(ID_QC_Q_PRED_DEMAND.Guid, ID_QC_Q_PRED_DEMAND);
                    guids.Add(ID_QC_S_PRED_DEMAND.Guid, ID_QC_S_PRED_DEMAND);
                    // The _CO_ demand tags are each added once. Two fields whose Guid properties
                    // held the same value would make the second Add throw.
                    guids.Add(ID_QC_P_CO_Q_DEMAND.Guid, ID_QC_P_CO_Q_DEMAND);
                    guids.Add(ID_QC_P_CO_S_DEMAND.Guid, ID_QC_P_CO_S_DEMAND);
                    guids.Add(ID_QC_Q_CO_P_DEMAND.Guid, ID_QC_Q_CO_P_DEMAND);
                    guids.Add(ID_QC_Q_CO_S_DEMAND.Guid, ID_QC_Q_CO_S_DEMAND);
                    guids.Add(ID_QC_DF_CO_S_DEMAND.Guid, ID_QC_DF_CO_S_DEMAND);
                    guids.Add(ID_QC_PF_CO_S_DEMAND.Guid, ID_QC_PF_CO_S_DEMAND);
                    guids.Add(ID_QC_PF_CO_P_DEMAND.Guid, ID_QC_PF_CO_P_DEMAND);
                    guids.Add(ID_QC_PF_CO_Q_DEMAND.Guid, ID_QC_PF_CO_Q_DEMAND);
                    guids.Add(ID_QC_ANGLE_FUND.Guid, ID_QC_ANGLE_FUND);
                    guids.Add(ID_QC_Q_FUND.Guid, ID_QC_Q_FUND);
                    guids.Add(ID_QC_PF_VECTOR.Guid, ID_QC_PF_VECTOR);
                    guids.Add(ID_QC_DF_VECTOR.Guid, ID_QC_DF_VECTOR);
                    guids.Add(ID_QC_S_VECTOR.Guid, ID_QC_S_VECTOR);
                    guids.Add(ID_QC_S_VECTOR_FUND.Guid, ID_QC_S_VECTOR_FUND);
                    guids.Add(ID_QC_S_FUND.Guid, ID_QC_S_FUND);
                    guids.Add(ID_QC_S_CO_P_DEMAND.Guid, ID_QC_S_CO_P_DEMAND);
                    guids.Add(ID_QC_S_CO_Q_DEMAND.Guid, ID_QC_S_CO_Q_DEMAND);
                    guids.Add(ID_QC_PF_ARITH.Guid, ID_QC_PF_ARITH);
                    guids.Add(ID_QC_DF_ARITH.Guid, ID_QC_DF_ARITH);
                    guids.Add(ID_QC_S_ARITH.Guid, ID_QC_S_ARITH);
                    guids.Add(ID_QC_S_ARITH_FUND.Guid, ID_QC_S_ARITH_FUND);
                    guids.Add(ID_QC_S_PEAK_DEMAND.Guid, ID_QC_S_PEAK_DEMAND);
                    guids.Add(ID_QC_Q_PEAK_DEMAND.Guid, ID_QC_Q_PEAK_DEMAND);
                    guids.Add(ID_QC_P_PEAK_DEMAND.Guid, ID_QC_P_PEAK_DEMAND);
                    guids.Add(ID_QC_P_HARMONIC.Guid, ID_QC_P_HARMONIC);
                    guids.Add(ID_QC_P_HARMONIC_UNSIGNED.Guid, ID_QC_P_HARMONIC_UNSIGNED);
                    guids.Add(ID_QC_P_FUND.Guid, ID_QC_P_FUND);
                    // The _INTG tags are registered in positive and negative pairs, some with
                    // _FUND variants. Each pair member has its own entry.
                    guids.Add(ID_QC_P_INTG.Guid, ID_QC_P_INTG);
                    guids.Add(ID_QC_P_INTG_POS.Guid, ID_QC_P_INTG_POS);
                    guids.Add(ID_QC_P_INTG_POS_FUND.Guid, ID_QC_P_INTG_POS_FUND);
                    guids.Add(ID_QC_P_INTG_NEG.Guid, ID_QC_P_INTG_NEG);
                    guids.Add(ID_QC_P_INTG_NEG_FUND.Guid, ID_QC_P_INTG_NEG_FUND);
                    guids.Add(ID_QC_Q_INTG.Guid, ID_QC_Q_INTG);
                    guids.Add(ID_QC_Q_INTG_POS.Guid, ID_QC_Q_INTG_POS);
                    guids.Add(ID_QC_Q_INTG_POS_FUND.Guid, ID_QC_Q_INTG_POS_FUND);
                    // The NEG_FUND tag is added before the plain NEG tag here, while the P group
                    // above adds them in the other order. A lookup gives the same result either
                    // way, because keys, not insertion order, decide what a lookup returns.
                    guids.Add(ID_QC_Q_INTG_NEG_FUND.Guid, ID_QC_Q_INTG_NEG_FUND);
                    guids.Add(ID_QC_Q_INTG_NEG.Guid, ID_QC_Q_INTG_NEG);
                    guids.Add(ID_QC_S_INTG.Guid, ID_QC_S_INTG);
                    guids.Add(ID_QC_S_INTG_FUND.Guid, ID_QC_S_INTG_FUND);
                    // The _IVL_INTG block repeats the pattern of the _INTG block with a different
                    // set of tags and Guids.
                    guids.Add(ID_QC_P_IVL_INTG.Guid, ID_QC_P_IVL_INTG);
                    guids.Add(ID_QC_P_IVL_INTG_POS.Guid, ID_QC_P_IVL_INTG_POS);
                    guids.Add(ID_QC_P_IVL_INTG_POS_FUND.Guid, ID_QC_P_IVL_INTG_POS_FUND);
                    guids.Add(ID_QC_P_IVL_INTG_NEG.Guid, ID_QC_P_IVL_INTG_NEG);
                    guids.Add(ID_QC_P_IVL_INTG_NEG_FUND.Guid, ID_QC_P_IVL_INTG_NEG_FUND);
                    guids.Add(ID_QC_Q_IVL_INTG.Guid, ID_QC_Q_IVL_INTG);
                    guids.Add(ID_QC_Q_IVL_INTG_POS.Guid, ID_QC_Q_IVL_INTG_POS);
                    guids.Add(ID_QC_Q_IVL_INTG_POS_FUND.Guid, ID_QC_Q_IVL_INTG_POS_FUND);
                    // As in the Q _INTG group, NEG_FUND comes before NEG. This order has no effect
                    // on lookups.
                    guids.Add(ID_QC_Q_IVL_INTG_NEG_FUND.Guid, ID_QC_Q_IVL_INTG_NEG_FUND);
                    guids.Add(ID_QC_Q_IVL_INTG_NEG.Guid, ID_QC_Q_IVL_INTG_NEG);
                    guids.Add(ID_QC_S_IVL_INTG.Guid, ID_QC_S_IVL_INTG);
                    guids.Add(ID_QC_S_IVL_INTG_FUND.Guid, ID_QC_S_IVL_INTG_FUND);
                    // The axis and transfer tags are not grouped by any prefix. Each is still a
                    // plain Guid-to-tag entry.
                    guids.Add(ID_QC_DAXISFIELD.Guid, ID_QC_DAXISFIELD);
                    guids.Add(ID_QC_QAXIS.Guid, ID_QC_QAXIS);
                    guids.Add(ID_QC_ROTATIONAL.Guid, ID_QC_ROTATIONAL);
                    guids.Add(ID_QC_DAXIS.Guid, ID_QC_DAXIS);
                    guids.Add(ID_QC_LINEAR.Guid, ID_QC_LINEAR);
                    guids.Add(ID_QC_TRANSFERFUNC.Guid, ID_QC_TRANSFERFUNC);
                    // ID_QC_STATUS and the motion tags that follow are registered the same way as
                    // the electrical ones. The dictionary does not sort or filter entries by
                    // category.
                    guids.Add(ID_QC_STATUS.Guid, ID_QC_STATUS);
                    guids.Add(ID_QC_VELOCITY.Guid, ID_QC_VELOCITY);
                    guids.Add(ID_QC_ACCELERATION.Guid, ID_QC_ACCELERATION);
                    guids.Add(ID_QC_JERK.Guid, ID_QC_JERK);
                    guids.Add(ID_QC_TEMPERATURE.Guid, ID_QC_TEMPERATURE);
                    guids.Add(ID_QC_REL_HUMIDITY.Guid, ID_QC_REL_HUMIDITY);
                    // The six impedance-family names come first without a suffix. Each of these
                    // names then appears again with _SPOS, _SNEG and _SZERO, giving 24 entries
                    // across this block and the next three.
                    guids.Add(ID_QC_RESISTANCE.Guid, ID_QC_RESISTANCE);
                    guids.Add(ID_QC_REACTANCE.Guid, ID_QC_REACTANCE);
                    guids.Add(ID_QC_IMPEDANCE.Guid, ID_QC_IMPEDANCE);
                    guids.Add(ID_QC_CONDUCTANCE.Guid, ID_QC_CONDUCTANCE);
                    guids.Add(ID_QC_SUSCEPTANCE.Guid, ID_QC_SUSCEPTANCE);
                    guids.Add(ID_QC_ADMITTANCE.Guid, ID_QC_ADMITTANCE);
                    // The _SPOS set repeats the six base names in the same order. Adding a seventh
                    // base name means adding one line here and one in each of the other suffix
                    // sets.
                    guids.Add(ID_QC_RESISTANCE_SPOS.Guid, ID_QC_RESISTANCE_SPOS);
                    guids.Add(ID_QC_REACTANCE_SPOS.Guid, ID_QC_REACTANCE_SPOS);
                    guids.Add(ID_QC_IMPEDANCE_SPOS.Guid, ID_QC_IMPEDANCE_SPOS);
                    guids.Add(ID_QC_CONDUCTANCE_SPOS.Guid, ID_QC_CONDUCTANCE_SPOS);
                    guids.Add(ID_QC_SUSCEPTANCE_SPOS.Guid, ID_QC_SUSCEPTANCE_SPOS);
                    guids.Add(ID_QC_ADMITTANCE_SPOS.Guid, ID_QC_ADMITTANCE_SPOS);
                    // This is the _SNEG set of the same six names, in the same order as the _SPOS
                    // set.
                    guids.Add(ID_QC_RESISTANCE_SNEG.Guid, ID_QC_RESISTANCE_SNEG);
                    guids.Add(ID_QC_REACTANCE_SNEG.Guid, ID_QC_REACTANCE_SNEG);
                    guids.Add(ID_QC_IMPEDANCE_SNEG.Guid, ID_QC_IMPEDANCE_SNEG);
                    guids.Add(ID_QC_CONDUCTANCE_SNEG.Guid, ID_QC_CONDUCTANCE_SNEG);
                    guids.Add(ID_QC_SUSCEPTANCE_SNEG.Guid, ID_QC_SUSCEPTANCE_SNEG);
                    guids.Add(ID_QC_ADMITTANCE_SNEG.Guid, ID_QC_ADMITTANCE_SNEG);
                    // This is the _SZERO set, which completes the four-by-six grid of
                    // impedance-family entries.
                    guids.Add(ID_QC_RESISTANCE_SZERO.Guid, ID_QC_RESISTANCE_SZERO);
                    guids.Add(ID_QC_REACTANCE_SZERO.Guid, ID_QC_REACTANCE_SZERO);
                    guids.Add(ID_QC_IMPEDANCE_SZERO.Guid, ID_QC_IMPEDANCE_SZERO);
                    guids.Add(ID_QC_CONDUCTANCE_SZERO.Guid, ID_QC_CONDUCTANCE_SZERO);
                    guids.Add(ID_QC_SUSCEPTANCE_SZERO.Guid, ID_QC_SUSCEPTANCE_SZERO);
                    guids.Add(ID_QC_ADMITTANCE_SZERO.Guid, ID_QC_ADMITTANCE_SZERO);
                    // The irradiance and sound tags are registered like the others, with no
                    // special handling.
                    guids.Add(ID_QC_SOLAR_IRRADIANCE.Guid, ID_QC_SOLAR_IRRADIANCE);
                    guids.Add(ID_QC_SOUND_ABSORPTION.Guid, ID_QC_SOUND_ABSORPTION);
                    // This flagging tag and the plain ID_QC_FLAGGING below are separate fields.
                    // Each is added under its own Guid.
                    guids.Add(ID_QC_FLAGGING_IEC_61000_4_30.Guid, ID_QC_FLAGGING_IEC_61000_4_30);
                    // This is the last registration. When the method returns without an exception,
                    // guids holds one entry for each Add call above, on top of whatever the
                    // caller's dictionary already held.
                    guids.Add(ID_QC_FLAGGING.Guid, ID_QC_FLAGGING);
                }
            }
        }
    }
}
