/*
 * Declares vibration for a duration in milliseconds, plus a CanVibrate capability check.
 */
namespace TeamReporter.App.Shared.Services
{
    public interface IVibrator
    {
        void Vibrate(int milliseconds);
        bool CanVibrate { get; }
    }
}
