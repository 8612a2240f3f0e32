/*
 * Members have implicit values 0 to 8 in declaration order, so inserting a member renumbers every
 * AED scenario state after it.
 */
namespace Zalrevel.Ble.Constants.Enums
{
    public enum AedScenarioState
    {
        NotStarted,
        ScenarioStarting,
        WaitingForPadsConnectorPlugged,
        WaitingForPadsPlacedOnManikin,
        Analysing,
        ShockAdvised,
        NoShockAdvised,
        InCprPause,
        ScenarioEnded
    }
}
