/*
 * Firmware update outcomes, each tagged with a Description string such as "dfu_finished".
 */
using System.ComponentModel;

namespace JsonEvents.CPREvents.Enums
{
    public enum DfuStateTypes
    {
        [Description("dfu_finished")]
        Completed,
        
        [Description("dfu_failure")]
        Aborted
    }
}
