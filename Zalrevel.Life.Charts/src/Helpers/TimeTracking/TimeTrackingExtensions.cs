/*
 * Times a block of code: TimeTracker wraps a started Stopwatch in a scope object. Disposing that
 * scope stops the Stopwatch and traces the elapsed time through a Trace extension on the sender,
 * tagged with the captured caller name.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Zalrevel.Life.Charts.Helpers.Logging;

namespace Zalrevel.Life.Charts.Helpers.TimeTracking
{
    public static class TimeTrackingExtensions
    {
        /// <summary>
        /// Times a using block and traces the elapsed milliseconds when it is disposed.
        /// </summary>
        public static IDisposable TimeTracker(this object sender, string message = null, [CallerMemberName] string callerName = null)
        {
            return new TimeTrackerScope(sender, message, callerName);
        }

        private sealed class TimeTrackerScope : IDisposable
        {
            private readonly object sender;
            private readonly string message;
            private readonly string callerName;
            /// <summary>
            /// Starts when the scope is made, so timing begins at the TimeTracker call.
            /// </summary>
            private readonly Stopwatch stopwatch = Stopwatch.StartNew();

            public TimeTrackerScope(object sender, string message, string callerName)
            {
                this.sender = sender;
                this.message = message;
                this.callerName = callerName;
            }

            public void Dispose()
            {
                stopwatch.Stop();
                // A null message gives just "12.34 ms"; otherwise the message and a space come
                // first.
                sender.Trace($"{message}{(message is null ? "" : " ")}{stopwatch.Elapsed.TotalMilliseconds:0.00} ms", callerName);
            }
        }
    }
}
