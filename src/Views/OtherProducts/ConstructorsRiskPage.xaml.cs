/*
 * Shows a product page whose button pushes a quote request page for this product onto the
 * navigation stack.
 */
using System;
using Xamarin.Forms;

namespace PelneFen.Views.OtherProducts
{
    public partial class ConstructorsRiskPage : ContentPage
    {
        public ConstructorsRiskPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes a fixed product label to the quote page so the request names this product.
        /// </summary>
        private async void BtnAviationReqQuote_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Quotes.QuoteRequestPage("Constractors All Risk"));
        }
    }
}
