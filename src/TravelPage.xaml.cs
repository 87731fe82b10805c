/*
 * A popup page offering travel cover, whose constructor shows either a buy or a quote button
 * depending on the login state in Global.Instance. The quote, buy and travel-quote handlers push a
 * page onto the navigation stack, and the buy and travel-quote handlers then dismiss the popup
 * through the popup navigation extension.
 */
using System;
using PelneFen.CustomControls;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelneFen.Views.BuyPages;
using PelneFen.Views.Quotes;

// ReSharper disable All

namespace PelneFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelPage : PopupPage
    {
        public TravelPage()
        {
            InitializeComponent();

            // Exactly one of the two buttons is visible: logged-in users see the buy button,
            // others the quote button.
            if (Global.Instance.IsLoggedIn)
            {
                QuoteBtn.IsVisible = false;
                BuyBtn.IsVisible = true;
            }
            else
            {
                QuoteBtn.IsVisible = true;
                BuyBtn.IsVisible = false;
            }

            if (Device.RuntimePlatform == "iOS")
            {
                OverviewCard.HasShadow = false;
                BenefitsCard.HasShadow = false;
            }
        }

        private async void BtnQuote_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new TravelQuotePage());
        }

        private async void BtnClose_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // Close is queued to run later on the main thread, so exceptions it raises do not
                // reach this catch.
                Device.BeginInvokeOnMainThread(() => Close());
                
            }
            catch (Exception ex)
            {
                var Message = ex.Message;
            }
        }

        private async void Close()
        {
            await Navigation.PopPopupAsync();
        }

        private async void TravelQuote_OnTapped(object sender, EventArgs e)
        {
            // The target page is pushed before the popup is removed, so it is already on the stack
            // when the popup closes.
            await Navigation.PushAsync(new TravelQuotePage());
            await Navigation.PopPopupAsync();
        }

        private async void BuyBtn_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new BuyTravelPage());
            await Navigation.PopPopupAsync();
        }
    }
}
