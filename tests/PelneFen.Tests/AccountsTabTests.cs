/*
 * Drives the app through the Dashboard's More tab and checks each outcome on the screen and in the
 * JSON the test server keeps. Each test signs in through SignedIn, which returns a customer whose
 * email and password later steps reuse. The tests tap labels and type into named views through
 * Phone, and read popups, toasts and opened links back from PhoneState. The profile, password and
 * reset tests confirm that the server's record changed. The version test changes server-side state
 * and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using PelneFen.Helpers;
using PelneFen.Views;
using PelneFen.Views.DashboardPages;
using PelneFen.Views.MorePages;
using PelneFen.Views.TestPages;
using StandIns;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace PelneFen.Tests
{
    /// <summary>The jobs of the Dashboard's Accounts ("More") tab.</summary>
    public class AccountsTabTests : AppTest
    {
        // A real 1x1 PNG: the server checks the picture's bytes.
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        /// <summary>
        /// Passes the shared server fixture and xUnit's output helper straight to AppTest; this
        /// class keeps no state of its own beyond the picture bytes.
        /// </summary>
        public AccountsTabTests(ServerFixture server, ITestOutputHelper output) : base(server, output) { }

        [Fact]
        public void ACustomerEditsProfileAndPictureAndSeesThemOnTheAccountsTab()
        {
            var customer = SignedIn("Kofi");
            Phone.Tap("More");
            Phone.Tap("Kofi Owusu");
            Assert.IsType<ProfilePage>(Phone.CurrentPage);
            Phone.Type("FirstName", "Kwame");
            Phone.Type("Occupation", "Teacher");
            Phone.Type("Address", "12 Ring Road, Accra");
            // A DatePicker takes no typed text, so its Date is set directly inside Phone.Run;
            // later it is read back day/month/year from DobLabel.
            Phone.Run(() => Phone.Find<DatePicker>("DateOfBirth").Date = new DateTime(1990, 1, 31));
            // The picture is written into the phone's data folder and queued as the next gallery
            // photo, so the tap on the gallery image below picks this file.
            var picture = Path.Combine(PhoneState.DataFolder, "kofi.png");
            File.WriteAllBytes(picture, Png);
            PhoneState.GalleryPhotos.Enqueue(picture);
            // The gallery button has no name, so it is found as the one Image whose file source is
            // gallery.png; Single throws if none or several match.
            Phone.Tap(Phone.Get(() => Phone.Views(Phone.CurrentPage).OfType<Image>().Single(i => (i.Source as FileImageSource)?.File == "gallery.png")));
            Phone.Tap("UPDATE PROFILE");

            // Accepting the success popup returns to the Dashboard rather than leaving the profile
            // page open.
            Assert.Contains("Your profile update was successful", PopupTexts());
            Phone.Execute(PhoneState.LastPopup.PopupView.AcceptCommand);
            Assert.IsType<Dashboard>(Phone.CurrentPage);
            Phone.Tap("More");
            // More is tapped again so the tab is shown anew; the new first name with the old
            // surname, and the new address, appear only if the app kept them.
            Assert.Contains("Kwame Owusu", Phone.Texts());
            Assert.Contains("12 Ring Road, Accra", Phone.Texts());
            Assert.Equal("Teacher", Settings.Occupation);
            // The server's user list is searched by the email SignedIn returned; Single fails if
            // the account is missing or appears twice.
            var user = JArray.Parse(Kept("users")).Single(u => (string)u["email"] == customer.email);
            Assert.Equal("Kwame", (string)user["firstName"]);
            Assert.Equal("Teacher", (string)user["occupation"]);
            // The stored picture field must equal the URL the app holds, and the bytes fetched
            // from that URL must equal Png, so the upload reached the server unchanged.
            Assert.Equal(Global.Instance.UserImgUrl, (string)user["profilePicture"]);
            using var http = new HttpClient();
            Assert.Equal(Png, http.GetByteArrayAsync(Global.Instance.UserImgUrl).Result);

            // An update with no new photo, then the next start, keep the picture.
            var url = Global.Instance.UserImgUrl;
            Phone.Tap("Kwame Owusu");
            // Reopening the profile shows the date kept from the first update, formatted day
            // first.
            Assert.Equal("31/01/1990", Phone.Find<Entry>("DobLabel").Text);
            Phone.Type("Occupation", "Nurse");
            Phone.Tap("UPDATE PROFILE");
            Phone.Execute(PhoneState.LastPopup.PopupView.AcceptCommand);
            // After Restart, the picture URL from the first update and the newest occupation are
            // compared as one tuple, so a failure shows both values.
            Restart();
            Assert.Equal((url, "Nurse"), (Global.Instance.UserImgUrl, Global.Instance.Occupation));
        }

        [Fact]
        public void ACustomerChangesThePasswordAndSignsInAgainWithTheNewOneOnly()
        {
            var customer = SignedIn("Esi");
            Phone.Tap("More");
            Phone.Tap("Change Password");
            Assert.IsType<ChangePasswordPage>(Phone.CurrentPage);
            // The entries are filled in page order: current password, new one, then its
            // confirmation.
            TypePasswords(customer.password, "newsecret1", "newsecret1");
            // The button is chosen among Button views by caption, so a Label with the same words
            // is never tapped instead.
            Phone.Tap(ButtonShowing("Change Password"));

            Assert.Contains("Your password change was successful. Please login with your new password", PopupTexts());
            Phone.Execute(PhoneState.LastPopup.PopupView.AcceptCommand);
            Assert.IsType<DetailPage2>(Phone.CurrentPage);
            // Signing in with the old password must fail with the generic error and stay on
            // SigninPage; only the password is retyped there, so the email already entered stays.
            SignIn(customer.email, customer.password);
            Assert.Contains("Unfortunately, something went wrong. Please try again", PopupTexts());
            Assert.IsType<SigninPage>(Phone.CurrentPage);
            Phone.Type("Password", "newsecret1");
            Phone.Tap("BtnLogin");
            Assert.IsType<Dashboard>(Phone.CurrentPage);
        }

        [Fact]
        public void NewPasswordsThatDifferShowTheToastAndSendNothing()
        {
            var customer = SignedIn("Yaw");
            Phone.Tap("More");
            Phone.Tap("Change Password");
            // The loading count is taken before the tap, and an equal count afterwards shows no
            // loading was shown for a request.
            var loadings = PhoneState.Loadings.Count;
            // The two new passwords differ only by a trailing character, which is enough for the
            // mismatch toast.
            TypePasswords(customer.password, "newsecret1", "newsecret1x");
            Phone.Tap(ButtonShowing("Change Password"));
            Assert.Equal("Your new passwords do not match", PhoneState.LastToast);
            Assert.Equal(loadings, PhoneState.Loadings.Count);
            Assert.IsType<ChangePasswordPage>(Phone.CurrentPage);
        }

        [Fact]
        public void ACustomerResetsTheForgottenPasswordAndSignsInWithTheNewOne()
        {
            // The reset page must open prefilled with this customer's email.
            var customer = SignedIn("Abena", "+home");
            Phone.Tap("More");
            Phone.Tap("Forgot Password?");
            Assert.Equal(customer.email, Phone.Find<Entry>("ResetEmail").Text);
            Phone.Tap("Send Password");
            Assert.Contains("Please check your mail for password reset instructions.", PopupTexts());
            Phone.Execute(PhoneState.LastPopup.PopupView.AcceptCommand);
            Assert.IsType<DetailPage2>(Phone.CurrentPage);

            // The new password is read from what the server kept under reset/ plus the email, and
            // reaching the Dashboard shows that password works.
            SignIn(customer.email, (string)JObject.Parse(Kept("reset/" + customer.email))["password"]);
            Assert.IsType<Dashboard>(Phone.CurrentPage);
        }

        [Fact]
        public void AResetForAnUnknownOrEmptyEmailIsRefused()
        {
            SignedIn("Akua");
            Phone.Tap("More");
            Phone.Tap("Forgot Password?");
            Phone.Type("ResetEmail", "nobody@example.com");
            Phone.Tap("Send Password");
            Assert.Contains("Unfortunately, your password reset request was unsuccessful. Please make sure your email is correct and try again", PopupTexts());
            // An empty email is refused with a toast, and the page stays open.
            Phone.Type("ResetEmail", "");
            Phone.Tap("Send Password");
            Assert.Equal("Please provide your email address", PhoneState.LastToast);
            Assert.IsType<ForgotPasswordPage>(Phone.CurrentPage);
        }

        [Fact]
        public void AnOutdatedAppShowsTheUpdatePopupWhoseUpdateOpensTheStore()
        {
            using var http = new HttpClient();
            // EnsureSuccessStatusCode fails the test at once if the server does not accept the new
            // minimum.
            http.PostAsync(Server.Root + "test/minversion/ANDROID/202002082", null).Result.EnsureSuccessStatusCode();
            // The finally block posts the other minimum even when an assertion fails, so later
            // sign-ins against the same server do not meet the popup.
            try
            {
                SignedIn("Ama");
                Assert.Contains("Please update the app for a better experience", PopupTexts());
                Phone.Execute(PhoneState.LastPopup.PopupView.AcceptCommand);
                // Single also checks that accepting the popup opened exactly one link.
                Assert.Equal("https://play.google.com/store/apps/details?id=mobile.sampleinsurer", Phone.OpenedUris.Single().ToString());
            }
            finally { http.PostAsync(Server.Root + "test/minversion/ANDROID/202002081", null).Wait(); }
        }

        [Fact]
        public void TheLinksOpenWhatTheAppNames()
        {
            SignedIn("Efua");
            Phone.Tap("More");
            // Rate and chat links land in OpenedUris and are compared by OriginalString, so the
            // escaped message text is checked as written.
            Phone.Tap("Rate Our App");
            Phone.Tap("Chat with us... now!");
            Assert.Equal(new[] { "market://details?id=com.example.insurer", "whatsapp://send?phone=10000000000&text=I%20would%20like%20to%20make%20an%20inquiry%20about%20your%20policies" },
                Phone.OpenedUris.Select(u => u.OriginalString));
            // Terms, its privacy link and FAQs are recorded in PhoneState.OpenedUrls, a list
            // separate from OpenedUris; the exact two-item array shows nothing else opened there.
            Phone.Tap("Terms of Use");
            Assert.IsType<TermsOfUsePage>(Phone.CurrentPage);
            Phone.Tap("PrivacyPolicyLink");
            Phone.Tap("CloseBtn");
            Phone.Tap("FAQs");
            Assert.Equal(new[] { "https://www.contoso-insurance.example/privacy-policy.html", "https://insurer.example/about.html" }, PhoneState.OpenedUrls);
        }

        /// <summary>
        /// Fills the page's Entry views in order of appearance; with fewer values than entries the
        /// rest keep their text, and more values than entries throws on the list index.
        /// </summary>
        void TypePasswords(params string[] passwords) => Phone.Run(() =>
        {
            var entries = Phone.Views(Phone.CurrentPage).OfType<Entry>().ToList();
            for (var i = 0; i < passwords.Length; i++) entries[i].Text = passwords[i];
        });

        /// <summary>
        /// Returns the single Button showing the caption; Single throws when none or several match.
        /// </summary>
        Button ButtonShowing(string text) => Phone.Get(() => Phone.Views(Phone.CurrentPage).OfType<Button>().Single(b => b.Text == text));

        /// <summary>The texts of the last popup shown.</summary>
    }
}
