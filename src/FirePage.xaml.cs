/*
 * Product page for fire cover. Its button opens the shared quote request form with the label
 * "Fire".
 */
using System;
using PelneFen.Views.Quotes;
using Xamarin.Forms;

namespace PelneFen
{
    public partial class FirePage : ContentPage
    {
        public FirePage()
        {
            InitializeComponent();
        }

        private async void BtnFireReqQuote_OnClicked(object sender, EventArgs e)
        {
            // This is the same form the burglary and marine pages open; only the label passed
            // differs.
            await Navigation.PushAsync(new QuoteRequestPage("Fire"));
        }
    }
}
