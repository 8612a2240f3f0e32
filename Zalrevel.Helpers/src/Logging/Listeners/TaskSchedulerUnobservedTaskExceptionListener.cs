/*
 * Logs faulted tasks whose exceptions were never observed, when TaskScheduler raises
 * UnobservedTaskException after such a task is collected. StartListening and StopListening toggle
 * the handler, and a static flag prevents duplicate subscriptions.
 */
using System;
using System.Threading.Tasks;

namespace Zalrevel.Helpers.Logging.Listeners
{
    public static class TaskSchedulerUnobservedTaskExceptionListener
    {
        private static bool _isListening;

        /// <summary>
        /// e.Exception is an AggregateException, and GetBaseException unwraps it while it holds a
        /// single inner exception.
        /// </summary>
        private static void TaskSchedulerOnUnobservedTaskException(object? sender, UnobservedTaskExceptionEventArgs e)
        {
            // ReSharper disable once PossibleNullReferenceException
            Logger.Error(e.Exception.GetBaseException());
        }

        public static void StartListening()
        {
            if (_isListening)
                return;

            _isListening = true;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
        }

        public static void StopListening()
        {
            if (!_isListening)
                return;

            TaskScheduler.UnobservedTaskException -= TaskSchedulerOnUnobservedTaskException;
            _isListening = false;
        }
    }
}
