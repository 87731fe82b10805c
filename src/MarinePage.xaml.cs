/*
 * Product page for marine cover. Its button opens the shared quote request form with the label
 * "Marine".
 */
using System;
using PelneFen.Views.Quotes;
using Xamarin.Forms;

namespace PelneFen
{
    public partial class MarinePage : ContentPage
    {
        public MarinePage()
        {
            InitializeComponent();
        }

        private async void BtnMarineReqQuote_OnClicked(object sender, EventArgs e)
        {
            // This page is reached from the carousel's marine image and pushes the form one level
            // deeper.
            await Navigation.PushAsync(new QuoteRequestPage("Marine"));

        }
    }
}
