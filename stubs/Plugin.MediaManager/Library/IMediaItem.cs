// Stand-in of MediaManager.Library.IMediaItem: a media file or address.
namespace MediaManager.Library
{
    public interface IMediaItem
    {
        string MediaUri { get; set; }
    }
}
