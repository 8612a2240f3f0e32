/*
 * Package kinds with display texts. Unlike FirmwareModuleType, the Can module is split into app
 * (3) and lib (4), so CprMeterBle is 5 here but 4 there.
 */
using System.ComponentModel;

namespace Zalrevel.Ble.Constants.Enums
{
    public enum FirmwarePackageType
    {
        [Description("Unknown")]
        Unknown = 0,

        [Description("Main")]
        Main = 1,

        [Description("Can Main")]
        CanMain = 2,            
            
        [Description("Can Module App")]
        CanModuleApp = 3,
            
        [Description("Can Module Lib")]
        CanModuleLib = 4,

        [Description("CprMeter2 Lib")]
        CprMeterBle = 5,
    }
}
