/*
 * Shows the sign-in screen, giving its own Navigation to a new SignInViewModel that becomes its
 * binding context.
 */
using PelneFen.ViewModels;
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
    }
}
