// Stand-in of MediaManager.Library.MediaItem.
namespace MediaManager.Library
{
    public class MediaItem : IMediaItem
    {
        public MediaItem(string uri)
        {
            MediaUri = uri;
        }

        public string MediaUri { get; set; }
    }
}
