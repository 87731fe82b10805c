/*
 * Drives the app through its quote screens as a guest and as a signed-in customer, checking the
 * page reached, the premium shown and the policy record kept under "policies". Each test starts
 * the app and then taps, types and picks its way through the forms. MotorQuote, Pick and TypeInto
 * fill the forms, and Policy reads a kept record back by id so its fields can be compared.
 * Premiums are compared through ForAYear, which scales an annual figure to the default cover
 * period. The buy test runs quote, sign-in, buy form and payment in that order.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using PelneFen.Views;
using PelneFen.Views.BuyPages;
using PelneFen.Views.ExplorePages;
using PelneFen.Views.PaymentPages;
using PelneFen.Views.Quotes;
using PelneFen.Views.TestPages;
using StandIns;
using Syncfusion.SfPicker.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace PelneFen.Tests
{
    public class QuoteJobTests : AppTest
    {
        public QuoteJobTests(ServerFixture server, ITestOutputHelper output) : base(server, output) { }

        [Fact]
        public void TheProductCardsOpenWithQuoteForAGuestAndBuyForACustomerAndClose()
        {
            var customer = NewCustomer();
            StartApp();
            // Zip pairs the "Read more" labels with the four card types by position, so the labels
            // must appear in that order. Any labels beyond the fourth are ignored.
            var readMore = Phone.Get(() => Phone.Views(Phone.CurrentPage).OfType<Label>().Where(l => l.Text == "Read more").ToList());
            foreach (var (more, card) in readMore.Zip(new[] { typeof(MotorPage), typeof(TravelPage), typeof(HomeOwnersPage), typeof(PersonalAccidentPage) }))
            {
                Phone.Tap(more);
                Assert.IsType(card, Phone.CurrentPage);
                // A guest must see only the quote button. The signed-in pass below checks the
                // opposite.
                Assert.True(Phone.Find<Button>("QuoteBtn").IsVisible && !Phone.Find<Button>("BuyBtn").IsVisible, card.Name);
                Phone.Tap("CloseBtn");
                Assert.IsType<DetailPage2>(Phone.CurrentPage);
            }

            // After sign-in the cards are opened by their titles, and closing a card returns to
            // Dashboard instead of DetailPage2.
            SignIn(customer.email, customer.password);
            foreach (var (title, card) in new[] { ("Motor", typeof(MotorPage)), ("Travel", typeof(TravelPage)), ("Home", typeof(HomeOwnersPage)), ("Accident", typeof(PersonalAccidentPage)) })
            {
                Phone.Tap(title);
                Assert.IsType(card, Phone.CurrentPage);
                Assert.True(Phone.Find<Button>("BuyBtn").IsVisible && !Phone.Find<Button>("QuoteBtn").IsVisible, card.Name);
                Phone.Tap("CloseBtn");
                Assert.IsType<Dashboard>(Phone.CurrentPage);
            }
        }

        [Fact]
        public void AGuestGetsAMotorQuote()
        {
            StartApp();
            MotorQuote(extras: true);
            Assert.IsType<PremiumDisplayPage>(Phone.CurrentPage);
            // Third party 350 + own damage 4 % of 50 000 with 10 % for the excess bought back + 1 % of 10 000 extra TPPD.
            Assert.Equal(ForAYear(350m + 2200m + 100m), Phone.Find<Label>("PremiumLabel").Text);
            // The assertions below check the record kept for the quote, not just the screen. "P"
            // is the state the record holds while it is still a quote.
            var kept = Policy(Global.Instance.MotorQuote.id);
            Assert.Equal(("P", "MP01", "PRV", "50000"), ((string)kept["txtState"], (string)kept["prdCode"], (string)kept["rskCode"], (string)kept["si"]));
            Assert.Equal(("CC1", "Y", 10000m), ((string)kept["insMotorRisk"][0]["cc"], (string)kept["insMotorRisk"][0]["buyBck"], (decimal)kept["insMotorRisk"][0]["addTppd"]));
        }

        [Fact]
        public void TheMotorQuoteFormRefusesNoSeatsAndTakesThirdPartyOnlyWithoutAValue()
        {
            StartApp();
            // This is a snapshot of the kept policies. Comparing against it after the refused
            // submit shows that no record was written.
            var before = Kept("policies");
            MotorQuote("MOTOR THIRD PARTY ONLY", "COMMERCIAL", value: null, seats: "");
            Assert.IsType<MotorQuotePage>(Phone.CurrentPage);
            // With third party only and no value typed, the vehicle value field is disabled.
            Assert.False(Phone.Find<Entry>("VehicleValue").IsEnabled);
            Assert.Equal(new[] { "Please enter the no. of seats in your vehicle" }, PhoneState.Toasts);
            Assert.Equal(before, Kept("policies"));
            // Moving the start date must refresh the end-date text in dd/MM/yyyy form to match the
            // end picker. The date is then put back to today, so the premium below still matches
            // ForAYear's default period.
            Phone.Run(() => Phone.Find<DatePicker>("StartDate").Date = DateTime.Today.AddDays(10));
            Assert.Equal(Phone.Find<DatePicker>("EndDate").Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture), Phone.Find<Entry>("DpEndLabel").Text);
            Phone.Run(() => Phone.Find<DatePicker>("StartDate").Date = DateTime.Today);

            // Supplying the missing seats on the same form and continuing is enough to get a
            // quote.
            Phone.Type("SeatingCapacity", "5");
            Phone.Tap("Continue");
            Assert.IsType<PremiumDisplayPage>(Phone.CurrentPage);
            Assert.Equal(ForAYear(500m), Phone.Find<Label>("PremiumLabel").Text);
            Assert.Equal(("MP02", "COM"), ((string)Policy(Global.Instance.MotorQuote.id)["prdCode"], (string)Policy(Global.Instance.MotorQuote.id)["rskCode"]));
        }

        [Fact]
        public void AGuestGetsATravelQuote()
        {
            StartApp();
            Phone.Tap("BtnTrMore");
            Phone.Tap("QuoteBtn");
            Assert.IsType<TravelQuotePage>(Phone.CurrentPage);
            TypeInto("Enter your name", "Esi Boateng");
            TypeInto("Enter your phone number", "0201234567");
            TypeInto("Enter your email", "esi@example.com");
            TypeInto("Enter occupation", "Teacher");
            Pick<SfPicker>(p => p.HeaderText == "Currency", "US DOLLARS");
            Pick<SfPicker>(p => p.HeaderText == "Select Destination", "United Kingdom");
            // The last date picker on the page is set 13 days ahead. Counting both ends, that
            // gives the 14 days checked in the kept record.
            Phone.Run(() => Phone.Views(Phone.CurrentPage).OfType<DatePicker>().Last().Date = DateTime.Today.AddDays(13));
            Phone.Tap("Continue");
            Assert.IsType<PremiumDisplayPage>(Phone.CurrentPage);
            // 24 cedis a day for 14 days.
            Assert.Equal(336m.ToString("F"), Phone.Find<Label>("PremiumLabel").Text);
            var kept = Policy(Global.Instance.TravelQuote.id);
            Assert.Equal(("P", "TV001", "USD", "United Kingdom", 14), ((string)kept["txtState"], (string)kept["prdCode"], (string)kept["curCode"], (string)kept["rskName"], (int)kept["days"]));
        }

        [Fact]
        public void AGuestGetsAHomeOwnersQuote()
        {
            StartApp();
            Phone.Tap("BtnHOMore");
            Phone.Tap("QuoteBtn");
            Assert.IsType<HomeQuotePage>(Phone.CurrentPage);
            TypeInto("Enter your name", "Yaw Asante");
            TypeInto("Enter your phone number", "0271234567");
            TypeInto("Enter your email", "yaw@example.com");
            Pick<SfPicker>(p => p.HeaderText == "Select Cover", "Building, Content and Public Liability");
            // Choosing the building, content and liability cover must show the content and
            // liability fields and hide the rent and personal accident fields.
            var texts = Phone.Texts();
            Assert.True(texts.Contains("Content Value") && texts.Contains("Public Liability Value") && !texts.Contains("Rent") && !texts.Contains("Personal Accident Value"));
            TypeInto("Enter the building's value", "200000");
            TypeInto("Enter the content value", "50000");
            TypeInto("Enter the public liability value", "10000");
            Phone.Tap("Continue");
            Assert.IsType<PremiumDisplayPage>(Phone.CurrentPage);
            // 0.15 % of the building, 0.30 % of the contents, 0.10 % of the liability.
            Assert.Equal(ForAYear(300m + 150m + 10m), Phone.Find<Label>("PremiumLabel").Text);
            var kept = Policy(Global.Instance.HomeQuote.id);
            // The sum insured is the total of the three values typed: 200000 + 50000 + 10000 =
            // 260000.
            Assert.Equal(("P", "HC03", "260000"), ((string)kept["txtState"], (string)kept["rskCode"], (string)kept["si"]));
        }

        [Fact]
        public void AGuestGetsAPersonalAccidentQuote()
        {
            StartApp();
            Phone.Tap("PAQuote");
            Assert.IsType<PAQuotePage>(Phone.CurrentPage);
            TypeInto("Enter your name", "Abena Osei");
            TypeInto("Enter your phone number", "0551234567");
            TypeInto("Enter your email", "abena@example.com");
            Pick("JobPicker", "Clerical");
            Phone.Type("SumInsured", "100000");
            Phone.Tap("Continue");
            Assert.IsType<PremiumDisplayPage>(Phone.CurrentPage);
            // 0.30 % of the sum insured for clerical work.
            Assert.Equal(ForAYear(300m), Phone.Find<Label>("PremiumLabel").Text);
            var kept = Policy(Global.Instance.PAQuote.id);
            Assert.Equal(("P", "PA001", "CLR", "100000"), ((string)kept["txtState"], (string)kept["prdCode"], (string)kept["rskCode"], (string)kept["si"]));
        }

        [Fact]
        public void BuyLaterClosesThePremiumAndTheQuotePage()
        {
            StartApp();
            MotorQuote();
            Phone.Tap("Buy Later");
            Assert.IsType<DetailPage2>(Phone.CurrentPage);
            // Buy Later leaves the quote kept in its quote state.
            Assert.Equal("P", (string)Policy(Global.Instance.MotorQuote.id)["txtState"]);
        }

        [Fact]
        public void AGuestsBuyNowGoesOnAfterSignInToTheBuyPageFilledFromTheQuoteAndThenToPayment()
        {
            var customer = NewCustomer();
            StartApp();
            MotorQuote();
            Phone.Tap("Buy now");
            Assert.IsType<SigninPage>(Phone.CurrentPage);
            Assert.Equal("Please login to complete your purchase.", PhoneState.LastToast);

            // The answer is set before the login, so the prompt to continue the motor purchase is
            // accepted with YES when it appears.
            PhoneState.ConfirmAnswer = c => c.Message == "Do you want to continue your Motor Policy purchase?" && c.OkText == "YES";
            Phone.Type("UserName", customer.email);
            Phone.Type("Password", customer.password);
            Phone.Tap("BtnLogin");
            Assert.IsType<BuyMotorPage>(Phone.CurrentPage);
            // The buy form comes pre-filled from the quote: the name, the cover, the usage and the
            // value formatted to two decimals.
            Assert.Equal(("Kofi Mensah", "MOTOR COMPREHENSIVE", "PRIVATE", "50000.00"),
                (Phone.Find<Entry>("FullName").Text, Phone.Find<Entry>("CoverLabel").Text, Phone.Find<Entry>("RiskLabel").Text, Phone.Find<Entry>("VehicleValue").Text));

            Phone.Type("Occupation", "Trader");
            Phone.Type("AddressiOS", "12 Ring Road, Accra");
            Pick("MakePicker", "TOYOTA");
            Phone.Type("VehicleModel", "Corolla");
            Pick("BodyTypePicker", "SALOON");
            Phone.Type("ChassisNo", "JTDBR32E720012345");
            Phone.Type("RegNumber", "GR 1234-21");
            Phone.Tap("BtnContinue");
            Assert.IsType<PremiumDisplayPage>(Phone.CurrentPage);
            Phone.Tap("Buy now");
            Assert.IsType<PaymentPage>(Phone.CurrentPage);
            // Once payment is reached, the flag for continuing an interrupted purchase is cleared.
            Assert.False(Global.Instance.ContinueUnderwriting);
            var id = Phone.Find<Label>("PolicyId").Text;
            // The default motor quote has no extras, so the annual premium is 350 third party plus
            // 2000 own damage.
            Assert.Equal(ForAYear(2350m), Phone.Find<Label>("PremiumAmt").Text);
            var kept = Policy(id);
            // The kept policy moves to state "W" and is tied to the signed-in user through that
            // user's uuid.
            Assert.Equal(("W", JArray.Parse(Kept("users")).Single(u => (string)u["email"] == customer.email)["uuid"].ToString()), ((string)kept["txtState"], kept["clientId"].ToString()));
        }

        /// <summary>From DetailPage2's Get a Quote: by default a comprehensive private car of 50 000 cedis, under 1600 cc, three years old.</summary>
        void MotorQuote(string cover = "MOTOR COMPREHENSIVE", string usage = "PRIVATE", string value = "50000", string seats = "5", bool extras = false)
        {
            Phone.Tap("BtnMQuote");
            Assert.IsType<MotorQuotePage>(Phone.CurrentPage);
            Phone.Type("FullName", "Kofi Mensah");
            Phone.Type("PhoneNumber", "0241234567");
            Phone.Type("Email", "kofi@example.com");
            Pick("CoverPicker", cover);
            // The cover choice is confirmed with CoverOk before the usage is picked.
            Phone.Tap("CoverOk");
            Pick("RiskPicker", usage);
            Pick("CurrencyPicker", "GHANA CEDIS");
            // A null value skips typing altogether. This is how the third-party-only test leaves
            // the field empty.
            if (value != null) Phone.Type("VehicleValue", value);
            Pick("CubicPicker", "Less than 1600");
            // The manufacture year is picked as three years before the current year.
            Pick("ManuYear", (DateTime.Today.Year - 3).ToString());
            Phone.Type("SeatingCapacity", seats);
            if (extras)
            {
                // Ticking Excess buys back the excess, and ticking Tppd adds the extra third-party
                // property damage amount typed next.
                Phone.Run(() => Phone.Find<SfCheckBox>("Excess").Toggle());
                Phone.Run(() => Phone.Find<SfCheckBox>("Tppd").Toggle());
                Phone.Type("TppdAmount", "10000");
            }
            Phone.Tap("Continue");
        }

        /// <summary>A yearly premium for the quote's default period, today to a year less a day, as the premium shows it.</summary>
        static string ForAYear(decimal annual)
        {
            // The period runs from today to a year from today less a day, counted inclusively.
            // That is 365 days, or 366 when it spans 29 February. For example, an annual figure of
            // 2650 gives 2650.00 over 365 days and 2650 × 366 / 365 = 2657.26 over 366 days.
            var days = (DateTime.Today.AddYears(1).AddDays(-1) - DateTime.Today).Days + 1;
            return Math.Round(annual * days / 365m, 2).ToString("F");
        }

        /// <summary>
        /// Single throws when no kept policy, or more than one, carries the id.
        /// </summary>
        JObject Policy(string id) => JArray.Parse(Kept("policies")).Cast<JObject>().Single(p => (string)p["id"] == id);

        void Pick(string picker, string item) => Pick(Phone.Find<SfPicker>(picker), item);

        /// <summary>
        /// The picker is found on the current page by a predicate, such as its header text, for
        /// pages that give their pickers no name. Single requires exactly one match.
        /// </summary>
        void Pick<T>(Func<T, bool> which, string item) where T : SfPicker => Pick(Phone.Get(() => Phone.Views(Phone.CurrentPage).OfType<T>().Single(which)), item);

        /// <summary>The user picks an item the picker lists.</summary>
        void Pick(SfPicker picker, string item) => Phone.Run(() =>
        {
            // Checking the listed items first makes a misspelt choice fail here, instead of
            // setting a value the user could never pick.
            Assert.Contains(item, picker.ItemsSource.Cast<object>());
            picker.SelectedItem = item;
        });

        /// <summary>Types into the entry showing this placeholder (the pages built in code name none).</summary>
        void TypeInto(string placeholder, string text) =>
            Phone.Run(() => Phone.Views(Phone.CurrentPage).OfType<Entry>().Single(e => e.Placeholder == placeholder).Text = text);
    }
}
