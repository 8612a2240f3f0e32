/*
 * Int-backed, unlike the byte AED enums nearby. Value 1 has no member, so the values are 0, then 2
 * to 6.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum AedRemoteControlCommands
    {
        SimulatedPatientMovement = 0,

        SimulateBatteryLow = 2,

        SimulateAedFailure = 3,

        AudioVolumeDown = 4,

        AudioVolumeUp = 5,

        CprFirst = 6
    }
}
