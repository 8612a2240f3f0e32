/*
 * Drives SessionUploadingManager.Current.Upload against the fixture's backend with a freshly
 * copied recorded session. The cases are a full upload, a cancel right after the start, and
 * failures caused by a missing highlight video, whose alert is answered with Discard or Retry. A
 * successful upload is checked in the backend's data folder: the session's files folder, the file
 * list in its session.json and the stored S3 objects. The alert tests pump the headless loop by
 * hand through Wait while polling the screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Services;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Headless;
using Xunit;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator;

namespace TeamReporter.Tests.Feed
{
    [Collection("Feed")]
    public class SessionUploadTests
    {
        readonly FeedFixture fixture;

        public SessionUploadTests(FeedFixture fixture) => this.fixture = fixture;

        [Fact]
        public async Task UploadPutsBothVideosToS3ImportsTheSessionAndSendsItsSsjAndData()
        {
            // This copies both session videos into the app's data folder again, undoing any
            // earlier test that removed one.
            var session = fixture.RecordedSession();
            SessionRecordingManager.Selected = session;

            Assert.True(await SessionUploadingManager.Current.Upload(session, "Morning drill"));

            // The first displayed saved session is taken to be the one just uploaded.
            var feedItem = SessionStorageManager.Current.SavedSessionsForDisaplaying.First();
            Assert.Equal("Morning drill", feedItem.Notes);
            var files = Path.Combine(fixture.BackendData, "sessions", feedItem.SessionId, "files");
            // The backend keeps the SSJ file under the session's files folder, with the session id
            // of the feed item.
            var ssj = SsjFileWriter.FromJson(File.ReadAllText(Path.Combine(files, "ssjData.ssj")));
            Assert.Equal(feedItem.SessionId, ssj.SessionInfo.SessionId);
            Assert.Equal(8, ssj.Events.CompressionEvents.Count);
            Assert.Contains("\"CurrentSessionData\"", File.ReadAllText(Path.Combine(files, "sessionData")));
            // session.json sits one level above files, and its file names resolve to the objects
            // in the u-1001 bucket folder.
            var videos = JObject.Parse(File.ReadAllText(Path.Combine(files, "..", "session.json")))["FileNames"]
                .Select(f => Path.Combine(fixture.BackendData, "s3", "teamreporter-sessions", "u-1001", (string)f["Name"])).ToList();
            Assert.Equal(2, videos.Count);
            // Each stored video must be exactly as long as the source video, in bytes.
            Assert.All(videos, v => Assert.Equal(new FileInfo(Path.Combine(AppContext.BaseDirectory, "Feed", "Data", "session.mp4")).Length, new FileInfo(v).Length));
            Assert.False(feedItem.IsProccessing);
        }

        /// <summary>
        /// Each imported session is a folder under sessions, so the count changes only when an
        /// import happens.
        /// </summary>
        int Sessions() => Directory.GetDirectories(Path.Combine(fixture.BackendData, "sessions")).Length;

        [Fact]
        public async Task CancellingTheUploadStopsItBeforeTheSessionIsImported()
        {
            var session = fixture.RecordedSession();
            SessionRecordingManager.Selected = session;
            var before = Sessions();

            // The task is not awaited yet, so the cancel lands while the upload is still running.
            var upload = SessionUploadingManager.Current.Upload(session, "Cancelled");
            SessionUploadingManager.Current.CancelUploading();

            Assert.False(await upload);
            Assert.False(SessionUploadingManager.Current.IsUploading);
            // An unchanged count shows that the cancel stopped the upload before the import.
            Assert.Equal(before, Sessions());
        }

        [Fact]
        public void AFailedUploadOffersRetryAndDiscard()
        {
            var screen = new StringWriter();
            // The alert text is printed into this writer, and the loops below search it.
            HeadlessPlatform.Init(screen);
            var session = fixture.RecordedSession();
            SessionRecordingManager.Selected = session;
            // Without the highlight video the upload cannot finish, and the alert appears.
            File.Delete(Path.Combine(fixture.AppData, "files", session.CurrentSessionData.HighlightVideoFilePath));

            var upload = SessionUploadingManager.Current.Upload(session, "Fails");
            // Up to 500 rounds of idle work plus 10 ms each, so at least 5 s before giving up.
            for (var i = 0; i < 500 && !screen.ToString().Contains("[alert]"); i++)
                Wait();
            Assert.Contains("answer: Retry | Discard", screen.ToString());
            // A line typed while the alert is open answers it with that choice.
            HeadlessPlatform.Execute("Discard");
            for (var i = 0; i < 500 && !upload.IsCompleted; i++)
                Wait();

            Assert.False(upload.Result);
            Assert.False(SessionUploadingManager.Current.IsUploading);
        }

        [Fact]
        public void ARetriedUploadThatSucceedsLeavesNoPendingSession()
        {
            var screen = new StringWriter();
            HeadlessPlatform.Init(screen);
            var session = fixture.RecordedSession();
            SessionRecordingManager.Selected = session;
            var highlight = Path.Combine(fixture.AppData, "files", session.CurrentSessionData.HighlightVideoFilePath);
            // The file is moved rather than deleted, so it can be put back before Retry.
            File.Move(highlight, highlight + ".away");
            // This is set to true first, so reading false afterwards shows that the successful
            // retry cleared it. The default of true also fails the check if the key is removed.
            Preferences.Set(ApplicationPreferences.HasPendingSession, true);

            var upload = SessionUploadingManager.Current.Upload(session, "Retried");
            for (var i = 0; i < 500 && !screen.ToString().Contains("[alert]"); i++)
                Wait();
            File.Move(highlight + ".away", highlight);
            HeadlessPlatform.Execute("Retry");
            // This allows twice as many rounds as the failure case, because the retried upload has
            // to transfer everything.
            for (var i = 0; i < 1000 && !upload.IsCompleted; i++)
                Wait();

            Assert.True(upload.Result);
            Assert.False(Preferences.Get(ApplicationPreferences.HasPendingSession, true));
        }

        static void Wait()
        {
            // Queued platform work runs first, and the short sleep then lets the thread pool make
            // progress.
            HeadlessPlatform.RunUntilIdle();
            Thread.Sleep(10);
        }
    }
}
