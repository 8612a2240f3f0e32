/*
 * Drives the Linux head as a separate process against an AccountBackend, typing commands on its
 * text screen and checking both what it prints and what the backend logged. Each test starts its
 * own backend and head, so tokens, Preferences and SecureStorage begin empty apart from the seed
 * account, and the head skips the welcome by default. Each WaitFor only reads output printed after
 * the preceding Type, so every wait checks the reaction to those lines.
 */
using System;
using TeamReporter.App.Shared.Constants;
using Xamarin.Essentials;
using Xunit;

namespace TeamReporter.Tests.Account
{
    // Sign in, forgot password, sign up, try without an account and the expired session, typed on the head's text
    // screen against the backend stand-in.
    public class SignInTests
    {
        [Fact]
        public void SignInFetchesTheUserPostsTheNotificationSettingsAndOpensTheLandingPageOnline()
        {
            using (var backend = new AccountBackend())
            using (var app = new AccountHead(backend))
            {
                // Sign-in is checked by its effects: the user fetch and the notification post in
                // the backend log, and the password kept in SecureStorage in the head's data
                // folder.
                app.Type(AccountHead.SignIn).WaitFor("== SessionLandingPage");

                Assert.Contains("GET /api/users/u-1001 -> 200", backend.Log);
                Assert.Contains("POST /api/notifications -> 200", backend.Log);
                Assert.Equal(AccountBackend.Password, app.InDataFolder(() => SecureStorage.GetAsync(ApplicationPreferences.PasswordSecureStorageKey).Result));
            }
        }

        [Fact]
        public void AWrongPasswordOrAnEmptyFieldShowsTheLoginErrorAndOfflineTheNoInternetAlert()
        {
            using (var backend = new AccountBackend())
            {
                using (var app = new AccountHead(backend))
                {
                    // The first tap has every field empty; the second fills items 2 to 4 with a
                    // wrong password. "Try again" answers the open alert before typing goes on.
                    app.Type("tap Sign in").WaitFor("[alert] Sign in failed");
                    app.Type("Try again", "type 2 demo-org", "type 3 trainee@example.com", "type 4 wrong", "tap Sign in").WaitFor("[alert] Sign in failed");
                    // "show" prints the page again, so the login page heading appears after the
                    // alert is dismissed.
                    app.Type("Try again", "show").WaitFor("== LoginPage");
                    Assert.Contains("GET /api/authentication -> 401", backend.Log);
                }

                // A second head started offline with correct credentials gets the no-internet
                // alert.
                using (var app = new AccountHead(backend, offline: true))
                    app.Type(AccountHead.SignIn).WaitFor("[alert] Alert\n  No internet connection, try again");
            }
        }

        [Fact]
        public void ARefusedTokenWhileSignedInShowsTheSessionExpiredAlertAndReturnsToTheLoginPageCleared()
        {
            using (var backend = new AccountBackend())
            using (var app = new AccountHead(backend))
            {
                app.Type(AccountHead.SignIn).WaitFor("== SessionLandingPage");
                // A new start of the backend has forgotten the token.
                backend.Stop();
                backend.Start();

                // Tapping the user button fetches the user; the refused token brings the Access
                // Denied alert, and answering Ok leads to the login page.
                app.Type("tap TopBarUserButton").WaitFor("[alert] Access Denied");
                var login = app.Type("Ok").WaitFor("== LoginPage");
                // "back" on the login page must report being at the first page, so no earlier page
                // is left under it.
                var back = app.Type("back").WaitFor("[back]");

                Assert.Contains("GET /api/users/u-1001 -> 401", backend.Log);
                Assert.Contains("at the first page", back);
                // The password is gone from SecureStorage, and reading
                // NeedReloginOnInternetAvailable with default true gives false, so that key was
                // written false.
                Assert.Null(app.InDataFolder(() => SecureStorage.GetAsync(ApplicationPreferences.PasswordSecureStorageKey).Result));
                Assert.False(app.InDataFolder(() => Preferences.Get(ApplicationPreferences.NeedReloginOnInternetAvailable, true)));
            }
        }

        [Fact]
        public void ForgotPasswordSendsTheResetShowsTheWaitingPageResendsAndGoesBackToTheLoginPage()
        {
            using (var backend = new AccountBackend())
            using (var app = new AccountHead(backend))
            {
                // The numbers after "type" are item positions on this page, so they differ from
                // the 2, 3 and 4 used on the login page.
                app.Type("tap Forgot password?", "type 3 demo-org", "type 5 trainee@example.com").WaitFor("== ForgotPasswordPage");
                // The button is enabled 2 s after the last key.
                app.Type("wait 2.5", "tap Send password reset").WaitFor("label \"trainee@example.com\"");
                app.Type("tap Resend email", "wait 0.5", "tap 1").WaitFor("== LoginPage");
                var back = app.Type("back").WaitFor("[back]");

                Assert.Contains("at the first page", back);
                // Splitting the log on that line gives one more part than there are matches, so 3
                // parts means exactly two answered resets: the send and the resend.
                Assert.Equal(2, backend.Log.Split("POST /api/password/reset -> 200").Length - 1);
            }
        }

        [Fact]
        public void SignUpOpensTheSignUpLinkAndTryFirstOpensTheLandingPageWithoutAUser()
        {
            using (var backend = new AccountBackend())
            using (var app = new AccountHead(backend))
            {
                // The head only prints the URL it would open; it must be the backend's signup
                // address.
                app.Type("tap Sign up").WaitFor($"[browser] would open {backend.Url}/signup");
                // Try first asks before going on; answering Sign up opens the browser too, and a
                // second try answered with Try first reaches the landing page.
                app.Type("tap Try first").WaitFor("[alert] Your session will not be saved");
                app.Type("Sign up").WaitFor("[browser] would open");
                app.Type("tap Try first").WaitFor("answer: Try first | Sign up");
                app.Type("Try first").WaitFor("== SessionLandingPage");

                // No sign-in request reached the backend on this path.
                Assert.DoesNotContain("/api/authentication", backend.Log);
            }
        }
    }
}
