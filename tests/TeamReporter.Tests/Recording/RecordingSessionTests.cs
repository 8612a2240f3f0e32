using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace TeamReporter.Tests.Recording
{
    public class RecordingSessionTests
    {
        // The session file's 8.5 s of CPR: 8 compressions, 2 ventilations, an inactivity of 2 s, a shock;
        // the score and the episode come with the stop.
        [Fact]
        public void ARecordedSessionIsSavedAsTheLastSessionAndTheDebriefOpens()
        {
            using (var head = new ManikinHead(ManikinHead.SessionFile))
            {
                head.ConnectFromTheStart();
                head.StartRecording();
                var recording = head.Until("label \"0:01\"");
                Assert.Contains("tap \"Compressions\"", recording);
                Assert.Contains("tap \"Ventilations\"", recording);
                Assert.Contains("tap \"ShockLink\"", recording);
                // Like and dislike are the two images before the record button.
                var record = head.Number("tap \"ToggleButton\"");
                head.Type($"tap {record - 2}", $"tap {record - 1}", "wait 6", "tap ToggleButton");
                head.Until("== DebriefPage", 30);
                head.Quit();

                using (var saved = JsonDocument.Parse(File.ReadAllText(Path.Combine(head.FilesFolder, "last_session.json"))))
                {
                    var session = saved.RootElement.GetProperty("CurrentSessionData");
                    Assert.Equal(8, session.GetProperty("CompressionData").GetArrayLength());
                    Assert.Equal(2, session.GetProperty("VentilationData").GetArrayLength());
                    Assert.Equal(2, session.GetProperty("CompressionInactivityData")[0].GetProperty("InactivityDuration").GetInt64());
                    Assert.Equal(1, session.GetProperty("ShockData").GetArrayLength());
                    Assert.Equal(2, session.GetProperty("Bookmarks").EnumerateArray().Select(b => b.GetProperty("Type").GetInt32()).Distinct().Count());
                    Assert.Equal(62, session.GetProperty("Score").GetProperty("TotalScore").GetInt32());
                    Assert.Equal(10600, session.GetProperty("EpisodeDuration").GetProperty("LengthOfEpisode").GetInt64());
                    Assert.True(File.Exists(Path.Combine(head.FilesFolder, session.GetProperty("VideoFilePath").GetString())));
                }
            }
        }

        // Leaving the app while recording (the home button) and coming back pauses and resumes the manikin's
        // session and the camera: the pause is kept with the session and left out of the video.
        [Fact]
        public void LeavingTheAppPausesTheSessionAndTheRecordingAndComingBackResumesThem()
        {
            using (var head = new ManikinHead(ManikinHead.SessionFile))
            {
                head.ConnectFromTheStart();
                head.StartRecording();
                var clock = Stopwatch.StartNew();
                head.Type("background", "wait 4", "foreground", "wait 1", "tap ToggleButton");
                head.Until("== DebriefPage", 30);
                var recorded = clock.Elapsed.TotalSeconds;
                head.Quit();

                using (var saved = JsonDocument.Parse(File.ReadAllText(Path.Combine(head.FilesFolder, "last_session.json"))))
                {
                    var session = saved.RootElement.GetProperty("CurrentSessionData");
                    var pause = session.GetProperty("SessionPauses").EnumerateArray().Single();
                    Assert.InRange(pause.GetProperty("Duration").GetInt64(), 4000, 5000);
                    var duration = TestProcesses.Duration(Path.Combine(head.FilesFolder, session.GetProperty("VideoFilePath").GetString()));
                    Assert.True(duration < recorded - 3.5, $"{duration} s of {recorded} s");
                }
            }
        }

        [Fact]
        public void TheAedLinkRhythmButtonsSetTheRhythmOnTheManikin()
        {
            using (var head = new ManikinHead(ManikinHead.SessionFile))
            {
                head.ConnectFromTheStart();
                head.StartRecording();
                head.Type("tap Sinus", "wait 1");
                head.Quit();

                // The view model logs the rhythm once the manikin has taken it and it was read back.
                var log = File.ReadAllText(Path.Combine(head.DataFolder, "analytics.log"));
                Assert.Contains("NormalSinusRhythm", log);
            }
        }
    }
}
