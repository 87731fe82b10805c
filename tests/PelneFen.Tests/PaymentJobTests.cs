/*
 * Follows the payment path from buying personal accident cover through PaymentPage, CheckoutPage
 * and Confirm payment, and checks the invoices, payment logs, policies and billing that the server
 * recorded. BuyNow fills the buy form and ends on PaymentPage. PayAtCheckout then picks a pickup
 * at Ridge, taps Pay and loads the pay page itself, may mark the invoice paid, and goes back.
 * MarkPaid and Invoice find the customer's latest invoice by email, so each test depends on its
 * own unique customer. Recorded data is read as dynamic JObjects through Json.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using PelneFen.Views;
using PelneFen.Views.MorePages;
using PelneFen.Views.PaymentPages;
using StandIns;
using Syncfusion.SfPicker.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace PelneFen.Tests
{
    public class PaymentJobTests : AppTest
    {
        public PaymentJobTests(ServerFixture server, ITestOutputHelper output) : base(server, output) { }

        [Fact]
        public void ACustomerPaysForAPolicyToBeDeliveredAndTheCheckoutShowsThePayPage()
        {
            var customer = SignedIn("Kofi");
            BuyNow();
            Check("Delivery");
            // The delivery address goes into the only Editor inside the DeliveryAddress layout,
            // found through that layout because the Editor has no name of its own.
            Phone.Run(() => Phone.Views(Phone.Find<StackLayout>("DeliveryAddress")).OfType<Editor>().Single().Text = "12 Ring Road, Accra");
            Assert.Equal("50.00", Phone.Find<Label>("TotalAmt").Text);   // premium 30.00 + delivery 20
            Phone.Tap("Pay");

            Assert.IsType<CheckoutPage>(Phone.CurrentPage);
            Assert.Contains("Premium Payment", PopupTexts());
            // Invoice takes the last invoice listed for this email, which is the one this Pay
            // created.
            var invoice = Invoice(customer.email);
            // The checkout web view's Url is the server root plus the invoice's pay token, which
            // ties the page shown to this invoice.
            Assert.Equal(Server.Root + "orderformpage/pay?paytoken=" + invoice.payToken, PayPageUrl());
            Assert.Equal(50.0, (double)invoice.amount);
            // The payment log is matched by token and the policy by email. The policy is still in
            // state W at this point; the confirm test shows it becomes E only after payment is
            // confirmed.
            var log = Json(Kept("paymentlogs")).Single(l => l.token == invoice.payToken);
            var policy = Json(Kept("policies")).Single(p => p.custEmail == customer.email);
            Assert.Equal(((int)policy.id, "W"), ((int)log.polId, (string)policy.txtState));
            // The log records delivery as "Y" with the address typed above, and the full 50.00,
            // not just the premium.
            Assert.Equal(("Y", "12 Ring Road, Accra", 50.0), ((string)log.delivYn, (string)log.address, (double)log.amount));

            // FINISH leaves the checkout without paying and returns to the Dashboard.
            Phone.Tap("FINISH");
            Assert.IsType<Dashboard>(Phone.CurrentPage);
        }

        [Fact]
        public void APickupWithNoBranchOrADeliveryWithNoAddressIsRefusedAndNothingIsSent()
        {
            var customer = SignedIn("Kofi");
            BuyNow();
            // Pickup with no branch is refused first. Delivery is then checked with no address and
            // refused next. Both refusals are toasts only, and the page stays the same.
            Check("SelfPick");
            Phone.Tap("Pay");
            Assert.Equal("Please select the branch from which you'd want to pick up your documents", PhoneState.LastToast);
            Check("Delivery");
            Phone.Tap("Pay");
            Assert.Equal("Please provide an address to which we can send your documents", PhoneState.LastToast);
            Assert.IsType<PaymentPage>(Phone.CurrentPage);
            // No invoice for this email shows that neither refused Pay reached the server.
            Assert.DoesNotContain(Json(Kept("invoices")), i => i.customerEmail == customer.email);

            // Going back and tapping Continue again reaches Buy now, which this time sends its
            // request to loopback port 1, where the request fails.
            Back();
            Phone.Tap("Continue");
            PelneFen.APIEnpoints.ServerSetting.Root = "http://127.0.0.1:1/";   // the phone has lost the network
            // ServerSetting.Root is static and shared by every test in the process, so it is
            // restored in finally even if the tap throws.
            try { Phone.Tap("Buy now"); }
            finally { PelneFen.APIEnpoints.ServerSetting.Root = Server.Root; }
            // After the failed request, the loading text is cleared and the error popup shows.
            Assert.Null(PhoneState.LoadingText);
            Assert.Contains("Unfortunately, something went wrong. Please try again", PopupTexts());
        }

        [Fact]
        public void ConfirmingSaysPendingUntilThePaymentIsMadeThenThePolicyIsActive()
        {
            var customer = SignedIn("Kofi");
            BuyNow();
            PayAtCheckout(customer.email, markPaid: false);
            Phone.Tap("Pay");   // a second try from the same page logs the same pickup branch
            Back();
            // Both logs for this client carry RDG for the Ridge pickup, once for each Pay tap.
            Assert.Equal(new[] { "RDG", "RDG" }, Json(Kept("paymentlogs")).Where(l => (int?)l.clientId == Global.Instance.UserId).Select(l => (string)l.branch));
            Phone.Tap("Confirm payment");
            Assert.Equal("Payment is still pending", PhoneState.LastToast);
            // The policy id is read from the page's PolicyId label and used to find the policy
            // among the recorded ones.
            var policyId = int.Parse(Phone.Find<Label>("PolicyId").Text);
            Assert.Equal("W", (string)Json(Kept("policies")).Single(p => p.id == policyId).txtState);

            // Marking the invoice paid lets the second Confirm succeed. The policy then moves from
            // W to E, gets a number starting PA001/, and a billing entry whose premium is the
            // string "30.00".
            MarkPaid(customer.email);
            Phone.Tap("Confirm payment");
            Assert.Contains("Your request was successful", PopupTexts());
            var policy = Json(Kept("policies")).Single(p => p.id == policyId);
            Assert.Equal("E", (string)policy.txtState);
            Assert.StartsWith("PA001/", (string)policy.polNo);
            Assert.Contains(Json(Kept("billing")), b => b.polNo == policy.polNo && b.prem == "30.00");
        }

        [Fact]
        public void PaymentHistoryShowsNoTransactionsPopupThenTheConfirmedPayment()
        {
            var customer = SignedIn("Kofi");
            Phone.Tap("More");
            Phone.Tap("Payment History");
            // With no transactions, Payment History only shows a popup and the Dashboard stays on
            // screen.
            Assert.Contains("You haven't made any transactions yet", PopupTexts());
            Assert.IsType<Dashboard>(Phone.CurrentPage);

            Phone.Tap("Products");
            BuyNow();
            PayAtCheckout(customer.email, markPaid: true);
            Phone.Tap("Confirm payment");
            // Single fails unless exactly one billing entry belongs to this customer, so the
            // number checked below is that payment's.
            var polNo = (string)Json(Kept("billing")).Single(b => b.custEmail == customer.email).polNo;
            // Two back presses leave the buy pages before More is tapped again.
            Back();
            Back();
            Phone.Tap("More");
            Phone.Tap("Payment History");
            Assert.IsType<PaymentHistoryPage>(Phone.CurrentPage);
            var texts = Phone.Texts();
            Assert.Contains(polNo, texts);
            Assert.Contains("PERSONAL ACCIDENT", texts);
            Assert.Contains("30.00", texts);
        }

        /// <summary>From the Dashboard's products, buys a personal accident cover for a year (GHS 10,000, clerical:
        /// premium 30.00) and taps Buy now: the PaymentPage shows.</summary>
        void BuyNow()
        {
            Phone.Tap("Accident");
            Phone.Tap("BuyBtn");
            Phone.Type("Occupation", "Teacher");
            Phone.Type("Address", "12 Ring Road, Accra");
            Phone.Type("SumInsured", "10000");
            Phone.Type("Beneficary", "Kwame Owusu, brother, 0244000000");
            // Each picker is set by its SelectedItem inside Phone.Run; the tuple is deconstructed
            // per pass, so each closure gets its own picker and value.
            foreach (var (picker, value) in new[] { ("WorkPicker", "Clerical"), ("MaritalStatusPicker", "Single"), ("OaPicker", "No"),
                ("SpecialTermsPicker", "No"), ("RefusedPicker", "No"), ("IncreasedPicker", "No") })
                Phone.Run(() => Phone.Find<SfPicker>(picker).SelectedItem = value);
            // An end date 364 days after today gives a cover of 365 days, counting both the first
            // and the last day.
            Phone.Run(() => Phone.Find<DatePicker>("EndDate").Date = DateTime.Today.AddDays(364));
            Phone.Tap("Continue");
            Phone.Tap("Buy now");
            Assert.IsType<PaymentPage>(Phone.CurrentPage);
        }

        /// <summary>Pays with a pickup at Ridge; the checkout's web view shows the pay page (where the customer may
        /// pay), then the customer goes back to the PaymentPage.</summary>
        void PayAtCheckout(string email, bool markPaid)
        {
            Check("SelfPick");
            Phone.Run(() => Phone.Find<SfPicker>("BranchPicker").SelectedItem = "Ridge");
            Phone.Tap("Pay");
            // The request completes before MarkPaid runs, so the pay page has been loaded before
            // the invoice is marked paid.
            using (var http = new HttpClient()) http.GetStringAsync(PayPageUrl()).Wait();   // the web view loads its page
            if (markPaid) MarkPaid(email);
            Back();
            Assert.IsType<PaymentPage>(Phone.CurrentPage);
        }

        /// <summary>
        /// Check only sets IsChecked to true and never clears a box.
        /// </summary>
        void Check(string name) => Phone.Run(() => Phone.Find<SfCheckBox>(name).IsChecked = true);

        /// <summary>
        /// The back press goes to MainPage on the UI thread, as the device's back button would.
        /// </summary>
        void Back() => Phone.Run(() => Phone.App.MainPage.SendBackButtonPressed());

        /// <summary>
        /// The cast throws if the web view's Source is not a URL source, for example before Pay has
        /// set it.
        /// </summary>
        string PayPageUrl() => Phone.Get(() => ((UrlWebViewSource)Phone.Find<WebView>("CheckoutView").Source).Url);

        /// <summary>
        /// When an email has several invoices, the last one listed is taken.
        /// </summary>
        dynamic Invoice(string email) => Json(Kept("invoices")).Last(i => i.customerEmail == email);

        /// <summary>The customer pays the invoice at the payment provider (a test's own call).</summary>
        void MarkPaid(string email)
        {
            using var http = new HttpClient();
            // This marks paid whichever invoice Invoice returns at the time of the call, and the
            // test fails unless the server answers with a success status.
            Assert.True(http.PostAsync(Server.Root + "test/invoices/" + (string)Invoice(email).payToken + "/paid", null).Result.IsSuccessStatusCode);
        }


        /// <summary>
        /// Each array element becomes a dynamic JObject, so members such as l.token or p.id resolve
        /// to JTokens at run time, and comparisons like p.id == policyId are bound at run time too.
        /// </summary>
        static List<dynamic> Json(string json) =>
            Newtonsoft.Json.JsonConvert.DeserializeObject<List<Newtonsoft.Json.Linq.JObject>>(json).Cast<dynamic>().ToList();
    }
}
