// Stand-in of MediaManager's media player. The app plays its videos through LibVLCSharp, never
// through this player, so nothing is ever playing here and Stop has nothing to stop.
using System.Threading.Tasks;

namespace MediaManager.Player
{
    public class MediaPlayer
    {
        public Task Stop() => Task.CompletedTask;
    }
}
