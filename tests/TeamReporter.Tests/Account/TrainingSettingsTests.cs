/*
 * Covers the pages around training through the head process: the welcome slides, the landing page
 * tabs online and offline, the training settings with a manikin session file that the head plays,
 * the HPCPR prebrief, and the adjusted training settings stored per user. The numbers in "tap N",
 * "toggle N" and "type N" are positions in the numbered list the head prints for the current page,
 * so they shift when a page's layout changes. Three tests share ConnectFromTheLandingPage, which
 * signs in and connects the manikin before their own steps. Asserts match exact screen text,
 * numbering included.
 */
using System.IO;
using TeamReporter.App.Shared.Constants;
using Xamarin.Essentials;
using Xunit;

namespace TeamReporter.Tests.Account
{
    // Welcome, the landing page, the training settings with the simulated manikin (Ble/Data/manikin-session.txt),
    // the HPCPR prebrief and the adjusted training settings, typed on the head's text screen.
    public class TrainingSettingsTests
    {
        /// <summary>
        /// A file name under Ble/Data in the test output folder; AccountHead turns it into a full
        /// path and hands it to the head as MANIKIN_SESSION_FILE.
        /// </summary>
        const string Manikin = "manikin-session.txt";

        [Fact]
        public void WelcomeShowsTheIntroTheNineSlidesAndTheRhythmsLinkThenContinueClearsTheFirstLaunch()
        {
            // welcomeSeen false leaves the first-launch and version-tracking preferences unset, so
            // the app opens on the welcome.
            using (var app = new AccountHead(null, welcomeSeen: false))
            {
                app.WaitFor("label \"Team Reporter");
                // The 3.5 s wait lets the intro pass before "show" lists the slides; the nine
                // "Frame" taps counted below match the nine slides of the test name.
                var first = app.Type("wait 3.5", "show").WaitFor("tap \"Frame\"\n");
                app.Type("tap 8", "show").WaitFor("label \"Rhythms\"");
                app.Type("tap Learn more").WaitFor("[browser] would open");
                // Slides are picked by position: item 8 holds the rhythms link and item 15 leads
                // to the last slide, which carries Continue.
                var last = app.Type("tap 15", "show").WaitFor("button \"Continue\"");
                app.Type("tap Continue").WaitFor("== LoginPage");

                Assert.Contains("label \"Team training\"\n  2. label \"Train CPR together as a team\"\n  3. tap \"Frame\"", first);
                Assert.Equal(9, first.Split("tap \"Frame\"").Length - 1);
                Assert.Contains("label \"And more\"", last);
                // Reading IsFirstLaunch with default true and getting false proves that Continue
                // wrote it.
                Assert.False(app.InDataFolder(() => Preferences.Get(ApplicationPreferences.IsFirstLaunch, true)));
            }
        }

        [Fact]
        public void TheLandingPageShowsItsTabsAndTipOnlineTheNoInternetOverlayOfflineAndTrainAsksForAManikin()
        {
            using (var backend = new AccountBackend())
            {
                using (var app = new AccountHead(backend))
                {
                    app.Type(AccountHead.SignIn).WaitFor("== SessionLandingPage");
                    // With show set, WaitFor prints the page again every 500 ms until the tip
                    // label appears.
                    var online = app.Type("show").WaitFor("label \"Start training now\"", show: true);
                    // With no manikin connected, Train asks to connect first, and Connect opens
                    // the connection page.
                    app.Type("tap Train").WaitFor("[alert] No manikin connected");
                    app.Type("Connect").WaitFor("== ConnectionPage");

                    Assert.Contains("tap \"TopBarUserButton\"\n  5. label \"Start training now\"\n  6. tap \"Feed\"\n  7. tap \"Train\"", online);
                    // Screen holds the head's whole output, not just the part since the last Type,
                    // so no overlay appeared at any point while online.
                    Assert.DoesNotContain("No Internet", app.Screen);
                }

                // A user signed in before who starts offline lands on the feed without being signed in.
                var offline = new AccountHead(backend, offline: true);
                using (offline)
                {
                    // The relogin flag is written into the running head's data folder; printing
                    // the page must then show the No Internet overlay.
                    offline.InDataFolder(() => { Preferences.Set(ApplicationPreferences.NeedReloginOnInternetAvailable, true); return 0; });
                    offline.Type("show").WaitFor("label \"No Internet\"");
                }
            }
        }

        [Fact]
        public void TrainingTimeGoesFrom1To10MinutesAndInfinityIsKeptForTheUserAndTrainOpensTheCameraPage()
        {
            using (var backend = new AccountBackend())
            using (var app = new AccountHead(backend, manikinSession: Manikin))
            {
                ConnectFromTheLandingPage(app);

                // Item 3 is the "-" button: five presses bring the time down to 1 min, where "-"
                // is disabled.
                var shortest = app.Type("tap 3", "tap 3", "tap 3", "tap 3", "tap 3", "show").WaitFor("button \"+\"");
                // Item 5 is "+": ten presses go up to ∞, where "+" is disabled.
                var longest = app.Type("tap 5", "tap 5", "tap 5", "tap 5", "tap 5", "tap 5", "tap 5", "tap 5", "tap 5", "tap 5", "show").WaitFor("button \"Start\"");
                app.Type("tap 3", "tap 6").WaitFor("== SetupCameraPage");

                Assert.Contains("button \"-\" (disabled)\n  4. label \"1 min\"", shortest);
                Assert.Contains("label \"∞\"\n  5. button \"+\" (disabled)", longest);
                // The key includes the user's email, so the time is stored per account; the
                // default 0.0 makes a missing key fail.
                Assert.Equal(10.0, app.InDataFolder(() => Preferences.Get(ApplicationPreferences.SessionTimeSecureStorageKey(AccountBackend.Email), 0.0)));
            }
        }

