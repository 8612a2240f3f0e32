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
