// Stand-in of Plugin.DeviceOrientation.Abstractions.DeviceOrientations: the screen orientations.
namespace Plugin.DeviceOrientation.Abstractions
{
    public enum DeviceOrientations
    {
        Undefined,
        Landscape,
        Portrait,
        LandscapeFlipped,
        PortraitFlipped
    }
}
