/*
 * Routes the DFU library's static message and error events into the app log and re-raises them to
 * app subscribers. StartListening attaches the two handlers once, guarded by IsListening, and
 * StopListening detaches them. Each handler logs first, then forwards the same sender and
 * arguments through this class's matching event. Subscribers to this class's events receive
 * nothing until StartListening has been called.
 */
using Zalrevel.Dfu.EventArgs;
using Zalrevel.Dfu.Enums;
using Zalrevel.Helpers.Logging;
using System;

namespace Zalrevel.Ble.Firmware
{
    public static class DfuLogs
    {
        /// <summary>
        /// Only StartListening and StopListening change this flag: it is set before the handlers
        /// are attached and cleared after they are detached, so repeated calls never attach them
        /// twice. Each change is logged.
        /// </summary>
        private static bool _isListening;
        public static bool IsListening
        {
            get => _isListening;
            private set
            {
                _isListening = value;
                Logger.Info($"{_isListening}", "FirmwareInstallation");
            }
        }

        public static void StartListening()
        {
            if (!IsListening)
            {
                IsListening = true;
                Dfu.Events.DfuMessageReceived += OnDfuMessageReceived;
                Dfu.Events.DfuErrorOccured += OnDfuErrorOccured;
            }
        }

        public static event EventHandler<DfuErrorEventArgs> DfuErrorOccured;
        private static void OnDfuErrorOccured(object sender, DfuErrorEventArgs e)
        {
            Logger.Error($"{e.Error} ({(int)e.Error}) : {e.Message}");
            DfuErrorOccured?.Invoke(sender, e);
        }

        public static event EventHandler<DfuMessageReceivedEventArgs> DfuMessageReceived;
        private static void OnDfuMessageReceived(object sender, DfuMessageReceivedEventArgs e)
        {
            // Verbose and Debug go to trace level. Any level not listed here throws before the
            // message is forwarded, so subscribers never see it.
            switch (e.LogLevel)
            {
                case DfuLogLevel.Verbose:
                case DfuLogLevel.Debug:
                    Logger.Trace($"Dfu {e.LogLevel} : {e.Message}");
                    break;
                case DfuLogLevel.Application:
                case DfuLogLevel.Info:
                case DfuLogLevel.Dfu:
                    Logger.Info($"{e.LogLevel} ({(int)e.LogLevel}) : {e.Message}");
                    break;
                case DfuLogLevel.Warning:
                    Logger.Warn($"{e.LogLevel} ({(int)e.LogLevel}) : {e.Message}");
                    break;
                case DfuLogLevel.Error:
                    Logger.Error($"{e.LogLevel} ({(int)e.LogLevel}) : {e.Message}");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            DfuMessageReceived?.Invoke(sender, e);
        }

        public static void StopListening()
        {
            if (IsListening)
            {
                Dfu.Events.DfuMessageReceived -= OnDfuMessageReceived;
                Dfu.Events.DfuErrorOccured -= OnDfuErrorOccured;
                IsListening = false;
            }
        }
    }
}
