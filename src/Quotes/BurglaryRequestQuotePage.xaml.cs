/*
 * Burglary quote form. Its send button only shows a confirmation alert, and no field values are
 * read here.
 */
using System;
using Xamarin.Forms;

namespace PelneFen.Quotes
{
    public partial class BurglaryRequestQuotePage : ContentPage
    {
        public BurglaryRequestQuotePage()
        {
            InitializeComponent();
        }


        private async void OnSend_Clicked(object sender, EventArgs e)
        {

            // The handler waits here until the user dismisses the alert with OK.
            await DisplayAlert("Confirmation", "Thank you. We shall Contact you.", "OK");

        }


    }
}
