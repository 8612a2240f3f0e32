/*
 * Schedules a deferred result, exception or cancellation on a completion source. Each call returns
 * at once as async void, and after the delay it acts only if the task is still pending.
 */
using System;
using System.Threading.Tasks;

namespace Zalrevel.Helpers
{
    public static class TaskCompletionSourceExtensions
    {
        public static async void SetResultAfterTimeout<T>(this TaskCompletionSource<T> tcs, int timeoutInMs,
                                                                T result)
        {
            await Task.Delay(timeoutInMs);

            // TrySetResult still guards the race where another thread completes the task after
            // this check.
            if (!tcs.Task.IsDone())
                tcs.TrySetResult(result);
        }

        public static async void SetExceptionAfterTimeout<T>(this TaskCompletionSource<T> tcs, int timeoutInMs)
        {
            await Task.Delay(timeoutInMs);

            if (!tcs.Task.IsDone())
                tcs.TrySetException(new TimeoutException());
        }

        public static async void SetCancelledAfterTimeout<T>(this TaskCompletionSource<T> tcs, int timeoutInMs)
        {
            await Task.Delay(timeoutInMs);

            if (!tcs.Task.IsDone())
                tcs.TrySetCanceled();
        }
    }
}
