/*
 * Shows a popup of options for one policy. The constructor binds the page to a view model built
 * from the policy, and both dismiss handlers pop the popup on the main thread.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using PelneFen.Models.Entities;
using PelneFen.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.DashboardPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyOptionsPage : PopupPage
    {
        public PolicyOptionsPage(PolicyHead policy)
        {
            // This must run before the frames below are used, because the XAML-named elements are
            // only assigned here.
            InitializeComponent();
            // The view model gets this page's Navigation, so it can navigate on its own.
            BindingContext = new PolicyOptionsViewModel(Navigation, policy);
            // Only on iOS are the three frames' shadows turned off.
            if (Device.RuntimePlatform == Device.iOS)
            {
                CertificateFrame.HasShadow = false;
                ScheduleFrame.HasShadow = false;
                DetailsFrame.HasShadow = false;
            }
        }

        private void Close_OnTapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopPopupAsync();
                });
            }
            catch (Exception ex)
            {
                string error = ex.Message;
            }
        }

        private void Cancel_OnClicked(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopPopupAsync();
                });
            }
            catch (Exception ex)
            {
                string error = ex.Message;
            }
        }
    }
}
