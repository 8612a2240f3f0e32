// Stand-in of Plugin.DeviceOrientation's implementation: the screen has no sensor here, so its
// orientation is the one last locked; a change is announced to whoever shows the screen.
using System;
using Plugin.DeviceOrientation.Abstractions;

namespace Plugin.DeviceOrientation
{
    public class DeviceOrientationImplementation
    {
        public DeviceOrientations CurrentOrientation { get; private set; } = DeviceOrientations.Portrait;

        public event EventHandler<OrientationChangedEventArgs> OrientationChanged;

        public void LockOrientation(DeviceOrientations orientation)
        {
            if (CurrentOrientation == orientation)
                return;
            CurrentOrientation = orientation;
            OrientationChanged?.Invoke(this, new OrientationChangedEventArgs { Orientation = orientation });
        }
    }
}
