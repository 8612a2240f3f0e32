/*
 * Sub-view contracts for the ventilation bar: a background whose limits colour can be set, and a
 * bar whose height and colour can be set.
 */
using SkiaSharp;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.ViewComponents.Abstractions
{
    public interface IBackgroundView
    {
        void SetLimitsColor(SKColor color);
    }

    public interface IBarView
    {
        void UpdateBarHeight(double value);
        void SetBarColor(SKColor color);
    }
}