        [Fact]
        public void WithALowPhoneBatteryTrainAsksFirstAndWaitStaysOnTheSettings()
        {
            using (var backend = new AccountBackend())
            using (var app = new AccountHead(backend, manikinSession: Manikin, battery: "15"))
            {
                ConnectFromTheLandingPage(app);

                app.Type("tap 6").WaitFor("[alert] The phone battery is low");
                // Answering Wait keeps the settings page; the next "tap 6" answered with Train
                // goes on to the camera page.
                var waited = app.Type("Wait", "show").WaitFor("button \"Start\"", show: true);
                app.Type("tap 6", "Train").WaitFor("== SetupCameraPage");

                Assert.Contains("label \"Training session\"", waited);
            }
        }

        [Fact]
        public void TheHPCPRAssessmentOpensThePrebriefWhoseBackAsksExitOrStayAndWhoseLastCardContinuesToTheCamera()
        {
            using (var backend = new AccountBackend())
            using (var app = new AccountHead(backend, manikinSession: Manikin))
            {
                ConnectFromTheLandingPage(app);

                // Item 10 opens the HPCPR prebrief, whose first card lists five "Frame" items.
                var welcome = app.Type("tap 10").WaitFor("== PrebriefHPCPRPage");
                app.Type("tap 6", "show").WaitFor("label \"Prerequisite training\"");
                // Back asks whether to discard: Stay keeps the prebrief, Exit returns to the
                // training settings.
                app.Type("tap TopBarBackButton").WaitFor("[alert] Discard assessment?");
                app.Type("Stay", "show").WaitFor("== PrebriefHPCPRPage");
                app.Type("tap TopBarBackButton", "Exit").WaitFor("label \"Training session\"");
                // After reopening, item 9 leads to the card with Grading, whose Continue opens the
                // camera page.
                app.Type("tap 10", "tap 9", "show").WaitFor("label \"Grading\"");
                app.Type("tap Continue").WaitFor("== SetupCameraPage");

                Assert.Contains("label \"Welcome to HPCPR\"", welcome);
                Assert.Equal(5, welcome.Split("tap \"Frame\"").Length - 1);
            }
        }

        [Fact]
        public void AdjustedSettingsAreSavedForTheUserAndResetToTheDefaults()
        {
            using (var backend = new AccountBackend())
            using (var app = new AccountHead(backend))
            {
                // Settings are written as JSON under files/ in the head's data folder; the file is
                // read after each confirmation.
                var settings = Path.Combine(app.DataFolder, "files", "user_settings.json");
                app.Type(AccountHead.SignIn).WaitFor("== SessionLandingPage");
                app.Type("tap TopBarUserButton", "tap Adjust training settings").WaitFor("== AdjustTrainingSettingsPage");
                // The three guidelines are listed one after the other: 27 is the child's too-deep switch; switched off, its
                // upper depth hides and 36 is its lower volume.
                app.Type("tap Child", "tap in", "toggle 27", "type 36 250", "tap Save").WaitFor("Changes have been applied");
                var saved = File.ReadAllText(settings);
                // Reset is confirmed with Ok, after which the file holds the defaults, 200 and
                // True, for the two changed child keys.
                app.Type("Ok", "tap Reset").WaitFor("answer: Ok");
                var reset = File.ReadAllText(settings);

                // Each entry is a Key/Value pair whose key is the email joined to the setting
                // name, with every value stored as a string.
                Assert.Contains("{\"Key\":\"trainee@example.com_DepthUnits\",\"Value\":\"Inches\"}", saved);
                Assert.Contains("{\"Key\":\"trainee@example.com_ChildLowerVolume\",\"Value\":\"250\"}", saved);
                Assert.Contains("{\"Key\":\"trainee@example.com_ChildIsTooDeepCompressionEnabled\",\"Value\":\"False\"}", saved);
                Assert.Contains("{\"Key\":\"trainee@example.com_ChildLowerVolume\",\"Value\":\"200\"}", reset);
                Assert.Contains("{\"Key\":\"trainee@example.com_ChildIsTooDeepCompressionEnabled\",\"Value\":\"True\"}", reset);
            }
        }

        [Fact]
        public void AUserWithoutAnAccountSeesTheDefaultSettingsAndSavesNothing()
        {
            using (var app = new AccountHead(null))
            {
                // With no backend, tapping Try first and answering Try first reaches the landing
                // page without a user.
                app.Type("tap Try first", "Try first").WaitFor("== SessionLandingPage");
                var page = app.Type("tap TopBarUserButton", "tap Adjust training settings").WaitFor("button \"Save\"");
                app.Type("tap Save").WaitFor("Changes have been applied");

                // The default slider values, 50 and 35 within 10..70, are shown at items 16 and
                // 48.
                Assert.Contains("label \"50\"\n 16. slider 50 (10..70)", page);
                Assert.Contains("label \"35\"\n 48. slider 35 (10..70)", page);
                // Saving without an account still shows the confirmation but writes no settings
                // file.
                Assert.False(File.Exists(Path.Combine(app.DataFolder, "files", "user_settings.json")));
            }
        }

        // Signs in, connects the simulated manikin from the Train tab and comes back to it.
        static void ConnectFromTheLandingPage(AccountHead app)
        {
            app.Type(AccountHead.SignIn).WaitFor("== SessionLandingPage");
            app.Type("tap Train", "Connect").WaitFor("== ConnectionPage");
            // Continue appears only after the played manikin session has connected, so the page is
            // printed again until it does.
            app.Type("show").WaitFor("button \"Continue\"", show: true);
            app.Type("tap Continue").WaitFor("label \"Training session\"");
        }
    }
}
