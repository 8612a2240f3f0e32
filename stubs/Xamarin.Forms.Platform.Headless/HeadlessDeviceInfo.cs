// Stand-in for a Xamarin.Forms platform's Device.Info: a portrait phone screen of 400 x 800 units at
// scale 2.5 (1000 x 2000 pixels).
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Headless
{
    sealed class HeadlessDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(ScaledScreenSize.Width * ScalingFactor, ScaledScreenSize.Height * ScalingFactor);

        public override Size ScaledScreenSize => new Size(400, 800);

        public override double ScalingFactor => 2.5;
    }
}
