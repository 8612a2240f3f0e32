// Stand-in of Android.App.Application (Mono.Android): the one application context of the process.
using Android.Content;

namespace Android.App
{
    public class Application : Context
    {
        private static readonly Application Instance = new Application();

        public static Context Context => Instance;
    }
}
