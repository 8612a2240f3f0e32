namespace TeamReporter.App.Shared.ViewModels.TrainingSettingsModule
{
    public partial class TrainingSettingsViewModel
    {
        private void IncreaseTime()
        {
            ChangeTime(TrainingSessionTime + incrementTimeValue);
        }

        private void DecreaseTime()
        {
            ChangeTime(TrainingSessionTime - incrementTimeValue);
        }

        /// <summary>
        /// The chosen time is kept for the signed-in user only, since the key is the user name.
        /// </summary>
        private void ChangeTime(System.TimeSpan sessionTime)
        {
            InitializeSessionTime(sessionTime);

            if (Services.UserManager.Current.IsAuthenticated)
            {
                SaveSessionTimeToApplicationPreferences();
            }
        }
    }
}
