/*
 * Extends Stopwatch to report elapsed microseconds by scaling raw ticks with a factor derived from
 * the timer frequency. Construction throws when no high-resolution counter exists.
 */
using System;
using System.Diagnostics;

namespace TeamReporter.App.Shared.Helpers
{
    public class MicroTimerStopwatch : Stopwatch
    {
        /// <summary>
        /// For example, a frequency of 10,000,000 ticks per second gives 0.1 µs per tick.
        /// </summary>
        private readonly double microSecPerTick = 1000000D / Frequency;

        public MicroTimerStopwatch()
        {
            if (!IsHighResolution)
            {
                throw new Exception("On this system the high-resolution performance counter is not available");
            }
        }
        public long ElapsedMicroseconds => (long) (ElapsedTicks*microSecPerTick);
    }
}
