/*
 * Field-mapper kinds get implicit values counting up from MDATA_10M at 0, so inserting a member
 * renumbers every member after it.
 */
namespace Osprey.Common.DataContracts
{
    public enum FieldMapperTypes
    {
        MDATA_10M = 0,
        MDATA_HARM_10M,
        MDATA_3S,
        MDATA_HARM_3S,
        MDATA_VAR,
        MDATA_HARM_VAR,
        MDATA_BLOCKS,
        MDATA_HARM_BLOCKS,
        MDATA_CYCLE,
        MDATA_EVENTS,
        MDATA_SP,
        MDATA_FREQBANDS_10M,
        MDATA_FREQBANDS_3S,
        MDATA_FREQBANDS_VAR,
        MDATA_OP_L,
        MDATA_OP_M,
        MDATA_OP_H
    }
}
