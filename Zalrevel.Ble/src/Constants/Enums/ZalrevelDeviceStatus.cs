/*
 * Display texts come from Description attributes. The values are 0, 2, 4 and 5, leaving 1 and 3
 * unnamed, and Unknown is the default.
 */
using System.ComponentModel;

namespace Zalrevel.Ble.Constants.Enums
{
    public enum ZalrevelDeviceStatus 
    {
        [Description("Unknown")]
        Unknown = 0,

        [Description("Device in Firmware Update")]
        DFU = 2,

        [Description("Normal")]
        Normal = 4,

        [Description("Low Battery")]
        LowBattery = 5,
    }
}
