/*
 * Token, user id and client id that Login in IAuthenticationService returns.
 */
namespace TeamReporter.App.Shared.Models.REST
{
    public class AuthResponseModel
    {
        public string Token { get; set; }

        public string UserId { get; set; }

        public string ClientId { get; set; }
    }
}
