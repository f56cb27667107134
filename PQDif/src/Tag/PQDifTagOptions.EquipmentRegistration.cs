/*
 * Fills a dictionary the caller passes in, so that each PQDifGuid member listed here can be found
 * from its Guid. The single method reads the ID_EQUIP_ static members one after another and adds
 * each under its own Guid property, so a key and its value can never disagree. The method does not
 * create, clear or read the dictionary. The caller owns it, decides when it is filled, and does
 * the lookups afterwards. Each dictionary may be filled this way only once, because Dictionary.Add
 * rejects a key that is already present.
 */
using System;
using System.Collections.Generic;
using PQDif.Util;

namespace PQDif.Tag
{
    public static partial class PQDifTagOptions
    {
        public static partial class AllOptions
        {
            public static partial class TagEquipmentIDOptions
            {
                /// <summary>
                /// Adds 167 entries, one per following line, in the order written. Dictionary.Add
                /// throws ArgumentException as soon as a key already exists, and nothing is rolled
                /// back. A failure therefore keeps the entries added before it and skips the rest.
                /// If guids is null, the first line throws NullReferenceException and nothing is
                /// added. Dictionary does not support concurrent writes and this method takes no
                /// lock, so no other thread should use guids until the method returns.
                /// </summary>
                internal static void PopulateTags(Dictionary<Guid, PQDifGuid> guids)
                {
                    // Keying by the value's own Guid means code that reads a Guid from data can
                    // look it up here and get this PQDifGuid back. This is the first Add, so a
                    // second call with the same dictionary fails on this line before anything else
                    // is added, as long as the member reports the same Guid both times.
                    guids.Add(ID_EQUIP_NONE.Guid, ID_EQUIP_NONE);
                    // Every member read on these lines must be non-null when the method runs. A
                    // null one throws NullReferenceException at its .Guid access, and the adds
                    // after it never happen.
                    guids.Add(ID_EQUIP_ACUMENTRICS_CONTROL.Guid, ID_EQUIP_ACUMENTRICS_CONTROL);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM4017.Guid, ID_EQUIP_ADVANTECH_ADAM4017);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM4018.Guid, ID_EQUIP_ADVANTECH_ADAM4018);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM4018M.Guid, ID_EQUIP_ADVANTECH_ADAM4018M);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM4050.Guid, ID_EQUIP_ADVANTECH_ADAM4050);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM4052.Guid, ID_EQUIP_ADVANTECH_ADAM4052);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM4053.Guid, ID_EQUIP_ADVANTECH_ADAM4053);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM4080.Guid, ID_EQUIP_ADVANTECH_ADAM4080);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM5017.Guid, ID_EQUIP_ADVANTECH_ADAM5017);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM5018.Guid, ID_EQUIP_ADVANTECH_ADAM5018);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM5050.Guid, ID_EQUIP_ADVANTECH_ADAM5050);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM5051.Guid, ID_EQUIP_ADVANTECH_ADAM5051);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM5052.Guid, ID_EQUIP_ADVANTECH_ADAM5052);
                    guids.Add(ID_EQUIP_ADVANTECH_ADAM5080.Guid, ID_EQUIP_ADVANTECH_ADAM5080);
                    guids.Add(ID_EQUIP_ARBITER_1133A.Guid, ID_EQUIP_ARBITER_1133A);
                    guids.Add(ID_EQUIP_BMI_3100.Guid, ID_EQUIP_BMI_3100);
                    guids.Add(ID_EQUIP_BMI_7100.Guid, ID_EQUIP_BMI_7100);
                    guids.Add(ID_EQUIP_BMI_8010.Guid, ID_EQUIP_BMI_8010);
                    guids.Add(ID_EQUIP_BMI_8020.Guid, ID_EQUIP_BMI_8020);
                    guids.Add(ID_EQUIP_BMI_8800.Guid, ID_EQUIP_BMI_8800);
                    guids.Add(ID_EQUIP_BMI_9010.Guid, ID_EQUIP_BMI_9010);
                    guids.Add(ID_EQUIP_CANDURA_EP600.Guid, ID_EQUIP_CANDURA_EP600);
                    guids.Add(ID_EQUIP_CANDURA_PQPMU.Guid, ID_EQUIP_CANDURA_PQPMU);
                    guids.Add(ID_EQUIP_CANDURA_PQPRO.Guid, ID_EQUIP_CANDURA_PQPRO);
                    guids.Add(ID_EQUIP_CANDURA_PVII.Guid, ID_EQUIP_CANDURA_PVII);
                    guids.Add(ID_EQUIP_CB_PQ3000.Guid, ID_EQUIP_CB_PQ3000);
                    guids.Add(ID_EQUIP_CB_PQ5000.Guid, ID_EQUIP_CB_PQ5000);
                    // Other code may also add to the same dictionary. In that case keys must be
                    // distinct across all of it, since a Guid added there first makes the matching
                    // Add here throw.
                    guids.Add(ID_EQUIP_COOPER_VFLICKER.Guid, ID_EQUIP_COOPER_VFLICKER);
                    guids.Add(ID_EQUIP_COOPER_VHARM.Guid, ID_EQUIP_COOPER_VHARM);
                    guids.Add(ID_EQUIP_DCG_EMTP.Guid, ID_EQUIP_DCG_EMTP);
                    guids.Add(ID_EQUIP_DRANETZ_656.Guid, ID_EQUIP_DRANETZ_656);
                    guids.Add(ID_EQUIP_DRANETZ_658.Guid, ID_EQUIP_DRANETZ_658);
                    guids.Add(ID_EQUIP_DRANETZ_8000.Guid, ID_EQUIP_DRANETZ_8000);
                    guids.Add(ID_EQUIP_ELCOM_BK550.Guid, ID_EQUIP_ELCOM_BK550);
                    guids.Add(ID_EQUIP_ELSPEC_PQSCADA.Guid, ID_EQUIP_ELSPEC_PQSCADA);
                    guids.Add(ID_EQUIP_EMAX_DIRECTOR.Guid, ID_EQUIP_EMAX_DIRECTOR);
                    guids.Add(ID_EQUIP_ETK_DSS.Guid, ID_EQUIP_ETK_DSS);
                    guids.Add(ID_EQUIP_ETK_HARMONI.Guid, ID_EQUIP_ETK_HARMONI);
                    guids.Add(ID_EQUIP_ETK_NODECENTER.Guid, ID_EQUIP_ETK_NODECENTER);
                    guids.Add(ID_EQUIP_ETK_PASS.Guid, ID_EQUIP_ETK_PASS);
                    guids.Add(ID_EQUIP_ETK_PQDIFEDITOR.Guid, ID_EQUIP_ETK_PQDIFEDITOR);
                    guids.Add(ID_EQUIP_ETK_PQDIFFRACTOR.Guid, ID_EQUIP_ETK_PQDIFFRACTOR);
                    guids.Add(ID_EQUIP_ETK_PQVIEW.Guid, ID_EQUIP_ETK_PQVIEW);
                    guids.Add(ID_EQUIP_ETK_PQWEB.Guid, ID_EQUIP_ETK_PQWEB);
                    guids.Add(ID_EQUIP_ETK_SUPERHARM.Guid, ID_EQUIP_ETK_SUPERHARM);
                    guids.Add(ID_EQUIP_ETK_SUPERTRAN.Guid, ID_EQUIP_ETK_SUPERTRAN);
                    guids.Add(ID_EQUIP_ETK_TESTPROGRAM.Guid, ID_EQUIP_ETK_TESTPROGRAM);
                    guids.Add(ID_EQUIP_ETK_TEXTPQDIF.Guid, ID_EQUIP_ETK_TEXTPQDIF);
                    guids.Add(ID_EQUIP_ETK_TOP.Guid, ID_EQUIP_ETK_TOP);
                    guids.Add(ID_EQUIP_EWON_4000.Guid, ID_EQUIP_EWON_4000);
                    guids.Add(ID_EQUIP_FLUKE_CUR.Guid, ID_EQUIP_FLUKE_CUR);
                    guids.Add(ID_EQUIP_FLUKE_F41.Guid, ID_EQUIP_FLUKE_F41);
                    guids.Add(ID_EQUIP_GE_KV.Guid, ID_EQUIP_GE_KV);
                    guids.Add(ID_EQUIP_GE_KV2.Guid, ID_EQUIP_GE_KV2);
                    guids.Add(ID_EQUIP_GPT_61000.Guid, ID_EQUIP_GPT_61000);
                    guids.Add(ID_EQUIP_GPT_ES210.Guid, ID_EQUIP_GPT_ES210);
                    guids.Add(ID_EQUIP_GPT_ES230.Guid, ID_EQUIP_GPT_ES230);
                    guids.Add(ID_EQUIP_IEEE_COMTRADE.Guid, ID_EQUIP_IEEE_COMTRADE);
                    guids.Add(ID_EQUIP_LANDIS_GYR_MAXCOM.Guid, ID_EQUIP_LANDIS_GYR_MAXCOM);
                    guids.Add(ID_EQUIP_LEM_ANALYST1Q.Guid, ID_EQUIP_LEM_ANALYST1Q);
                    guids.Add(ID_EQUIP_LEM_ANALYST2050.Guid, ID_EQUIP_LEM_ANALYST2050);
                    guids.Add(ID_EQUIP_LEM_ANALYST2060.Guid, ID_EQUIP_LEM_ANALYST2060);
                    guids.Add(ID_EQUIP_LEM_ANALYST3Q.Guid, ID_EQUIP_LEM_ANALYST3Q);
                    guids.Add(ID_EQUIP_LEM_BEN5000.Guid, ID_EQUIP_LEM_BEN5000);
                    guids.Add(ID_EQUIP_LEM_BEN6000.Guid, ID_EQUIP_LEM_BEN6000);
                    guids.Add(ID_EQUIP_LEM_EWAVE.Guid, ID_EQUIP_LEM_EWAVE);
                    // Some names look like near-duplicates of earlier entries, but each is still a
                    // separate key. They only work while their Guid values differ. If two matched,
                    // the later line would throw and stop the registration.
                    guids.Add(ID_EQUIP_LEM_EWON4000.Guid, ID_EQUIP_LEM_EWON4000);
                    guids.Add(ID_EQUIP_LEM_MBX300.Guid, ID_EQUIP_LEM_MBX300);
                    guids.Add(ID_EQUIP_LEM_MBX601.Guid, ID_EQUIP_LEM_MBX601);
                    guids.Add(ID_EQUIP_LEM_MBX602.Guid, ID_EQUIP_LEM_MBX602);
                    guids.Add(ID_EQUIP_LEM_MBX603.Guid, ID_EQUIP_LEM_MBX603);
                    guids.Add(ID_EQUIP_LEM_MBX686.Guid, ID_EQUIP_LEM_MBX686);
                    guids.Add(ID_EQUIP_LEM_MBX800.Guid, ID_EQUIP_LEM_MBX800);
                    guids.Add(ID_EQUIP_LEM_MIDGET200.Guid, ID_EQUIP_LEM_MIDGET200);
                    guids.Add(ID_EQUIP_LEM_PERMA701.Guid, ID_EQUIP_LEM_PERMA701);
                    guids.Add(ID_EQUIP_LEM_PERMA702.Guid, ID_EQUIP_LEM_PERMA702);
                    guids.Add(ID_EQUIP_LEM_PERMA705.Guid, ID_EQUIP_LEM_PERMA705);
                    guids.Add(ID_EQUIP_LEM_PERMA706.Guid, ID_EQUIP_LEM_PERMA706);
                    // This group of names and the similarly named group further down are both
                    // added. Every Guid across the two groups must therefore be distinct. The
                    // order of lines decides only which of two clashing lines raises the
                    // exception.
                    guids.Add(ID_EQUIP_LEM_QWAVELIGHT.Guid, ID_EQUIP_LEM_QWAVELIGHT);
                    guids.Add(ID_EQUIP_LEM_QWAVEMICRO.Guid, ID_EQUIP_LEM_QWAVEMICRO);
                    guids.Add(ID_EQUIP_LEM_QWAVENOMAD.Guid, ID_EQUIP_LEM_QWAVENOMAD);
                    guids.Add(ID_EQUIP_LEM_QWAVEPOWER_DISTRIBUTION.Guid, ID_EQUIP_LEM_QWAVEPOWER_DISTRIBUTION);
                    guids.Add(ID_EQUIP_LEM_QWAVEPOWER_TRANSPORT.Guid, ID_EQUIP_LEM_QWAVEPOWER_TRANSPORT);
                    guids.Add(ID_EQUIP_LEM_QWAVEPREMIUM.Guid, ID_EQUIP_LEM_QWAVEPREMIUM);
                    guids.Add(ID_EQUIP_LEM_QWAVETWIN.Guid, ID_EQUIP_LEM_QWAVETWIN);
                    guids.Add(ID_EQUIP_LEM_TOPAS1000.Guid, ID_EQUIP_LEM_TOPAS1000);
                    guids.Add(ID_EQUIP_LEM_TOPAS1019.Guid, ID_EQUIP_LEM_TOPAS1019);
                    guids.Add(ID_EQUIP_LEM_TOPAS1020.Guid, ID_EQUIP_LEM_TOPAS1020);
                    guids.Add(ID_EQUIP_LEM_TOPAS1040.Guid, ID_EQUIP_LEM_TOPAS1040);
                    guids.Add(ID_EQUIP_LEM_TOPASLT.Guid, ID_EQUIP_LEM_TOPASLT);
                    guids.Add(ID_EQUIP_MEDCAL.Guid, ID_EQUIP_MEDCAL);
                    guids.Add(ID_EQUIP_METONE_ELT15.Guid, ID_EQUIP_METONE_ELT15);
                    guids.Add(ID_EQUIP_METROSONIC_M1.Guid, ID_EQUIP_METROSONIC_M1);
                    guids.Add(ID_EQUIP_ORL_AP300.Guid, ID_EQUIP_ORL_AP300);
                    // Each line is independent of its neighbours. Removing one only drops that
                    // key, and a lookup by its Guid then finds nothing, while every other entry is
                    // still added.
                    guids.Add(ID_EQUIP_ORL_OTHER.Guid, ID_EQUIP_ORL_OTHER);
                    guids.Add(ID_EQUIP_ORL_PM1000.Guid, ID_EQUIP_ORL_PM1000);
                    guids.Add(ID_EQUIP_ORL_PM1200.Guid, ID_EQUIP_ORL_PM1200);
                    guids.Add(ID_EQUIP_ORL_PM2000.Guid, ID_EQUIP_ORL_PM2000);
                    guids.Add(ID_EQUIP_ORL_PM2200.Guid, ID_EQUIP_ORL_PM2200);
                    guids.Add(ID_EQUIP_ORL_PM3000.Guid, ID_EQUIP_ORL_PM3000);
                    guids.Add(ID_EQUIP_ORL_PM3006.Guid, ID_EQUIP_ORL_PM3006);
                    guids.Add(ID_EQUIP_ORL_PM4000.Guid, ID_EQUIP_ORL_PM4000);
                    guids.Add(ID_EQUIP_ORL_PM6000.Guid, ID_EQUIP_ORL_PM6000);
                    guids.Add(ID_EQUIP_ORL_PM7000.Guid, ID_EQUIP_ORL_PM7000);
                    guids.Add(ID_EQUIP_ORL_RANGER_II.Guid, ID_EQUIP_ORL_RANGER_II);
                    guids.Add(ID_EQUIP_ORL_RANGER_III.Guid, ID_EQUIP_ORL_RANGER_III);
                    guids.Add(ID_EQUIP_ORL_RANGER_IV.Guid, ID_EQUIP_ORL_RANGER_IV);
                    guids.Add(ID_EQUIP_ORL_RANGERHA5000.Guid, ID_EQUIP_ORL_RANGERHA5000);
                    guids.Add(ID_EQUIP_ORL_RANGERMETERSOCKET.Guid, ID_EQUIP_ORL_RANGERMETERSOCKET);
                    guids.Add(ID_EQUIP_ORL_RANGERRR1250.Guid, ID_EQUIP_ORL_RANGERRR1250);
                    guids.Add(ID_EQUIP_ORL_RANGERSCOUT.Guid, ID_EQUIP_ORL_RANGERSCOUT);
                    guids.Add(ID_EQUIP_PMI_SCANNER.Guid, ID_EQUIP_PMI_SCANNER);
                    guids.Add(ID_EQUIP_PML_3710.Guid, ID_EQUIP_PML_3710);
                    guids.Add(ID_EQUIP_PML_3720.Guid, ID_EQUIP_PML_3720);
                    guids.Add(ID_EQUIP_PML_3800.Guid, ID_EQUIP_PML_3800);
                    guids.Add(ID_EQUIP_PML_7300.Guid, ID_EQUIP_PML_7300);
                    guids.Add(ID_EQUIP_PML_7700.Guid, ID_EQUIP_PML_7700);
                    guids.Add(ID_EQUIP_PML_LOGSERVER.Guid, ID_EQUIP_PML_LOGSERVER);
                    guids.Add(ID_EQUIP_PML_VIP.Guid, ID_EQUIP_PML_VIP);
                    guids.Add(ID_EQUIP_PQUBE.Guid, ID_EQUIP_PQUBE);
                    guids.Add(ID_EQUIP_PUBLIC_ATP.Guid, ID_EQUIP_PUBLIC_ATP);
                    guids.Add(ID_EQUIP_QUALIMETRE.Guid, ID_EQUIP_QUALIMETRE);
                    // Dictionary makes no promise about enumeration order. Code that walks guids
                    // should not depend on these entries appearing in the order written here.
                    guids.Add(ID_EQUIP_QWAVE_LIGHT.Guid, ID_EQUIP_QWAVE_LIGHT);
                    guids.Add(ID_EQUIP_QWAVE_MICRO.Guid, ID_EQUIP_QWAVE_MICRO);
                    guids.Add(ID_EQUIP_QWAVE_NOMAD.Guid, ID_EQUIP_QWAVE_NOMAD);
                    guids.Add(ID_EQUIP_QWAVE_POWER_DISTRIBUTION.Guid, ID_EQUIP_QWAVE_POWER_DISTRIBUTION);
                    guids.Add(ID_EQUIP_QWAVE_POWER_TRANSMISSION.Guid, ID_EQUIP_QWAVE_POWER_TRANSMISSION);
                    guids.Add(ID_EQUIP_QWAVE_PREMIUM.Guid, ID_EQUIP_QWAVE_PREMIUM);
                    guids.Add(ID_EQUIP_QWAVE_TWIN.Guid, ID_EQUIP_QWAVE_TWIN);
                    guids.Add(ID_EQUIP_SQD_SMS.Guid, ID_EQUIP_SQD_SMS);
                    guids.Add(ID_EQUIP_SST_IGRID.Guid, ID_EQUIP_SST_IGRID);
                    guids.Add(ID_EQUIP_TELOG_M1.Guid, ID_EQUIP_TELOG_M1);
                    guids.Add(ID_EQUIP_TRINERGI_PQM.Guid, ID_EQUIP_TRINERGI_PQM);
                    guids.Add(ID_EQUIP_WPT_5510.Guid, ID_EQUIP_WPT_5510);
                    guids.Add(ID_EQUIP_WPT_5520.Guid, ID_EQUIP_WPT_5520);
                    guids.Add(ID_EQUIP_WPT_5530.Guid, ID_EQUIP_WPT_5530);
                    guids.Add(ID_EQUIP_WPT_5530T.Guid, ID_EQUIP_WPT_5530T);
                    guids.Add(ID_EQUIP_WPT_5540.Guid, ID_EQUIP_WPT_5540);
                    guids.Add(ID_EQUIP_WPT_5560.Guid, ID_EQUIP_WPT_5560);
                    guids.Add(ID_EQUIP_WPT_5590.Guid, ID_EQUIP_WPT_5590);
                    guids.Add(ID_EQUIP_WPT_DRANVIEW.Guid, ID_EQUIP_WPT_DRANVIEW);
                    // From here on, entries do not follow the alphabetical run above. Position has
                    // no effect on lookups, so a new member can go anywhere in the list. It does
                    // need its own line, or a lookup by its Guid finds nothing.
                    guids.Add(ID_EQUIP_BMR_PLA44.Guid, ID_EQUIP_BMR_PLA44);
                    guids.Add(ID_EQUIP_BMR_PLA34.Guid, ID_EQUIP_BMR_PLA34);
                    guids.Add(ID_EQUIP_BMR_PLA404.Guid, ID_EQUIP_BMR_PLA404);
                    guids.Add(ID_EQUIP_BMR_PLA33.Guid, ID_EQUIP_BMR_PLA33);
                    guids.Add(ID_EQUIP_ALGODUE_PQM_4000.Guid, ID_EQUIP_ALGODUE_PQM_4000);
                    guids.Add(ID_EQUIP_ALGODUE_PQM_4000_RGW.Guid, ID_EQUIP_ALGODUE_PQM_4000_RGW);
                    guids.Add(ID_EQUIP_ALGODUE_PQM_3000.Guid, ID_EQUIP_ALGODUE_PQM_3000);
                    guids.Add(ID_EQUIP_ALGODUE_PQM_3000_RGW.Guid, ID_EQUIP_ALGODUE_PQM_3000_RGW);
                    // The Guid and the value are read from the same member on each line. Copying a
                    // line and changing only one of the two names would store a value under
                    // another member's key, and lookups would return the wrong PQDifGuid.
                    guids.Add(ID_EQUIP_AMETEK_JEMSTAR_II.Guid, ID_EQUIP_AMETEK_JEMSTAR_II);
                    guids.Add(ID_EQUIP_AMETEK_TR_3000.Guid, ID_EQUIP_AMETEK_TR_3000);
                    guids.Add(ID_EQUIP_EDMI_Mk6E.Guid, ID_EQUIP_EDMI_Mk6E);
                    guids.Add(ID_EQUIP_EDMI_Mk11.Guid, ID_EQUIP_EDMI_Mk11);
                    guids.Add(ID_EQUIP_SOCOMEC_DIRIS_Q800.Guid, ID_EQUIP_SOCOMEC_DIRIS_Q800);
                    guids.Add(ID_EQUIP_MIKRONIKA_SO52.Guid, ID_EQUIP_MIKRONIKA_SO52);
                    guids.Add(ID_EQUIP_UNIPOWER_UP2210.Guid, ID_EQUIP_UNIPOWER_UP2210);
                    guids.Add(ID_EQUIP_UNIPOWER_UNILYZER901902.Guid, ID_EQUIP_UNIPOWER_UNILYZER901902);
                    guids.Add(ID_EQUIP_UNIPOWER_UNILYZER900.Guid, ID_EQUIP_UNIPOWER_UNILYZER900);
                    guids.Add(ID_EQUIP_UNIPOWER_UNILYZER900C.Guid, ID_EQUIP_UNIPOWER_UNILYZER900C);
                    // The dictionary enlarges its storage as entries arrive. A caller that creates
                    // guids with room for 167 more keys avoids repeated resizing during this run.
                    guids.Add(ID_EQUIP_VECTO.Guid, ID_EQUIP_VECTO);
                    guids.Add(ID_EQUIP_PROVO.Guid, ID_EQUIP_PROVO);
                    guids.Add(ID_EQUIP_IMPEDO.Guid, ID_EQUIP_IMPEDO);
                    guids.Add(ID_EQUIP_IMPEDODUO.Guid, ID_EQUIP_IMPEDODUO);
                    guids.Add(ID_EQUIP_VECTOII.Guid, ID_EQUIP_VECTOII);
                    guids.Add(ID_EQUIP_VECTOIII.Guid, ID_EQUIP_VECTOIII);
                    // When this last Add succeeds, guids holds exactly 167 more keys than it did
                    // on entry. For example, an empty dictionary ends with Count 167, and one that
                    // already held 10 other keys ends with 177. If any earlier line threw, control
                    // never reaches here and the count falls short by the number of skipped lines.
                    guids.Add(ID_EQUIP_TRANSIENTREC.Guid, ID_EQUIP_TRANSIENTREC);
                }
            }
        }
    }
}
