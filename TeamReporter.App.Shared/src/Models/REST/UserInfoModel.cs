/*
 * A user's profile as a REST model: user name, first and last name, email, and a list of
 * OrganizationModel entries that each hold only an id.
 */
using System.Collections.Generic;

namespace TeamReporter.App.Shared.Models.REST
{
    public class UserInfoModel
    {
        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public List<OrganizationModel> Organizations { get; set; }
    }
}
