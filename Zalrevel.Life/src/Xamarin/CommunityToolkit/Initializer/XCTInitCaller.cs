using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    /* Call this class's CallInit method from your Android app's MainApplication class for proper theming */
    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            // Called from the Android MainApplication so toolkit theming is set up before use.
            XCT.Init();
        }
    }
}
