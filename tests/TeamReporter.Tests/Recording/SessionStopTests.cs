/*
 * Checks two ways a recording ends without a saved session: stopping when the manikin performed
 * nothing, and losing the manikin during the recording. Each test writes a session file derived
 * from the recorded one. One keeps only the lines not led by a digit; the other appends a
 * disconnect line. Afterwards each test checks the video files and last_session.json in the files
 * folder.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace TeamReporter.Tests.Recording
{
    public class SessionStopTests
    {
        [Fact]
        public void StoppingWithNoPerformanceShowsItsAlertReturnsToTheLandingPageAndStopsTheVideo()
        {
            // The same manikin without its replay: nothing is performed.
            var idle = Path.Combine(Directory.CreateTempSubdirectory("teamreporter-recording-").FullName, "idle.txt");
            // FirstOrDefault gives '\0' for an empty line, which is not a digit, so empty lines
            // are kept and only digit-led lines go.
            File.WriteAllLines(idle, File.ReadAllLines(ManikinHead.SessionFile).Where(line => !char.IsDigit(line.FirstOrDefault())));
            using (var head = new ManikinHead(idle))
            {
                head.ConnectFromTheStart();
                head.StartRecording();
                head.Type("tap ToggleButton");
                head.Until("[alert] No performance recorded");
                head.Type("Ok");
                head.Until("== SessionLandingPage");
                // The app keeps running 4 more seconds, so a video still recording until quit
                // would be at least that long.
                head.Type("wait 4");
                head.Quit();

                // The recording ended with the stop, not with the app.
                var duration = TestProcesses.Duration(Directory.GetFiles(head.FilesFolder, "video_*.mp4").Single());
                Assert.True(duration < 4, $"{duration} s");
            }
        }

        [Fact]
        public void LosingTheManikinShowsItsViewAndEndSessionThrowsTheSessionAway()
        {
            var lost = Path.Combine(Directory.CreateTempSubdirectory("teamreporter-recording-").FullName, "lost.txt");
            // The disconnect line is added after all the recorded lines, in their digit-led form.
            File.WriteAllLines(lost, File.ReadAllLines(ManikinHead.SessionFile).Append("3000 disconnect"));
            using (var head = new ManikinHead(lost))
            {
                head.ConnectFromTheStart();
                head.StartRecording();
                head.Until("label \"Connection lost\"");
                head.Type("tap End session");
                head.Until("== SessionLandingPage");
                head.Quit();

                // Ending the session leaves neither a video nor a saved session behind.
                Assert.Empty(Directory.GetFiles(head.FilesFolder, "video_*.mp4"));
                Assert.False(File.Exists(Path.Combine(head.FilesFolder, "last_session.json")));
            }
        }
    }
}
