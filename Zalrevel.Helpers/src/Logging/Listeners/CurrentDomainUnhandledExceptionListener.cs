/*
 * Logs exceptions that the current application domain reports as unhandled. StartListening and
 * StopListening attach or detach the handler, and a static flag keeps it from being attached or
 * removed twice.
 */
using System;

namespace Zalrevel.Helpers.Logging.Listeners
{
    public static class CurrentDomainUnhandledExceptionListener
    {
        private static bool _isListening;

        private static void CurrentDomainOnUnhandledException(object? sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object and need not be an Exception, so any other thrown
            // object falls back to the event args' string form.
            if (e.ExceptionObject is Exception ex)
                Logger.Error(ex.GetBaseException());
            else
                Logger.Error(e.ToString()!);
        }

        public static void StartListening()
        {
            if (_isListening)
                return;

            _isListening = true;
            
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
        }

        public static void StopListening()
        {
            if (!_isListening)
                return;

            AppDomain.CurrentDomain.UnhandledException -= CurrentDomainOnUnhandledException;
            _isListening = false;
        }
    }
}
