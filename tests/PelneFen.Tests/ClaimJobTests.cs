/*
 * Drives the claim form and checks the claims and documents the test server keeps, matched by the
 * signed-in customer's id. Entries are found by placeholder through Fill, and PickDateAndDescribe
 * sets the incident date and description. Temporary files made by NewFile are queued in
 * PhoneState.PickedFiles before each Attach tap, so each tap takes the next one. Failed
 * validations are checked by the last toast and by no claim being kept. The listing test saves
 * claims straight to the server with SaveClaim to check ordering and refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using PelneFen.CustomControls;
using PelneFen.Views;
using Plugin.Permissions.Abstractions;
using StandIns;
using Syncfusion.ListView.XForms;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace PelneFen.Tests
{
    public class ClaimJobTests : AppTest
    {
        public ClaimJobTests(ServerFixture server, ITestOutputHelper output) : base(server, output) { }

        [Fact]
        public void ACustomerReportsAMotorClaimWithDocumentsAndTheServerKeepsThem()
        {
            SignedIn("Kofi");
            Phone.Tap("ClaimsLabel");
            Assert.Equal(Global.Instance.FullName, Phone.Find<Entry>("FullName").Text);
            // The claim form's fields have no names, so entries are found by placeholder text.
            Fill("Enter the policy number", "POL-MP01-0042");
            Phone.Run(() => Phone.Find<SfPicker>("ProductPicker").SelectedItem = "MOTOR COMPREHENSIVE");
            Fill("Enter the vehicle reg. no.", "GR 1234-20");
            // Day 23 can never be read as a month, so a date taken month first would not match the
            // day kept on the server.
            var day = new DateTime(DateTime.Today.Year - 1, 11, 23);
            var culture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
            // The day-first culture is set only around the date picking and restored in finally,
            // so other tests keep their culture.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("en-GB");   // a phone that reads dates day first
            try { PickDateAndDescribe(day, "A taxi hit my car at the junction"); }
            finally { System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture; }
            // Three files are attached, one per tap; the third, at index 2, is then selected in
            // the list and removed through the list's last Image.
            foreach (var name in new[] { "police-report.pdf", "photo.jpg", "wrong.txt" }) { PhoneState.PickedFiles.Enqueue(NewFile(name)); Phone.Tap("Attach Document(s)"); }
            var docs = Phone.Find<SfListView>("Docs");
            Phone.Run(() => docs.TapItem(docs.DataSource.DisplayItems[2]));
            Phone.Tap(Phone.Get(() => Phone.Views(docs).OfType<Image>().Last()));
            Assert.Contains("photo.jpg", Phone.Texts());
            Assert.DoesNotContain("wrong.txt", Phone.Texts());

            Phone.Tap("Send Claim Report");

            Assert.Contains("Success!", PopupTexts());
            // A null LoadingText shows the loading indicator was cleared after sending.
            Assert.Null(PhoneState.LoadingText);
            Phone.Execute(PhoneState.LastPopup.PopupView.AcceptCommand);
            Assert.IsType<Dashboard>(Phone.CurrentPage);
            // The kept clientId is compared as text, so the user id is converted to a string.
            var claim = JArray.Parse(Kept("claims")).Single(c => (string)c["clientId"] == Global.Instance.UserId.ToString());
            // The product picked by name is kept with its code, the registration number as
            // subProdCode, and the claim date equal to the day picked under the day-first culture.
            Assert.Equal(("MP01", "MOTOR COMPREHENSIVE", "GR 1234-20", day), ((string)claim["productCode"], (string)claim["productName"], (string)claim["subProdCode"], (DateTime)claim["claimDate"]));
            var files = JArray.Parse(Kept("claimdocs")).Where(d => (int)d["claimId"] == (int)claim["id"]).Select(d => (string)d["fileName"]);
            // Only the two files still attached are kept, in the order they were attached.
            Assert.Equal(new[] { "police-report.pdf", "photo.jpg" }, files);
        }

        [Fact]
        public void AClaimWithASlipOrWithoutAFileShowsWhyAndSendsNothingAndOneWithoutStorageAccessGoesWithoutItsFiles()
        {
            var customer = SignedIn("Yaw");
            Phone.Tap("ClaimsLabel");
            Fill("Enter the policy number", "POL-TV-0007");
            PickDateAndDescribe(DateTime.Today, "My luggage was lost");

            // Without a product type, sending stops at this toast.
            Phone.Tap("Send Claim Report");
            Assert.Equal("Please select the type of policy for which you are a making a claim", PhoneState.LastToast);

            Phone.Run(() => Phone.Find<SfPicker>("ProductPicker").SelectedItem = "TRAVEL");
            Phone.Tap("Send Claim Report");
            // With a type but no file, the next check asks for a file.
            Assert.Equal("Please attach at least one file", PhoneState.LastToast);
            Phone.Type("Email", "");
            Phone.Tap("Send Claim Report");
            // The email toast is looked for in Toasts rather than LastToast, since other toasts
            // may follow it.
            Assert.Contains("Please enter your email address", PhoneState.Toasts);
            Phone.Type("Email", customer.email);
            // No popup and no kept claim show that none of the three attempts sent anything.
            Assert.Null(PhoneState.LastPopup);
            Assert.DoesNotContain(JArray.Parse(Kept("claims")), c => (string)c["clientId"] == Global.Instance.UserId.ToString());

            // With storage permission Unknown, sending raises the storage alert yet the claim is
            // still kept, with no documents stored under its id.
            PhoneState.Permissions[Permission.Storage] = PermissionStatus.Unknown;   // the customer has not answered yet
            PhoneState.PickedFiles.Enqueue(NewFile("receipt.pdf"));
            Phone.Tap("Attach Document(s)");
            Phone.Tap("Send Claim Report");
            Assert.StartsWith("Access to your device's storage was denied", PhoneState.LastAlert);
            Assert.Null(PhoneState.LoadingText);
            var claim = JArray.Parse(Kept("claims")).Single(c => (string)c["clientId"] == Global.Instance.UserId.ToString());
            Assert.DoesNotContain(JArray.Parse(Kept("claimdocs")), d => (int)d["claimId"] == (int)claim["id"]);
        }

        [Fact]
        public void ACustomerListsTheirClaimsNewestFirstAndRefreshesThem()
        {
            SignedIn("Esi");
            Phone.Tap("ClaimsLabel");
            Phone.Tap("View Claims");
            // With no claims kept, View Claims shows a popup and stays on the Dashboard.
            Assert.Contains("You haven't made any claims yet", PopupTexts());
            Assert.IsType<Dashboard>(Phone.CurrentPage);

            SaveClaim("POL-1");
            SaveClaim("POL-2");
            Phone.Tap("View Claims");
            Assert.IsType<Views.MorePages.ClaimsListPage>(Phone.CurrentPage);
            // Claims saved directly on the server must list newest first.
            Assert.Equal(new[] { "POL-2", "POL-1" }, Phone.Texts().Where(t => t.StartsWith("POL-")));
            var reported = JArray.Parse(Kept("claims")).Single(c => (string)c["clientId"] == Global.Instance.UserId.ToString() && (string)c["polNo"] == "POL-2");
            // The creation date appears as DateTime.ToString gives it in the current culture.
            Assert.Contains(((DateTime)reported["createdDate"]).ToString(), Phone.Texts());

            SaveClaim("POL-3");
            // Running the list's RefreshCommand reloads it; IsRefreshing false afterwards shows
            // the refresh finished.
            Phone.Execute(Phone.Find<ListView>("ClaimsList").RefreshCommand);
            Assert.Equal(new[] { "POL-3", "POL-2", "POL-1" }, Phone.Texts().Where(t => t.StartsWith("POL-")));
            Assert.False(Phone.Find<ListView>("ClaimsList").IsRefreshing);
        }

        // A claim saved for the signed-in customer the way the app's claims/save sends it.
        void SaveClaim(string polNo)
        {
            using var http = new System.Net.Http.HttpClient();
            // The body is hand-built JSON with today's date at midnight and clientId sent as a
            // string, which is how the claim lookups compare it.
            var body = $"{{\"personName\":\"Esi Owusu\",\"personTel\":\"0244000000\",\"productCode\":\"PA001\",\"claimDate\":\"{DateTime.Today:yyyy-MM-dd}T00:00:00\"," +
                $"\"polNo\":\"{polNo}\",\"description\":\"A fall\",\"clientId\":\"{Global.Instance.UserId}\",\"claimStatus\":\"1\"}}";
            var reply = http.PostAsync(Server.Root + "mobilewebserviceV2/api/claims/save", new System.Net.Http.StringContent(body, System.Text.Encoding.UTF8, "application/json")).Result;
            // A reply without state true fails the test at once.
            Assert.Contains("\"state\":true", reply.Content.ReadAsStringAsync().Result);
        }

        // The texts of the last SfPopupLayout shown.

        // The date of incidence as picked in the date picker (month, day, year), and the claim's details.
        void PickDateAndDescribe(DateTime day, string details) => Phone.Run(() =>
        {
            // The picker takes three items: the month abbreviation in the invariant culture, then
            // the day and year as the current culture writes them.
            Phone.Find<CustomPolicyDatePicker>("Startdate").SelectedItem =
                new ObservableCollection<object> { day.ToString("MMM", System.Globalization.CultureInfo.InvariantCulture), day.ToString("dd"), day.Year.ToString() };
            // The page must hold exactly one Editor, which takes the details.
            Phone.Views(Phone.CurrentPage).OfType<Editor>().Single().Text = details;
        });

        /// <summary>
        /// Sets the text of the single Entry with that placeholder; Single throws on none or
        /// several.
        /// </summary>
        void Fill(string placeholder, string text) =>
            Phone.Run(() => Phone.Views(Phone.CurrentPage).OfType<Entry>().Single(e => e.Placeholder == placeholder).Text = text);

        static string NewFile(string name)
        {
            // Each file gets a new temporary folder, so equal names never clash; the returned path
            // is what PickedFiles queues.
            var path = Path.Combine(Directory.CreateTempSubdirectory("pelnefen-claim-").FullName, name);
            File.WriteAllText(path, "document " + name);
            return path;
        }
    }
}
