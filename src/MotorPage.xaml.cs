/*
 * Shows a popup page about motor cover and routes the user to a quote or a purchase page. The
 * constructor shows either the quote or the buy button depending on login state, and turns off
 * card shadows on iOS. Each navigation handler pushes its target page and then dismisses this
 * popup.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using PelneFen.Views.Quotes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using Rg.Plugins.Popup.Pages;
using PelneFen.Views.BuyPages;

namespace PelneFen
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MotorPage : PopupPage
    {
        public MotorPage()
        {
            InitializeComponent();

            // Login state is read only once, at construction, so exactly one of the two buttons is
            // visible until the popup is recreated.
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
            
            if (Device.RuntimePlatform == Device.iOS)
            {
                OverviewCard.HasShadow = false;
                CoversCard.HasShadow = false;
                FeaturesCard.HasShadow = false;
            }
        }
        
        private async void BtnClose_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }
        
        private async void MotorQuote_OnTapped(object sender, EventArgs e)
        {
            // The quote page is pushed before the popup is popped, so the popup closes only after
            // the new page is on the stack; the buy handler uses the same order.
            await Navigation.PushAsync(new MotorQuotePage());
            await Navigation.PopPopupAsync();
        }

        private async void BuyBtn_OnClicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new BuyMotorPage());
            await Navigation.PopPopupAsync();
        }
    }
}
