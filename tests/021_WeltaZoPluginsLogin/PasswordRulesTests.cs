using WeltaZo.Plugins;
using WeltaZo.Plugins.Login;
using Xunit;

namespace WeltaZo.Tests.Login
{
    // The rules come from the shipped Plugins/Login/LoginPlugin.Config, copied beside the tests.
    public class PasswordRulesTests
    {
        [Theory]
        [InlineData("Sh0rt", "at least 8 characters")]
        [InlineData("longpassword", "numeric digit")]
        [InlineData("longpassw0rd", "uppercase and lowercase")]
        public void AWeakNewPasswordIsRefused(string newPassword, string message)
        {
            var exception = Assert.Throws<LoginException>(() => new BasicLoginPlugin().ChangePassword("user", "user", "old", newPassword));

            Assert.Contains(message, exception.Message);
        }

        [Theory]
        [InlineData("Power User", LoginRole.Manager)]
        [InlineData("administrator", LoginRole.MasterAdmin)]
        [InlineData("Guest", LoginRole.None)]
        public void TheUserGroupGivesTheRole(string userGroup, LoginRole role)
        {
            Assert.Equal(role, new BasicLoginPlugin().ConvertToLoginRole(userGroup));
        }
    }
}
