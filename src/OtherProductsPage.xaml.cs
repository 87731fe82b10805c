/*
 * Carousel of other products. Tapping the marine image pushes the marine product page.
 */
using System;

using Xamarin.Forms;

namespace PelneFen
{
    public partial class OtherProductsPage : CarouselPage
    {
        public OtherProductsPage()
        {
            InitializeComponent();

        }

        private async void MarineImg_OnTapped(object sender, EventArgs e)
        {
            // A new MarinePage is built on every tap.
            await Navigation.PushAsync(new MarinePage());
        }


    }
}
