/*
 * Product page for burglary cover. Its button opens the shared quote request form with the label
 * "House Burglary".
 */
using System;
using PelneFen.Views.Quotes;
using Xamarin.Forms;

namespace PelneFen
{
    public partial class BurglaryPage : ContentPage
    {
        public BurglaryPage()
        {
            InitializeComponent();
        }
        private async void BtnBurglaryReqQuote_OnClicked(object sender, EventArgs e)
        {
            
            // The form is pushed onto this page's navigation stack, so going back returns here.
            await Navigation.PushAsync(new QuoteRequestPage("House Burglary"));

        }
    }
}
