// Stand-in of Xamarin.CommunityToolkit.Helpers.XCT: the toolkit's platform initialisation.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Converters")]

namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        /// <summary>
        /// The real call sets up the Android and iOS theming; this platform has none, so there is
        /// nothing to set up.
        /// </summary>
        public static void Init()
        {
        }
    }
}
