namespace Osprey.Light.Reports.Sources.EN50160_2010
{
    /// <summary>
    /// Event counts per hour of day or day of week for the EN 50160 classes: interruptions, over- and
    /// undervoltages, and one count per dip/swell table cell (rows A to D and X for dips, S and T for swells;
    /// columns 1 to 5 by duration).
    /// </summary>
    public class ClassifiedEventsSource
    {
        public int HourOfDay { get; set; }
        public int DayOfWeek { get; set; }
        public int ShortInterruption { get; set; }
        public int LongInterruption { get; set; }
        public int Overvoltage { get; set; }
        public int Undervoltage { get; set; }
        public int A1 { get; set; }
        public int A2 { get; set; }
        public int A3 { get; set; }
        public int A4 { get; set; }
        public int A5 { get; set; }
        public int B1 { get; set; }
        public int B2 { get; set; }
        public int B3 { get; set; }
        public int B4 { get; set; }
        public int B5 { get; set; }
        public int C1 { get; set; }
        public int C2 { get; set; }
        public int C3 { get; set; }
        public int C4 { get; set; }
        public int C5 { get; set; }
        public int D1 { get; set; }
        public int D2 { get; set; }
        public int D3 { get; set; }
        public int D4 { get; set; }
        public int D5 { get; set; }
        public int X1 { get; set; }
        public int X2 { get; set; }
        public int X3 { get; set; }
        public int X4 { get; set; }
        public int X5 { get; set; }
        public int S1 { get; set; }
        public int S2 { get; set; }
        public int S3 { get; set; }
        public int T1 { get; set; }
        public int T2 { get; set; }
        public int T3 { get; set; }
    }
}
