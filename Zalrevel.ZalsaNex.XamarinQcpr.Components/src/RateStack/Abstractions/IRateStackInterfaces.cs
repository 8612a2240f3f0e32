/*
 * Rate-stack contract: the controller takes values, inactivity, an ILimits set and needle angles.
 * It drives a view that rotates a needle and toggles top, bottom and good targets.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Abstractions;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.RateStack.Abstractions
{
    public interface IRateStackController
    {
        void UpdateNeedlePositionOnValueChange(double value);
        void OnInactivityReceived();
        void SetLimits(ILimits limits);
        void OnNeedleRotation(double angleValue);
    }

    public interface IRateStackView
    {
        void RotateNeedleTo(double angle);
        void ActivateTopTarget(bool isVisible);
        void ActivateBottomTarget(bool isVisible);
        void ActivateNeedle(bool isVisible);
        void ActivateGoodTarget(bool isVisible);
        void HighlightGoodTarget(bool isVisible);
    } 
}
