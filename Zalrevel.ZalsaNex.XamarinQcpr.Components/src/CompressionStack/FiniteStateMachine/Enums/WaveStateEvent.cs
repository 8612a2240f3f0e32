/*
 * Seven events for the compression-stack state machine: a start, five wave positions and
 * inactivity.
 */
namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.FiniteStateMachine.Enums
{
    public enum WaveStateEvent
    {
        Start,
        WaveAtSliderArea,
        WaveAtBottomTarget,
        WaveAtTopTarget,
        WaveAtGoodRelease,
        WaveAtTooDeep,
        WaveInactivity
        
    }
}
