/*
 * Names one-byte statistics parameter codes 1 to 7 without gaps. Zero has no member, so
 * default(LsuOperationCodeParameters) is unnamed.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum LsuOperationCodeParameters : byte
    {
        // ReSharper disable BadControlBracesIndent

        BatteryStatistics      = 0x01,
        RunTimeStatistics      = 0x02,
        TemperatureStatistics  = 0x03,
        UserTestStatistics     = 0x04,
        DeviceStatusStatistics = 0x05,
        HighVacuumStatistics   = 0x06,
        MiscellaneousCounters  = 0x07

        // ReSharper restore BadControlBracesIndent
    }

}
