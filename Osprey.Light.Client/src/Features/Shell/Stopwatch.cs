/*
 * Times an interval with DateTime.Now ticks: Start stores a start tick, Stop stores an end tick,
 * and ElapsedTime subtracts the start from the current tick while running or from the stored end
 * tick once stopped.
 */
using System;

namespace Osprey.Light.Client.Features.Shell
{
    public class Stopwatch
    {
        long _start;
        long _end;
        bool _isRunning;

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
                // While running, the result grows on each read; after Stop it stays fixed at the
                // stored end tick.
                var endTimeForCalculation = _isRunning ? DateTime.Now.Ticks : _end;
                var dur = endTimeForCalculation - _start;

                return new TimeSpan(dur);
            }
        }

        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }
            set
            {
                _isRunning = value;
            }
        }

        public static Stopwatch StartNew()
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            return stopwatch;
        }
    }
}
