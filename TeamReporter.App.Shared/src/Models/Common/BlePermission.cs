using Xamarin.Essentials;

namespace TeamReporter.App.Shared.Models.Common
{
    /// <summary>
    /// The Bluetooth permission of the platform. Its check and request are the platform's: the
    /// platform registers this class, or a subclass naming its own Bluetooth permissions, in
    /// App.Container.
    /// </summary>
    public class BlePermission : Permissions.BasePlatformPermission
    {
    }
}
