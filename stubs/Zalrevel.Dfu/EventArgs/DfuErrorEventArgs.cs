// Part of the stand-in of the firmware-update (DFU) library; see DfuInstallation.cs.
using Zalrevel.Dfu.Enums;

namespace Zalrevel.Dfu.EventArgs
{
    public class DfuErrorEventArgs : System.EventArgs
    {
        public DfuErrorEventArgs(DfuError error, string message)
        {
            Error = error;
            Message = message;
        }

        public DfuError Error { get; }

        public string Message { get; }
    }
}
