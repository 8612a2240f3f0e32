/*
 * Declares async profile operations: reading info, renaming and changing the password each resolve
 * to a UserInfoModel, while sending feedback to recipients returns no result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TeamReporter.App.Shared.Models.REST;

namespace TeamReporter.App.Shared.Services
{
    public interface IProfileService
    {
        Task<UserInfoModel> GetProfileInfo();
        Task<UserInfoModel> ChangeName(string firstName, string lastName);
        Task<UserInfoModel> ChangePassword(string oldPassword, string newPassword);
        Task SendFeedback(string subject, string body, List<string> recipients);
    }
}
