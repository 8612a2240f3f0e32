using System.Windows.Input;
using Xamarin.Forms;

namespace TeamReporter.Tests.Platform
{
    // The view model of NavigationTestPage: its command pushes a second page.
    public class NavigationTestViewModel
    {
        public NavigationTestViewModel(INavigation navigation)
        {
            NextCommand = new Command(() => navigation.PushAsync(new ContentPage { Title = "Second", Content = new Label { Text = "Pushed" } }));
        }

        public string Greeting => "Hello trainee";

        public ICommand NextCommand { get; }
    }
}
