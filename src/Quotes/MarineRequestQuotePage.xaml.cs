/*
 * Marine quote form. Pressing send shows a fixed confirmation alert and does nothing else.
 */
using System;
using Xamarin.Forms;

namespace PelneFen.Quotes
{
    public partial class MarineRequestQuotePage : ContentPage
    {
        public MarineRequestQuotePage()
        {
            InitializeComponent();
        }

        private async void OnSend_Clicked(object sender, EventArgs e)
        {

            // The alert text matches the other quote forms word for word.
            await DisplayAlert("Confirmation", "Thank you. We shall Contact you.", "OK");

        }


    }
}
