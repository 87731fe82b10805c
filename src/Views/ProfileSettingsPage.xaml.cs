/*
 * Xamarin.Forms page that builds its XAML layout, then binds it to a new view model.
 */
using PelneFen.ViewModels;
using Xamarin.Forms;

namespace PelneFen.Views
{
    public partial class ProfileSettingsPage : ContentPage
    {
        public ProfileSettingsPage()
        {
            InitializeComponent();

            // The page's XAML bindings resolve against this view model, which is given the page's
            // INavigation.
            BindingContext = new ProfileSettingsViewModel(Navigation);
        }
    }
}
