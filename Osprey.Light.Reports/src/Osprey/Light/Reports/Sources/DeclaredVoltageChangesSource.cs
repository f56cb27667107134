/*
 * Row recording one change of declared voltage: the old value, the new value and the date it
 * changed.
 */
using System;

namespace Osprey.Light.Reports.Sources
{
    public class DeclaredVoltageChangesSource
    {
        #region Properties
        public double OldVoltage { get; set; }
        public double NewVoltage { get; set; }
        public DateTime DateChanged { get; set; }
        #endregion
    }
}
