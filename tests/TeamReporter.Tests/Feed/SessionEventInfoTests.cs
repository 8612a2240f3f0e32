/*
 * Opens the session event info page on the fixture's recorded session and reads its visible labels
 * after pressing its Events and Tips buttons.
 */
using System.IO;
using System.Linq;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Components.Development;
using TeamReporter.App.Shared.Views.Pages.Development;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Headless;
using Xunit;

namespace TeamReporter.Tests.Feed
{
    // The session event info page (its entry on the Debrief, "Debug info", is hidden) on the recorded session.
    [Collection("Feed")]
    public class SessionEventInfoTests
    {
        readonly FeedFixture fixture;

        public SessionEventInfoTests(FeedFixture fixture) => this.fixture = fixture;

        /// <summary>
        /// A label counts only if it and its direct parent are visible; a hidden grandparent does
        /// not exclude it.
        /// </summary>
        static string[] Texts(Element element) =>
            element.Descendants().OfType<Label>().Where(l => l.IsVisible && ((VisualElement)l.Parent).IsVisible).Select(l => l.Text).ToArray();

        [Fact]
        public void ThePageShowsTheSessionTimesPerformanceTipsAndEvents()
        {
            // The headless platform writes its screen into a discarded writer, since these checks
            // read the element tree.
            HeadlessPlatform.Init(TextWriter.Null);
            SessionRecordingManager.Selected = fixture.RecordedSession();
            var page = new SessionEventInfoPage(null);

            // Each button switches the page to a view, and that view's labels are what Texts
            // returns.
            page.FindByName<Button>("EventsButton").SendClicked();
            Assert.Contains("Video Start Time: 11:08:08", Texts(page));
            Assert.Contains("Session Duration: 8600", Texts(page));
            // 8 compressions, 2 ventilations, 1 compression inactivity, 1 shock.
            Assert.Equal(12, page.Descendants().OfType<EventCollectionView>().Single().EventList.Cast<object>().Count());

            page.FindByName<Button>("TipsButton").SendClicked();
            // Only the prefix is checked, because the performance level follows it.
            Assert.Contains(Texts(page), t => t.StartsWith("Performance level: "));
        }
    }
}
