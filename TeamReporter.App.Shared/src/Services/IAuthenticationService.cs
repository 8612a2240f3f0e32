using System.Threading.Tasks;
using TeamReporter.App.Shared.Models.REST;

namespace TeamReporter.App.Shared.Services
{
    public interface IAuthenticationService
    {
        /// <summary>
        /// Signs in again with the credentials kept in SecureStorage.
        /// </summary>
        Task TryToAutoLogin();

        Task<AuthResponseModel> Login(string login, string password, string organizationId);

        Task Logout();

        Task SendPasswordReset(string organizationId, string region, string email);

        void ClearUserSessionData();
    }
}
