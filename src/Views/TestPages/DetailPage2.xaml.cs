/*
 * A start page with sign-in and sign-up buttons and insurance product panels, whose layout and
 * toolbar are adjusted per platform when it is built. Each tap or click handler either pushes a
 * full page onto the navigation stack or shows an overlay page through Rg.Plugins.Popup's
 * PushPopupAsync. While the page is on screen, it listens for "Notification" messages carrying
 * push notification arguments and turns each one into a popup. It fetches the full notification
 * from NotificationService first when an Android message has no title.
 */
using Acr.UserDialogs;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Push;
using Rg.Plugins.Popup.Extensions;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Services;
using PelneFen.Views.DashboardPages;
using PelneFen.Views.ExplorePages;
using PelneFen.Views.Quotes;
using PelneFen.Views.ToolbarItemsPages;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.TestPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailPage2 : ContentPage
    {
        public DetailPage2()
        {
            // InitializeComponent has to run before the switch, because the XAML-named elements it
            // touches are assigned only inside that call.
            InitializeComponent();
            // On iOS three toolbar items are removed, the two buttons get rounded corners and the
            // iOS variants of the frames are shown. On Android only the Android frames are shown,
            // and on any other platform everything stays as the XAML declares it.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    ToolbarItems.Remove(FAQs);
                    ToolbarItems.Remove(Branches);
                    ToolbarItems.Remove(TermsOfUse);
                    btnLogin.CornerRadius = 15;
                    btnSignup.CornerRadius = 15;
                    contractImage.Margin = new Thickness(0, 0, 0, 0);
                    alreadyLabel.Margin = new Thickness(0, 10, 0, 0);
                    ExtrasFrameiOS.IsVisible = true;
                    AddFrameiOS.IsVisible = true;
                    NavigationPage.SetTitleIcon(this, "star_logo.png");
                    break;
                case Device.Android:
                    extrasFrameAndroid.IsVisible = true;
                    AddFrameAndroid.IsVisible = true;
                    break;
            }
        }
        #region Lifecycle methods
        protected override void OnAppearing()
        {
            // The sender type is object, so a "Notification" message from any sender reaches this
            // page. The subscription lasts only while the page is visible.
            MessagingCenter.Subscribe<object, PushNotificationReceivedEventArgs>(this, "Notification", OnNotificationReceived);
        }
        protected override void OnDisappearing()
        {
            // The type arguments and key must match the Subscribe call exactly, or this call would
            // not remove that subscription and a hidden page would keep opening popups.
            MessagingCenter.Unsubscribe<object, PushNotificationReceivedEventArgs>(this, "Notification");
        }
        #endregion
        #region Other methods
        async void SignUp_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SignupPage());
        }
        async void SignIn_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SigninPage());
        }
        async void OtherProducts_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new OtherProductsListPage());
        }
        async void Renew_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new RenewPolicyPage());
        }
        void Travel_OnTapped(object sender, EventArgs e)
        {

        }
        void TravelClose_OnTapped(object sender, EventArgs e)
        {

        }
        async void TravelMore_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new TravelPage());
        }
        void Motor_OnTapped(object sender, EventArgs e)
        {

        }
        void MotorClose_OnTapped(object sender, EventArgs e)
        {

        }
        async void MotorMore_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new MotorPage());
        }
        void PA_OnTapped(object sender, EventArgs e)
        {

        }
        void PAClose_OnTapped(object sender, EventArgs e)
        {

        }
        async void PAMore_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new PersonalAccidentPage());
        }
        async void PAQuote_OnTapped(object sender, EventArgs e)
        {
            // Quote handlers open full pages, while the matching "More" handlers open popups.
            await Navigation.PushAsync(new PAQuotePage());
        }

        void Home_OnTapped(object sender, EventArgs e)
        {

        }
        void HomeClose_OnTapped(object sender, EventArgs e)
        {

        }
        async void HomeMore_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new HomeOwnersPage());
        }
        async void HomeQuote_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new HomeQuotePage());
        }

        void BtnUpdate_OnClicked(object sender, EventArgs e)
        {
            // Device.OpenUri hands the store link to the system, which leaves the app rather than
            // opening anything inside it.
            Device.OpenUri(new Uri("https://itunes.apple.com/us/app/sample-insurance-app/id1000000000?ls=1&mt=8"));
        }

        /// <summary>
        /// These "More" buttons show the product pages as popups, as the matching tapped
        /// handlers do.
        /// </summary>
        void BtnMtMore_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushPopupAsync(new MotorPage());
        }

        void BtnMQuote_OnClicked(object sender, EventArgs e)
        {
            // This is the button counterpart of a quote tap, so it pushes the motor quote page
            // full screen.
            Navigation.PushAsync(new MotorQuotePage());
        }

        async void RoadSideAssistance_OnTapped(object sender, EventArgs e)
        {
            // Road-side assistance leads to the same BranchesPage as the Branches toolbar item
            // further down.
            await Navigation.PushAsync(new BranchesPage());
        }

        void BtnTrMore_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushPopupAsync(new TravelPage());
        }

        void BtnHOMore_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushPopupAsync(new HomeOwnersPage());
        }

        void BtnPAMore_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushPopupAsync(new PersonalAccidentPage());
        }

        void BtnTQuote_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new TravelQuotePage());
        }

        void BtnLogin_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SigninPage());
        }

        void BtnSignup_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SignupPage());
        }

        async void tbiBranches_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new BranchesPage());
        }

        void tbiFAQs_OnClicked(object sender, EventArgs e)
        {
            // The FAQs item opens an external web page through CustomBrowserHelper. The
            // constructor removes this item on iOS, so only other platforms show it.
            CustomBrowserHelper.Instance.OpenBrowser("https://insurer.example/about.html");
        }

        void tbiFeedback_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // The popup is queued to run on the UI thread and shows after this handler has
                // already returned. The try block covers only the queuing.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushPopupAsync(new FeedbackPage());
                });
            }
            catch (Exception ex)
            {

            }
        }

        void EmergencyServices_OnTapped(object sender, EventArgs e)
        {
            Navigation.PushPopupAsync(new EmergencyServicesPage());
        }

        void ExistingPolicy_OnTapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushPopupAsync(new RenewPolicyPage());
                });
            }
            catch (Exception ex)
            {

            }
        }

        void TermsOfUse_OnClicked(object sender, EventArgs e)
        {
            // The terms page is shown as a popup queued on the UI thread, the same way as the
            // feedback and existing-policy handlers.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushPopupAsync(new TermsOfUsePage());
            });
        }

        /// <summary>
        /// Shows a push notification as a popup. On Android a missing title leads to the full
        /// notification being fetched by the "id" custom data entry; without that entry, or when the
        /// fetch fails, nothing is shown.
        /// </summary>
        async void OnNotificationReceived(object sender, PushNotificationReceivedEventArgs notification)
        {
            // An Android message without a title takes the fetch path. Any other Android or iOS
            // message waits 1500 ms and then shows the arguments as they arrived, and other
            // platforms show nothing.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    if (notification.Title == null)
                    {
                        // The loading overlay is hidden when the fetch returns or fails.
                        UserDialogs.Instance.ShowLoading();
                        try
                        {
                            NotificationResponse response = await NotificationService.Instance.GetNotification(notification.CustomData["id"]);
                            UserDialogs.Instance.HideLoading();
                            // Only a response whose state is true is shown. Its data goes to a
                            // different NotificationPage constructor than the one that takes the
                            // raw arguments below.
                            if (response.state)
                            {
                                await Navigation.PushPopupAsync(new NotificationPage(response.data));
                            }
                        }
                        catch (Exception)
                        {
                            UserDialogs.Instance.HideLoading();
                        }
                        // This break ends the Android case, so a fetched notification is not also
                        // shown by the delayed path that follows.
                        break;
                    }
                    // The wait means a titled Android notification appears about 1.5 seconds after
                    // the message is received.
                    await Task.Delay(1500);
                    await Navigation.PushPopupAsync(new NotificationPage(notification));
                    break;
                case Device.iOS:
                    await Task.Delay(1500);
                    await Navigation.PushPopupAsync(new NotificationPage(notification));
                    break;
            }
        }

        /// <summary>
        /// Attaches a handler to App Center Push's static PushNotificationReceived event, but only
        /// while AppCenter reports that it is not configured. Each call adds another handler, and
        /// the handlers live on the static event rather than on this page.
        /// </summary>
        public void ReceiveNotification()
        {
            if (!AppCenter.Configured)
            {
                Microsoft.AppCenter.Push.Push.PushNotificationReceived += (sender, e) =>
                {
                    // The null check skips notifications without custom data. Otherwise one empty
                    // console line is written for each custom data entry, so three entries give
                    // three blank lines.
                    if (e.CustomData != null)
                    {
                        foreach (var kv in e.CustomData)
                        {
                            Console.WriteLine("");
                        }
                    }
                };
            }
        }
        #endregion
    }
}
