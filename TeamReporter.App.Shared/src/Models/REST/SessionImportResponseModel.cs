/*
 * Carries the id of a session after the backend imports it.
 */
namespace TeamReporter.App.Shared.Models.REST
{
    public class SessionImportResponseModel
    {
        public string SessionId { get; set; }
    }
}
