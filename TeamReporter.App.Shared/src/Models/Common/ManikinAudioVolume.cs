/*
 * Two manikin audio volume settings; Full is value 0, the default.
 */
namespace TeamReporter.App.Shared.Models.Common
{
    public enum ManikinAudioVolume
    {
        Full,
        Off,
    }
}
