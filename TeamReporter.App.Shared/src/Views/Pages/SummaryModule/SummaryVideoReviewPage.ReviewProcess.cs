/*
 * Prepares LibVLC playback of a recorded session video for review, hooking player events to the
 * page's handlers, picking either the given path or the current session's stored file, and sizing
 * the seek bar to the saved session length.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using FFImageLoading.Forms;
using LibVLCSharp.Shared;
using LibVLCSharp.Forms.Shared;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Models;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.ViewModels.SummaryModule;
using TeamReporter.App.Shared.Views.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages.SummaryModule
{
    public partial class SummaryVideoReviewPage : BaseContentPage<SummaryVideoReviewViewModel>
    {
/// <summary>
/// An empty videoPath means the selected session's own recording is played; any other value is used
/// directly as the media URI.
/// </summary>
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
                // Reaching the end of the video runs the same handler as an explicit stop.
                this.mediaPlayer.EndReached += MediaPlayer_Stopped;
                ViewModel.IsOverlayVisible = true;

                if (string.IsNullOrEmpty(videoPath))
                {
                    // The session data holds a path that the storage service turns into a full
                    // local file path before it becomes a URI.
                    var storagePath = App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(SessionRecordingManager.Selected.CurrentSessionData.VideoFilePath);
                    this.sessionVideoItem = new Media(libVLC, new Uri(storagePath));
                }
                else
                {
                    this.sessionVideoItem = new Media(libVLC, new Uri(videoPath));
                }
                this.mediaPlayer.Media = this.sessionVideoItem;

                // The seek bar range comes from the saved session time in seconds, not from the
                // media itself; a saved time of 2:30 gives a maximum of 150.
                this.SeekBarControl.Maximum = SessionRecordingManager.Selected.SavedSessionTime.TotalSeconds;
            }
            finally
            {
                // Runs even when setup throws, so the loading state is always cleared.
                IsLoading = false;
            }
        }
    }
}
