using System;
using PelneFen.ViewModels;
using PelneFen.Views.MorePages;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SigninPage : ContentPage
    {
        public SigninPage()
        {
            InitializeComponent();
            BindingContext = new SignInViewModel(Navigation);
        }

        private async void ForgotPassword_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new ForgotPasswordPage());
        }

        private async void SignUp_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SignupPage());
        }
    }
}
