// Stand-in of Plugin.SimpleAudioPlayer.ISimpleAudioPlayer: load a sound, play it, stop it.
using System;
using System.IO;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer : IDisposable
    {
        bool Load(Stream audioStream);
        void Play();
        void Stop();
    }
}
