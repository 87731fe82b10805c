/*
 * Constructors-risk quote form. Pressing send shows the same fixed confirmation alert as the other
 * quote forms.
 */
using System;
using Xamarin.Forms;

namespace PelneFen.Quotes
{
    public partial class ConstructorsRiskRequestQuotePage : ContentPage
    {
        public ConstructorsRiskRequestQuotePage()
        {
            InitializeComponent();
        }


        private async void OnSend_Clicked(object sender, EventArgs e)
        {

            // The handler ends once OK is tapped, and nothing here closes the page.
            await DisplayAlert("Confirmation", "Thank you. We shall Contact you.", "OK");

        }


    }
}
