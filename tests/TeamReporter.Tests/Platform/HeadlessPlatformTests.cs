/*
 * Drives Xamarin.Forms pages through the headless platform as a user would. Init sends the
 * platform's printed screen to a StringWriter, RunUntilIdle lets the app show and print its page,
 * and Execute runs a typed command. The first test goes from a tap through a bound command to a
 * push, then back again. The second test prints a display alert as text and answers its pending
 * task with the typed button.
 */
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Headless;
using Xunit;

namespace TeamReporter.Tests.Platform
{
    [Collection("Xamarin.Forms")]
    public class HeadlessPlatformTests
    {
        [Fact]
        public void TapRunsTheBoundCommandWhichPushesAPageAndBackPopsIt()
        {
            var screen = new StringWriter();
            HeadlessPlatform.Init(screen);
            var page = new NavigationTestPage();
            var navigationPage = new NavigationPage(page);
            // The view model gets the page's Navigation, so its NextCommand pushes onto
            // navigationPage's stack.
            page.BindingContext = new NavigationTestViewModel(page.Navigation);
            var app = new Application { MainPage = navigationPage };

            HeadlessPlatform.RunUntilIdle();
            // Replace("\r", "") makes the expected "\n" breaks match whatever newline the
            // StringWriter wrote; items are numbered in the order they are printed.
            Assert.Contains("== NavigationTestPage \"Start\"\n  1. label \"Hello trainee\"\n  2. button \"Next\"", screen.ToString().Replace("\r", ""));

            // The button is named by its text, "Next".
            HeadlessPlatform.Execute("tap Next");
            Assert.Contains("== ContentPage \"Second\"\n  1. label \"Pushed\"", screen.ToString().Replace("\r", ""));
            Assert.Equal(2, navigationPage.Navigation.NavigationStack.Count);

            // The screen is cleared so StartsWith checks only what "back" printed: the start page
            // again, with one page left on the stack.
            screen.GetStringBuilder().Clear();
            HeadlessPlatform.Execute("back");
            Assert.StartsWith("== NavigationTestPage \"Start\"", screen.ToString());
            Assert.Single(navigationPage.Navigation.NavigationStack);
        }

        [Fact]
        public void AnAlertIsPrintedAndTheTypedButtonIsItsAnswer()
        {
            var screen = new StringWriter();
            HeadlessPlatform.Init(screen);
            var page = new ContentPage { Title = "Session" };
            var app = new Application { MainPage = page };
            HeadlessPlatform.RunUntilIdle();

            // The task stays pending until a button is typed in.
            Task<bool> answer = page.DisplayAlert("Discard session?", "The recording is lost.", "Discard", "Keep");
            HeadlessPlatform.RunUntilIdle();
            Assert.Contains("[alert] Discard session?\n  The recording is lost.\n  answer: Discard | Keep", screen.ToString().Replace("\r", ""));
            Assert.False(answer.IsCompleted);

            // Typing a button's text alone answers the alert; "Keep" is the cancel button, so the
            // result is false.
            HeadlessPlatform.Execute("Keep");
            Assert.True(answer.IsCompleted);
#pragma warning disable xUnit1031 // the answer is complete: the task does not block
            Assert.False(answer.Result);
#pragma warning restore xUnit1031
        }
    }
}
