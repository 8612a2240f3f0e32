/*
 * Each ScenarioN member has value N for 1 to 6, so a scenario number casts straight to its member;
 * 0 disables.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum ScenarioEnum : byte
    {
        // ReSharper disable BadControlBracesIndent

        Disable   = 0x00,
        Scenario1 = 0x01,
        Scenario2 = 0x02,
        Scenario3 = 0x03,
        Scenario4 = 0x04,
        Scenario5 = 0x05,
        Scenario6 = 0x06

        // ReSharper restore BadControlBracesIndent
    }
}
