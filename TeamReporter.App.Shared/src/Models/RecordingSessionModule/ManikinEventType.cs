/*
 * Kinds of manikin events; Unknown is value 0, the default an unset field holds.
 */
namespace TeamReporter.App.Shared.Models.RecordingSessionModule
{
    public enum ManikinEventType
    {
        Unknown,
        Compression,
        Ventilation,
        ShockDelivered,
        CompressionInactivity,
        VentilationnInactivity,
        SessionPause,
    }
}
