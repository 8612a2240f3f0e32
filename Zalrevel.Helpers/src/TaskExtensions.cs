/*
 * Task helpers that classify whether a task has finished, observe a detached task's failure by
 * logging it, and bound the wait on a task with a timeout.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Helpers
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Faulted and canceled tasks count as done, not only successful ones, and a status outside
        /// the enum's known values throws.
        /// </summary>
        public static bool IsDone(this Task input) => input.Status switch
        {
            TaskStatus.RanToCompletion or TaskStatus.Faulted or TaskStatus.Canceled => true,

            TaskStatus.Created or TaskStatus.WaitingForActivation or TaskStatus.WaitingToRun or TaskStatus.Running or TaskStatus.WaitingForChildrenToComplete => false,
            _                                                                                                                                               => throw new ArgumentOutOfRangeException(),
        };

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static async void FireAndForgetSafeAsync(this Task task)
        {
            try
            {
                // Logs the failure, which goes no further: thrown from this async void method it
                // would end the process.
                await task;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public static async Task<T> WithTimeoutInMs<T>(this Task<T> task, //https://stackoverflow.com/questions/11191070/using-task-wait-with-a-timeout
                                                       int milliseconds)
        {
            // Races the task against a timer. With milliseconds = 100, a task finishing at 50 ms
            // returns its result, while one needing 200 ms throws TimeoutException at about 100
            // ms.
            var delay = Task.Delay(milliseconds);
            var firstTaskCompleted = await Task.WhenAny(task, delay);
            // On timeout the original task is neither cancelled nor awaited and keeps running.
            if (firstTaskCompleted == delay)
                throw new TimeoutException();

            // Awaiting again unwraps the result or rethrows the task's own exception, since
            // WhenAny never throws for it.
            return await task;
        }

        public static async Task WithTimeoutInMs(this Task task, //https://stackoverflow.com/questions/11191070/using-task-wait-with-a-timeout
                                                 int milliseconds)
        {
            var delay = Task.Delay(milliseconds);
            var firstTaskCompleted = await Task.WhenAny(task, delay);
            if (firstTaskCompleted == delay)
                throw new TimeoutException();

            await task;
        }
    }
}
