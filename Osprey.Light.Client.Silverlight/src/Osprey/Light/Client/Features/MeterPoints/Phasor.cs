/*
 * Immutable pair of a magnitude and an angle, set once in the constructor and exposed through
 * read-only properties.
 */
using System;
using Osprey.Common.Log.Silverlight;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public class Phasor
    {
        private readonly double _magnitude;
        private readonly double _angle;

        public Phasor(double magnitude, double angle)
        {
            try
            {
                _magnitude = magnitude;
                _angle = angle;
            }
            catch (Exception exception)
            {
                Logger.Log(exception, LogLevel.Error, exception.Message);
            }
        }

        /// <summary>
        /// Returns a new phasor with zero magnitude and zero angle on every call, not a null
        /// reference.
        /// </summary>
        public static Phasor Null()
        {
            return new Phasor(0, 0);
        }

        public double Magnitude
        {
            get { return _magnitude; }
        }

        public double Angle
        {
            get { return _angle; }
        }

    }
}
