/*
 * Drives the account tab of the dashboard: the constructor picks the frames for the current
 * platform and fills the profile labels once from the shared Global.Instance values, and each tap
 * handler then leads somewhere else. Most handlers open a page or a popup, a few open the store,
 * WhatsApp or a browser, and two call a JSON endpoint with Flurl. Both endpoint handlers read a
 * boolean "state" and a "data" value from the reply. The points handler also writes the result
 * back into Settings and Global.Instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Acr.UserDialogs;
using Flurl;
using Flurl.Http;
using Newtonsoft.Json.Linq;
using Plugin.LatestVersion;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using PelneFen.APIEnpoints.POST;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Views.MorePages;
using PelneFen.Views.ToolbarItemsPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.DashboardPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Accounts : ContentView
    {
        public Accounts()
        {
            // Must run before anything else, because the named elements used below are only
            // created here.
            InitializeComponent();
            
            // Only "iOS" and "Android" are matched; on any other platform both extras frames and
            // MiscCard keep their XAML visibility.
            switch (Device.RuntimePlatform)
            {
                case "iOS":
                    ExtrasFrameiOS.IsVisible = true;
                    MiscCard.IsVisible = true;
                    // Every card frame is gathered into one list so the helper handles them in a
                    // single call; a frame added to the XAML is not included unless it is added
                    // here too.
                    var theFramesList = new List<Frame>{MainFrame, AccFrame1, AccFrame2, ChatCard1, ChatCard2, PaymentCard1, SettingsCard1, PaymentCard2, SettingsCard2, MiscCard1, MiscCard2};
                    MiscHelper.Instance.iOSUIChange(true, theFramesList);
                    break;
                case "Android":
                    extrasFrameAndroid.IsVisible = true;
                    MiscCard.IsVisible = false;
                    break;
            }

            // The labels are filled once, so later changes to Global.Instance only show up when a
            // new Accounts view is built.
            NameLabel.Text = Global.Instance.FullName;
            PhoneLabel.Text = Global.Instance.UserTel;
            EmailLabel.Text = Global.Instance.UserEmail;
            // The invariant culture keeps the day/month/year order and slash separators whatever
            // the device locale, so 5 March 1990 shows as "05/03/1990".
            DobLabel.Text = Global.Instance.DOB.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // A null or empty PAddress shows "N/A" instead of a blank label.
            if (!string.IsNullOrEmpty(Global.Instance.PAddress))
            {
                OccupationLabel.Text = Global.Instance.PAddress; 
            }
            else
            {
                OccupationLabel.Text = "N/A";
            }

            // A string assigned to Source is converted implicitly: an absolute non-file URI loads
            // from the web, and anything else, such as the bundled "user_2.png" fallback, loads as
            // a file.
            if (!string.IsNullOrEmpty(Global.Instance.UserImgUrl))
            {
                profileImg.Source = Global.Instance.UserImgUrl;
            }
            else
            {
                profileImg.Source = "user_2.png";
            }
            
            VersionLabel.Text = MiscHelper.Version;
        }
        private async void RoadSideAssistance_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new BranchesPage());
        }
        
        private void ForgotPassword_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // The try only covers scheduling the lambda on the main thread; an exception
                // thrown later while the popup is pushed does not reach this catch.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushPopupAsync(new ForgotPasswordPage());
                });
                
            }
            catch (Exception exception)
            {
                
            }
        }
        
        private void ChangePassword_OnTapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushPopupAsync(new ChangePasswordPage());
                });
                
            }
            catch (Exception exception)
            {
                
            }
        }

        private void MakeClaim_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // Claims is a view, not a page, so it is wrapped in a new ContentPage to be pushed
                // onto the navigation stack.
                Navigation.PushAsync(new ContentPage { Content = new Claims() });
            }
            catch (Exception exception)
            {
                
            }
        }
        
        private void PaymentHistory_OnTapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushPopupAsync(new PaymentHistoryPage());
                });
                
            }
            catch (Exception exception)
            {
                
            }
        }
        
        private void Renewal_OnTapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushPopupAsync(new RenewPolicyPage());
                });
            }
            catch (Exception exception)
            {
                
            }
        }
        
        private async void Refer_OnTapped(object sender, EventArgs e)
        {
            // A network failure or a reply without a boolean "state" hides the loading dialog and
            // shows the toast of a refusal.
            UserDialogs.Instance.ShowLoading("Please wait...");
            try
            {
                // The endpoint is coalesced so that a null setting does not reach the Url
                // constructor.
                var url = new Url(ProductEndpoints.GetReferalCode ?? "");
                // The body carries the user's email, name, phone and id from Global.Instance, plus
                // the platform name, so the server can issue a code for this user.
                var referral = new Referal
                {
                    email = Global.Instance.UserEmail,
                    name = Global.Instance.FullName,
                    mobile = Global.Instance.UserTel,
                    platform = Device.RuntimePlatform,
                    uuid = Global.Instance.UserId
                };
            
                JObject res = await url.PostJsonAsync(referral).ReceiveJson<JObject>();
                var state = (bool) res["state"];
                var refCode = (string) res["data"];
            
                // The loading dialog is hidden before branching, so neither the share sheet nor
                // the toast appears under it.
                UserDialogs.Instance.HideLoading();

                if (state)
                {
                    // When sharing is not supported, the handler ends without any message to the
                    // user.
                    if (!CrossShare.IsSupported)
                        return;

                    // The code from "data" is appended as it is to the end of the portal link in
                    // the shared text.
                    await CrossShare.Current.Share(new ShareMessage
                    {
                        Text = "Hello, You can buy your insurance policies from Sample Insurer through their online portal. It is very simple and convenient. Just click this link https://eportal.insurer.example/portal/?refCode="+refCode,
                        Title = "Sample Insurer"
                    });
                }
                else
                {
                    UserDialogs.Instance.Toast("Something went wrong, please try again.");
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Toast("Something went wrong, please try again.");
            }
        }
        
        private void ExistingPolicy_OnTapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Opens the same popup as Renewal_OnTapped.
                    await Navigation.PushPopupAsync(new RenewPolicyPage());
                });
            }
            catch (Exception exception)
            {
                
            }
        }
        
        private void EmergencyServices_OnTapped(object sender, EventArgs e)
        {
           // Unlike the other popups, this one is pushed directly, without dispatching to the main
           // thread.
           Navigation.PushPopupAsync(new EmergencyServicesPage());
        }

        private async void EditProfile_OnTapped(object sender, EventArgs e)
        {
            
            // Android pushes a full page. iOS pushes an iOSNavPage popup with the name "Profile"
            // and pops the top popup once that push has finished. Other platforms do nothing.
            switch (Device.RuntimePlatform)
            {
                case "Android":
                    await Navigation.PushAsync(new ProfilePage());
                    break;
                case "iOS":
                    await Navigation.PushPopupAsync(new iOSNavPage("Profile"));
                    await Navigation.PopPopupAsync();
                    break;
            }
        }
        
        private async void Rate_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // Android opens a market: URI for the store listing, while iOS lets the
                // LatestVersion plugin open the store; other platforms do nothing.
                switch (Device.RuntimePlatform)
                {
                    case "Android":
                        Device.OpenUri(
                            new Uri("market://details?id=com.example.insurer"));
                        break;
                    case "iOS":
                        await CrossLatestVersion.Current.OpenAppInStore();
                        break;
                }
            }
            catch (Exception exception)
            {
                // The exception is only logged, and the user gets a three-second toast.
                Console.WriteLine(exception);
                UserDialogs.Instance.Toast("Something went wrong. Please try again",
                    TimeSpan.FromSeconds(3));
            }
        }

        private void TalkToUs_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // Device.OpenUri throws when no app handles the whatsapp: scheme, which is why the
                // toast asks the user to install WhatsApp; the prefilled message is URL-encoded.
                Device.OpenUri(
                    new Uri("whatsapp://send?phone=10000000000&text=I%20would%20like%20to%20make%20an%20inquiry%20about%20your%20policies"));
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                UserDialogs.Instance.Toast("Something went wrong. Please ensure you have Whatsapp installed and try again",
                    TimeSpan.FromSeconds(5));
            }
        }
        
        private void Feedback_OnTapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushPopupAsync(new FeedbackPage());
                });
            }
            catch (Exception exception)
            {
                
            }
        }
        
        private void FAQs_OnTapped(object sender, EventArgs e)
        {
            // The page opens through the shared browser helper rather than through a navigation
            // push.
            CustomBrowserHelper.Instance.OpenBrowser("https://insurer.example/about.html");
        }

        private async void Branches_OnTapped(object sender, EventArgs e)
        {
            // Follows the same platform split as EditProfile_OnTapped, with "Branches" as the name
            // passed to iOSNavPage.
            switch (Device.RuntimePlatform)
            {
                case "Android":
                    await Navigation.PushAsync(new BranchesPage());
                    break;
                
                case "iOS":
                    await Navigation.PushPopupAsync(new iOSNavPage("Branches"));
                    await Navigation.PopPopupAsync();
                    break;
            }
        }
        
        private void Logout_OnTapped(object sender, EventArgs e)
        {
            // The logout flow itself is left to PopoutHelper.
            PopoutHelper.Instance.LogoutPopup();
        }

        private void TermsOfUse_OnTapped(object sender, EventArgs e)
        {
            // No try here: a failure while pushing the popup is not caught.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushPopupAsync(new TermsOfUsePage());
            });
        }
        
        /// <summary>
        /// Refreshes loyalty points. As in Refer_OnTapped, a failed request hides the loading
        /// dialog and shows the toast of a refusal.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            UserDialogs.Instance.ShowLoading("Refreshing points, please wait...");
            try
            {
                // The user id is appended as a path segment, so an endpoint ".../points" and id 42
                // give ".../points/42".
                var url = new Url($"{ProductEndpoints.GetPoints}/{Global.Instance.UserId}");
            
                JObject res = await url.GetJsonAsync<JObject>();
                var state = (bool) res["state"];
                var points = (string) res["data"];
            
                // Hidden before the branch, so the dialog closes on both success and refusal.
                UserDialogs.Instance.HideLoading();

                if (state)
                {
                    // Settings and Global.Instance both receive the same raw value and text, so
                    // with points "120" each holds "120" and "You have 120 points".
                    Settings.Points = points;
                    Settings.PointsText = $"You have {points} points";

                    Global.Instance.Points = points;
                    Global.Instance.PointsText = $"You have {points} points";
                }
                else
                {
                    UserDialogs.Instance.Toast("Unfortunately, something went wrong.");
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Toast("Unfortunately, something went wrong.");
            }
        }
        
        
    }
}
