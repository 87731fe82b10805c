/*
 * Fire quote form. Pressing send shows a fixed confirmation alert and does nothing else.
 */
using System;
using Xamarin.Forms;

namespace PelneFen.Quotes
{
    public partial class FireRequestQuotePage : ContentPage
    {
        public FireRequestQuotePage()
        {
            InitializeComponent();
        }

        private async void OnSend_Clicked(object sender, EventArgs e)
        {

            // The await keeps the handler running until the alert is dismissed.
            await DisplayAlert("Confirmation", "Thank you. We shall Contact you.", "OK");

        }


    }
}
