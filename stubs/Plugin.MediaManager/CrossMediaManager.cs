// Stand-in of MediaManager.CrossMediaManager: the one media manager of the app.
namespace MediaManager
{
    public static class CrossMediaManager
    {
        public static MediaManagerImplementation Current { get; } = new MediaManagerImplementation();
    }
}
