// Stand-in for Xamarin.Essentials.SecureStorage: this machine has no key store, so the values are kept
// in the "securestorage" section of essentials.json in the data folder (plain text, for a test machine).
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        const string Section = "securestorage";

        public static Task<string> GetAsync(string key) => Task.FromResult(JsonStore.Get<string>(Section, key, null));

        public static Task SetAsync(string key, string value)
        {
            JsonStore.Set(Section, key, value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => JsonStore.Remove(Section, key);

        public static void RemoveAll() => JsonStore.Clear(Section);
    }
}
