/*
 * Row recording an instrument swap: the old and new serial strings and the date of the change.
 */
using System;

namespace Osprey.Light.Reports.Sources
{
    public class InstrumentChangesSource
    {
        #region Properties
        public string OldSerial { get; set; }
        public string NewSerial { get; set; }
        public DateTime DateChanged { get; set; }
        #endregion
    }
}
