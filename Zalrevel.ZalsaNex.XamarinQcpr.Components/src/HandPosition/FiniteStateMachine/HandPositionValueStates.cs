/*
 * Three hand-position value states: good, bad and inactivity.
 */
namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.HandPosition.FiniteStateMachine
{
    public enum HandPositionValueStates
    {
        Good,
        Bad,
        Inactivity
    }
}
