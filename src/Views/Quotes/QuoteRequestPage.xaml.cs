/*
 * Page that binds a QuoteRequestViewModel using this page's Navigation, hides CvDisplay, can label
 * itself with a product name, and pops itself when OK is clicked.
 */
using System;
using PelneFen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.Quotes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuoteRequestPage : ContentPage
    {
        public QuoteRequestPage()
        {
            InitializeComponent();
            BindingContext = new QuoteRequestViewModel(Navigation);
            CvDisplay.IsVisible = false;
        }

        public QuoteRequestPage(string product)
        {
            InitializeComponent();
            BindingContext = new QuoteRequestViewModel(Navigation);
            CvDisplay.IsVisible = false;
            // String concatenation turns a null product into an empty string, leaving only the
            // fixed heading text.
            lHeading.Text = "Brightway " +product + " Quote";
            lProduct.Text = product;
        }

        public async void btnOK_OnClicked(object sender, EventArgs e)
        {
            // Restores the hidden state both constructors set before the page is popped.
            CvDisplay.IsVisible = false;
            await Navigation.PopAsync();
        }
        
    }
}
