/*
 * Flag bits for optional header groups, combined with OR; for example Currents|Powers is 1 + 8 =
 * 9.
 */
using System;

namespace Osprey.Common.DataContracts.FileFormats.Elvolio.EPQDIF
{
    [Flags]
    public enum EPQDIFHeaders
    {
        None               = 0,
        Currents           = 1 << 0,
        HarmonicCurrents   = 1 << 1,
        Flickers           = 1 << 2,
        Powers             = 1 << 3,
    }
}
