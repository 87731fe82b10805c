/*
 * Backs the claims dashboard view. The constructor binds a ClaimsViewModel that is given this
 * view's Navigation, adjusts controls by platform and fills the contact fields from
 * Global.Instance. Tap handlers open Rg.Plugins.Popup pages. Focusing the product and date labels
 * opens Syncfusion pickers, and their handlers write the choice back to the labels. A product
 * choice sets whether RegNo is visible, and a picked date is also stored in the view model's
 * Claim.claimDate.
 */
using Rg.Plugins.Popup.Extensions;
using PelneFen.Helpers;
using PelneFen.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.DashboardPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Claims : ContentView
    {
        public Claims()
        {
            InitializeComponent();
            // The view model receives this view's Navigation, so it can push pages on the same
            // stack as the handlers below.
            BindingContext = new ClaimsViewModel(Navigation);
            // Only iOS and Android are handled. Any other platform leaves iOSProductPicker and
            // ProductLabel as the XAML declares them.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    {
                        var frames = new System.Collections.Generic.List<Frame>() { ViewFrame, ReportFrame, FormFrame, MainFrame, AttachFrame };
                        // Passes the five form frames to MiscHelper with the flag set to true, so
                        // they get the iOS-specific styling.
                        MiscHelper.Instance.iOSUIChange(true, frames);
                        iOSProductPicker.IsVisible = true;
                        break;
                    }
                case Device.Android:
                    ProductLabel.IsVisible = true;
                    break;
            }
            // The date label starts empty. StartDateOk_OnClicked leaves it that way until a date
            // is picked.
            DpStartLabel.Text = string.Empty;
            FullName.Text = Global.Instance.FullName;
            PhoneNumber.Text = Global.Instance.UserTel;
            Email.Text = Global.Instance.UserEmail;
        }

        private void RoadSideAssistance_OnTapped(object sender, EventArgs e)
        {
            // The popup is pushed without awaiting, so the handler returns at once.
            Navigation.PushPopupAsync(new RoadSidePage());
        }

        private void ReportClaim_OnTapped(object sender, EventArgs e)
        {
        }

        private void ProductLabel_OnFocused(object sender, FocusEventArgs e)
        {
            // The label only acts as a trigger. It gives up focus and opens the product picker in
            // its place.
            ProductLabel.Unfocus();
            ProductPicker.IsOpen = true;
        }

        private void ProductPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            var value = e.NewValue.ToString();
            ProductLabel.Text = value;
            // A value not listed here leaves RegNo's visibility as it was. For example, "TRAVEL"
            // hides RegNo and "MOTOR THIRD PARTY ONLY" shows it.
            switch (value)
            {
                case "PERSONAL ACCIDENT":
                case "HOME OWNERS":
                case "TRAVEL":
                    RegNo.IsVisible = false;
                    break;
                case "MOTOR COMPREHENSIVE":
                case "MOTOR THIRD PARTY FIRE AND THEFT":
                case "MOTOR THIRD PARTY ONLY":
                    RegNo.IsVisible = true;
                    break;
            }
        }

        private void ProductCancel_OnClicked(object sender, EventArgs e)
        {
            // Resets the product choice on both pickers (-1 clears the iOS selection) and hides
            // RegNo, returning the form to its no-product state.
            ProductLabel.Text = "";
            ProductPicker.IsOpen = false;
            iOSProductPicker.SelectedIndex = -1;
            ProductLabel.IsEnabled = false;
            ProductLabel.IsEnabled = true;
            RegNo.IsVisible = false;
        }

        private void ProductOk_OnClicked(object sender, EventArgs e)
        {
            ProductPicker.IsOpen = false;
            ProductLabel.IsEnabled = false;
            ProductLabel.IsEnabled = true;
        }

        private void Upload_OnTapped(object sender, EventArgs e)
        {
        }

        private void Docs_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }

        private void DpLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpStartLabel.Unfocus();
            // Toggles the picker, so focusing the label again while the picker is open closes it.
            Startdate.IsOpen = !Startdate.IsOpen;
        }

        private void Startdate_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            // The picker's NewValue is read as an ordered collection of month, day, year, and the
            // month text is turned into its number by DateHelper.
            var month = (e.NewValue as ObservableCollection<object>)?[0].ToString();
            var day = (e.NewValue as ObservableCollection<object>)?[1].ToString();
            var year = (e.NewValue as ObservableCollection<object>)?[2].ToString();
            string monthIndex = DateHelper.GetMonthIndex(month);
            // Month first with the invariant culture, whatever the device's culture: the label's
            // binding to Claim.claimDate reads it back the same way.
            DateTime dt = Convert.ToDateTime($"{monthIndex}/{day}/{year}", CultureInfo.InvariantCulture);
            // Example: month index "3" with day "7" builds "3/7/…", which parses as March 7 and is
            // shown as "03/07/…". The same dt is then stored on the claim.
            DpStartLabel.Text = dt.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            ((ClaimsViewModel)BindingContext).Claim.claimDate = dt;
        }

        private void StartDateCancel_OnClicked(object sender, EventArgs e)
        {
            Startdate.IsOpen = false;
            // Only the label is cleared. Claim.claimDate keeps any date set by an earlier
            // selection.
            DpStartLabel.Text = "";
            DpStartLabel.IsEnabled = false;
            DpStartLabel.IsEnabled = true;
        }

        private void StartDateOk_OnClicked(object sender, EventArgs e)
        {
            Startdate.IsOpen = false;
            // A default Date means nothing was picked, so the label keeps its text.
            if (Startdate.Date != default)
            {
                // Uses the same MM/dd/yyyy invariant format as Startdate_OnSelectionChanged, so
                // both paths show identical text.
                DpStartLabel.Text = Startdate.Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            }
            DpStartLabel.IsEnabled = false;
            DpStartLabel.IsEnabled = true;
        }

        private void ExistingPolicy_OnTapped(object sender, EventArgs e)
        {
          
            try
            {
                // The popup is pushed from an async lambda queued on the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushPopupAsync(new RenewPolicyPage());
                });
            }
            catch (Exception )
            {
            }
        }

        private void EmergencyServices_OnTapped(object sender, EventArgs e)
        {
            // Pushed without awaiting, like the roadside popup.
            Navigation.PushPopupAsync(new EmergencyServicesPage());
        }

        private void Docs_OnSelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            var addedItems = e.AddedItems;
            // Finds the first added item's position among the displayed items. Selecting the third
            // row, for example, writes "2" into selItem.
            int index = Docs.DataSource.DisplayItems.IndexOf(addedItems[0]);
            selItem.Text = index.ToString();
        }

        private void MyClaims_OnTapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Opens the claims list page from MorePages as a popup rather than as a normal
                    // navigation page.
                    await Navigation.PushPopupAsync(new PelneFen.Views.MorePages.ClaimsListPage());
                });
            }
            catch (Exception ex)
            {
                // Logs the exception and rethrows it with its original stack trace.
                Console.WriteLine(ex);
                throw;
            }
        }
    }
}
