/*
 * Runs a callback after an interval via Xamarin.Forms Device.StartTimer, once or repeatedly, and
 * returns a task that completes only when StopTimerWithResult supplies a result. StopTimer swaps
 * in a fresh cancellation source and cancels the old one, so only timers started earlier stop.
 */
namespace TeamReporter.App.Shared.Helpers
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    public class AsyncTimer
    {
        private readonly TimeSpan interval;
        private readonly Action callback;

        private CancellationTokenSource cancellation;
        private TaskCompletionSource<bool> taskCompletionSource;

        public AsyncTimer(TimeSpan interval, Action callback)
        {
            this.interval = interval;
            this.callback = callback;

            this.cancellation = new CancellationTokenSource();
            this.taskCompletionSource = new TaskCompletionSource<bool>();
        }

        public Task<bool> StartTimerAsync(bool repeatInCycle = false)
        {
            // Captured so that a later StopTimer, which replaces the field, still cancels this
            // run.
            var cts = this.cancellation;
            this.taskCompletionSource = new TaskCompletionSource<bool>();

            Device.StartTimer(this.interval, () =>
            {
                if (cts.IsCancellationRequested)
                {
                    return false;
                }

                this.callback?.Invoke();

                // Returning false ends the Device timer after this tick.
                return repeatInCycle;
            });

            return this.taskCompletionSource.Task;
        }

        public void StopTimer() => Interlocked.Exchange(ref this.cancellation, new CancellationTokenSource()).Cancel();

        public void StopTimerWithResult(bool result)
        {
            // TrySetResult ignores later calls instead of throwing once the task is complete.
            this.taskCompletionSource.TrySetResult(result);

            this.StopTimer();
        }
    }
}
