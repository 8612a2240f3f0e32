// Part of the stand-in of the firmware-update (DFU) library; see DfuInstallation.cs.
using Zalrevel.Dfu.Enums;

namespace Zalrevel.Dfu.EventArgs
{
    public class DfuMessageReceivedEventArgs : System.EventArgs
    {
        public DfuMessageReceivedEventArgs(DfuLogLevel logLevel, string message)
        {
            LogLevel = logLevel;
            Message = message;
        }

        public DfuLogLevel LogLevel { get; }

        public string Message { get; }
    }
}
