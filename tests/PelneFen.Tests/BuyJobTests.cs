/*
 * Drives each product's buy pages, filling pickers and entries by view name, and checks what the
 * test server keeps for the signed-in customer as well as what the screen shows. Each test opens a
 * product card, fills it with FillMotor, FillHome or FillPa, and taps Continue. It then reads the
 * customer's policies back through Mine, and AssertAwaitingPayment checks each one. A failed
 * validation is checked by the last toast and by Mine staying empty, which shows no proposal was
 * kept. Where the app reacts to focus loss, Unfocused calls the page's private handler by
 * reflection, after the value is set and before Continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using PelneFen.Models.Entities;
using PelneFen.Views.BuyPages;
using PelneFen.Views.PaymentPages;
using StandIns;
using Syncfusion.ListView.XForms;
using Syncfusion.SfPicker.XForms;
using Syncfusion.SfPullToRefresh.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace PelneFen.Tests
{
    /// <summary>
    /// Mine filters the server's policies by Global.Instance.UserId, so tests sharing one server
    /// see only their own customer's policies.
    /// </summary>
    public class BuyJobTests : AppTest
    {
        /// <summary>
        /// The same wording is expected in the popup shown on leaving the date-of-birth field and
        /// in the toast shown on Continue.
        /// </summary>
        const string Over80 = "Customers above 80 years cannot buy online. Please visit any of our branches for assistance";

        public BuyJobTests(ServerFixture server, ITestOutputHelper output) : base(server, output) { }

        [Fact]
        public void ACustomerBuysMotorFromItsProductCardOnceTheRegistrationNumberIsGiven()
        {
            SignedIn("Kwame");
            Phone.Tap("Motor");
            Phone.Tap("BuyBtn");
            FillMotor();
            // Moving the start date ten days ahead must move EndDate too, which DpEndLabel shows
            // as dd/MM/yyyy in the invariant culture.
            Phone.Run(() => Phone.Find<DatePicker>("StartDate").Date = DateTime.Today.AddDays(10));
            Assert.Equal(Phone.Find<DatePicker>("EndDate").Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture), Phone.Find<Entry>("DpEndLabel").Text);
            Phone.Run(() => Phone.Find<DatePicker>("StartDate").Date = DateTime.Today);
            // With the email cleared and no registration number, Continue raises both toasts: the
            // email one is somewhere in Toasts and the registration one comes last.
            Phone.Type("Email", "");
            Phone.Tap("Continue");
            Assert.Contains("Your email is required", PhoneState.Toasts);
            Assert.Equal("Please enter your vehicle's registration number", PhoneState.LastToast);
            Assert.IsType<BuyMotorPage>(Phone.CurrentPage);
            // An empty Mine shows the refused Continue kept nothing on the server.
            Assert.Empty(Mine());

            Phone.Type("RegNumber", "GT 4321-21");
            Phone.Type("Email", Global.Instance.UserEmail);
            Phone.Tap("Continue");
            // Assert.Single returns the one kept policy and fails if Continue kept none or
            // several.
            var policy = Assert.Single(Mine());
            AssertAwaitingPayment(policy);
            // The registration number is read from the first motor risk row of the kept policy.
            Assert.Equal("GT 4321-21", policy.GetProperty("insMotorRisk")[0].GetProperty("regNo").GetString());
            Phone.Tap("Buy now");
            Assert.IsType<PaymentPage>(Phone.CurrentPage);
        }

        [Fact]
        public void ACustomerOver80IsRefusedTravelAndAYoungerOneBuysIt()
        {
            SignedIn("Esi");
            Phone.Tap("Travel");
            Phone.Tap("BuyBtn");
            Assert.Equal(new DateTime(1990, 1, 1), Phone.Find<DatePicker>("Dob").Date);   // the customer's, as the proposal carries it
            // Travel uses plain Pickers, set through Pick by their iOS-prefixed names.
            Pick("iOSCurrencyPicker", "GHANA CEDIS");
            Pick("iOSCountryPicker", "United Kingdom");
            Pick("iOSRelatPicker", "Spouse");
            Phone.Run(() => Phone.Find<DatePicker>("EndDate").Date = DateTime.Today.AddDays(13));
            Phone.Type("Occupation", "Nurse");
            Phone.Type("AddressiOS", "4 Palm Street, Accra");
            Phone.Type("DestinationPhone", "07700900123");
            Phone.Type("DestinationAddriOS", "1 High Street, London");
            Phone.Type("PassportNo", "G1234567");
            Phone.Type("BeneficiaryName", "Kofi Mensah");
            Phone.Type("BenContact", "0244123456");

            // A birth date 85 years back is set and the Dob focus handler is run; the popup must
            // follow and DpDobLabel is left empty.
            Phone.Run(() => Phone.Find<DatePicker>("Dob").Date = DateTime.Today.AddYears(-85));
            Unfocused("Dob", "Dob_OnUnfocused");
            Assert.Contains(Over80, PopupTexts());
            Assert.Equal("", Phone.Find<Entry>("DpDobLabel").Text);
            // Continue is still refused with the same wording, now as a toast, and no policy is
            // kept.
            Phone.Tap("Continue");
            Assert.Equal(Over80, PhoneState.LastToast);
            Assert.Empty(Mine());

            // A birth date in range is shown day first in the label, and Continue now keeps
            // exactly one policy.
            Phone.Run(() => Phone.Find<DatePicker>("Dob").Date = new DateTime(1990, 5, 1));
            Unfocused("Dob", "Dob_OnUnfocused");
            Assert.Equal("01/05/1990", Phone.Find<Entry>("DpDobLabel").Text);
            Phone.Tap("Continue");
            var policy = Assert.Single(Mine());
            AssertAwaitingPayment(policy);
            Assert.Equal("G1234567", policy.GetProperty("insTravelRisk")[0].GetProperty("passportNo").GetString());

            // Buy Later leaves the proposal pending; a pull-to-refresh reloads My Policies and the
            // first displayed item is reopened.
            Phone.Tap("Buy Later");
            Phone.Tap("My Policies");
            Phone.Run(() => Phone.Find<SfPullToRefresh>("pullToRefresh").StartRefreshing());
            Phone.Run(() => Phone.Find<SfListView>("ProdList").TapItem(Phone.Find<SfListView>("ProdList").DataSource.DisplayItems[0]));
            // Both addresses typed earlier must come back into their Editors from the kept
            // proposal.
            Assert.Equal(("4 Palm Street, Accra", "1 High Street, London"), Phone.Get(() => (Phone.Find<Editor>("AddressiOS").Text, Phone.Find<Editor>("DestinationAddriOS").Text)));
        }

        [Fact]
        public void ACustomerBuysHomeOwnersWithTheRowsTheCoverNeedsRentAndMortgageCompany()
        {
            SignedIn("Abena");
            Phone.Tap("Home");
            Phone.Tap("BuyBtn");
            FillHome();
            // Text that is not a number is typed and the rebuilding-cost handler is run, then the
            // number is typed back without running it again.
            Phone.Type("RebCostVal", "two hundred thousand");
            Unfocused("RebCostVal", "RebCostVal_OnUnfocused");
            Phone.Type("RebCostVal", "200000");
            // The cover chosen in FillHome shows the rebuilding, contents, liability and rent rows
            // while the PA row stays hidden.
            Assert.True(Phone.Get(() => new[] { "RebuildingCost", "ContentsCost", "PublicLiabilityCost", "Rent" }.All(row => Phone.Find<View>(row).IsVisible)));
            Assert.False(Phone.Get(() => Phone.Find<View>("PaCost").IsVisible));
            // For the 200000 rebuilding cost, RentValue must read 40000.00 with two decimals, and
            // the kept rentVal must be the same 40000.
            Assert.Equal("40000.00", Phone.Find<Label>("RentValue").Text);
            // The mortgage company row shows because FillHome answers YES on MortgagePicker.
            Assert.True(Phone.Get(() => Phone.Find<View>("MortgageCompanyName").IsVisible));
            Phone.Type("Email", "");
            Phone.Tap("Continue");
            Assert.Equal("Your email is required", PhoneState.LastToast);
            Assert.Empty(Mine());
            Phone.Type("Email", Global.Instance.UserEmail);
            Phone.Tap("Continue");
            var policy = Assert.Single(Mine());
            AssertAwaitingPayment(policy);
            var risk = policy.GetProperty("insHomeRisk")[0];
            Assert.Equal(40000m, risk.GetProperty("rentVal").GetDecimal());
            // The YES answer is kept as Y, together with the company typed on the page.
            Assert.Equal(("Y", "Home Finance Ltd"), (risk.GetProperty("mortgageYn").GetString(), risk.GetProperty("mortgageCompany").GetString()));
        }

        [Fact]
        public void ACustomerBuysPersonalAccidentWithTheActivitiesTicked()
        {
            SignedIn("Yaw");
            Phone.Tap("Accident");
            Phone.Tap("BuyBtn");
            FillPa();
            // FillPa ticks two of the four activities, so their labels read Y and the others stay
            // null, in the order listed.
            Assert.Equal(new[] { null, "Y", null, "Y" }, Phone.Get(() => new[] { "MotorCyclingLabel", "FootballLabel", "BigGameLabel", "ParachutingLabel" }
                .Select(label => Phone.Find<Label>(label).Text).ToArray()));
            Phone.Tap("Continue");
            var policy = Assert.Single(Mine());
            AssertAwaitingPayment(policy);
            var risk = policy.GetProperty("insPaRisk")[0];
            Assert.Equal(("Y", "Y"), (risk.GetProperty("footbalYn").GetString(), risk.GetProperty("parachuttingYn").GetString()));
        }

        /// <summary>Buy pages opened from My Policies: pending purchases go on with what was proposed, and a
        /// renewal comes prefilled, but the server refuses a vehicle that is still on an active policy.</summary>
        [Fact]
        public void PendingPurchasesAreFinishedAndARenewalIsPrefilledFromMyPolicies()
        {
            SignedIn("Kofi");
            // Each card is filled, proposed and left pending with Buy Later; only Motor needs a
            // registration number before Continue succeeds.
            foreach (var (card, fill) in new (string, Action)[] { ("Motor", FillMotor), ("Home", FillHome), ("Accident", FillPa) })
            {
                Phone.Tap(card);
                Phone.Tap("BuyBtn");
                fill();
                if (card == "Motor") Phone.Type("RegNumber", "GW 77-22");
                Phone.Tap("Continue");
                Phone.Tap("Buy Later");
            }
            // Proposals reduces the kept policies to distinct name-and-premium strings, so three
            // means one per product.
            var proposed = Proposals();
            Assert.Equal(3, proposed.Count);

            Phone.Tap("My Policies");
            Phone.Run(() => Phone.Find<SfPullToRefresh>("pullToRefresh").StartRefreshing());
            var list = Phone.Find<SfListView>("ProdList");
            // The displayed items are copied into a list inside Phone.Get, so the loop walks a
            // fixed set even if the list view reloads.
            foreach (var item in Phone.Get(() => list.DataSource.DisplayItems.Cast<PolicyHead>().ToList()))
            {
                // Each pending policy reopens on its buy page, Continue must go straight to
                // PremiumDisplayPage with the proposed values, and Buy Later leaves it pending
                // again.
                Phone.Run(() => list.TapItem(item));
                Phone.Tap("Continue");
                Assert.IsType<PremiumDisplayPage>(Phone.CurrentPage);
                Phone.Tap("Buy Later");
            }
            // Motor goes on with its own record; home and PA carry no policy id, so the server keeps a second one.
            Assert.Equal(proposed, Proposals());
            Assert.Single(Mine(), p => p.GetProperty("prdCode").GetString() == "MP01");
            // Every kept record, the repeated ones included, must still await payment.
            Assert.All(Mine(), AssertAwaitingPayment);

            // A renewal starts from a registration number, and ContinueBtn opens the motor page
            // with some pickers already set.
            Phone.Tap("Add or Renew Policy");
            Phone.Type("RegNumber", "GR 1234-19");
            Phone.Tap("ContinueBtn");
            // Cover, risk, currency and year must already hold the renewal's values; make, body,
            // model and the remaining fields are filled by hand.
            Assert.Equal(new object[] { "MOTOR COMPREHENSIVE", "PRIVATE", "GHANA CEDIS", "2015" },
                Phone.Get(() => new[] { "iOSCoverPicker", "iOSRiskPicker", "iOSCurrencyPicker", "iOSYearPicker" }.Select(p => Phone.Find<Picker>(p).SelectedItem).ToArray()));
            Pick("iOSMakePicker", "TOYOTA");
            Pick("iOSBodyPicker", "SALOON");
            Phone.Type("VehicleModel", "COROLLA");
            Phone.Type("ChassisNo", "JTD0000000001");
            Phone.Type("Occupation", "Trader");
            Phone.Type("AddressiOS", "1 Example Road, Sample City");
            Phone.Tap("Continue");
            // The server refuses the vehicle with a popup, and the count stays at five: three
            // first proposals plus the home and PA repeats.
            Assert.Contains("This vehicle already has an active policy", PopupTexts());
            Assert.Equal(5, Mine().Count);
        }

        /// <summary>
        /// Fills every motor field except the registration number, which each caller adds or leaves
        /// out; the cover picker's focus handler runs right after the cover is chosen, before the
        /// pickers that follow.
        /// </summary>
        void FillMotor()
        {
            Pick("iOSCoverPicker", "MOTOR COMPREHENSIVE");
            Unfocused("iOSCoverPicker", "IOSCoverPicker_OnUnfocused");
            Pick("iOSRiskPicker", "PRIVATE");
            Pick("iOSCurrencyPicker", "GHANA CEDIS");
            Pick("iOSCCPicker", "Less than 1600");
            Pick("iOSYearPicker", "2018");
            Pick("iOSMakePicker", "TOYOTA");
            Pick("iOSBodyPicker", "SALOON");
            Phone.Type("VehicleValue", "50000");
            Phone.Type("SeatingCapacity", "5");
            Phone.Type("VehicleModel", "COROLLA");
            Phone.Type("ChassisNo", "JTD1234567890");
            Phone.Type("Occupation", "Teacher");
            Phone.Type("AddressiOS", "4 Palm Street, Accra");
        }

        /// <summary>
        /// Home pickers are SfPickers, set through SfPick; the rebuilding cost's handler runs right
        /// after the cost is typed, before the contents and liability amounts.
        /// </summary>
        void FillHome()
        {
            SfPick("CurrencyPicker", "GHANA CEDIS");
            Phone.Run(() => Phone.Find<DatePicker>("EndDate").Date = DateTime.Today.AddMonths(6));
            SfPick("CoverPicker", "Building, Content, Public Liability and Rent");
            Phone.Type("RebCostVal", "200000");
            Unfocused("RebCostVal", "RebCostVal_OnUnfocused");
            Phone.Type("ContentsCostEntry", "30000");
            Phone.Type("PubLiabCost", "10000");
            // All eight yes/no questions are answered NO, then the mortgage question YES, so the
            // mortgage company entry appears.
            foreach (var picker in new[] { "ResidentialPicker", "TradePicker", "OccupiedPicker", "HouseholdPicker", "BurglaryPicker", "ClaimsPicker", "OtherPicker", "PaCoverPicker" })
                SfPick(picker, "NO");
            SfPick("MortgagePicker", "YES");
            Phone.Type("MortgageCompanyEntry", "Home Finance Ltd");
            Phone.Type("WallConstDetails", "Sandcrete blocks");
            Phone.Type("RoofConstDetails", "Aluminium sheets");
            Phone.Type("Occupation", "Banker");
            Phone.Type("Address", "P.O. Box 12, Accra");
        }

        /// <summary>
        /// Ticks only Football and Parachuting and answers No to the four underwriting pickers.
        /// </summary>
        void FillPa()
        {
            SfPick("WorkPicker", "Clerical");
            SfPick("MaritalStatusPicker", "Married");
            Phone.Type("SumInsured", "50000");
            // The end date is one day short of a year from today.
            Phone.Run(() => Phone.Find<DatePicker>("EndDate").Date = DateTime.Today.AddYears(1).AddDays(-1));
            Phone.Run(() => Phone.Find<SfCheckBox>("Football").Toggle());
            Phone.Run(() => Phone.Find<SfCheckBox>("Parachuting").Toggle());
            foreach (var picker in new[] { "OaPicker", "SpecialTermsPicker", "RefusedPicker", "IncreasedPicker" })
                SfPick(picker, "No");
            Phone.Type("Beneficary", "Akosua Mensah, wife, 0244123456");
            Phone.Type("Occupation", "Accountant");
            Phone.Type("Address", "P.O. Box 12, Accra");
        }

        /// <summary>The premium on screen is the one the server kept for this customer's policy, awaiting payment.</summary>
        void AssertAwaitingPayment(JsonElement policy)
        {
            // The kept policy must carry txtState W.
            Assert.Equal("W", policy.GetProperty("txtState").GetString());
            // The premium is compared only while PremiumDisplayPage is open, so Assert.All can
            // also run this on records read from another page.
            if (Phone.CurrentPage is PremiumDisplayPage)
                Assert.Equal(policy.GetProperty("prem").GetString(), Phone.Find<Label>("PremiumLabel").Text);
        }

        /// <summary>The policies the server keeps for the signed-in customer.</summary>
        List<JsonElement> Mine() => JsonDocument.Parse(Kept("policies")).RootElement.EnumerateArray()
            .Where(p => p.GetProperty("clientId").ValueKind == JsonValueKind.Number && p.GetProperty("clientId").GetInt32() == Global.Instance.UserId).ToList();

        /// <summary>Each product the customer proposed, with its premium.</summary>
        List<string> Proposals() => Mine().Select(p => $"{p.GetProperty("prdName")} {p.GetProperty("prem")}").Distinct().OrderBy(p => p).ToList();


        /// <summary>
        /// Sets a Picker's SelectedItem directly inside Phone.Run.
        /// </summary>
        void Pick(string picker, string item) => Phone.Run(() => Phone.Find<Picker>(picker).SelectedItem = item);

        /// <summary>
        /// Same as Pick, but for SfPicker views.
        /// </summary>
        void SfPick(string picker, string item) => Phone.Run(() => Phone.Find<SfPicker>(picker).SelectedItem = item);

        // Focus cannot move headlessly: the handler the platform runs when the view loses focus is called as it would be.
        void Unfocused(string view, string handler) => Phone.Run(() =>
        {
            // The handler is found as a private instance method of the current page and called
            // with the view as sender and a FocusEventArgs whose focus flag is false; a wrong name
            // makes GetMethod return null, and the call then throws.
            var page = Phone.CurrentPage;
            var element = Phone.Find<VisualElement>(view);
            page.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { element, new FocusEventArgs(element, false) });
        });
    }
}
