/*
 * Checks which page the app opens on. A fresh launch shows DetailPage2, while a relaunch after a
 * saved user lands on Dashboard.
 */
using PelneFen.Helpers;
using PelneFen.Views;
using PelneFen.Views.TestPages;
using Xunit;
using Xunit.Abstractions;

namespace PelneFen.Tests
{
    public class StartTests : AppTest
    {
        public StartTests(ServerFixture server, ITestOutputHelper output) : base(server, output) { }

        [Fact]
        public void FirstLaunchShowsDetailPage2AndALaterLaunchWithASavedCustomerShowsDashboard()
        {
            StartApp();
            Assert.IsType<DetailPage2>(Phone.CurrentPage);
            Assert.Contains("Get a Quote", Phone.Texts());

            // Saving a user id and first name before the second launch stands for a remembered
            // sign-in. The dashboard must then pick up the name and show four tabs.
            Settings.UserId = 1;
            Settings.FirstName = "Ama";
            StartApp();
            var dashboard = Assert.IsType<Dashboard>(Phone.CurrentPage);
            Assert.Equal("Ama", Global.Instance.FName);
            Assert.Equal(4, Phone.Find<Syncfusion.XForms.TabView.SfTabView>("SfTabView").Items.Count);
        }
    }
}
