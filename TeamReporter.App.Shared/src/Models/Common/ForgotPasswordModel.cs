/*
 * Holds the organization id, region and email that SendPasswordReset takes for a reset.
 */
namespace TeamReporter.App.Shared.Models.Common
{
    public class ForgotPasswordModel
    {
        public string ConfirmOrganizationId { get; set; }

        public string ConfirmRegion { get; set; }

        public string ResetPasswordForEmail { get; set; }
    }
}
