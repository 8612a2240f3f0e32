namespace TeamReporter.App.Shared.Constants
{
    /// <summary>
    /// Keys of Application.Current.Properties.
    /// </summary>
    public static class ApplicationProperties
    {
        public const string OrganizationIdKey = nameof(OrganizationIdKey);
    }
}
