/*
 * Shows a popup of transactions whose data comes from a TransactionHistoryViewModel built with
 * this page's navigation, clears any list selection at once, and closes the popup when its close
 * control is tapped.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using PelneFen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.MorePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class PaymentHistoryPage : PopupPage
    {
        public PaymentHistoryPage()
        {
            InitializeComponent();
            this.BindingContext = new TransactionHistoryViewModel(this.Navigation);
        }

        private void PaymentList_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection right away keeps rows unhighlighted and lets the same row
            // raise selection again.
            PaymentList.SelectedItem = null;
        }

        private void Close_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // Closing the popup is queued onto the main UI thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopPopupAsync();
                });
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }
        }
    }
}
