using System.ComponentModel;

namespace Zalrevel.Ble.Constants.Enums
{
    /// <summary>
    /// Represents the available firmware modules types (i.e. not necessarily an exhaustive view of the firmware types)
    /// </summary>
    public enum FirmwareModuleType
    {
        /// <summary>
        /// Description text is meant for display; the number is what the device reports.
        /// </summary>
        [Description("Unknown")]
        Unknown = 0,

        [Description("Main")]
        Main = 1,

        [Description("Can Main")]
        CanMain = 2,

        [Description("Can Module")]
        CanModule = 3,

        /// <summary>
        /// The description reads CprMeter2 while the member name says Ble; both refer to value 4.
        /// </summary>
        [Description("CprMeter2 Module")]
        CprMeterBle = 4
    }
}
