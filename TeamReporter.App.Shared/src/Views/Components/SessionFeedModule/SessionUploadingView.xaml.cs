/*
 * Lets the user discard a session upload that is in progress. On tap it asks for confirmation,
 * tells the user if the upload has already finished, and otherwise cancels it through the shared
 * upload manager.
 */
using Autofac;
using System;
using System.Threading.Tasks;
using TeamReporter.App.Shared.Localization.SessionFeedModule;
using TeamReporter.App.Shared.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SessionFeedModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionUploadingView : ContentView
    {
        readonly IAlertDialogService alertDialogService;

        public SessionUploadingView()
        {
            alertDialogService = App.Container.Resolve<IAlertDialogService>();

            InitializeComponent();
        }

        async void Discard_Tapped(object sender, EventArgs e)
        {
            try
            {
                // A false result means the user declined, so the upload is left running.
                var userConfirmation = await alertDialogService.RemoveAlertAsync(SessionFeedResource.DiscardUploadingAlertTitle, SessionFeedResource.DiscardUploadingAlertDescription);
                if (!userConfirmation)
                    return;

                // The check comes after the dialog because the upload can finish while the user is
                // still deciding.
                if (!SessionUploadingManager.Current.IsUploading)
                {
                    await alertDialogService.AlertAsync(SessionFeedResource.DiscradSessionUploadingAlreadyUploadedMessage, string.Empty, "OK");
                    return;
                }
                
                // Any TaskCanceledException is swallowed below, since an exception escaping an
                // async void handler would not reach any caller.
                SessionUploadingManager.Current.CancelUploading();
            }
            catch (TaskCanceledException)
            {
            }            
        }
    }
}
