/*
 * Feedback popup page: the constructor loads its XAML, binds a FeedbackViewModel, and on iOS draws
 * a light grey border on the message frame instead of a shadow. The close tap and the cancel
 * button both dismiss the popup by popping it on the main thread.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using PelneFen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackPage : PopupPage
    {
        public FeedbackPage()
        {
            InitializeComponent();
            // The view model is handed this page's Navigation, so it can navigate from this popup.
            BindingContext = new FeedbackViewModel(Navigation);
            if (Device.RuntimePlatform == "iOS")
            {
                MessageFrame.HasShadow = false;
                MessageFrame.BorderColor = Color.FromHex("#d3d3d3");
            }
        }
        private async void CloseBtn_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // The pop is only queued here, so the handler returns before the popup has closed.
                Device.BeginInvokeOnMainThread(async () => {
                    await Navigation.PopPopupAsync();
                });
            }
            catch (Exception err)
            {
                var errmsge = err.Message;
            }
        }
        private void CancelBtn_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // Same dismissal as the close tap, so both controls leave the page the same way.
                Device.BeginInvokeOnMainThread(async () => {
                    await Navigation.PopPopupAsync();
                });
            }
            catch (Exception err)
            {
                var errmsge = err.Message;
            }
        }
    }
}
