/*
 * Drives the main dashboard page. The constructor sets up platform-specific toolbar items and
 * highlights the first of four custom tabs. It then either resumes a quote purchase or shows a
 * welcome popup, and afterwards asks a shared helper to check for updates. Resuming reads the
 * quote objects and the ContinueUnderwriting flag from the Global singleton and hands the chosen
 * quote to a buy page, wrapped in a modal navigation page on Android or an iOSNavPage popup on
 * iOS. Four tap handlers keep the tab bar's colors and icons in step with SfTabView's selected
 * index. While visible, the page listens for "Notification" messages and shows them in a
 * NotificationPage popup, fetching the content from a service when the payload has no title.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using PelneFen.Helpers;
using PelneFen.Views.BuyPages;
using PelneFen.Views.MorePages;
using PelneFen.Views.ToolbarItemsPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dashboard : ContentPage
    {
        public Dashboard()
        {
            try
            {
                InitializeComponent();

                // On iOS the FAQs, Feedback, Branches and Logout toolbar items are removed and a
                // logo image becomes the title; other platforms keep all four items.
                if (Device.RuntimePlatform == "iOS")
                {
                    ToolbarItems.Remove(FAQs);
                    ToolbarItems.Remove(Feedback);
                    ToolbarItems.Remove(Branches);
                    ToolbarItems.Remove(Logout);
                    NavigationPage.SetTitleIcon(this, "star_logo.png");
                }

                // The page opens on tab index 0, so the Products tab starts with the active color
                // and icon, matching what ProductsTab_OnTapped sets.
                ProductsLabel.TextColor = Color.FromHex("#ed2b27");
                ProductsImage.Source = "file_red.png";                
                
                // If the user selected buy from quote and selected to continue on login, they will be navigated to the appropriate page
                if (Global.Instance.MotorQuote != null && Global.Instance.ContinueUnderwriting)
                {
                    // Only the first match runs, checked in the order motor, travel, home owners,
                    // personal accident; if both MotorQuote and TravelQuote are set, only the
                    // motor prompt appears. These methods are async void, so the constructor does
                    // not wait for the user's answer and goes straight on to the update check.
                    NavigateToMotorPage();
                }
                else if (Global.Instance.TravelQuote != null && Global.Instance.ContinueUnderwriting)
                {
                    NavigateToTravelPage();
                }
                else if (Global.Instance.HomeQuote != null && Global.Instance.ContinueUnderwriting)
                {
                    NavigateToHomeOwnersPage();
                }
                else if (Global.Instance.PAQuote != null && Global.Instance.ContinueUnderwriting)
                {
                    NavigateToPAPage();
                }
                else
                {
                    // Reached when no quote is set or when ContinueUnderwriting is false.
                    Welcome();
                }
                // Runs on every path through the constructor that does not throw, whichever branch
                // above was taken.
                MiscHelper.Instance.CheckForUpdates();
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown, so a failure here still stops the
                // page from being built.
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisappearing limits notification handling to the
        /// time the dashboard is on screen.
        /// </summary>
        protected override void OnAppearing()
        {
            MessagingCenter.Subscribe<object, Microsoft.AppCenter.Push.PushNotificationReceivedEventArgs>(this, "Notification", OnNotificationReceived);
        }

        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<object, Microsoft.AppCenter.Push.PushNotificationReceivedEventArgs>(this, "Notification");
        }

        async void tbiBranches_OnClicked(object sender, EventArgs e)
        {
            // Pushes onto this page's navigation stack, so going back returns to the dashboard.
            await Navigation.PushAsync(new BranchesPage());
        }

        void tbiFAQs_OnClicked(object sender, EventArgs e)
        {
            // Passes a fixed address to the shared browser helper instead of pushing a page.
            CustomBrowserHelper.Instance.OpenBrowser("https://insurer.example/about.html");
        }

        void tbiFeedback_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // The popup push is marshaled to the main thread; the surrounding catch only
                // covers scheduling the call, because the lambda itself runs later.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushPopupAsync(new FeedbackPage());
                });
            }
            catch (Exception)
            {
            }
        }

        async void tbiLogout_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // Logout is handled entirely by the popup helper; this page does nothing more.
                PopoutHelper.Instance.LogoutPopup();
            }
            catch (Exception)
            {
            }
        }

        //Check if user is new to send registration success pop up
        async void Welcome()
        {
            try
            {
                // Only a user flagged as registering gets the popup; everyone else returns at
                // once.
                if (!Global.Instance.IsRegistering) return;

                // The popup appears two seconds (2000 ms) after the page is constructed.
                await Task.Delay(2000);
                PopoutHelper.Instance.RegistrationSuccessPopup();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        void ProductsTab_OnTapped(object sender, EventArgs e)
        {
            // Each of the four tab handlers sets its own label and icon to the active look,
            // selects its SfTabView index and resets the other three, so exactly one tab looks
            // active. Products is index 0, policies 1, claims 2 and more 3. Adding a tab means
            // updating every handler.
            ProductsLabel.TextColor = Color.FromHex("#ed2b27");
            ProductsImage.Source = "file_red.png";

            SfTabView.SelectedIndex = 0;

            PoliciesLabel.TextColor = Color.FromHex("#807575");
            ClaimsLabel.TextColor = Color.FromHex("#807575");
            MoreLabel.TextColor = Color.FromHex("#807575");

            PoliciesImage.Source = "binder.png";
            ClaimsImage.Source = "claim.png";
            MoreImage.Source = "more.png";
        }

        void MyPoliciesTab_OnTapped(object sender, EventArgs e)
        {            
            PoliciesLabel.TextColor = Color.FromHex("#ed2b27");
            PoliciesImage.Source = "binder_red.png";

            // Index 1 must match the position of the policies view inside SfTabView.
            SfTabView.SelectedIndex = 1;

            ProductsLabel.TextColor = Color.FromHex("#807575");
            ClaimsLabel.TextColor = Color.FromHex("#807575");
            MoreLabel.TextColor = Color.FromHex("#807575");

            ProductsImage.Source = "file.png";
            ClaimsImage.Source = "claim.png";
            MoreImage.Source = "more.png";
        }

        void ClaimsTab_OnTapped(object sender, EventArgs e)
        {
            ClaimsLabel.TextColor = Color.FromHex("#ed2b27");
            ClaimsImage.Source = "claim_red.png";

            SfTabView.SelectedIndex = 2;

            ProductsLabel.TextColor = Color.FromHex("#807575");
            PoliciesLabel.TextColor = Color.FromHex("#807575");
            MoreLabel.TextColor = Color.FromHex("#807575");

            ProductsImage.Source = "file.png";
            PoliciesImage.Source = "binder.png";
            MoreImage.Source = "more.png";
        }

        void MoreTab_OnTapped(object sender, EventArgs e)
        {
            MoreLabel.TextColor = Color.FromHex("#ed2b27");
            MoreImage.Source = "more_red.png";

            SfTabView.SelectedIndex = 3;

            ProductsLabel.TextColor = Color.FromHex("#807575");
            PoliciesLabel.TextColor = Color.FromHex("#807575");
            ClaimsLabel.TextColor = Color.FromHex("#807575");

            ProductsImage.Source = "file.png";
            PoliciesImage.Source = "binder.png";
            ClaimsImage.Source = "claim.png";
        }

        // Method to navigate to MotorPage when Buy from quote is selected
        public async void NavigateToMotorPage()
        {
            // ConfirmAsync yields true for YES and false for NO; on NO nothing happens, and this
            // method leaves the quote in Global.
            var choice = await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig
            {
                Message = "Do you want to continue your Motor Policy purchase?",
                OkText = "YES",
                CancelText = "NO",
                Title = "Motor Policy Purchase",
            });

            if (choice)
            {
                try
                {
                    // Android gets a modal NavigationPage around BuyMotorPage with the stored
                    // quote, while iOS gets an iOSNavPage popup given the string key "MotorQuote".
                    // Any other platform matches no case, so nothing opens.
                    switch (Device.RuntimePlatform)
                    {
                        case Device.iOS:
                            await Navigation.PushPopupAsync(new iOSNavPage("MotorQuote"));
                            break;
                        case Device.Android:
                            await Navigation.PushModalAsync(new NavigationPage(new BuyMotorPage(Global.Instance.MotorQuote)));
                            break;
                    }
                }
                catch (Exception)
                {
                    // Any failure while opening the page is replaced by a message pointing the
                    // user to the Motor page.
                    PopoutHelper.Instance.CustomErrorPopup("Unfortunately, something went wrong. Please buy from the Motor page.");
                }
            }
        }

        // Method to navigate to Travel when Buy from quote is selected
        public async void NavigateToTravelPage()
        {
            var choice = await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig
            {
                Message = "Do you want to continue your Travel Policy purchase?",
                OkText = "YES",
                CancelText = "NO",
                Title = "Travel Policy Purchase",
            });

            if (choice)
            {
                try
                {
                    // Follows the same pattern as the motor flow; the iOS key here is
                    // "TravelQuote".
                    switch (Device.RuntimePlatform)
                    {   
                        case Device.Android:
                            await Navigation.PushModalAsync(new NavigationPage(new BuyTravelPage(Global.Instance.TravelQuote)));
                            break;
                        case Device.iOS:
                            await Navigation.PushPopupAsync(new iOSNavPage("TravelQuote"));
                            break;
                    }
                }
                catch (Exception)
                {
                    PopoutHelper.Instance.CustomErrorPopup("Unfortunately, something went wrong. Please buy from the Travel page.");
                }
            }
        }

        // Method to navigate to PA page when Buy from quote is selected
        public async void NavigateToPAPage()
        {
            var choice = await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig
            {
                Message = "Do you want to continue your Personal Accident policy purchase?",
                OkText = "YES",
                CancelText = "NO",
                Title = "PA Policy Purchase",
            });

            if (choice)
            {
                try
                {
                    // The iOS key is "PaQuote" as written, while the Android page takes
                    // Global.Instance.PAQuote directly.
                    switch (Device.RuntimePlatform)
                    {
                        case Device.Android:
                            await Navigation.PushModalAsync(new NavigationPage(new BuyPersonalAccidentPage(Global.Instance.PAQuote)));
                            break;
                        case Device.iOS:
                            await Navigation.PushPopupAsync(new iOSNavPage("PaQuote"));
                            break;
                    }
                }
                catch (Exception)
                {
                    PopoutHelper.Instance.CustomErrorPopup("Unfortunately, something went wrong. Please buy from the Personal Accident page.");
                }
            }
        }

        // Method to navigate to Home Owners page when Buy from quote is selected
        public async void NavigateToHomeOwnersPage()
        {
            var choice = await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig
            {
                Message = "Do you want to continue your Home owners policy purchase?",
                OkText = "YES",
                CancelText = "NO",
                Title = "Home owners Policy Purchase",
            });

            if (choice)
            {
                try
                {
                    // Same platform split, passing HomeQuote on Android and the key "HomeQuote" on
                    // iOS.
                    switch (Device.RuntimePlatform)
                    {
                        case Device.Android:
                            await Navigation.PushModalAsync(new NavigationPage(new BuyHomeOwnersPage(Global.Instance.HomeQuote)));
                            break;
                        case Device.iOS:
                            await Navigation.PushPopupAsync(new iOSNavPage("HomeQuote"));
                            break;
                    }
                }
                catch (Exception)
                {
                    PopoutHelper.Instance.CustomErrorPopup("Unfortunately, something went wrong. Please buy from the Home Owners page.");
                }
            }
        }

        public async void CheckForUpdates()
        {
        }

        async void OnNotificationReceived(object sender, Microsoft.AppCenter.Push.PushNotificationReceivedEventArgs notification)
        {
            // On Android the Title decides where the content comes from; on iOS every notification
            // is shown straight from its event args.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    // A payload with a Title is shown directly after a delay of 1.5 seconds (1500
                    // ms).
                    if (notification.Title != null)
                    {
                        // From APP CENTER
                        await Task.Delay(1500);
                        await Navigation.PushPopupAsync(new NotificationPage(notification));

                    }
                    else
                    {
                        // From API 
                        UserDialogs.Instance.ShowLoading();
                        // Only a notification whose Title is null reaches here. The id is read
                        // from CustomData; a push without an "id" key, or a failed fetch, hides
                        // the loading overlay and shows nothing.
                        try
                        {
                            var apiNotif = await PelneFen.Services.NotificationService.Instance.GetNotification(notification.CustomData["id"]);
                            UserDialogs.Instance.HideLoading();

                            // When state is false the loading overlay has already been hidden and
                            // no popup opens; data is passed to NotificationPage only on success.
                            if (apiNotif.state)
                            {
                                await Navigation.PushPopupAsync(new NotificationPage(apiNotif.data));
                            }
                        }
                        catch (Exception)
                        {
                            UserDialogs.Instance.HideLoading();
                        }
                    }

                    break;
                case Device.iOS:
                    // iOS uses the same 1500 ms delay before the popup and skips the service
                    // lookup.
                    await Task.Delay(1500);
                    await Navigation.PushPopupAsync(new NotificationPage(notification));
                    break;
            }
        }

    }
}
