// Stand-in for Xamarin.Essentials.DeviceDisplay: the headless platform's screen (Xamarin.Forms'
// Device.Info) in pixels. That screen never turns or resizes, so MainDisplayInfoChanged never fires.
using System;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static bool KeepScreenOn { get; set; }

        public static DisplayInfo MainDisplayInfo
        {
            get
            {
                var info = Device.Info;
                return info == null ? default : new DisplayInfo(info.PixelScreenSize.Width, info.PixelScreenSize.Height, info.ScalingFactor);
            }
        }

        public static event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;
    }
}
