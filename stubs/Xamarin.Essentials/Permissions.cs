// Stand-in for Xamarin.Essentials.Permissions: this machine asks nobody, every permission is granted.
// The app's own permissions (BlePermission) derive from BasePlatformPermission.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Permissions
    {
        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();

            public abstract Task<PermissionStatus> RequestAsync();
        }

        public class BasePlatformPermission : BasePermission
        {
            /// <summary>
            /// Granted without asking; on a phone the status comes from the system and RequestAsync
            /// may prompt the user.
            /// </summary>
            public override Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);

            public override Task<PermissionStatus> RequestAsync() => Task.FromResult(PermissionStatus.Granted);
        }

        public class Camera : BasePlatformPermission { }

        public class Microphone : BasePlatformPermission { }

        public class Photos : BasePlatformPermission { }

        public class StorageRead : BasePlatformPermission { }

        public class StorageWrite : BasePlatformPermission { }

        public class LocationWhenInUse : BasePlatformPermission { }

        public class LocationAlways : BasePlatformPermission { }
    }
}
