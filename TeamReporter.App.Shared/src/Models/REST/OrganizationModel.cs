/*
 * One organization of a user, as listed in UserInfoModel.Organizations.
 */
namespace TeamReporter.App.Shared.Models.REST
{
    public class OrganizationModel
    {
        public string OrganizationId { get; set; }
    }
}
