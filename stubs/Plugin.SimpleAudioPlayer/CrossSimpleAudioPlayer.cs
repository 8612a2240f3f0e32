// Stand-in of Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer: makes a player per sound.
namespace Plugin.SimpleAudioPlayer
{
    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer CreateSimpleAudioPlayer() => new SimpleAudioPlayerImplementation();
    }
}
