// Part of the stand-in of the firmware-update (DFU) library; see DfuInstallation.cs.
using System;
using Zalrevel.Dfu.EventArgs;

namespace Zalrevel.Dfu
{
    /// <summary>
    /// Messages and errors of every firmware update, for logging.
    /// </summary>
    public static class Events
    {
        public static event EventHandler<DfuMessageReceivedEventArgs> DfuMessageReceived;
        public static event EventHandler<DfuErrorEventArgs> DfuErrorOccured;

        internal static void OnMessage(object sender, DfuMessageReceivedEventArgs e) => DfuMessageReceived?.Invoke(sender, e);

        internal static void OnError(object sender, DfuErrorEventArgs e) => DfuErrorOccured?.Invoke(sender, e);
    }
}
