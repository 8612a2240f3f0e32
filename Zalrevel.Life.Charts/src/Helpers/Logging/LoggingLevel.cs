/*
 * Bit flags for log output: levels combine with |, so All is Trace and Warn together.
 */
using System;

namespace Zalrevel.Life.Charts.Helpers.Logging
{
    [Flags]
    public enum LoggingLevel
    {
        None = 0,
        Trace = 1,
        Warn = 2,
        All = Trace | Warn
    }
}
