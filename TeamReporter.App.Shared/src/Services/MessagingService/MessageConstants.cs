/*
 * Holds string message names, where each constant's value equals its own identifier through
 * nameof.
 */
namespace TeamReporter.App.Shared.Services.MessagingService
{
    public static class MessageConstants
    {
        public const string NotInternetConnection = nameof(NotInternetConnection);
    }
}
