/*
 * Runs the head in its own process against a simulated manikin taken from a session file, and
 * follows the connection flow by text on its screen. Opening the Train tab without a manikin shows
 * an alert; Connect opens the connection page, which searches and connects. It then either
 * continues to the training tab or shows an error with Try again. The variants of the session file
 * are an empty path, a file trimmed to the name, address and advertisement lines, and the outdated
 * manikin with or without its firmware lines.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace TeamReporter.Tests.Recording
{
    public class ConnectionTests
    {
        /// <summary>
        /// The outdated manikin's session file is read from Recording/Data next to the test
        /// assembly.
        /// </summary>
        static readonly string OutdatedManikin = Path.Combine(System.AppContext.BaseDirectory, "Recording", "Data", "outdated-manikin.txt");

        [Fact]
        public void TrainConnectsTheNearestManikinThenOpensTheTrainingTab()
        {
            // Disposing kills the process if it still runs; Quit itself requires a clean exit with
            // code 0.
            using (var head = new ManikinHead(ManikinHead.SessionFile))
            {
                head.Type(ManikinHead.ToTraining);
                head.Until("[alert] No manikin connected");
                head.Type("Connect");
                // Until returns everything printed since the previous match, not only up to the
                // text, so the label may be anywhere in that stretch.
                Assert.Contains("label \"Searching for manikin...\"", head.Until("== ConnectionPage"));
                // This stretch starts after the ConnectionPage heading, so no update message may
                // appear between that heading and "Connected".
                Assert.DoesNotContain("Updating firmware...", head.Until("label \"Connected\""));
                head.Type("tap Continue");

                Assert.Contains("== SessionLandingPage", head.Until("label \"Training session\""));
                head.Quit();
            }
        }

        [Fact]
        public void WithNoManikinInRangeThePageSaysSoAndTryAgainSearchesAgain()
        {
            // With an empty session path, the search ends in the "No manikin was found" label.
            using (var head = new ManikinHead(string.Empty))
            {
                head.Type(ManikinHead.ToTraining);
                head.Until("[alert] No manikin connected");
                head.Type("Connect");
                // The text stops before the closing quote, because the label goes on past this
                // sentence.
                head.Until("label \"No manikin was found.");
                head.Type("tap Try again");
                head.Until("label \"Searching for manikin...\"");
                head.Type("tap BackButton");

                head.Until("== SessionLandingPage");
                head.Quit();
            }
        }

        [Fact]
        public void AManikinThatServesNothingAfterConnectingShowsTheConnectionError()
        {
            // The same manikin's name, address and advertisement, with none of its services.
            var bare = Path.Combine(Directory.CreateTempSubdirectory("teamreporter-recording-").FullName, "bare.txt");
            File.WriteAllLines(bare, File.ReadAllLines(ManikinHead.SessionFile).Where(line => line.StartsWith("name") || line.StartsWith("address") || line.StartsWith("advertise")));
            using (var head = new ManikinHead(bare))
            {
                head.Type(ManikinHead.ToTraining);
                head.Until("[alert] No manikin connected");
                head.Type("Connect");

                // Without its services, connecting fails, and the error page offers Try again.
                Assert.Contains("button \"Try again\"", head.Until("label \"The manikin could not be connected."));
                head.Quit();
            }
        }

        [Fact]
        public void AnOutdatedManikinIsUpdatedWithThePackageTheAppCarriesAndComesBackWithItsVersion()
        {
            using (var head = new ManikinHead(OutdatedManikin))
            {
                head.Type(ManikinHead.ToTraining);
                head.Until("[alert] No manikin connected");
                head.Type("Connect");
                head.Until("label \"Updating firmware...\"");
                // Given 30 s instead of the default 20, since the update runs before the manikin
                // is connected.
                head.Until("label \"Connected\"", 30);
                // After Continue, the top bar's manikin button opens the manikin page, where the
                // version after the update is read.
                head.Type("tap Continue", "tap TopBarManikinButton");

                Assert.Contains("label \"2.5.0\"", head.Until("button \"Disconnect manikin\""));
                head.Quit();
            }
        }

        [Fact]
        public void AFailedUpdateOffersTryAgainWhichRunsTheUpdateAgain()
        {
            // The outdated manikin without the values of a new firmware: it takes no package.
            var refusing = Path.Combine(Directory.CreateTempSubdirectory("teamreporter-recording-").FullName, "refusing.txt");
            File.WriteAllLines(refusing, File.ReadAllLines(OutdatedManikin).Where(line => !line.StartsWith("firmware")));
            using (var head = new ManikinHead(refusing))
            {
                head.Type(ManikinHead.ToTraining);
                head.Until("[alert] No manikin connected");
                head.Type("Connect");
                // The retry below runs the update again from the same file, so it fails the same
                // way.
                head.Until("label \"The firmware update failed.\"", 30);
                head.Type("tap Try again");
                head.Until("label \"Updating firmware...\"");

                Assert.Contains("button \"Try again\"", head.Until("label \"The firmware update failed.\""));
                head.Quit();
            }
        }
    }
}
