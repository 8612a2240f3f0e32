// Stand-in of LibVLCSharp.Forms.Shared.VideoView: the view that shows a LibVLCSharp MediaPlayer.
// There is no window here, so the player is only held; it takes the sound as samples, as the phone's
// speaker would, and playback itself (time, state, end) is LibVLCSharp's.
using LibVLCSharp.Shared;
using Xamarin.Forms;

namespace LibVLCSharp.Forms.Shared
{
    public class VideoView : View
    {
        public static readonly BindableProperty MediaPlayerProperty = BindableProperty.Create(nameof(MediaPlayer), typeof(MediaPlayer), typeof(VideoView),
            propertyChanged: (b, o, n) => ((VideoView)b).Attach((MediaPlayer)n));

        // Kept here so the native side never calls a collected delegate.
        private readonly MediaPlayer.LibVLCAudioPlayCb playSamples = (data, samples, count, pts) => { };

        public MediaPlayer MediaPlayer
        {
            get => (MediaPlayer)GetValue(MediaPlayerProperty);
            set => SetValue(MediaPlayerProperty, value);
        }

        private void Attach(MediaPlayer player)
        {
            if (player == null)
                return;

            player.SetAudioFormat("S16N", 44100, 2);
            player.SetAudioCallbacks(playSamples, null, null, null, null);
        }
    }
}
