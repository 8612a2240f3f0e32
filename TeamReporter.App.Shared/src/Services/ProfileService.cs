using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Models.REST;
using System.Web;
using Xamarin.Essentials;
using TeamReporter.App.Shared.Constants;

namespace TeamReporter.App.Shared.Services
{
    /// <summary>
    /// Profile reads and updates for the signed-in user: each call builds its request from
    /// UserManager.Current, so a user must be signed in before any method other than SendFeedback
    /// is called.
    /// </summary>
    public class ProfileService : IProfileService
    {
        IRestClient restClient;

        public ProfileService()
        {
            // The client is resolved once, here, so App.Container must already be built and have
            // IRestClient registered before this service is constructed.
            restClient = App.Container.Resolve<IRestClient>();
        }

        [AsyncErrorHandler]
        public async Task<UserInfoModel> GetProfileInfo()
        {
            if (restClient == null)
            {
                throw new Exception(nameof(restClient));
            }

            // The user id comes from the current session, so this always fetches the signed-in
            // user's own profile.
            string uri = UriConstants.GetUserById(UserManager.Current.UserId); 
            UserInfoModel profileInfo = await restClient.GetAsync<UserInfoModel>(uri);

            return profileInfo;
        }

        [AsyncErrorHandler]
        public async Task<UserInfoModel> ChangeName(string firstName, string lastName)
        {
            if (restClient == null)
            {
                throw new Exception(nameof(restClient));
            }

            // IsNullOrEmpty rejects both null and "", so a blank first or last name fails before
            // any request is sent.
            if (string.IsNullOrEmpty(firstName))
            {
                throw new ArgumentException(nameof(firstName));
            }

            if (string.IsNullOrEmpty(lastName))
            {
                throw new ArgumentException(nameof(lastName));
            }

            // The email field is filled from the current user's UserName, so the update carries
            // the signed-in account name alongside the new names.
            UserInfoModel userInfoModel = await restClient.PutAsync<UserInfoModel>(UriConstants.UpdateUserProfile,
                new
                {
                    firstName = firstName ?? "",
                    lastName = lastName ?? "",
                    email = UserManager.Current.UserName ?? ""
                });

            return userInfoModel;
        }

        [AsyncErrorHandler]
        public async Task<UserInfoModel> ChangePassword(string oldPassword, string newPassword)
        {
            if (restClient == null)
            {
                throw new Exception(nameof(restClient));
            }

            // Only the new password is checked here; a null old password is sent as "".
            if (string.IsNullOrEmpty(newPassword))
            {
                throw new ArgumentException(nameof(newPassword));
            }

            UserInfoModel userInfoModel = await restClient.PutAsync<UserInfoModel>(UriConstants.ChangeUserPassword,
                new
                {
                    oldPassword = oldPassword ?? "",
                    newPassword = newPassword ?? ""
                });

            return userInfoModel;
        }

        [AsyncErrorHandler]
        public async Task SendFeedback(string subject, string body, List<string> recipients)
        {
            try
            {
                // This opens the device's email composer with the given subject, body and
                // recipient list rather than posting to the REST API.
                await Email.ComposeAsync(new EmailMessage
                {
                    Subject = subject,
                    Body = body,
                    To = recipients
                });
            }
            catch (FeatureNotSupportedException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
