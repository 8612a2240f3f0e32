/*
 * Runs the whole app headless through DebriefApp and checks the Debrief page. It covers the
 * numbers computed from a recorded session's events, the details view opened from a feed session,
 * and the ways out of the page (save and exit, delete, guest exit). Each test types platform
 * commands such as "tap", "show" and alert answers, then asserts on the text the screen printed.
 * That text includes each item's number in the "show" listing, so the assertions also pin the
 * order of items on the page.
 */
using System.IO;
using System.Linq;
using Autofac;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.SessionFeedModule;
using TeamReporter.App.Shared.Views.Pages.SummaryModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using SharedApp = TeamReporter.App.Shared.App;

namespace TeamReporter.Tests.Debrief
{
    /// <summary>
    /// The tests change process-wide state (the container, preferences, environment settings), so
    /// they share one collection and run one at a time.
    /// </summary>
    [Collection("Xamarin.Forms")]
    public class DebriefTests
    {
        [Fact]
        public void TheDebriefOfAPendingSessionShowsTheNumbersComputedFromItsEvents()
        {
            var app = DebriefApp.Start();
            // Signed in with a pending session, the Debrief opened at start is the top of the
            // navigation stack.
            var page = app.App.MainPage.Navigation.NavigationStack.Last();

            // The previews are frames of the recorded video.
            Assert.True(app.WaitFor(() => page.FindByName<Image>("PreviewImage").Source != null && page.FindByName<Image>("AnalyzeImage").Source != null, 5));
            var assessment = app.Type("tap Assessment", "show");
            var ccf = app.Type("tap CCF", "show");

            // The shock is 42.7 s after the first event, which came 4 s after the start; it splits a 9 s pause 5 s / 4 s.
            Assert.Contains($"label \"{((DebriefPage)page).PerformanceLevel}\"", assessment);
            // 4 s plus 42.7 s is 46.7 s from the start, shown rounded as 47 here and as 0:47 in
            // the shock list below.
            Assert.Contains("label \"Time to first shock\"\n 14. label \"47\"", assessment);
            Assert.Contains("label \"Ventilation pauses\"\n 19. label \"4%\"\n 20. label \"1.4 s\"", ccf);
            Assert.Contains("label \"Longest pause\"\n 25. label \"9 s\"", ccf);
            // The shock's line is followed by the 5 s before it, the 4 s after it and the whole 9
            // s pause.
            Assert.Contains("label \"1 @ 0:47\"\n 33. label \"5 s\"\n 34. label \"4 s\"\n 35. label \"9 s\"", ccf);
        }

        [Fact]
        public void TheDetailsDebriefOfAFeedSessionShowsItsNumbersAndCloses()
        {
            var app = DebriefApp.Start(sessionFile: null);
            var json = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Debrief", "Data", "ready_session.json"));
            // The video is made in the data folder and its local path is given as both URLs, so
            // the review plays it without a server.
            var video = Path.Combine(app.DataFolder, "s-1.mp4");
            DebriefApp.MakeVideo(video);
            var feedSession = new LoadedSessionModel { SessionId = "s-1", SessionDataJson = json, VideoHttpUrl = video, VideoHlsUrl = video };

            // As the feed card's Details does.
            NavigationHelper.RedirectToPage(new DebriefPage(feedSession, SessionRecordingManager.RestoreSessionDataFromJson(feedSession.SessionDataJson)));
            var details = app.Type("show");
            var ccf = app.Type("tap CCF", "show");
            app.Type("tap Analyze your performance");
            var review = app.App.MainPage.Navigation.ModalStack.Last();
            // The player can be null until the review has set it up, hence the ?. in the wait.
            var player = review.FindByName<LibVLCSharp.Forms.Shared.VideoView>("VideoPlayer").MediaPlayer;
            // The review plays the feed session's video.
            Assert.True(app.WaitFor(() => player?.Time > 1000, 10));
            app.Type("back");
            var landing = app.Type("tap Close");

            Assert.StartsWith("== DebriefPage \"Session details\"", details);
            Assert.Contains("tap \"Delete session\"", details);
            Assert.Contains("button \"Close\"", details);
            // Opened from the feed, the page shows the details form: delete and close, and no
            // teammate notes.
            Assert.DoesNotContain("Add other teammates", details);
            Assert.Contains("label \"1 @ 0:47\"", ccf);
            Assert.StartsWith("== SessionLandingPage", landing);
        }

