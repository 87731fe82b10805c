/*
 * Popup page that lists claims: its bindings come from an AllClaimsViewModel given this page's
 * navigation, list selections are cleared at once, and tapping close pops the popup on the main
 * thread.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using PelneFen.ViewModels;
using Plugin.LatestVersion;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.LatestVersion.Abstractions;

namespace PelneFen.Views.MorePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsListPage : PopupPage
    {

        public ClaimsListPage()
        {
            InitializeComponent();

            BindingContext = new AllClaimsViewModel(Navigation);
         
        }

        void ClaimsList_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection removes the row highlight so the same row can be tapped
            // again.
            ClaimsList.SelectedItem = null;
        }



        private void Close_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // The pop is queued on the main thread because popup navigation changes the UI.
                Device.BeginInvokeOnMainThread(async () => await Navigation.PopPopupAsync());
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }
        }



    }
}
