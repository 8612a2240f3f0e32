using TeamReporter.App.Shared.Models.Common;

namespace TeamReporter.App.Shared.Constants
{
    /// <summary>
    /// Key suffixes of the training settings (stored as "{Guideline}{suffix}") and the defaults of
    /// each guideline. Depths are millimetres, volumes millilitres.
    /// </summary>
    public static class ManikinSettingsConstants
    {
        public const string DepthUnits = nameof(DepthUnits);

        public const string LowerDepth = nameof(LowerDepth);

        public const string UpperDepth = nameof(UpperDepth);

        public const string LowerVolume = nameof(LowerVolume);

        public const string UpperVolume = nameof(UpperVolume);

        public const string IsTooDeepCompressionEnabled = nameof(IsTooDeepCompressionEnabled);

        public const string GuidelineIsSet = nameof(GuidelineIsSet);

        /// <summary>
        /// The smallest depth or volume the manikin reports, and so the lowest limit that can be set.
        /// </summary>
        public const int MinimumValueForDetection = 10;

        public const bool DefaultIsTooDeepCompressionEnabled = true;

        public static int GetDefaultLowerDepth(Guideline guideline) => guideline switch
        {
            Guideline.Baby => 35,
            _ => 50,
        };

        public static int GetDefaultUpperDepth(Guideline guideline) => guideline switch
        {
            Guideline.Baby => 45,
            _ => 60,
        };

        public static int GetDefaultLowerVolume(Guideline guideline) => guideline switch
        {
            Guideline.Child => 200,
            Guideline.Baby => 30,
            _ => 500,
        };

        public static int GetDefaultUpperVolume(Guideline guideline) => guideline switch
        {
            Guideline.Child => 400,
            Guideline.Baby => 60,
            _ => 600,
        };
    }
}
