// Stand-in for a Xamarin.Forms platform's system resources (Application.SystemResources): the text
// screen has no system styles, and the app uses none (no Device.Styles keys).
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Headless
{
    sealed class HeadlessSystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
