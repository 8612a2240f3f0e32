/*
 * Signs a user in against an organization-specific host using HTTP Basic credentials. It then uses
 * the returned token to fetch the user profile and lookup maps, and registers email notifications
 * for sessions when both lookup entries are found. The results are copied into the shared
 * UserManager state. TryToAutoLogin replays Login from credentials read from SecureStorage, and
 * Logout and ClearUserSessionData tear that state down again.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Models.REST;
using Xamarin.Essentials;

namespace TeamReporter.App.Shared.Services
{
    public class AuthenticationService : IAuthenticationService
    {
        /// <summary>
        /// The client is resolved once in the constructor, so App.Container must already be built
        /// when this service is created, and the same instance serves every method.
        /// </summary>
        private IRestClient restClient;

        public AuthenticationService()
        {
            restClient = App.Container.Resolve<IRestClient>();
        }

        [LogAspect]
        [AsyncErrorHandler]
        public async Task TryToAutoLogin()
        {
            if (restClient == null)
                throw new Exception(nameof(restClient));

            if (VersionTracking.IsFirstLaunchEver)
            {
                //Delete persistent values in case of reinstallation
                SecureStorage.RemoveAll();
            }

            var userEmail = await SecureStorage.GetAsync(ApplicationPreferences.EmailSecureStorageKey);
            var userPassword = await SecureStorage.GetAsync(ApplicationPreferences.PasswordSecureStorageKey);
            var userOrganization = await SecureStorage.GetAsync(ApplicationPreferences.OrganizationIdSecureStorageKey);

            // All three stored values must be non-empty, so a missing organization id alone skips
            // auto-login. The awaited Login result is discarded.
            if (!string.IsNullOrEmpty(userEmail) && !string.IsNullOrEmpty(userPassword) && !string.IsNullOrEmpty(userOrganization))
            {
                await Login(userEmail, userPassword, userOrganization);
            }
        }

        [LogAspect]
        [AsyncErrorHandler]
        public async Task<AuthResponseModel> Login(string login, string password, string organizationId)
        {
            if (restClient == null)
                throw new Exception(nameof(restClient));
            if (string.IsNullOrEmpty(login))
                throw new ArgumentException(nameof(login));
            if (string.IsNullOrEmpty(password))
                throw new ArgumentException(nameof(password));

            try
            {
                // The host is defined before any header or request URI is built, so that the
                // referer and the calls below resolve for this organization.
                await UriConstants.DefineHost(organizationId);
                // Basic credentials are "login:password" encoded as UTF-8 and then Base64, e.g.
                // "user:pass" becomes "dXNlcjpwYXNz".
                var basicAuth = Encoding.UTF8.GetBytes($"{login}:{password}");

                restClient.AddHeader(JsonClientHeaders.AuthorizationHeader, $"Basic {Convert.ToBase64String(basicAuth)}");
                restClient.AddHeader(JsonClientHeaders.RefererHeader, UriConstants.GetReferer(organizationId));

                var authResponseModel = await restClient.GetAsync<AuthResponseModel>(UriConstants.Authentication);
                // The token from the auth response is attached as a header before the user info,
                // lookup and notification calls that follow.
                restClient.AddHeader(JsonClientHeaders.TokenHeader, authResponseModel.Token);

                var userInfo = await restClient.GetAsync<UserInfoModel>(UriConstants.GetUserById(authResponseModel.UserId));

                var availableNotificationSettings = await restClient.GetAsync<NotificationSettingsModel>(UriConstants.LookUpMaps);

                // Each lookup takes the first entry whose Ref equals exactly "EMAIL" or "SESSION",
                // with a case-sensitive comparison. If there is no match, the id is null and no
                // subscription is posted.
                var notificationMode =
                    availableNotificationSettings.NotificationMode.FirstOrDefault(x => x.Ref.Equals("EMAIL"))?.NotificationModeId;
                var notificationType =
                    availableNotificationSettings.NotificationType.FirstOrDefault(x => x.Ref.Equals("SESSION"))?.NotificationTypeId;

                if (!string.IsNullOrEmpty(notificationType) && !string.IsNullOrEmpty(notificationMode))
                {
                    // The body is a one-element array with noMd and noTp fields. Its response
                    // status is read but does not change the login outcome.
                    var notificationSettings = new[]
                    {
                        new
                        {
                            noMd = notificationMode,
                            noTp = notificationType,
                        }
                    };

                    var result = await restClient.PostAsync(UriConstants.Notifications, notificationSettings);
                    var code = result.StatusCode;
                }

                // UserManager fields are set only after every request above has returned, so an
                // exception earlier leaves them as they were.
                UserManager.Current.UserId = authResponseModel.UserId;

                UserManager.Current.ClientId = authResponseModel.ClientId;

                UserManager.Current.UserInfo = userInfo;
                UserManager.Current.UserName = userInfo.UserName;

                UserManager.Current.IsAuthenticated = true;
                UserManager.Current.Token = authResponseModel.Token;

                // Set to true on a successful login and back to false in ClearUserSessionData.
                Preferences.Set(ApplicationPreferences.NeedReloginOnInternetAvailable, true);

                //loading of user preferences
                UserSettingsStorageManager.Current.RestoreUserSettings();

                return authResponseModel;
            }
            catch
            {
                throw;
            }
        }

        [LogAspect]
        [AsyncErrorHandler]
        public async Task Logout()
        {
            if (restClient == null)
                throw new Exception(nameof(restClient));

            try
            {
                // The current token is sent under the field userLogin. Local data is cleared and
                // IsAuthenticated reset only if this post completes without throwing.
                await restClient.PostAsync(UriConstants.Logout, new { userLogin = UserManager.Current.Token });
                ClearUserSessionData();
                UserManager.Current.IsAuthenticated = false;
            }
            catch
            {
                throw;
            }
        }

        [LogAspect]
        [AsyncErrorHandler]
        public async Task SendPasswordReset(string organizationId, string region, string email)
        {
            if (restClient == null)
                throw new Exception(nameof(restClient));
            if (string.IsNullOrEmpty(organizationId))
                throw new ArgumentException(nameof(organizationId));
            if (string.IsNullOrEmpty(email))
                throw new ArgumentException(nameof(email));

            try
            {
                // Uses the same host and referer setup as Login but adds no Authorization or token
                // header before posting the email.
                await UriConstants.DefineHost(organizationId);
                restClient.AddHeader(JsonClientHeaders.RefererHeader, UriConstants.GetReferer(organizationId));
                await restClient.PostAsync(UriConstants.SendPasswordReset, new { email = email ?? "" });
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Removes every SecureStorage entry, including the email, password and organization id
        /// that TryToAutoLogin reads. It also restores the default session time, drops the user
        /// info and session manager contents, and clears the relogin flag. IsAuthenticated is left
        /// untouched here; Logout sets it afterwards.
        /// </summary>
        public void ClearUserSessionData()
        {
            SecureStorage.RemoveAll();

            SessionRecordingManager.Current.SessionTime = SessionRecordingManager.DefaultSessionTime;

            UserManager.Current.UserInfo = null;
            SessionStorageManager.Current.ClearSessionManager();

            SecureStorage.Remove(ApplicationPreferences.EmailSecureStorageKey);
            SecureStorage.Remove(ApplicationPreferences.PasswordSecureStorageKey);
            SecureStorage.Remove(ApplicationPreferences.OrganizationIdSecureStorageKey);

            Preferences.Set(ApplicationPreferences.NeedReloginOnInternetAvailable, false);
        }
    }
}
