// Stand-in for Xamarin.Essentials.Preferences: values kept in essentials.json in the data folder,
// one section per shared name.
namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static string Section(string sharedName) => "preferences:" + (sharedName ?? "default");

        public static string Get(string key, string defaultValue) => Get(key, defaultValue, null);

        public static string Get(string key, string defaultValue, string sharedName) => JsonStore.Get(Section(sharedName), key, defaultValue);

        public static bool Get(string key, bool defaultValue) => JsonStore.Get(Section(null), key, defaultValue);

        public static double Get(string key, double defaultValue) => JsonStore.Get(Section(null), key, defaultValue);

        public static void Set(string key, string value) => Set(key, value, null);

        public static void Set(string key, string value, string sharedName) => JsonStore.Set(Section(sharedName), key, value);

        public static void Set(string key, bool value) => JsonStore.Set(Section(null), key, value);

        public static void Set(string key, double value) => JsonStore.Set(Section(null), key, value);
    }
}
