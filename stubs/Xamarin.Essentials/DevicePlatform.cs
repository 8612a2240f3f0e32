// Stand-in for Xamarin.Essentials.DevicePlatform: Android (which the code compares with) and this
// machine's platform.
using System;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;

        DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        /// <summary>
        /// Xamarin.Essentials has no Linux platform; it offers iOS, UWP, Create(string) and more.
        /// </summary>
        internal static DevicePlatform Linux { get; } = new DevicePlatform("Linux");

        public bool Equals(DevicePlatform other) => name == other.name;

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => name?.GetHashCode() ?? 0;

        public override string ToString() => name ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }
}
