/*
 * Integer event counts bucketed by hour of day and day of week, with one column for interruptions,
 * overvoltage, undervoltage, swell and each lettered class; DayOfWeek is an int, not the System
 * enum.
 */
using System;

namespace Osprey.Light.Reports.Sources.NRS048_2_2007
{
    public class ClassifiedEventsSource 
    {
        #region Properties
        public int HourOfDay { get; set; }
        public int DayOfWeek { get; set; }
        public int Interruption { get; set; }
        public int Overvoltage { get; set; }
        public int Undervoltage { get; set; }
        public int Y { get; set; }
        public int X1 { get; set; }
        public int X2 { get; set; }
        public int S { get; set; }
        public int T { get; set; }
        public int Z1 { get; set; }
        public int Z2 { get; set; }
        public int Swell { get; set; }
        #endregion
    }
}
