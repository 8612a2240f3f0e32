/*
 * Logs the base exception of every first-chance exception in the current application domain.
 * StartListening and StopListening add or remove the handler, and a static flag makes repeated
 * calls do nothing.
 */
using System;
using System.Runtime.ExceptionServices;

namespace Zalrevel.Helpers.Logging.Listeners
{
    public static class CurrentDomainFirstChanceExceptionListener
    {
        private static bool _isListening;

        /// <summary>
        /// Runs before any catch block is searched, so exceptions that are later caught are logged
        /// too.
        /// </summary>
        private static void CurrentDomainOnFirstChanceException(object? sender, FirstChanceExceptionEventArgs? e)
        {
            // ReSharper disable once PossibleNullReferenceException
            Logger.Error(e!.Exception.GetBaseException());
        }

        public static void StartListening()
        {
            if (_isListening)
                return;

            _isListening = true;
            AppDomain.CurrentDomain.FirstChanceException += CurrentDomainOnFirstChanceException;
        }

        public static void StopListening()
        {
            if (!_isListening)
                return;

            AppDomain.CurrentDomain.FirstChanceException -= CurrentDomainOnFirstChanceException;
            _isListening = false;
        }
    }
}
