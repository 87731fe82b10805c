/*
 * Code-behind for a view of four product cards: the constructor adjusts the layout for each
 * platform, and each tap or click handler opens another screen. "More" buttons and the
 * existing-policy and emergency taps show popups through the Rg.Plugins.Popup extension on the
 * view's Navigation, while "Buy" buttons and roadside assistance push full pages onto the same
 * navigation stack. No state is shared between handlers, and each call creates a new page.
 */
namespace PelneFen.Views.DashboardPages {
    using System;
    using PelneFen.Helpers;
    using PelneFen.Views.BuyPages;
    using Rg.Plugins.Popup.Extensions;
    using PelneFen.Views.ExplorePages;
    using PelneFen.Views.ToolbarItemsPages;
    using System.Collections.Generic;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class Policies : Xamarin.Forms.ContentView {

        public Policies() {
            this.InitializeComponent();
            // Platforms other than iOS and Android match no case, so neither extras frame is made
            // visible and the iOS card changes are skipped.
            switch (Device.RuntimePlatform) {
                case "iOS":
                {
                    this.ExtrasFrameiOS.IsVisible = true;
                    MainFrame.HasShadow = false;
                    // The personal, motor, travel and home card frames are collected in that order
                    // and passed to the shared helper with true and null.
                    var list = new List<Frame>
                    {
                        PersonalCard, MotorCard, TravelCard, HomeCard,
                    };
                    MiscHelper.Instance.iOSUIChange(true, list, null);
                    break;
                }
                case "Android":
                    {
                        this.extrasFrameAndroid.IsVisible = true;
                        break;
                    }
            }

        }

        private async void RoadSideAssistance_OnTapped(object sender, EventArgs e)
        {
            // Roadside assistance opens the branches page as a full page rather than a popup.
            await Navigation.PushAsync(new BranchesPage());
        }

        private void BtnTrMore_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushPopupAsync(new TravelPage());
        }

        private void BtnHOMore_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushPopupAsync(new HomeOwnersPage());
        }

        private void BtnPAMore_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushPopupAsync(new PersonalAccidentPage());
        }

        private void BtnMBuy_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new BuyMotorPage());
        }

        private void BtnTBuy_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new BuyTravelPage());

        }

        private void BtnPABuy_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new BuyPersonalAccidentPage());

        }

        private void BtnHOBuy_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new BuyHomeOwnersPage());
        }

        private void BtnMtMore_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushPopupAsync(new MotorPage());

        }

        private void ExistingPolicy_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // The push is queued onto the UI thread, so the catch below covers only the
                // queuing call, and the popup appears after this handler has returned.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushPopupAsync(new RenewPolicyPage());

                });
            }
            catch (Exception)
            {

            }
        }

        private void EmergencyServices_OnTapped(object sender, EventArgs e)
        {
            Navigation.PushPopupAsync(new EmergencyServicesPage());

        }
    }
}
