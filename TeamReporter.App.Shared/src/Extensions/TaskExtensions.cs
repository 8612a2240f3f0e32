using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;

namespace TeamReporter.App.Shared.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets a task run on without being awaited; a failure is reported to crash analytics
        /// instead of going unobserved.
        /// </summary>
        public static void Forget(this Task task)
        {
            task?.ContinueWith(t => Crashes.TrackError(t.Exception.GetBaseException()),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
