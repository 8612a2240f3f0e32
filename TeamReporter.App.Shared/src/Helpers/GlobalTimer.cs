/*
 * Lazily creates one shared GlobalTimer under a lock and holds two MicroTimer instances, of which
 * only ViewAnimationTimer is wired to OnTimedEvent. Each of its ticks is stored in Counter and
 * forwarded through TimerTickEvent. Neither timer is started here.
 */
using System;

namespace TeamReporter.App.Shared.Helpers
{
    public class GlobalTimer
    {
        public MicroTimer ViewAnimationTimer { get; private set; }
        public MicroTimer TimeBarAnimation { get; private set; }

        public int Counter { get; private set; } = 0;

        private static readonly object Padlock = new object();
        private static GlobalTimer instance = null;

        public delegate void OnTimerTick(object sender, int count);

        public event OnTimerTick TimerTickEvent;

        private GlobalTimer()
        {
            ViewAnimationTimer = new MicroTimer();
            ViewAnimationTimer.MicroIntervalTimerElapsed +=
                new MicroTimer.MicroIntervalTimerElapsedEventHandler(OnTimedEvent);

            TimeBarAnimation = new MicroTimer();
        }

        public static GlobalTimer Instance
        {
            get
            {
                lock (Padlock)
                {
                    if (instance == null)
                    {
                        try
                        {
                            // If construction throws, the message is only written to the console
                            // and instance stays null, so the getter returns null and the next
                            // call tries again.
                            instance = new GlobalTimer();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                    }
                }

                return instance;
            }
        }

        private void OnTimedEvent(object sender, MicroTimerEventArgs timerEventArgs)
        {
            Counter = timerEventArgs.TimerCount;

            try
            {
                // Counter is updated first, so handlers see the new count; a missing subscriber or
                // a handler exception ends up in the catch below.
                TimerTickEvent.Invoke(sender, timerEventArgs.TimerCount);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
