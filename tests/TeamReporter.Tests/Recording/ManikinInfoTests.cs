/*
 * Connects to the recorded session's manikin and opens its page from the top bar. It checks the
 * labels printed for the manikin, then confirms the disconnect alert. Leaving the Train tab and
 * coming back then shows the no-manikin alert again.
 */
using Xunit;

namespace TeamReporter.Tests.Recording
{
    public class ManikinInfoTests
    {
        [Fact]
        public void TheManikinPageShowsTheManikinAndDisconnectsItAfterTheConfirm()
        {
            using (var head = new ManikinHead(ManikinHead.SessionFile))
            {
                head.ConnectFromTheStart();
                head.Type("tap TopBarManikinButton");
                var page = head.Until("button \"Disconnect manikin\"");

                Assert.Contains("tap \"Resusci Anne QCPR\"", page);
                Assert.Contains("label \"RA12345678\"", page);
                Assert.Contains("label \"ResusciAnneMk2\"", page);
                Assert.Contains("label \"2.5.0\"", page);
                Assert.Contains("label \"AED skin\"", page);

                head.Type("tap Disconnect manikin");
                head.Until("[alert] Disconnect manikin");
                head.Type("Disconnect");
                head.Until("== SessionLandingPage");
                // Going to Feed and back re-enters the Train tab, which then alerts because
                // nothing is connected.
                head.Type("tap Feed", "tap Train");
                head.Until("[alert] No manikin connected");
                head.Quit();
            }
        }
    }
}
