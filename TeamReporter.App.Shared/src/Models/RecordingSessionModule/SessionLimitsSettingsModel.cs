using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common;

namespace TeamReporter.App.Shared.Models.RecordingSessionModule
{
    /// <summary>
    /// The limits a session is scored and shown against; depth in mm, volume in ml, rates per
    /// minute.
    /// </summary>
    public class SessionLimitsSettingsModel
    {
        public Limits CompressionLimits { get; set; } = new Limits();

        public Limits CompressionRateLimits { get; set; } = new Limits();

        public Limits VentilationLimits { get; set; } = new Limits();

        public Limits VentilationRateLimits { get; set; } = new Limits();

        public bool IsTooDeepCompressionsEnabled { get; set; }
    }
}
