using System;
using System.Threading.Tasks;
using Autofac;
using FFImageLoading.Forms;
using LibVLCSharp.Shared;
using LibVLCSharp.Forms.Shared;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.DataLayer;
using TeamReporter.App.Shared.Models;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.ViewModels.SummaryModule;
using TeamReporter.App.Shared.Views.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Zalrevel.Ble.Enums;
using Zalrevel.Ble.Models;

namespace TeamReporter.App.Shared.Views.Pages.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummaryVideoReviewPage : BaseContentPage<SummaryVideoReviewViewModel>
    {
[AsyncErrorHandler]
        private async Task StartReviewProcess(string videoPath = "")
        {
            try
            {
                IsLoading = true;

                this.libVLC = new LibVLCSharp.Shared.LibVLC();
                this.mediaPlayer = new MediaPlayer(libVLC)
                {
                    Volume = 75
                };

                this.VideoPlayer.MediaPlayer = this.mediaPlayer;
                this.mediaPlayer.TimeChanged += Video_TimeChanged;
                this.mediaPlayer.Paused += MediaPlayer_Paused;
                this.mediaPlayer.Stopped += MediaPlayer_Stopped;
                this.mediaPlayer.Playing += MediaPlayer_Playing;
                // Reaching the end is handled the same way as an explicit stop.
                this.mediaPlayer.EndReached += MediaPlayer_Stopped;
                ViewModel.IsOverlayVisible = true;

                // With no path given, the stored video of the selected session is loaded instead.
                if (string.IsNullOrEmpty(videoPath))
                {
                    var storagePath = App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(SessionRecordingManager.Selected.CurrentSessionData.VideoFilePath);
                    this.sessionVideoItem = new Media(libVLC, new Uri(storagePath));
                }
                else
                {
                    this.sessionVideoItem = new Media(libVLC, new Uri(videoPath));
                }
                this.mediaPlayer.Media = this.sessionVideoItem;

                // The seek bar's range comes from the saved session time, not the media's own
                // length, so both should agree.
                this.SeekBarControl.Maximum = SessionRecordingManager.Selected.SavedSessionTime.TotalSeconds;
            }
            finally
            {
                // The loading flag is cleared even when setup throws.
                IsLoading = false;
            }
        }

        private async void Video_TimeChanged(object sender, MediaPlayerTimeChangedEventArgs e)
        {
            await ChangeTimerPosition(TimeSpan.FromMilliseconds(e.Time).TotalSeconds);
        }

        private async Task ChangeTimerPosition(double time)
        {
            // TimeChanged is raised off the UI thread, so slider and label updates are marshalled
            // to the main thread.
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                this.SeekBarControl.Value = time;
                // Forty units of the container's width are kept out of the travel range of the
                // time label.
                var translation = this.SeekBarContainer.Width - 40;
                // Value divided by Maximum is the playback fraction; times the usable width it
                // gives the label's offset, e.g. 30 s of a 120 s session on a 340-wide track moves
                // it 75 units.
                var position = (this.SeekBarControl.Value / this.SeekBarControl.Maximum) * translation;
                this.Timer.TranslateTo(position, this.Timer.Y, 30);
            });
        }
    }
}
