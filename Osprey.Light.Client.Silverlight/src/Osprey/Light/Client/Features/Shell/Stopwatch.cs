/*
 * Measures elapsed time from DateTime.Now ticks recorded by Start and Stop.
 */
using System;

namespace Osprey.Light.Client.Features.Shell
{
    public class Stopwatch
    {
        private long _start;
        private long _end;
        private bool _isRunning;

        public void Start()
        {
            _start = DateTime.Now.Ticks;
            _isRunning = true;   
        }

        public void Stop()
        {
            _end = DateTime.Now.Ticks;
            _isRunning = false;   
        }

        public TimeSpan ElapsedTime
        {
            get
            {
                // While running, time is measured up to now; after Stop it is fixed at the stop
                // time. Ticks are 100 ns, so a difference of 10,000,000 gives one second.
                long tickDiff = (_isRunning ? DateTime.Now.Ticks : _end) - _start;
                return new TimeSpan(tickDiff);
                
            }
        }

        public bool IsRunning
        {
            get { return _isRunning; }
            set { _isRunning = value; }
        }

        public static Stopwatch StartNew()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            return sw;
        }
    }
}
