// Stand-in of Plugin.DeviceOrientation.Abstractions.OrientationChangedEventArgs.
using System;

namespace Plugin.DeviceOrientation.Abstractions
{
    public class OrientationChangedEventArgs : EventArgs
    {
        public DeviceOrientations Orientation { get; set; }
    }
}
