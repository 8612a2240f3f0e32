/*
 * Drives the signed-in app's profile area through an AccountHead bound to a fresh AccountBackend
 * in each test, and the using blocks dispose both. Each step sends text commands with Type and
 * blocks in WaitFor until the given text appears. WaitFor returns the screen text, which later
 * assertions search. Server effects are checked in backend.Log, whose entries pair a method and
 * path with a status code. Stored credentials are read back from SecureStorage through
 * app.InDataFolder.
 */
using TeamReporter.App.Shared.Constants;
using Xamarin.Essentials;
using Xunit;

namespace TeamReporter.Tests.Account
{
    // The profile reached from the landing page's user icon, signed in on the backend stand-in.
    public class ProfileTests
    {
        [Fact]
        public void TheProfileShowsTheUserAndChangeNameSavesTheNameOnTheBackend()
        {
            using (var backend = new AccountBackend())
            using (var app = new AccountHead(backend))
            {
                app.Type(AccountHead.SignIn).WaitFor("== SessionLandingPage");
                // The profile text is kept here, before the rename, so the assertions at the end
                // can compare the old name with the text captured after it.
                var profile = app.Type("tap TopBarUserButton").WaitFor("Version");
                app.Type("tap 3").WaitFor("entry [Last name] \"Trainee\"");
                // Save is enabled 2 s after the last key.
                app.Type("type 4 Alex", "wait 2.5", "tap Save").WaitFor("Your name was successfully changed");
                // Waiting for ProfilePage after Ok captures the page once the alert is closed, and
                // the new name is asserted on that text.
                var changed = app.Type("Ok").WaitFor("== ProfilePage");

                // One string also checks order: the name row must be followed directly by the
                // Email label and the address, as items 4 and 5.
                Assert.Contains("tap \"Name Test Trainee\"\n  4. label \"Email\"\n  5. label \"trainee@example.com\"", profile);
                Assert.Contains("label \"Version 1.0.0\"", profile);
                Assert.Contains("tap \"Name Alex Trainee\"", changed);
                Assert.Contains("PUT /api/users/profile -> 200", backend.Log);
            }
        }

        /// <summary>
        /// Fields keep their text between saves. The second save changes only the old password and
        /// the repeat, so new and repeat both hold NewPass-1 and the refusal can only come from the
        /// wrong old password. The third save then changes only the old password back.
        /// </summary>
        [Fact]
        public void ChangePasswordIsRefusedWithARepeatThatDiffersOrAWrongOldPasswordAndKeepsTheNewOne()
        {
            using (var backend = new AccountBackend())
            using (var app = new AccountHead(backend))
            {
                app.Type(AccountHead.SignIn).WaitFor("== SessionLandingPage");
                app.Type("tap TopBarUserButton", "tap Change password").WaitFor("== ChangeProfilePasswordPage");
                app.Type("type 4 " + AccountBackend.Password, "type 7 NewPass-1", "type 10 NewPass-2", "tap Save").WaitFor("[alert] Error\n  The new passwords do not match");
                // Checked before the next save, so the mismatch is shown to be refused in the app
                // with no request, and the 400 asserted later belongs to the wrong old password.
                Assert.DoesNotContain("PUT /api/users/password", backend.Log);
                app.Type("Ok", "type 4 wrong", "type 10 NewPass-1", "tap Save").WaitFor("[alert] Error");
                app.Type("Cancel", "type 4 " + AccountBackend.Password, "tap Save").WaitFor("Your password was successfully changed");
                app.Type("Ok").WaitFor("== ProfilePage");

                Assert.Contains("PUT /api/users/password -> 400", backend.Log);
                Assert.Contains("PUT /api/users/password -> 200", backend.Log);
                // The stored password follows the successful change, so it holds NewPass-1 and not
                // the original AccountBackend.Password.
                Assert.Equal("NewPass-1", app.InDataFolder(() => SecureStorage.GetAsync(ApplicationPreferences.PasswordSecureStorageKey).Result));
            }
        }

        [Fact]
        public void HelpFeedbackAndTermsOpenTheirPagesTheMailComposerAndTheLinks()
        {
            using (var backend = new AccountBackend())
            using (var app = new AccountHead(backend))
            {
                app.Type(AccountHead.SignIn).WaitFor("== SessionLandingPage");
                // Links are not opened; the head reports each URL, which must sit under the
                // backend's own Url.
                app.Type("tap TopBarUserButton", "tap Terms and conditions").WaitFor($"[browser] would open {backend.Url}/terms");
                app.Type("tap Help").WaitFor("== HelpPage");
                app.Type("tap Go to the online service desk").WaitFor($"[browser] would open {backend.Url}/contact");
                app.Type("back", "tap Help us make the app even better").WaitFor("== FeedbackPage");
                // Send is enabled 2 s after the last key.
                app.Type("type 4 Great app", "wait 2.5", "tap Send").WaitFor("[email] would compose to team.feedback@mail.example");
            }
        }

        /// <summary>
        /// Two heads share one backend: the first sees the backend stopped, and the second signs in
        /// afresh against the restarted backend.
        /// </summary>
        [Fact]
        public void LogOutTellsTheBackendClearsTheUserAndLeavesTheLoginPageAloneAndAFailedLogOutCanBeRepeated()
        {
            using (var backend = new AccountBackend())
            {
                // A logout the backend cannot take says so, and can be tried again.
                using (var failing = new AccountHead(backend))
                {
                    failing.Type(AccountHead.SignIn).WaitFor("== SessionLandingPage");
                    failing.Type("tap TopBarUserButton").WaitFor("label \"trainee@example.com\"", show: true);
                    backend.Stop();
                    failing.Type("tap Log out").WaitFor("Something went wrong while logout!");
                    // Cancel closes the error and a second tap meets the same message, so one
                    // failed logout does not block another attempt.
                    failing.Type("Cancel", "tap Log out").WaitFor("Something went wrong while logout!");
                    // Restarted before the second head signs in, since that head needs the backend
                    // running.
                    backend.Start();
                }

                using (var app = new AccountHead(backend))
                {
                    app.Type(AccountHead.SignIn).WaitFor("== SessionLandingPage");
                    app.Type("tap TopBarUserButton", "tap Log out").WaitFor("== LoginPage");
                    // Pressing back on LoginPage does not leave it; the head answers with a [back]
                    // report saying it is at the first page.
                    var back = app.Type("back").WaitFor("[back]");

                    Assert.Contains("POST /api/logout -> 200", backend.Log);
                    Assert.Contains("at the first page", back);
                    // A null email in secure storage shows that logout removed the signed-in
                    // user's stored address.
                    Assert.Null(app.InDataFolder(() => SecureStorage.GetAsync(ApplicationPreferences.EmailSecureStorageKey).Result));
                }
            }
        }
    }
}
