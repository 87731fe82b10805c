using System;
using System.Threading.Tasks;
using PelneFen.APIEnpoints;
using PelneFen.Models;
using PelneFen.Models.PostModels;
using PelneFen.Services.Post;
using Xunit;

namespace PelneFen.Tests
{
    [Collection("App")]
    public class SignInServiceTests
    {
        public SignInServiceTests(ServerFixture server) => ServerSetting.Root = server.Root;

        [Fact]
        public async Task TheTokenAndTheUserInfoComeForAHeldUserAndAWrongPasswordIsRefused()
        {
            var email = $"kofi{Guid.NewGuid():N}@example.com";
            var registered = await new SignupService().Register(new UserInfo
            {
                firstName = "Kofi", lastName = "Mensah", email = email, userName = email, phoneNumber = "02" + new Random().Next(10000000, 99999999),
                password = "secret12", confirmPassword = "secret12", birthDate = new DateTime(1990, 1, 1), gender = "M"
            });
            Assert.True(registered.state);

            var signin = new SigninService();
            var token = await signin.GetToken(new SignInData { userName = email, password = "secret12", grant_type = "password" });
            Assert.True(token.state);
            var user = await signin.LogIn(new SignInData { userName = email }, token.access_token);
            Assert.Equal("Kofi", user.firstName);

            var refused = await signin.GetToken(new SignInData { userName = email, password = "wrong123", grant_type = "password" });
            Assert.False(refused.state);
            Assert.Equal(LoginStateEx.OtherError, refused.exception);
            var unknown = await signin.GetToken(new SignInData { userName = "nobody@example.com", password = "wrong123", grant_type = "password" });
            Assert.Equal(LoginStateEx.NoUserError, unknown.exception);
        }
    }
}
