/*
 * One entry of NotificationSettingsModel.NotificationType, pairing a Ref with its id.
 */
namespace TeamReporter.App.Shared.Models.REST
{
    public class NotificationTypeModel
    {
        public string Ref { get; set; }

        public string NotificationTypeId { get; set; }
    }
}
