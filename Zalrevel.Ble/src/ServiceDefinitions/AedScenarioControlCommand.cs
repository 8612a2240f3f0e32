/*
 * Byte commands 0 to 2; Show is 0 and the default.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum AedScenarioControlCommand : byte
    {
        Show = 0,

        StartOrRestart = 1,

        Pause = 2,
    }
}