        [Fact]
        public void ASessionWithNoEventsOpensItsDebrief()
        {
            var app = DebriefApp.Start("empty_session.json");

            var ccf = app.Type("tap CCF", "show");

            // With no events there are no pauses or shocks, so both read 0 and the page still
            // opens.
            Assert.Contains("label \"Longest pause\"\n 25. label \"0 s\"\n 26. label \"Shocks delivered\"\n 27. label \"0\"", ccf);
        }

        [Fact]
        public void SaveAndExitAsksForTheNameStartsTheUploadAndOpensTheLandingPage()
        {
            var app = DebriefApp.Start("ready_session.json");

            // Number looks up the button's item number in the show listing, and the tap uses that
            // number.
            var prompt = app.Type("tap " + app.Number("button \"Save and exit\""));
            var landing = app.Type("Morning drill");
            // The upload started by the save fails, since nothing answers at the backend address
            // DebriefApp sets; true means its alert came and was answered with Discard.
            Assert.True(app.DiscardFailedUpload());

            Assert.Contains("[prompt] Name the session", prompt);
            Assert.StartsWith("== SessionLandingPage", landing);
            Assert.Contains("label \"Morning drill\"", landing);
            // The landing card lists the new session with a label ending in "uploaded".
            Assert.Contains("uploaded\"", landing);
        }

        [Fact]
        public void TheBottomBarNotesNameTheUploadedSession()
        {
            var app = DebriefApp.Start("ready_session.json");

            app.Type("tap Add other teammates", "wait 0.6");
            app.Type("type " + app.Number("entry") + " Tess and Sam", "tap Submit", "wait 0.3");
            // Here Save and exit is found as a tap item, not as the button the previous test taps.
            var landing = app.Type("tap " + app.Number("tap \"Save and exit\""));
            Assert.True(app.DiscardFailedUpload());

            Assert.StartsWith("== SessionLandingPage", landing);
            // The note typed through the bottom bar names the session on the landing page.
            Assert.Contains("label \"Tess and Sam\"", landing);
        }

        [Fact]
        public void DiscardAsksToConfirmThenOpensTheLandingPage()
        {
            var app = DebriefApp.Start("ready_session.json");

            var confirm = app.Type("tap Delete session");
            var landing = app.Type("Delete");

            Assert.Contains("answer: Delete | Keep it", confirm);
            Assert.StartsWith("== SessionLandingPage", landing);
            // The default is true, so this passes only when the flag was stored as false.
            Assert.False(Preferences.Get(ApplicationPreferences.HasPendingSession, true));
        }

        [Fact]
        public void AGuestExitOffersTheSignInThenDeletesTheSession()
        {
            var app = DebriefApp.Start("ready_session.json", signedIn: false);
            // The path is resolved before the exit, while the restored session is still selected,
            // so the file can be checked after the delete.
            var video = SharedApp.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(SessionRecordingManager.Selected.CurrentSessionData.VideoFilePath);

            var signIn = app.Type("tap Exit");
            var confirm = app.Type("Not now");
            var landing = app.Type("Delete");

            // Exit first offers the sign-in; declining leads to a delete confirmation, and
            // deleting removes the session's video file.
            Assert.Contains("answer: Sign in | Not now", signIn);
            Assert.Contains("answer: Sign in | Delete", confirm);
            Assert.StartsWith("== SessionLandingPage", landing);
            Assert.False(File.Exists(video));
        }
    }
}
