/*
 * Shows personal accident cover details in a popup and leads the user on to either a quote page or
 * a purchase page. Login state, read once in the constructor, decides which of the two buttons is
 * visible. Each button pushes its page and then closes the popup.
 */
using Rg.Plugins.Popup.Extensions;
using PelneFen.Views.BuyPages;
using PelneFen.Views.Quotes;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.ExplorePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalAccidentPage
    {
        public PersonalAccidentPage()
		{
			InitializeComponent ();
            // Exactly one of the two buttons is shown. It is chosen only here, so a login made
            // while the popup is open leaves the buttons unchanged.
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

            if( Device.RuntimePlatform == Device.iOS )
            {
                OverviewCard.HasShadow = false;
                BenefitsCard.HasShadow = false;
            }
        }

        private async void BtnClose_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // The popup is closed by work posted to the main thread, so the handler returns
                // before the pop finishes.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopPopupAsync();
                });
            }
            catch (Exception ex)
            {

            }
        }

        private async void BtnPAQuote_OnClicked(object sender, EventArgs e)
        {
            // The quote page is pushed first and the popup is closed afterwards, so the new page
            // is already in place when the popup goes away.
            await Navigation.PushAsync(new PAQuotePage());
            await Navigation.PopPopupAsync();
        }

        private async void BuyBtn_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new BuyPersonalAccidentPage());
            await Navigation.PopPopupAsync();
        }
    }
}
