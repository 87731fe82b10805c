using PelneFen.Views;
using StandIns;
using Xunit;
using Xunit.Abstractions;

namespace PelneFen.Tests
{
    public class SignInJobTests : AppTest
    {
        public SignInJobTests(ServerFixture server, ITestOutputHelper output) : base(server, output) { }

        [Fact]
        public void ACustomerSignsInFromTheFirstPageAndSeesTheDashboard()
        {
            SignedIn("Efua");
            Assert.Equal("Efua", Global.Instance.FName);
            Assert.Equal("Login successful, welcome to your dashboard.", PhoneState.LastToast);
        }
    }
}
