/*
 * Logs exceptions that the Android runtime raises through
 * AndroidEnvironment.UnhandledExceptionRaiser. StartListening and StopListening toggle the
 * subscription, and a static flag makes repeated calls no-ops.
 */
using System;
using Android.Runtime;

namespace Zalrevel.Helpers.Logging.Listeners
{
    public static class NativeUnhandledExceptions
    {
        private static bool _isListening;

        private static void AndroidEnvironmentOnUnhandledExceptionRaiser(object? sender, RaiseThrowableEventArgs e)
        {
            // Logs the exception itself, not its base exception as the other listeners do.
            Logger.Error(e.Exception);
        }

        public static void StartListening()
        {
            if (_isListening)
                return;

            _isListening = true;

            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentOnUnhandledExceptionRaiser;
        }

        public static void StopListening()
        {
            if (!_isListening)
                return;

            _isListening = false;
            AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironmentOnUnhandledExceptionRaiser;
        }
    }
}
