/*
 * Code-behind for a travel quote form that binds a MainTravelPremiumViewModel built with this
 * page's Navigation and makes labels act as triggers for pickers. On iOS the native date pickers
 * and the iOS country and currency pickers are shown, and the labels are hidden. On other
 * platforms the DatePickers stay invisible (opacity 0); focusing a date label moves focus to its
 * DatePicker, and the chosen date is written back to the label. Focusing the country or currency
 * label opens a Syncfusion picker, whose selection fills the label; Cancel clears the label and OK
 * keeps it.
 */
using PelneFen.ViewModels;
using Newtonsoft.Json;
using System;
using System.Globalization;
using Acr.UserDialogs;
using ImageCircle.Forms.Plugin.Abstractions;
using Newtonsoft.Json.Linq;
using Plugin.Media.Abstractions;
using Plugin.Settings;
using PelneFen.Models;
using Syncfusion.SfPicker.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.Quotes
{
    public partial class TravelQuotePage : ContentPage
    {
        public TravelQuotePage()
        {
            InitializeComponent();
            Title = "Travel Quote";
            BindingContext = new MainTravelPremiumViewModel(Navigation);

            // The end label starts empty, so no end date shows until one is picked, while the
            // start label shows today in the same dd/MM/yyyy invariant format used everywhere else
            // on the page.
            DpEndLabel.Text = String.Empty;
            CurrencyLabel.Text = "GHANA CEDIS";
            DpStartLabel.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            StartDate.Date = DateTime.Now;
            EndDate.Date = DateTime.Now;
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;
            // The trip end is capped at one year from now minus one day, so a trip starting today
            // can end at most 364 or 365 days later, depending on leap years.
            EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
            if (Device.RuntimePlatform == "iOS") {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;
                DestCountryLabel.IsVisible = false;
                iOSCountryPicker.IsVisible = true;
                CurrencyLabel.IsVisible = false;
                iOSCurrencyPicker.IsVisible = true;
            } else {
                // The pickers stay in the layout so the label focus handlers can still focus them
                // and open their dialogs.
                StartDate.Opacity = 0;
                EndDate.Opacity = 0;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Parsing uses the current culture; any exception, including one for a null or empty
        /// string, gives false.
        /// </summary>
        public bool IsDate(string date)
        {
            try
            {
                //Convert string date to date format
                DateTime.Parse(date);
                return true;
            }
            catch {
                return false;
            }
        }
        private async void BtnBack_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private void CurrCancel_OnClicked(object sender, EventArgs e)
        {
            CurrencyPicker.IsOpen = false;
            // Cancel discards the shown selection by blanking the label, whatever the picker last
            // reported.
            CurrencyLabel.Text = "";
            CurrencyLabel.IsEnabled = false;
            CurrencyLabel.IsEnabled = true;
        }

        private void CurrOk_OnClicked(object sender, EventArgs e)
        {
            CurrencyPicker.IsOpen = false;
            CurrencyLabel.IsEnabled = false;
            CurrencyLabel.IsEnabled = true;
        }

        private void CurrencyLabel_OnFocused(object sender, FocusEventArgs e)
        {
            // Focusing the label only opens the picker, so the label is unfocused first rather
            // than left active.
            CurrencyLabel.Unfocus();
            CurrencyPicker.IsOpen = true;
        }

        private void CurrencyPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            CurrencyLabel.Text = e.NewValue as string;
        }
        
        private void DestCountryLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DestCountryLabel.Unfocus();
            DestCountryPicker.IsOpen = true;
        }

        private void DestCountryCancel_OnClicked(object sender, EventArgs e)
        {
            DestCountryPicker.IsOpen = false;
            DestCountryLabel.Text = "";
            DestCountryLabel.IsEnabled = false;
            DestCountryLabel.IsEnabled = true;
        }

        private void DestCountryOk_OnClicked(object sender, EventArgs e)
        {
            DestCountryPicker.IsOpen = false;
            DestCountryLabel.IsEnabled = false;
            DestCountryLabel.IsEnabled = true;
        }

        private void DestCountryPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            DestCountryLabel.Text = e.NewValue as string;
        }

        private void DpLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpStartLabel.Unfocus();
            StartDate.Focus();
        }
        
        private void DpEndLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Unfocus();
            EndDate.Focus();
        }

        private void OccupationLabel_OnFocused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// Both pickers are closed, and true is returned when neither reports being open, which
        /// tells Xamarin.Forms the back press was handled and the page should not be popped.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            DestCountryPicker.IsOpen = false;
            DestCountryPicker.IsOpen = false;
            CurrencyPicker.IsOpen = false;
            CurrencyPicker.IsOpen = false;
            return !DestCountryPicker.IsOpen && !CurrencyPicker.IsOpen;
        }

        private void StartDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        private void EndDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// DateSelected fires only when the date changes, so this also fills the label on unfocus,
        /// for example when the user confirms today, the initial value.
        /// </summary>
        private void StartDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The empty end label is filled here even when the user confirms the initial date of
        /// today.
        /// </summary>
        private void EndDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
    }
}
