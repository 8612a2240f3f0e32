// Stand-in of MediaManager's notification manager: whether the playback notification and its
// navigation buttons are shown. No player of this stand-in posts a notification.
namespace MediaManager.Notifications
{
    public class NotificationManager
    {
        public bool Enabled { get; set; } = true;
        public bool ShowNavigationControls { get; set; } = true;
    }
}
