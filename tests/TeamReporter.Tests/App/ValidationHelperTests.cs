/*
 * Checks that ValidationHelper.ValidateEmail accepts addresses with a dotted domain and rejects
 * malformed ones.
 */
using TeamReporter.App.Shared.Helpers;
using Xunit;

namespace TeamReporter.Tests.App
{
    public class ValidationHelperTests
    {
        [Fact]
        public void ValidateEmail_AcceptsAddressWithDomainAndRejectsMalformedOnes()
        {
            Assert.True(ValidationHelper.ValidateEmail("trainee@mail.example"));
            // Surrounding spaces are accepted, while a space inside the name below is rejected.
            Assert.True(ValidationHelper.ValidateEmail(" trainee.one@team.mail.example "));

            Assert.False(ValidationHelper.ValidateEmail(""));
            // A domain without a dot, a missing @, a doubled @ and an empty label between dots are
            // each rejected.
            Assert.False(ValidationHelper.ValidateEmail("trainee@mail"));
            Assert.False(ValidationHelper.ValidateEmail("trainee.mail.example"));
            Assert.False(ValidationHelper.ValidateEmail("trai nee@mail.example"));
            Assert.False(ValidationHelper.ValidateEmail("trainee@@mail.example"));
            Assert.False(ValidationHelper.ValidateEmail("trainee@mail..example"));
        }
    }
}
