/*
 * Declares only private fields, with no initialisers, so each one is null until the page's
 * building code assigns it. Other parts of the partial class reach the camera view, the recording
 * indicator, the expandable panels, the overlays and the battery display through these fields. Any
 * code that uses a field before it is assigned gets a NullReferenceException.
 */
using FFImageLoading.Svg.Forms;
using TeamReporter.App.Shared.Views.Components.RecordingSessionModule;
using TeamReporter.App.Shared.Views.Components.SetupCameraModule;
using TeamReporter.App.Shared.Views.Controls;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Pages.SetupCameraModule
{
    /// <summary>
    /// The page's named elements, which InitializeComponent in SetupCameraPage.2 builds in code.
    /// </summary>
    public partial class SetupCameraPage
    {
        private CameraView camera;
        private StackLayout redDotWithTime;
        private SvgCachedImage recordIndicatorDot;
        private Label timeLabel;
        private Frame adviceFrame;
        private ImageButton switchCameraImage;
        private ExpandableView compressionsView;
        private ExpandableView ventilationView;
        private ExpandableView shocklinkView;
        /// <summary>
        /// These three fields have capitalised names but are ordinary private fields like the rest.
        /// </summary>
        private StackLayout AEDDebugInfo;
        private StackLayout FeedbackControls;
        private ContentView backButton;
        private ToggleButton toggleButton;
        private FinishSessionView finishSessionView;
        private CountdownTimerView countdownTimerView;
        private PreparingSummaryView preparingSummaryView;
        private LostConnectionView lostConnectionView;
        private InactivityTimeView inactivityTimer;
        private BatteryLevel batteryLevel;
        private Grid FeedbackOverlay;
    }
}
