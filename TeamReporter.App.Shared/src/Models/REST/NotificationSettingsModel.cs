using System.Collections.Generic;

namespace TeamReporter.App.Shared.Models.REST
{
    /// <summary>
    /// The backend's lookup lists of notification modes and types; Ref names an entry (e.g.
    /// "EMAIL", "SESSION").
    /// </summary>
    public class NotificationSettingsModel
    {
        public List<NotificationModeModel> NotificationMode { get; set; }

        public List<NotificationTypeModel> NotificationType { get; set; }
    }
}
