using System;

namespace TeamReporter.App.Shared.Helpers
{
    public class MicroTimerEventArgs : EventArgs
    {
        public MicroTimerEventArgs(int timerCount, long elapsedMicroseconds)
        {
            TimerCount = timerCount;
            ElapsedMicroseconds = elapsedMicroseconds;
        }

        /// <summary>
        /// How many times the timer has fired since it was started, counting from 1.
        /// </summary>
        public int TimerCount { get; }

        public long ElapsedMicroseconds { get; }
    }
}
