/*
 * Holds an immutable magnitude and angle pair, set once in the constructor and read through two
 * getters.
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
            catch (Exception e)
            {
                Logger.Log(e, LogLevel.Error, e.Message);
            }
        }
        /// <summary>
        /// Builds a new zero-magnitude, zero-angle phasor on each call rather than returning a
        /// shared instance.
        /// </summary>
        public static Phasor Null()
        {
            return new Phasor(0,0);
        }
        #region Properties

        public double Magnitude
        {
            get {return _magnitude;}
        }

        public double Angle
        {
            get {return _angle;}
        }

        #endregion

    }
}
