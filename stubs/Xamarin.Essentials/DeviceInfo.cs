// Stand-in for Xamarin.Essentials.DeviceInfo: describes this Linux machine.
using System;
using System.Runtime.InteropServices;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Linux;

        public static Version Version => Environment.OSVersion.Version;

        /// <summary>
        /// CPU architecture here; Xamarin.Essentials gives the device model.
        /// </summary>
        public static string Model => RuntimeInformation.OSArchitecture.ToString();

        public static string Name => Environment.MachineName;

        public static string Manufacturer => RuntimeInformation.OSDescription;
    }
}
