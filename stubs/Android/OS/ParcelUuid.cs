// Stand-in of Android.OS.ParcelUuid (Mono.Android): a UUID as carried in advertisements.
using Java.Util;

namespace Android.OS
{
    public sealed class ParcelUuid : Java.Lang.Object
    {
        public ParcelUuid(UUID uuid)
        {
            Uuid = uuid;
        }

        public UUID Uuid { get; }

        public override string ToString() => Uuid?.ToString();
    }
}
