using System.Threading;

namespace TeamReporter.App.Shared.Helpers
{
    /// <summary>
    /// Fires MicroIntervalTimerElapsed every interval on its own background thread, timed by a
    /// MicroTimerStopwatch. Each tick is scheduled from the start, so a late tick does not push
    /// the following ones back.
    /// </summary>
    public class MicroTimer
    {
        /// <summary>
        /// The interval used when none is given: one millisecond.
        /// </summary>
        private const long DefaultIntervalInMicroSec = 1000;

        public delegate void MicroIntervalTimerElapsedEventHandler(object sender, MicroTimerEventArgs timerEventArgs);

        public event MicroIntervalTimerElapsedEventHandler MicroIntervalTimerElapsed;

        private readonly long intervalInMicroSec;
        private Thread threadTimer;
        private volatile bool stopTimer = true;

        public MicroTimer() : this(DefaultIntervalInMicroSec)
        {
        }

        public MicroTimer(long timerIntervalInMicroseconds)
        {
            intervalInMicroSec = timerIntervalInMicroseconds;
        }

        public bool Enabled => threadTimer != null && threadTimer.IsAlive;

        public void Start()
        {
            if (Enabled)
            {
                return;
            }

            stopTimer = false;
            threadTimer = new Thread(NotificationTimer)
            {
                IsBackground = true,
                Priority = ThreadPriority.Highest
            };
            threadTimer.Start();
        }

        /// <summary>
        /// Only asks the thread to end; a tick already running finishes. Stop may be called from
        /// inside the elapsed handler.
        /// </summary>
        public void Stop()
        {
            stopTimer = true;
        }

        private void NotificationTimer()
        {
            var timerCount = 0;
            long nextNotification = 0;

            var stopwatch = new MicroTimerStopwatch();
            stopwatch.Start();

            while (!stopTimer)
            {
                nextNotification += intervalInMicroSec;
                timerCount++;

                long elapsedMicroseconds;
                while ((elapsedMicroseconds = stopwatch.ElapsedMicroseconds) < nextNotification)
                {
                    if (stopTimer)
                    {
                        return;
                    }

                    // Sleeps while more than a millisecond is left and only spins for the rest.
                    var remainingMs = (nextNotification - elapsedMicroseconds) / 1000;
                    if (remainingMs > 1)
                    {
                        Thread.Sleep((int)(remainingMs - 1));
                    }
                    else
                    {
                        Thread.SpinWait(10);
                    }
                }

                if (stopTimer)
                {
                    return;
                }

                MicroIntervalTimerElapsed?.Invoke(this, new MicroTimerEventArgs(timerCount, elapsedMicroseconds));
            }
        }
    }
}
