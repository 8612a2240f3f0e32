// Stand-in of Plugin.DeviceOrientation.CrossDeviceOrientation: the one orientation service.
namespace Plugin.DeviceOrientation
{
    public static class CrossDeviceOrientation
    {
        public static DeviceOrientationImplementation Current { get; } = new DeviceOrientationImplementation();
    }
}
