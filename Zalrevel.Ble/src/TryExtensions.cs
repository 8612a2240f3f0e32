using System;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble
{
    public static class TryExtensions
    {
        /// <summary>
        /// Runs the action and returns its result; an exception is handed to onException instead of
        /// being thrown, and the result is then false.
        /// </summary>
        public static bool Try(this ILoggableObject loggableObject, Func<bool> action, Action<Exception> onException)
        {
            try
            {
                return action();
            }
            catch (Exception exception)
            {
                onException?.Invoke(exception);
                return false;
            }
        }
    }
}
