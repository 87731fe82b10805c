/*
 * Tests the My Policies tab, a policy's options page, finishing a pending policy, renewing an
 * expired one, and the renew-by-registration page. Policies are created over HTTP the way the app
 * creates them. Underwrite posts a motor policy and returns its id. Checkout creates and logs an
 * invoice. Pay marks that invoice paid through the server's test call and confirms the policy.
 * Lapse makes it run out. Each helper returns the id, so they chain, as in
 * Lapse(Pay(Underwrite(...))). The tab is then refreshed so the app fetches these policies, and
 * its labels are compared with the policies read through Kept. Post fails the test on any reply
 * that is not a success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using PelneFen.Helpers;
using PelneFen.Models.Entities;
using PelneFen.Views;
using PelneFen.Views.BuyPages;
using PelneFen.Views.DashboardPages;
using PelneFen.Views.PaymentPages;
using PelneFen.Views.TestPages;
using StandIns;
using Syncfusion.ListView.XForms;
using Syncfusion.SfPullToRefresh.XForms;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace PelneFen.Tests
{
    public class PolicyJobTests : AppTest
    {
        public PolicyJobTests(ServerFixture server, ITestOutputHelper output) : base(server, output) { }

        [Fact]
        public void MyPoliciesShowsTheCustomersPoliciesExpiredFirstOnPullToRefresh()
        {
            SignedIn("Abena");
            var tab = MyPolicies();
            // A newly signed-in customer starts with the empty-list message.
            Assert.Contains("You do not have any policies.", Texts(tab));

            // The signed-in user's id is used as the clientId of every policy made below, so the
            // app's list for this user contains them.
            var uuid = Global.Instance.UserId.Value;
            // This makes three policies: one only underwritten (pending), one paid (active), and
            // one paid and then lapsed (expired).
            Underwrite(uuid, "GT 1001-24");
            Pay(Underwrite(uuid, "GT 1002-24"));
            Lapse(Pay(Underwrite(uuid, "GT 1003-24")));
            // The policies were added behind the app's back, so pull-to-refresh is needed to fetch
            // them again.
            Phone.Run(() => tab.FindByName<SfPullToRefresh>("pullToRefresh").StartRefreshing());

            var texts = Texts(tab);
            Assert.DoesNotContain("You do not have any policies.", texts);
            // Filtering to status and action labels gives the card order expired, active, pending,
            // each status followed by its own button.
            Assert.Equal(new[] { "EXPIRED", "RENEW POLICY", "ACTIVE", "View", "PENDING", "BUY POLICY" },
                texts.Where(t => t is "EXPIRED" or "ACTIVE" or "PENDING" or "RENEW POLICY" or "View" or "BUY POLICY"));
            // The end date is today plus one year less a day in MM/dd/yyyy, the same end date
            // Underwrite posts.
            Assert.Contains(DateTime.Today.AddYears(1).AddDays(-1).ToString("MM/dd/yyyy"), texts);
            // Once the reload has finished, the refresh indicator is off.
            Assert.False(Phone.Get(() => tab.FindByName<SfPullToRefresh>("pullToRefresh").IsRefreshing));
        }

        [Fact]
        public void MyPoliciesOfACustomerTheServerDoesNotKnowShowsTheAppsToast()
        {
            StartApp();
            // Settings are written after a first start, and the app is started again so it reads
            // them. It then holds a user id the server knows nothing about, and fetching its
            // policies fails.
            Settings.UserId = 999999;
            Settings.FirstName = "Ama";
            StartApp();
            var tab = MyPolicies();
            Assert.Equal("Unfortunately, we couldn't get your policies", PhoneState.LastToast);
            Assert.Contains("You do not have any policies.", Texts(tab));
        }

        [Fact]
        public void AnActivePolicysOptionsShowItsDetailsScheduleAndCertificate()
        {
            SignedIn("Kwame");
            var id = Pay(Underwrite(Global.Instance.UserId.Value, "GT 2001-24"));
            // The policy number exists only after Pay has confirmed the policy, so it is read from
            // the recorded policy at that point.
            var polNo = (string)Policy(id)["polNo"];
            TapCard(MyPolicies(), id);
            Assert.IsType<PolicyOptionsPage>(Phone.CurrentPage);

            Phone.Tap("Policy Details");
            Assert.Contains($"Policy No: {polNo}", PhoneState.LastAlert);
            // premBc is formatted with N2, so under an en-US culture a premium of 1234.5 shows as
            // 1,234.50.
            Assert.Contains($"Premium: GHS {(decimal)Policy(id)["premBc"]:N2}", PhoneState.LastAlert);   // in the cedis it is kept in
            Phone.Tap("Schedule");
            Phone.Tap("Certificate");
            // Schedule and Certificate each open one link, in tap order, built from the server
            // root and the policy id.
            Assert.Equal(new[] { $"{Server.Root}mobilewebserviceV2/PolicySchedule/MotorSchedule/{id}", $"{Server.Root}mobilewebserviceV2/PolicySchedule/MotorCertificate/{id}" },
                PhoneState.OpenedUrls);
            using var http = new HttpClient();
            // Each opened document is fetched to check that it carries this policy's number.
            foreach (var url in PhoneState.OpenedUrls)
                Assert.Contains($"Policy No: {polNo}", http.GetStringAsync(url).Result);
            Phone.Tap("Cancel");
            Assert.IsType<Dashboard>(Phone.CurrentPage);
        }

        [Fact]
        public void APendingPolicyIsFinishedAndAnExpiredOneRenewedFromItsCard()
        {
            SignedIn("Yaw");
            var uuid = Global.Instance.UserId.Value;
            var expired = Lapse(Pay(Underwrite(uuid, "GT 3001-24")));
            var pending = Underwrite(uuid, "GT 3002-24");
            // Checkout creates and logs an invoice but never marks it paid; its token is used
            // later to pay.
            var token = Checkout(pending);   // the customer tapped FINISH before paying
            var tab = MyPolicies();

            // The expired card opens BuyMotorPage prefilled with the old registration and a start
            // date of today.
            TapCard(tab, expired);
            Assert.IsType<BuyMotorPage>(Phone.CurrentPage);
            Assert.Equal("GT 3001-24", Phone.Find<Entry>("RegNumber").Text);
            Assert.Equal(DateTime.Today, Phone.Find<DatePicker>("StartDate").Date);
            Phone.Tap("btnBack");

            TapCard(tab, pending);
            // The pending card opens the buy page holding the existing policy id, so continuing
            // works on that policy and does not start a new one.
            Assert.Equal(pending.ToString(), Phone.Find<Label>("PolicyId").Text);
            Assert.Equal("GT 3002-24", Phone.Find<Entry>("RegNumber").Text);
            // The customer completes what the form asks for again, then continues to the premium and payment.
            Phone.Run(() => Phone.Find<Picker>("iOSCoverPicker").SelectedItem = "MOTOR COMPREHENSIVE");
            Phone.Run(() =>
            {
                Phone.Find<Picker>("iOSRiskPicker").SelectedItem = "PRIVATE";
                Phone.Find<Picker>("iOSCurrencyPicker").SelectedItem = "GHANA CEDIS";
                Phone.Find<Picker>("iOSMakePicker").SelectedItem = "TOYOTA";
                Phone.Find<Picker>("iOSBodyPicker").SelectedItem = "SALOON";
            });
            Phone.Tap("BtnContinue");
            Assert.IsType<PremiumDisplayPage>(Phone.CurrentPage);
            Phone.Tap("Buy now");
            Assert.IsType<PaymentPage>(Phone.CurrentPage);
            // Filtering on client and the first motor risk's regNo, Single proves that continuing
            // did not create a second policy for this registration, and it is still awaiting
            // payment.
            var kept = JArray.Parse(Kept("policies")).Where(p => (int?)p["clientId"] == uuid && (string)p["insMotorRisk"][0]["regNo"] == "GT 3002-24");
            Assert.Equal("W", (string)Assert.Single(kept)["txtState"]);

            // This page made no invoice: Confirm takes the one logged at the checkout, unpaid ("NEW"), then paid.
            Phone.Tap("Confirm payment");
            // The pending toast shows and the loading text is already cleared after the unpaid
            // check.
            Assert.Equal(("Payment is still pending", null), (PhoneState.LastToast, PhoneState.LoadingText));
            Post($"test/invoices/{token}/paid", null);
            Phone.Tap("Confirm payment");
            // Once the invoice is paid, confirming succeeds and the pending policy becomes active
            // (E).
            Assert.Contains("Your request was successful", PopupTexts());
            Assert.Equal("E", (string)Policy(pending)["txtState"]);
        }

        [Fact]
        public void AnOldPortalPolicyIsFoundByItsRegistrationNumberAndOpensItsRenewal()
        {
            SignedIn("Esi");
            // The "already" label is tapped through Phone.Run, as it is not a button the Phone can
            // tap by name.
            Phone.Run(() => Phone.Tap(MyPolicies().FindByName<Label>("alreadyLabel")));
            Assert.IsType<RenewPolicyPage>(Phone.CurrentPage);
            Phone.Type("RegNumber", "GR 1234-19");
            Phone.Tap("ContinueBtn");
            // WaitFor polls until the popup appears, because the lookup finishes after the tap
            // returns.
            Phone.WaitFor(() => PhoneState.LastPopup != null);

            Assert.IsType<BuyMotorPage>(Phone.CurrentPage);
            var texts = Phone.Texts();
            // Every value shown on the prefilled buy page must match the old policy the server
            // holds for this registration.
            foreach (var shown in new[] { "Ama Mensah", "MOTOR COMPREHENSIVE", "PRIVATE", "GHANA CEDIS", "40000", "2015", "GR 1234-19" })
                Assert.Contains(shown, texts);
            Assert.Contains("Your policy details have been fetched. Please complete the form to finish the process", PopupTexts());
        }

        [Fact]
        public void RenewPolicyRefusesAnEmptyOrUnknownRegistrationNumberFromTheFirstPage()
        {
            StartApp();
            Phone.Tap("Renew Policy");
            Assert.IsType<RenewPolicyPage>(Phone.CurrentPage);
            // An empty registration fails validation with a toast, before any popup or request.
            Phone.Tap("ContinueBtn");
            Assert.Equal("'Vehicle Registration Number' must not be empty.", PhoneState.LastToast);
            Assert.Null(PhoneState.LastPopup);

            Phone.Type("RegNumber", "XX 0000-00");
            Phone.Tap("ContinueBtn");
            // An unknown registration shows a popup, and the page stays open so another number can
            // be tried.
            Assert.Contains("No policy was found for this registration number", PopupTexts());
            Assert.IsType<RenewPolicyPage>(Phone.CurrentPage);
            Phone.Tap("CancelBtn");
            Assert.IsType<DetailPage2>(Phone.CurrentPage);
        }

        MyProducts MyPolicies()
        {
            // The policies list is the tab at index 1; selecting it first makes it the shown tab
            // before its content is read.
            Phone.Run(() => Phone.Find<SfTabView>("SfTabView").SelectedIndex = 1);
            return Phone.Get(() => (MyProducts)Phone.Find<SfTabView>("SfTabView").Items[1].Content);
        }

        /// <summary>
        /// Labels with null or empty text are dropped, so only the text that shows is compared.
        /// </summary>
        List<string> Texts(MyProducts tab) => Phone.Get(() =>
            StandIns.Phone.Views(tab).OfType<Label>().Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t)).ToList());

        void TapCard(MyProducts tab, int id)
        {
            // Refreshing first makes sure the list includes policies made after the tab was
            // loaded; Single throws if the id is missing.
            Phone.Run(() => tab.FindByName<SfPullToRefresh>("pullToRefresh").StartRefreshing());
            Phone.Run(() =>
            {
                var list = tab.FindByName<SfListView>("ProdList");
                list.TapItem(list.DataSource.DisplayItems.Cast<PolicyHead>().Single(p => p.id == id));
            });
        }


        /// <summary>
        /// The policy is read fresh from the server on each call, so its state and number reflect
        /// the latest confirm or lapse.
        /// </summary>
        JToken Policy(int id) => JArray.Parse(Kept("policies")).First(p => (int)p["id"] == id);

        /// <summary>A motor policy awaiting payment, underwritten for the customer as the buy page posts it; its id.</summary>
        int Underwrite(int uuid, string regNo)
        {
            // The body mirrors what the buy page posts. Its chassis number is derived from the
            // registration, and it runs from today to a year later less a day.
            var reply = Post("mobilewebserviceV2/api/motorunderwriting/process", new JObject
            {
                ["clientId"] = uuid, ["fullName"] = "Yaa Owusu", ["phoneNo"] = "0241234567", ["email"] = "yaa@example.com", ["occupation"] = "Teacher",
                ["address"] = "1 Example Road", ["product"] = "MP01", ["currency"] = "GH", ["vehicalVal"] = 30000, ["seatingCapacity"] = 5,
                ["riskType"] = "PRV", ["cubicCapcity"] = "CC1", ["yearManufacture"] = "2018", ["registrationNumber"] = regNo, ["vehicleMake"] = "TOYOTA",
                ["vehicleModel"] = "COROLLA", ["bodyType"] = "SALOON", ["chasisNo"] = "CH" + regNo, ["buyBackExcess"] = "N", ["additionalTtpdYn"] = "N",
                ["startDate"] = DateTime.Today, ["endDate"] = DateTime.Today.AddYears(1).AddDays(-1)
            });
            return (int)reply["data"]["id"];
        }

        /// <summary>Pays the policy's invoice (the test's own call marks it paid) and confirms it: the policy becomes active.</summary>
        int Pay(int id)
        {
            // The invoice is marked paid before confirming, and the confirm path puts CONFIRMED
            // before the id, so id 42 gives confirm/CONFIRMED42.
            Post($"test/invoices/{Checkout(id)}/paid", null);
            Post($"mobilewebserviceV2/api/policy/confirm/CONFIRMED{id}", new JObject());
            return id;
        }

        /// <summary>Makes and logs the policy's invoice as the app's Pay does; its pay token.</summary>
        string Checkout(int id)
        {
            var policy = Policy(id);
            // The invoice amount is the policy's premBc, and the returned pay token identifies it
            // in the log and in the paid call.
            var token = (string)Post("api/merchant/invoice/create", new JObject
            {
                ["emailOrMobileNumber"] = "accounts@insurer.example", ["merchantKey"] = "stand-in-merchant-key", ["amount"] = policy["premBc"],
                ["orderCode"] = Guid.NewGuid().ToString()
            })["result"]["payToken"];
            // The log records the payment as a pickup ("N" for delivery) at branch HO.
            Post("mobilewebserviceV2/api/policypayment/log", new JObject
            {
                ["token"] = token, ["polId"] = id, ["clientId"] = policy["clientId"], ["amount"] = policy["premBc"], ["delivYn"] = "N", ["branch"] = "HO"
            });
            return token;
        }

        /// <summary>A year passes for the policy (the server's test call): it has run out.</summary>
        int Lapse(int id)
        {
            Post($"test/policies/{id}/lapsed", null);
            return id;
        }

        JObject Post(string path, JObject body)
        {
            using var http = new HttpClient();
            // A null body is sent as an empty string with the JSON content type.
            var reply = http.PostAsync(Server.Root + path, new StringContent(body?.ToString() ?? "", Encoding.UTF8, "application/json")).Result;
            // The reply must be a JSON object, or parsing throws before the check runs.
            var json = JObject.Parse(reply.Content.ReadAsStringAsync().Result);
            // Success needs a 2xx status and then the first flag present: state, else success,
            // else true. So {"state":false,"success":true} fails, and a reply with neither flag
            // passes.
            Assert.True(reply.IsSuccessStatusCode && ((bool?)json["state"] ?? (bool?)json["success"] ?? true), path + ": " + json);
            return json;
        }
    }
}
