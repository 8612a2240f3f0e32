/*
 * One entry of NotificationSettingsModel.NotificationMode, pairing a Ref with its id.
 */
namespace TeamReporter.App.Shared.Models.REST
{
    public class NotificationModeModel
    {
        public string Ref { get; set; }

        public string NotificationModeId { get; set; }
    }
}
