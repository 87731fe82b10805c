/*
 * Shows a homeowners popup whose main action depends on login state: signed-in users get a buy
 * button and others get a quote button. Each action pushes its page and then closes the popup,
 * while the close tap only dismisses the popup.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelneFen.Views.BuyPages;
using PelneFen.Views.Quotes;
namespace PelneFen.Views.ExplorePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeOwnersPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public HomeOwnersPage()
        {
            InitializeComponent();
            // Exactly one of the two buttons is visible, chosen once at construction, so a later
            // login change doesn't update this page.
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
            // Card shadows are turned off on iOS only.
            if (Device.RuntimePlatform == "iOS")
            {
                OverviewCard.HasShadow = false;
                CoversCard.HasShadow = false;
            }

        }

        async void Button_OnClicked(object sender, EventArgs e)
        {
            // Unlike the other two handlers, this one leaves the popup open.
            await Navigation.PushAsync(new HomeQuotePage());
        }

        private async void BtnClose_OnTapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () => { await Navigation.PopPopupAsync(); });
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }
        }

        async void BtnHOQuote_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new HomeQuotePage());
            // The target page is pushed before the popup is popped.
            await Navigation.PopPopupAsync();
        }

        async void BuyBtn_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new BuyHomeOwnersPage());
            await Navigation.PopPopupAsync();
        }
    }
}
