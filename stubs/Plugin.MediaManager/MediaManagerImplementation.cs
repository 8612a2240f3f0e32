// Stand-in of MediaManager's IMediaManager: its notification settings, its player and its frame extractor.
using MediaManager.Media;
using MediaManager.Notifications;
using MediaManager.Player;

namespace MediaManager
{
    public class MediaManagerImplementation
    {
        public NotificationManager Notification { get; } = new NotificationManager();
        public MediaPlayer MediaPlayer { get; } = new MediaPlayer();
        public MediaExtractor Extractor { get; } = new MediaExtractor();
    }
}
