// Stand-in of Plugin.SimpleAudioPlayer's player: Load keeps the sound's bytes, Play plays them
// from the start through a LibVLCSharp MediaPlayer (libvlc picks the audio output), Stop stops it.
using System.IO;
using LibVLCSharp.Shared;

namespace Plugin.SimpleAudioPlayer
{
    public class SimpleAudioPlayerImplementation : ISimpleAudioPlayer
    {
        private static LibVLC libVLC;
        private byte[] sound;
        private MediaPlayer player;
        private Media media;

        public bool Load(Stream audioStream)
        {
            if (audioStream == null)
                return false;
            using (var copy = new MemoryStream())
            {
                audioStream.CopyTo(copy);
                sound = copy.ToArray();
            }
            return true;
        }

        public void Play()
        {
            if (sound == null)
                return;
            if (libVLC == null)
            {
                Core.Initialize();
                libVLC = new LibVLC("--no-video");
            }
            player ??= new MediaPlayer(libVLC);
            player.Stop();
            // The media (and the stream it reads) is kept until the next Play, while libvlc reads it.
            media?.Dispose();
            media = new Media(libVLC, new StreamMediaInput(new MemoryStream(sound)));
            player.Play(media);
        }

        public void Stop() => player?.Stop();

        public void Dispose()
        {
            player?.Dispose();
            media?.Dispose();
        }
    }
}
