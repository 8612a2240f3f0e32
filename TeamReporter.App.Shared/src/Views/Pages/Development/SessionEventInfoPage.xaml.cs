/*
 * Builds a development page from its compiled XAML, then passes the session it was opened with to
 * its view model.
 */
namespace TeamReporter.App.Shared.Views.Pages.Development
{
    #region Imports

    using Xamarin.Essentials;
    using Xamarin.Forms.Xaml;
    using ViewModels.Development;
    using Models.SessionFeedModule;

    #endregion

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionEventInfoPage
    {
        public SessionEventInfoPage(LoadedSessionModel selectedSession)
        {
            InitializeComponent();

            // Assigned after InitializeComponent, so the XAML layout is loaded first.
            ViewModel.SelectedSession = selectedSession;
        }
    }
}
