// Stand-in of Android.Runtime.AndroidEnvironment: there is no Java runtime here, so no native
// exception is ever raised through it; the event exists so that listeners can subscribe.
using System;

namespace Android.Runtime
{
    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception) => Exception = exception;

        public Exception Exception { get; }

        public bool Handled { get; set; }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        internal static void Raise(object sender, Exception exception) =>
            UnhandledExceptionRaiser?.Invoke(sender, new RaiseThrowableEventArgs(exception));
    }
}
