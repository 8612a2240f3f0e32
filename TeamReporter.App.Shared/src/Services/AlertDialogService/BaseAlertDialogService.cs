/*
 * Shows confirm, alert and toast dialogs through the shared Acr.UserDialogs instance.
 * RemoveAlertAsync builds on ConfirmAsync with fixed localized button texts, and each call hands
 * the library's task straight back to the caller.
 */
using Acr.UserDialogs;
using System.Threading.Tasks;
using System.Threading;
using TeamReporter.App.Shared.Localization.SummaryModule;

namespace TeamReporter.App.Shared.Services.AlertDialogService
{
    public class BaseAlertDialogService : IAlertDialogService
    {
        public Task<bool> ConfirmAsync(string title, string message, string accept, string cancel, 
            CancellationToken? cancellationToken = default(CancellationToken?))
        {
            var data = new ConfirmConfig()
            {
                Title = title,
                Message = message,
                OkText = accept,
                CancelText = cancel
            };

            // The returned task completes with true when the OK button is chosen and with false
            // when the dialog is cancelled.
            return UserDialogs.Instance.ConfirmAsync(data, cancellationToken);
        }

        public virtual Task<bool> RemoveAlertAsync(string title, string message, CancellationToken? cancellationToken = default(CancellationToken?))
        {
            return ConfirmAsync(title, message, SummaryResource.DeleteSessionAcceptButtonText, SummaryResource.DeleteSessionCancelButtonText, cancellationToken);
        }

        public Task AlertAsync(string title, string message, string accept)
        {
            // The library takes the message before the title, so the arguments are passed in a
            // different order than this method receives them.
            return UserDialogs.Instance.AlertAsync(message, title, accept);
        }

        public void Toast(string message)
        {
            UserDialogs.Instance.Toast(message);
        }
    }
}
