using System;
using System.Threading.Tasks;

namespace TeamReporter.App.Shared.Constants
{
    /// <summary>
    /// Every backend URI and browser link of the app. The host is never fixed in code: it is read
    /// from the TEAMREPORTER_BACKEND_URL setting when an organization's host is defined.
    /// </summary>
    public static class UriConstants
    {
        public const string BackendUrlSetting = "TEAMREPORTER_BACKEND_URL";

        /// <summary>
        /// Used only when the setting is absent: a backend on this machine.
        /// </summary>
        private const string DefaultBackendUrl = "http://localhost:5080";

        public static string Host { get; private set; } = ReadHostSetting();

        public const string S3ServiceUrlSetting = "TEAMREPORTER_S3_URL";

        /// <summary>
        /// The storage service the uploads go to instead of the regional one; null when the
        /// setting is absent.
        /// </summary>
        public static string S3ServiceUrl
        {
            get
            {
                var url = Environment.GetEnvironmentVariable(S3ServiceUrlSetting);
                return string.IsNullOrWhiteSpace(url) ? null : url.Trim();
            }
        }

        /// <summary>
        /// The organization the host was last defined for; callers fall back to it when a user has
        /// no organization of their own.
        /// </summary>
        public static string OrganizationId { get; private set; } = string.Empty;

        /// <summary>
        /// Sets the host for the organization's requests. Every URI below is built from it, so it
        /// runs before any request of a sign-in or password reset.
        /// </summary>
        public static Task DefineHost(string organizationId)
        {
            Host = ReadHostSetting();
            OrganizationId = organizationId ?? string.Empty;

            return Task.CompletedTask;
        }

        public static string GetReferer(string organizationId) => $"{Host}/{Uri.EscapeDataString(organizationId ?? string.Empty)}";

        public static string Authentication => $"{Host}/api/authentication";

        public static string GetUserById(string userId) => $"{Host}/api/users/{Uri.EscapeDataString(userId ?? string.Empty)}";

        public static string LookUpMaps => $"{Host}/api/lookupmaps";

        public static string Notifications => $"{Host}/api/notifications";

        public static string SendPasswordReset => $"{Host}/api/password/reset";

        public static string Logout => $"{Host}/api/logout";

        public static string UpdateUserProfile => $"{Host}/api/users/profile";

        public static string ChangeUserPassword => $"{Host}/api/users/password";

        public static string RequestCredentials => $"{Host}/api/files/credentials";

        public static string SessionImport => $"{Host}/api/sessions/import";

        public static string SessionUpload(string sessionId, string fileName) =>
            $"{Host}/api/sessions/{Uri.EscapeDataString(sessionId ?? string.Empty)}/files/{Uri.EscapeDataString(fileName ?? string.Empty)}";

        public static string SignUpPageLink => $"{Host}/signup";

        public static string TermsAndConditionsPageLink => $"{Host}/terms";

        public static string ContactUsPageLink => $"{Host}/contact";

        public static string FAQPageLink => $"{Host}/faq";

        public static string GetShocklinkUrl => $"{Host}/shocklink";

        private static string ReadHostSetting()
        {
            var url = Environment.GetEnvironmentVariable(BackendUrlSetting);

            return (string.IsNullOrWhiteSpace(url) ? DefaultBackendUrl : url.Trim()).TrimEnd('/');
        }
    }
}
