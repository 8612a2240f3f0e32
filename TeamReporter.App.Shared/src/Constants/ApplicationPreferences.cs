namespace TeamReporter.App.Shared.Constants
{
    /// <summary>
    /// Keys of the values kept in Preferences and SecureStorage, and of Application.Properties
    /// entries that must outlive a page.
    /// </summary>
    public static class ApplicationPreferences
    {
        public const string IsFirstLaunch = nameof(IsFirstLaunch);

        public const string NeedReloginOnInternetAvailable = nameof(NeedReloginOnInternetAvailable);

        public const string HasPendingSession = nameof(HasPendingSession);

        public const string AppAnalyticSerialNumber = nameof(AppAnalyticSerialNumber);

        public const string EmailSecureStorageKey = nameof(EmailSecureStorageKey);

        public const string PasswordSecureStorageKey = nameof(PasswordSecureStorageKey);

        public const string OrganizationIdSecureStorageKey = nameof(OrganizationIdSecureStorageKey);

        public const string ShockLinkButtonsOrderKey = nameof(ShockLinkButtonsOrderKey);

        public const string ShouldReopenConnectionPage = nameof(ShouldReopenConnectionPage);

        /// <summary>
        /// The chosen training time is kept per user.
        /// </summary>
        public static string SessionTimeSecureStorageKey(string userName) => $"{userName}_SessionTime";
    }
}
