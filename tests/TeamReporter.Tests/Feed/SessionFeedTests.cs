/*
 * Drives the session feed view models, the bottom navigation bar and a headless run of the app
 * against the fixture's backend folder. It checks the notes in SessionStorageManager's display
 * list after a first load, a next page, a pull to refresh, a delete and an offline load. That list
 * lives on a shared singleton, so the constructor empties it before each test. The fixture is
 * shared too, so its backend folder may still hold sessions seeded by earlier tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Components.Common;
using TeamReporter.App.Shared.ViewModels.SessionFeedModule;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Headless;
using Xunit;

namespace TeamReporter.Tests.Feed
{
    // The feed's commands as SessionFeedView binds them (first load, infinite scroll, pull to refresh; the text
    // screen has no scroll or pull), the delete typed on the head, and the saved list, against the backend stand-in.
    [Collection("Feed")]
    public class SessionFeedTests
    {
        readonly FeedFixture fixture;

        public SessionFeedTests(FeedFixture fixture)
        {
            this.fixture = fixture;
            // As after signing in on a new phone: nothing shown, nothing saved.
            SessionStorageManager.Current.ClearSessionManager();
        }

        /// <summary>
        /// Each seed gets its own notes text, so the notes serve as session identities, listed in
        /// display order.
        /// </summary>
        string[] Shown() => SessionStorageManager.Current.SavedSessionsForDisaplaying.Select(s => s.Notes).ToArray();

        void SeedSeven()
        {
            // Dates in January 2020 make these older than any session seeded with DateTime.UtcNow,
            // which the refresh test expects to come first.
            for (var day = 1; day <= 7; day++)
                fixture.SeedSession(new DateTime(2020, 1, day, 0, 0, 0, DateTimeKind.Utc), $"old {day}");
        }

        [Fact]
        public async Task TheFeedShowsTheFirstPageThenTheNextOnScrollAndANewSessionOnPullToRefresh()
        {
            SeedSeven();
            var feed = new SessionFeedViewModel();

            await feed.LoadSessions.ExecuteAsync();
            Assert.Equal(5, Shown().Length);
            // Counts every session folder in the backend, including folders left by other tests,
            // because the next page can only add as many sessions as exist.
            var total = Directory.GetDirectories(Path.Combine(fixture.BackendData, "sessions")).Length;

            await feed.LoadNеxtSessions.ExecuteAsync();
            // A page holds five, so two loads show up to ten; with only the seven seeded here,
            // that is seven.
            Assert.Equal(Math.Min(total, 10), Shown().Length);

            fixture.SeedSession(DateTime.UtcNow, "new");
            await feed.PullDownRefreshCommand.ExecuteAsync();
            Assert.Equal("new", Shown().First());
            Assert.False(feed.IsPullDownRefreshing);
        }

        [Fact]
        public void TheActiveTabOfTheLandingPageShowsItsActiveIconAndColour()
        {
            var items = new SessionLandingViewModel().MenuItems;
            // The first menu item is the active one, and its tab is a StackLayout holding the icon
            // image and then the label.
            var feedTab = (StackLayout)new BottomNavigationBar { MenuItems = items }.Children[0];

            Assert.Equal(items[0].ActiveIconSource, ((UriImageSource)((Image)feedTab.Children[0]).Source).Uri.OriginalString);
            Assert.Equal(StyleHelper.GetColor("ColorPrimary"), ((Label)feedTab.Children[1]).TextColor);
        }

        [Fact]
        public void APullWhileTheFeedRefreshesStopsTheSpinner()
        {
            // Bindings pass changes on through the platform's main thread.
            HeadlessPlatform.Init(TextWriter.Null);
            var feed = new SessionFeedViewModel { IsRefreshing = true };
            var refreshView = new RefreshView { BindingContext = feed, Command = feed.PullDownRefreshCommand };
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, nameof(SessionFeedViewModel.IsPullDownRefreshing), BindingMode.OneWay);

            // The pull, as the platform's renderer sets it (keeping the binding).
            ((IElementController)refreshView).SetValueFromRenderer(RefreshView.IsRefreshingProperty, true);

            // The view model was already refreshing when the pull came, and the view's flag is
            // expected back at false rather than left spinning.
            Assert.False(refreshView.IsRefreshing);
        }

        [Fact]
        public void DeletingASessionFromItsDetailsRemovesItFromTheBackendAndTheFeed()
        {
            var id = fixture.SeedSession(DateTime.UtcNow, "to delete");

            // Item 10 is the newest card's Details.
            var screen = fixture.RunHead(FeedFixture.SignIn.Concat(new[] { "tap 10", "wait 2", "tap Delete session", "Delete", "wait 2" }).ToArray());

            Assert.Contains("== DebriefPage \"Session details\"", screen);
            // Only the text after the last landing page is checked, because landing screens
            // earlier in the run may still list the session.
            var landing = screen.Substring(screen.LastIndexOf("== SessionLandingPage", StringComparison.Ordinal));
            Assert.DoesNotContain("to delete", landing);
            // SeedSession returned the session's folder name, so the folder's absence shows that
            // the backend removed the session.
            Assert.False(Directory.Exists(Path.Combine(fixture.BackendData, "sessions", id)));
        }

        [Fact]
        public async Task OfflineTheFeedShowsTheLocallySavedSessions()
        {
            SeedSeven();
            await SessionStorageManager.Current.LoadNextSessions(5, true);
            var saved = Shown();
            // This session is seeded after the saved list was taken, so it would show up only if
            // the offline load fetched from the backend.
            fixture.SeedSession(DateTime.UtcNow, "not loaded");
            Environment.SetEnvironmentVariable(Connectivity.OfflineSetting, "1");
            try
            {
                await new SessionFeedViewModel().LoadSessions.ExecuteAsync();
            }
            finally
            {
                // Cleared in finally so later tests run online even when the load throws.
                Environment.SetEnvironmentVariable(Connectivity.OfflineSetting, null);
            }

            // Same notes in the same order: the offline load shows exactly what was saved locally.
            Assert.Equal(saved, Shown());
        }
    }
}
