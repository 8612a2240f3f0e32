/*
 * Supplies three HTTP header names as static expression-bodied properties that return the same
 * literal on each access.
 */
namespace TeamReporter.App.Shared.Services
{
    public static class JsonClientHeaders
    {
        public static string AuthorizationHeader => "Authorization";
        public static string RefererHeader => "Referer";
        public static string TokenHeader => "token";
    }
}
