/*
 * Runs single jobs of the app end to end: sending feedback, requesting a fire quote, finding and
 * calling a branch, sending an emergency location and showing pushes. Each test drives the Phone
 * by taps and typing, then checks both what the screen shows and what the server recorded, read
 * back through Kept. AppTest gives every test its own app start and data folder, and SignedIn
 * registers a customer over HTTP before signing in. The private helpers at the end read views of
 * the current page on the UI thread through Phone.Get, so the tests can reach fields that have no
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PelneFen.Views;
using PelneFen.Views.Quotes;
using PelneFen.Views.TestPages;
using PelneFen.Views.ToolbarItemsPages;
using StandIns;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace PelneFen.Tests
{
    public class MiscJobTests : AppTest
    {
        public MiscJobTests(ServerFixture server, ITestOutputHelper output) : base(server, output) { }

        [Fact]
        public void ACustomerSendsFeedbackFromTheDashboard()
        {
            // SignedIn has already asserted that the Dashboard shows, so the Feedback tap below
            // starts from there.
            var customer = SignedIn("Kofi");
            Phone.Tap("Feedback");
            Assert.IsType<FeedbackPage>(Phone.CurrentPage);

            // An empty message only raises a toast. The customer's email is unique to this run, so
            // its absence from the recorded feedback proves that nothing was posted.
            Phone.Tap("Send Feedback");
            Assert.Equal("Please write a message to us. Thank you.", PhoneState.LastToast);
            Assert.DoesNotContain(customer.email, Kept("feedback"));

            // The page's only Editor has no name to find it by, so it is located by type, and its
            // text is set inside Phone.Run on the UI thread.
            Phone.Run(() => Views<Editor>().Single().Text = "The claims form is easy to use");
            Phone.Tap("Send Feedback");
            Assert.IsType<Dashboard>(Phone.CurrentPage);
            Assert.Contains("Your request was successful", PopupTexts());
            // This is a substring match on the posted JSON, so it depends on message, phoneNumber
            // and email being written next to each other in that order.
            Assert.Contains($"\"message\":\"The claims form is easy to use\",\"phoneNumber\":\"{customer.phone}\",\"email\":\"{customer.email}\"", Kept("feedback"));
        }

        [Fact]
        public void AVisitorRequestsAQuoteForFireCover()
        {
            StartApp();
            Phone.Tap("OtherProducts");
            // Row 0 of the products list is the fire product, as the recorded Product and the
            // FirePage reached after OK both show.
            Phone.TapRow("ProductsList", 0);
            Phone.Tap("Request a Quote");
            Assert.IsType<QuoteRequestPage>(Phone.CurrentPage);

            // Type matches an Entry by its exact placeholder; Single throws if no Entry, or more
            // than one, has that placeholder.
            Type("Full Name", "Yaw Mensah");
            Type("Contact Number", "0241234567");
            Type("Email Address", "yaw@example.com");
            Phone.Run(() => Views<Editor>().Single().Text = "A two-storey shop in Osu");
            Type("Value of Property", "250000");
            Type("Duration of policy (in weeks)", "52");
            Phone.Tap("Send");

            // The confirmation shows as text on the page and not in the popup that PopupTexts
            // reads.
            Assert.Contains("Request Sent", Phone.Texts());
            Assert.Contains("Quote request received", Phone.Texts());
            Assert.Contains("\"Product\":\"Fire\",\"Username\":\"Yaw Mensah\",\"PhoneNumber\":\"0241234567\"", Kept("quoterequests"));
            Phone.Tap("OK");
            Assert.IsType<FirePage>(Phone.CurrentPage);
        }

        [Fact]
        public void AVisitorFindsABranchAndCallsIt()
        {
            StartApp();
            Phone.Tap("Branches");
            Assert.IsType<BranchesPage>(Phone.CurrentPage);
            Assert.Contains("Head Office", Phone.Texts());

            // Typing filters the list, and DisplayItems holds only the rows still shown, so
            // Assert.Single fails if the search matches no branch or several.
            Phone.Type("searchBranches", "koko");
            var shown = Phone.Get(() => Phone.Find<Syncfusion.ListView.XForms.SfListView>("BranchesList").DataSource.DisplayItems.Cast<Models.Branches>().ToList());
            Assert.Equal("Kokomlemle", Assert.Single(shown).BranchName);

            // Row picks the button whose CommandParameter is this branch, so the Directions and
            // Call buttons of other rows are never tapped.
            Phone.Tap(Row(shown[0], "Directions"));
            // The opened links and dialed numbers are recorded in PhoneState, so the test reads
            // them back without leaving the app.
            Assert.Contains("https://maps.example/branches/kokomlemle", PhoneState.OpenedUrls);
            Phone.Tap(Row(shown[0], "Call Branch"));
            Assert.Contains("+233 0300000003", PhoneState.DialedNumbers);
        }

        [Fact]
        public void ACustomerSendsTheirLocationToEmergencyServicesAndAVisitorStaysOnTheFirstPage()
        {
            StartApp();
            PhoneState.Location = new Xamarin.Essentials.Location(5.6037, -0.187);
            Phone.Tap("Emergency Services");
            Phone.Tap("SendLocationBtn");
            // The visitor is not signed in; accepting the popup leaves them on the first page.
            Phone.Execute(PhoneState.LastPopup.PopupView.AcceptCommand);
            Assert.IsType<DetailPage2>(Phone.CurrentPage);

            var customer = SignedIn("Esi");
            // The location is set again because SignedIn starts the app a second time.
            PhoneState.Location = new Xamarin.Essentials.Location(5.6037, -0.187);
            Phone.Tap("Emergency");
            Assert.IsType<EmergencyServicesPage>(Phone.CurrentPage);

            Phone.Tap("CallBtn");
            // Last() reads the number dialed by this tap, whatever is already in the list.
            Assert.Equal("+233 0300000001", PhoneState.DialedNumbers.Last());

            Phone.Tap("SendLocationBtn");
            Assert.Contains("Your location has been sent successfully. We will be with you as soon as possible", PopupTexts());
            // Each entry of the recorded locations array is itself a JSON string, so the last
            // entry is parsed a second time to reach its fields.
            var sent = JObject.Parse((string)JArray.Parse(Kept("locations")).Last());
            Assert.Equal((customer.phone, 5.6037, -0.187), ((string)sent["phone"], (double)sent["latitude"], (double)sent["longitude"]));
            Phone.Execute(PhoneState.LastPopup.PopupView.AcceptCommand);
            Assert.IsType<Dashboard>(Phone.CurrentPage);
        }

        [Fact]
        public void APushIsShownOnTheDashboard()
        {
            SignedIn("Abena");
            // The push carries only the id of the notification the server holds, so the title and
            // message shown below must be fetched by the app.
            var id = AddNotification("Motor week", "10% off motor cover this week");
            PhoneState.ReceivePush(null, null, new Dictionary<string, string> { ["id"] = id });
            Phone.Idle();
            Assert.IsType<NotificationPage>(Phone.CurrentPage);
            Assert.Contains("Motor week", Phone.Texts());
            Assert.Contains("10% off motor cover this week", Phone.Texts());
            Phone.Tap("CloseBtn");

            // With no title, no body and no id there is nothing to show; the test checks that no
            // loading text is left on and no error is logged.
            PhoneState.ReceivePush(null, null, new Dictionary<string, string>());   // no id to fetch it by
            Phone.Idle();
            Assert.Null(PhoneState.LoadingText);
            Assert.Empty(Phone.Errors);

            // A push with a title and body but no data is shown straight from those two values.
            PhoneState.ReceivePush("Renew today", "Your policy ends soon", null);
            Phone.Idle();
            Assert.Contains("Renew today", Phone.Texts());
            Assert.Contains("Your policy ends soon", Phone.Texts());
        }

        string AddNotification(string title, string message)
        {
            using var http = new System.Net.Http.HttpClient();
            var reply = http.PostAsync(Server.Root + "test/notifications", new System.Net.Http.StringContent(
                $"{{\"Title\":\"{title}\",\"Message\":\"{message}\"}}", System.Text.Encoding.UTF8, "application/json")).Result;
            // Id is read with ToString, so it works whether the server returns it as a number or
            // as a string.
            return JObject.Parse(reply.Content.ReadAsStringAsync().Result)["Id"].ToString();
        }

        /// <summary>
        /// The views are gathered and turned into a list inside Phone.Get, so the page is walked on
        /// the UI thread.
        /// </summary>
        List<T> Views<T>() => Phone.Get(() => Phone.Views(Phone.CurrentPage).OfType<T>().ToList());

        void Type(string placeholder, string text) => Phone.Run(() => Views<Entry>().Single(e => e.Placeholder == placeholder).Text = text);

        /// <summary>
        /// Matching on both the text and the bound item tells apart the same-named buttons of
        /// different rows.
        /// </summary>
        Button Row(object item, string text) => Views<Button>().Single(b => b.Text == text && b.CommandParameter == item);
    }
}
