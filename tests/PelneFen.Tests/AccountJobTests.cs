/*
 * Runs the app end to end through the Phone harness against a test server. Each fact starts or
 * restarts the app and fills and taps views, by name or by placeholder, on the current page. It
 * then checks three things: the page shown, the toasts and popups collected in PhoneState, and the
 * session kept in Settings and Global.Instance. Kept returns the server's stored records as JSON
 * text, so the tests can check what was actually sent. SignUpForm fills every sign-up field, and
 * each fact changes only what its case needs.
 */
using System;
using System.Linq;
using System.Reflection;
using PelneFen.Helpers;
using PelneFen.Views;
using PelneFen.Views.TestPages;
using StandIns;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace PelneFen.Tests
{
    /// <summary>Issue #4: sign up, sign in (with the old portal's customers), log out, resume at launch.</summary>
    public class AccountJobTests : AppTest
    {
        public AccountJobTests(ServerFixture server, ITestOutputHelper output) : base(server, output) { }

        [Fact]
        public void ANewCustomerSignsUpWithAStaffCodeAndLandsOnTheDashboard()
        {
            StartApp();
            var email = NewEmail("abena");
            SignUpForm("Abena", email, NewPhone(), "secret12");
            // The referral code is entered after the common form, so it travels with this sign-up;
            // the stafflogs record checked below depends on it.
            Fill("Referral code", "STF001");
            Phone.Tap("BtnSignup");

            Assert.IsType<Dashboard>(Phone.CurrentPage);
            // The popup is polled for, with a limit of 5000, rather than read at once, because the
            // Dashboard can already be current before the popup appears; WaitFor returning false
            // fails the test.
            Assert.True(Phone.WaitFor(() => PhoneState.LastPopup != null, 5000));
            Assert.Contains("Your account has been successfully created", string.Join(" ", PopupTexts()));
            Assert.Equal("Abena", Global.Instance.FName);
            Assert.Equal(email, Settings.Email);
            Assert.Contains($"\"userId\":{Settings.UserId}", Kept("stafflogs"));
            Assert.Contains($"\"email\":\"{email}\"", Kept("users"));
        }

        [Fact]
        public void SignUpSlipsShowTheAppsMessageAndSendNothingAndTheServerRefusesATakenEmail()
        {
            // The taken customer is created before the app starts, so its email already exists on
            // the server when the form tries it further down.
            var taken = NewCustomer("Esi");
            StartApp();
            var email = NewEmail("yaw");
            // An empty first name is caught by the app itself: only a toast appears, and the users
            // record below shows nothing was sent for this email.
            SignUpForm("", email, NewPhone(), "secret12");
            Phone.Tap("BtnSignup");
            Assert.Equal("Your first name is required", PhoneState.LastToast);

            Fill("Enter your first name", "Yaw");
            Phone.Type("ConfirmPassword", "secret13");
            // ConfirmPassword_OnUnfocused is private, so it is invoked through reflection with a
            // null sender and null arguments, standing in for the confirm entry losing focus.
            Phone.Run(() => typeof(SignupPage).GetMethod("ConfirmPassword_OnUnfocused", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Phone.CurrentPage, new object[] { null, null }));
            Assert.Equal("Your passwords do not match", PhoneState.LastToast);
            Phone.Tap("BtnSignup");
            // Searching the whole toast list passes wherever the message falls among the toasts
            // from this tap.
            Assert.Contains("Your password is required", PhoneState.Toasts);
            Assert.DoesNotContain(email, Kept("users"));

            Phone.Type("Password", "secret12");
            // Male is chosen here so that the final, accepted sign-up stores a gender different
            // from the form's default Female.
            Phone.Run(() => Phone.Find<SfPicker>("GenderPicker").SelectedItem = "Male");
            Fill("jane.doe@example.com", taken.email);
            Phone.Tap("BtnSignup");
            Assert.IsType<SignupPage>(Phone.CurrentPage);
            Assert.Contains("Your sign up was not successful", string.Join(" ", PopupTexts()));
            // After the server refuses, no loading text may be left on screen.
            Assert.Null(PhoneState.LoadingText);

            Fill("jane.doe@example.com", email);
            Phone.Tap("BtnSignup");
            // The picker's "Male" reaches the server as "M", checked on the one users entry with
            // this email.
            Assert.Equal("M", (string)Newtonsoft.Json.Linq.JArray.Parse(Kept("users")).Single(u => (string)u["email"] == email)["gender"]);
        }

        [Fact]
        public void ACustomerSignsInAndTheSessionIsSavedOnThePhone()
        {
            var customer = SignedIn("Efua");
            Assert.Equal("Login successful, welcome to your dashboard.", PhoneState.LastToast);
            Assert.Equal("Efua", Global.Instance.FName);
            Assert.True(Global.Instance.IsLoggedIn);
            Assert.Equal(customer.email, Settings.Email);
            Assert.False(string.IsNullOrEmpty(Settings.AccessToken));
            Assert.Equal(customer.password, Settings.Password);
            // The password is still readable through Settings, yet its plain text must not appear
            // anywhere in settings.json in the phone's data folder.
            Assert.DoesNotContain(customer.password, System.IO.File.ReadAllText(System.IO.Path.Combine(PhoneState.DataFolder, "settings.json")));
        }

        [Fact]
        public void ARefusedTokenShowsTheAppsPopupsUnlessTheOldPortalKnowsTheNameWhichMovesItsCustomerOver()
        {
            var customer = NewCustomer("Akosua");
            StartApp();
            SignIn(customer.email, "wrong123");
            Assert.IsType<SigninPage>(Phone.CurrentPage);
            Assert.Contains("something went wrong", string.Join(" ", PopupTexts()));

            // An email that no one has registered keeps the sign-in page and gives the "not
            // successful" popup.
            Phone.Type("UserName", NewEmail("nobody"));
            Phone.Tap("BtnLogin");
            Assert.IsType<SigninPage>(Phone.CurrentPage);
            Assert.Null(PhoneState.LoadingText);
            Assert.Contains("Your login was not successful", string.Join(" ", PopupTexts()));

            // This email is never created by the test; reaching the Dashboard with the name Kofi
            // and number 0244000002, and its new entry in users, show the customer was brought
            // over at sign-in.
            Phone.Type("UserName", "kofi.owusu@example.com");
            Phone.Tap("BtnLogin");
            Assert.IsType<Dashboard>(Phone.CurrentPage);
            Assert.Equal("You are now logged in", PhoneState.LastToast);
            Assert.Equal("Kofi", Global.Instance.FName);
            Assert.Equal("0244000002", Settings.CNumber);
            Assert.Contains("\"email\":\"kofi.owusu@example.com\"", Kept("users"));
        }

        [Fact]
        public void LoggingOutShowsTheFirstPageAndTheNextStartStaysThere()
        {
            SignedIn("Kwesi");
            Phone.Tap("Logout");
            Assert.Contains("Are you sure you want to log out?", string.Join(" ", PopupTexts()));
            // Running the popup's accept command stands in for confirming the logout.
            Phone.Execute(PhoneState.LastPopup.PopupView.AcceptCommand);

            Assert.IsType<DetailPage2>(Phone.CurrentPage);
            Assert.Equal("You have been logged out", PhoneState.LastToast);
            Assert.Equal(0, Settings.UserId);
            Assert.False(Global.Instance.IsLoggedIn);
            // After a restart the app must still open on the first page, so the cleared session
            // was saved, not just held in memory.
            Restart();
            Assert.IsType<DetailPage2>(Phone.CurrentPage);
        }

        [Fact]
        public void ASignedInCustomerStartsTheAppAgainOnTheDashboard()
        {
            var customer = SignedIn("Araba");
            // A restart must restore the whole session, that is the name, email and id, not only
            // the page shown.
            Restart();
            Assert.IsType<Dashboard>(Phone.CurrentPage);
            Assert.True(Global.Instance.IsLoggedIn);
            Assert.Equal("Araba", Global.Instance.FName);
            Assert.Equal(customer.email, Global.Instance.UserEmail);
            Assert.Equal(Settings.UserId, Global.Instance.UserId);
        }

        void SignUpForm(string firstName, string email, string phone, string password)
        {
            // The lower-case btnSignup opens the sign-up form from the first page; the facts
            // submit the form with BtnSignup.
            Phone.Tap("btnSignup");
            Fill("Enter your first name", firstName);
            Fill("Enter your last name", "Boateng");
            // The date and gender pickers have no placeholder, so they are found by name and set
            // directly inside Phone.Run.
            Phone.Run(() => Phone.Find<DatePicker>("DateOfBirth").Date = new DateTime(1992, 3, 5));
            Phone.Run(() => Phone.Find<SfPicker>("GenderPicker").SelectedItem = "Female");
            Phone.Type("Address", "3 Example Street, Sample City");
            Fill("Enter your phone number", phone);
            Fill("jane.doe@example.com", email);
            Phone.Type("Password", password);
            Phone.Type("ConfirmPassword", password);
        }

        /// <summary>
        /// Takes the first Entry on the current page whose Placeholder matches exactly; First
        /// throws InvalidOperationException if none does.
        /// </summary>
        void Fill(string placeholder, string text) =>
            Phone.Run(() => Phone.Views(Phone.CurrentPage).OfType<Entry>().First(e => e.Placeholder == placeholder).Text = text);

        static string NewEmail(string name) => $"{name}{Guid.NewGuid():N}@example.com";

        /// <summary>
        /// Next's upper bound is exclusive, so the suffix runs from 10000000 to 99999998: always 8
        /// digits, and with "02" a 10-character number such as 0231234567.
        /// </summary>
        static string NewPhone() => "02" + Random.Shared.Next(10000000, 99999999);
    }
}
