// Stand-in of Sharpnado.Shades.Initializer: the library's start-up call, which only switches its
// internal logger; this stand-in draws nothing and logs nothing, so there is nothing to set up.
namespace Sharpnado.Shades
{
    public static class Initializer
    {
        public static void Initialize(bool loggerEnable = false, string[] filter = null)
        {
        }
    }
}
