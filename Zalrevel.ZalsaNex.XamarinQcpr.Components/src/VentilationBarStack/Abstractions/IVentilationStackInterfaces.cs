/*
 * Ventilation-bar contract: the controller takes wave values, completion events and ILimits. It
 * drives a view that sets the wave value, background limits and bar colour, and resets.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Abstractions;
using SkiaSharp;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.Abstractions
{
    public interface IVentilationStackView
    {
        void SetWaveValue(double value);
        void SetLimitsForBackground(ILimits limits);
        void CreateVentilationBar();
        void SetBarColorTo(SKColor color);
        void Reset();
    }

    public interface IVentilationViewController
    {
        void UpdateOnVentilationWave(double value, bool isCompletesEvent = false);
        void OnVentilationCompleteEvent();
        void SetLimits(ILimits limits);
    }
    
}
