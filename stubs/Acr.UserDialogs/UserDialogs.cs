// Stand-in of Acr.UserDialogs.UserDialogs: confirm, alert and toast are shown through Xamarin.Forms'
// own alerts (Page.DisplayAlert) on the main page, so the platform's screen shows and answers them.
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        public async Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null)
        {
            var result = Show(config.Title, config.Message, config.OkText, config.CancelText);
            // As in the library, a cancelled token ends the wait with TaskCanceledException.
            var canceled = new TaskCompletionSource<bool>();
            using (cancelToken?.Register(() => canceled.TrySetCanceled()))
                return await await Task.WhenAny(result, canceled.Task);
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            return Show(title, message, null, okText ?? "Ok");
        }

        public void Toast(string title, TimeSpan? dismissTimer = null)
        {
            // A toast waits for nobody: the alert is shown and its answer is not awaited.
            Show(null, title, null, "Ok");
        }

        private static Task<bool> Show(string title, string message, string accept, string cancel)
        {
            var answer = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var page = Application.Current.MainPage;
                    if (accept == null)
                    {
                        await page.DisplayAlert(title, message, cancel);
                        answer.TrySetResult(false);
                    }
                    else
                        answer.TrySetResult(await page.DisplayAlert(title, message, accept, cancel));
                }
                catch (Exception e)
                {
                    answer.TrySetException(e);
                }
            });
            return answer.Task;
        }
    }
}
