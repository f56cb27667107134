/*
 * Plain property holders for satellite positioning data. Tpv carries a time, position, error
 * estimates and motion values. Gst carries error statistics, Sky carries dilution values plus a
 * list of Satellite entries, and Poll groups lists of Tpv, Gst and Sky. No constructor fills
 * anything in, so every list and string stays null until a caller or deserializer sets it.
 */
using System;
using System.Collections.Generic;

namespace Osprey.Common.DataContracts.Gpsd
{
    public class Tpv
    {
        public Tpv()
        { }

        /// <summary>
        /// The @ escape lets the property be named literally "class", which a C# identifier cannot
        /// otherwise be.
        /// </summary>
        public string @class { get; set; }
        public string tag { get; set; }
        public string device { get; set; }
        public int mode { get; set; }
        public string time { get; set; }
        public double ept { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
        public double alt { get; set; }
        public double epx { get; set; }
        public double epy { get; set; }
        public double epv { get; set; }
        public double track { get; set; }
        public double speed { get; set; }
        public double climb { get; set; }
        public double eps { get; set; }
        /// <summary>
        /// String.Format is called without a format provider, so the current culture formats lat
        /// and lon. For example, 52.5 prints as "52,5" under a comma-decimal culture, and a null
        /// time prints as an empty string.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Time: {0} Lat: {1}, Lon: {2}", this.time, this.lat, this.lon);
        }
    }

    public class Gst
    {
        public Gst()
        { }
        public string @class { get; set; }
        public string tag { get; set; }
        public string device { get; set; }
        public string time { get; set; }
        public double rms { get; set; }
        public double major { get; set; }
        public double minor { get; set; }
        public double orient { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
        public double alt { get; set; }
    }

    public class Satellite
    {
        public Satellite()
        { }
        public int PRN { get; set; }
        public int el { get; set; }
        public int az { get; set; }
        public int ss { get; set; }
        public bool used { get; set; }
    }

    public class Sky
    {
        public Sky()
        { }
        public string @class { get; set; }
        public string tag { get; set; }
        public string device { get; set; }
        public double xdop { get; set; }
        public double ydop { get; set; }
        public double vdop { get; set; }
        public double tdop { get; set; }
        public double hdop { get; set; }
        public double gdop { get; set; }
        public double pdop { get; set; }
        /// <summary>
        /// Stays null when no satellite list was supplied, so callers must check before iterating.
        /// </summary>
        public List<Satellite> satellites { get; set; }
    }

    public class Poll
    {
        public Poll()
        { }
        public string @class { get; set; }
        public string time { get; set; }
        public int active { get; set; }
        /// <summary>
        /// None of these lists is created by the constructor, so a Poll with no data in a group
        /// keeps null here rather than an empty list.
        /// </summary>
        public List<Tpv> tpv { get; set; }
        public List<Gst> gst { get; set; }
        public List<Sky> sky { get; set; }
    }
}
