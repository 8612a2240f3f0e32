// Stand-in of Plugin.DeviceOrientation's implementation: the text screen has no orientation to
// lock, so a lock changes nothing.
using Plugin.DeviceOrientation.Abstractions;

namespace Plugin.DeviceOrientation
{
    public class DeviceOrientationImplementation
    {
        public void LockOrientation(DeviceOrientations orientation)
        {
        }
    }
}
