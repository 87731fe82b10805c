/*
 * Code-behind for a motor insurance quote form whose bound view model is created with the page's
 * navigation, while the handlers here only manage the form's pickers, labels and dates. Each
 * choice field pairs a label with a Syncfusion picker: focusing the label opens the picker through
 * MiscHelper, a selection copies the picked text into the label, OK closes the picker, and Cancel
 * also blanks the label. Confirming a cover type enables or disables the vehicle value and excess
 * fields by the cover's index, then GetRisks turns the cover name into a code from
 * Global.Instance.CoverLov. It fetches that cover's risks, stores them in Global.Instance.RiskLov
 * and fills both usage pickers, so a cover must be chosen before a risk. Start and end dates are
 * mirrored into dd/MM/yyyy labels, and the end date follows the start as one year minus a day.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Acr.UserDialogs;
using Plugin.Connectivity;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Services.Get;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace PelneFen.Views.Quotes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MotorQuotePage : ContentPage
    {
        public MotorQuotePage()
        {
            InitializeComponent();

            BindingContext = new ViewModels.MainMotorPremiumViewModel(Navigation);  
            // Both year pickers get their items from DateHelper.GetManufactureYears: this one here
            // and the iOS one further down.
            ManuYear.ItemsSource = DateHelper.GetManufactureYears();
            VehicleValue.Text = string.Empty;
            TppdAmount.Text = string.Empty;
            SeatingCapacity.Text = string.Empty;
            CurrencyLabel.Text = "GHANA CEDIS";
            // The labels and the date pickers start with the same period: today through one year
            // later minus one day. A start on the 10th therefore ends on the 9th of the same month
            // a year later.
            DpStartLabel.Text = DateTime.Now.ToString("dd/MM/yyyy",CultureInfo.InvariantCulture); 
            DpEndLabel.Text = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1)).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            StartDate.Date = DateTime.Now;
            EndDate.Date = StartDate.Date.AddYears(1).Subtract(TimeSpan.FromDays(1));
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;
            // These bounds are fixed when the page is built and are not moved when a later start
            // date is picked.
            EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
            if (Device.RuntimePlatform == "iOS")
            {
                // The title icon is set only on iOS.
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;
                CoverLabel.IsVisible = false;
                iOSCoverPicker.IsVisible = true;
                CurrencyLabel.IsVisible = false;
                iOSCurrencyPicker.IsVisible = true;
                RiskLabel.IsVisible = false;
                iOSUsagePicker.IsVisible = true;
                CubicLabel.IsVisible = false;
                iOSCCPicker.IsVisible = true;
                ManuYearLabel.IsVisible = false;
                iOSYearPicker.IsVisible = true;
                iOSYearPicker.ItemsSource = DateHelper.GetManufactureYears();
            }
            DpStartLabel.IsVisible = false;
            StartDate.IsVisible = true;
            DpEndLabel.IsVisible = false;
            EndDate.IsVisible = true;
            CoverLabel.IsVisible = false;
            iOSCoverPicker.IsVisible = true;
            CurrencyLabel.IsVisible = false;
            iOSCurrencyPicker.IsVisible = true;
            RiskLabel.IsVisible = false;
            iOSUsagePicker.IsVisible = true;
            CubicLabel.IsVisible = false;
            iOSCCPicker.IsVisible = true;
            ManuYearLabel.IsVisible = false;
            iOSYearPicker.IsVisible = true;
            iOSYearPicker.ItemsSource =DateHelper.GetManufactureYears();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private async void BtnBack_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
        
        private void CoverLabel_OnFocused(object sender, FocusEventArgs e)
        {
            // The same MiscHelper call opens every label and picker pair on this page.
            MiscHelper.Instance.PickerOpener(CoverLabel, CoverPicker);
        }

        private void CoverPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            CoverLabel.Text = e.NewValue as string;
            // Covers at index 0 and 2 take a vehicle value and allow the excess option, and index
            // 1 disables both. Any other index leaves the fields as they were, but the value text
            // is cleared in all three listed cases.
            switch (CoverPicker.SelectedIndex)
            {
                case 0:
                    VehicleValue.IsEnabled = true;
                    VehicleValue.Placeholder = "Enter the vehicle value";
                    VehicleValue.Text = string.Empty;
                    Excess.IsEnabled = true;
                    break;
                case 1:
                    VehicleValue.IsEnabled = false;
                    VehicleValue.Placeholder = "Not applicable";
                    VehicleValue.Text = string.Empty;
                    Excess.IsEnabled = false;
                    break;
                case 2:
                    VehicleValue.IsEnabled = true;
                    VehicleValue.Placeholder = "Enter the vehicle value";
                    VehicleValue.Text = string.Empty;
                    Excess.IsEnabled = true;
                    break;
            }
            // Risks depend on the cover, so the old list and choice are dropped here. GetRisks
            // refills the list only after OK.
            RiskPicker.ItemsSource = null;
            RiskLabel.Text = string.Empty;
        }

        private void CoverCancel_OnClicked(object sender, EventArgs e)
        {
            // Cancelling clears the cover and turns the vehicle value field back on, but does not
            // touch the risk list or the excess box.
            CoverLabel.Text = "";
            VehicleValStack.IsVisible = true;
            VehicleValue.Text = string.Empty;
            VehicleValue.IsEnabled = true;
            VehicleValue.Placeholder = "Enter the vehicle value";
            CoverPicker.IsOpen = false;
            CoverLabel.IsEnabled = false;
            CoverLabel.IsEnabled = true;
        }

        private void CoverOk_OnClicked(object sender, EventArgs e)
        {
            CoverPicker.IsOpen = false;
            // Every OK and Cancel handler switches its label off and on again, which leaves it
            // enabled. Keep that pair when adding a new field of the same kind.
            CoverLabel.IsEnabled = false;
            CoverLabel.IsEnabled = true;
            // GetRisks is async void, so this handler returns before the risks arrive, and any
            // failure is reported inside GetRisks.
            GetRisks();
        }

        private void CurrCancel_OnClicked(object sender, EventArgs e)
        {
            CurrencyPicker.IsOpen = false;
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
            MiscHelper.Instance.PickerOpener(CurrencyLabel, CurrencyPicker);
        }

        private void CurrencyPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            CurrencyLabel.Text = e.NewValue as string;
        }

        private void RiskLabel_OnFocused(object sender, FocusEventArgs e)
        {
            // The risk picker may not open while the cover label is blank. Focus is taken off the
            // label so the picker stays shut.
            if (string.IsNullOrEmpty(CoverLabel.Text))
            {
                RiskLabel.Unfocus();
                UserDialogs.Instance.Toast("Please select a Policy type first");
                return;
            }
            MiscHelper.Instance.PickerOpener(RiskLabel, RiskPicker);
        }

       
        private void RiskPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            RiskLabel.Text = e.NewValue as string;
        }

        private void RiskCancel_OnClicked(object sender, EventArgs e)
        {
            RiskLabel.Text = "";
            RiskPicker.IsOpen = false;
            RiskLabel.IsEnabled = false;
            RiskLabel.IsEnabled = true;
        }

        private void RiskOk_OnClicked(object sender, EventArgs e)
        {
            RiskPicker.IsOpen = false;
            RiskLabel.IsEnabled = false;
            RiskLabel.IsEnabled = true;
        }

        private void DpLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpStartLabel.Unfocus();
            StartDate.Focus();
        }

        private void Startdate_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            // NewValue is read as a collection of month name, day and year, in that order.
            // GetMonthIndex turns the name into the month number that the parse below expects
            // first.
            var month = (e.NewValue as ObservableCollection<object>)?[0].ToString();
            var day = (e.NewValue as ObservableCollection<object>)?[1].ToString();
            var year = (e.NewValue as ObservableCollection<object>)?[2].ToString();
            var monthIndex = DateHelper.GetMonthIndex(month);
            // Read month first and written as dd/MM/yyyy with the invariant culture, as every other
            // handler writes DpStartLabel.
            var firstDate = Convert.ToDateTime(monthIndex+"/"+day+"/"+year, CultureInfo.InvariantCulture);
            DpStartLabel.Text = firstDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
        


        private void DpEndLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Unfocus();
            EndDate.Focus();
        }

        private void CubicLabel_OnFocused(object sender, FocusEventArgs e)
        {
            MiscHelper.Instance.PickerOpener(CubicLabel, CubicPicker);
        }

        private void CubicPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            CubicLabel.Text = e.NewValue as string;
        }

        private void CubicCancel_OnClicked(object sender, EventArgs e)
        {
            CubicLabel.Text = "";
            CubicPicker.IsOpen = false;
            CubicLabel.IsEnabled = false;
            CubicLabel.IsEnabled = true;
        }

        private void CubicOk_OnClicked(object sender, EventArgs e)
        {
            CubicPicker.IsOpen = false;
            CubicLabel.IsEnabled = false;
            CubicLabel.IsEnabled = true;
        }

        private void ManYCancel_OnClicked(object sender, EventArgs e)
        {
            ManuYear.IsOpen = false;
            ManuYearLabel.Text = "";
            ManuYearLabel.IsEnabled = false;
            ManuYearLabel.IsEnabled = true;
        }

        private void ManYOk_OnClicked(object sender, EventArgs e)
        {
            ManuYear.IsOpen = false;
            ManuYearLabel.IsEnabled = false;
            ManuYearLabel.IsEnabled = true;
        }

        private void ManuYearLabel_OnFocused(object sender, FocusEventArgs e)
        {
            MiscHelper.Instance.PickerOpener(ManuYearLabel, ManuYear);
        }

        private void ManuYear_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            ManuYearLabel.Text = e.NewValue as string;
        }

        private void Excess_OnStateChanged(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            // IsChecked is a nullable bool, so the checked and unchecked cases are tested
            // separately and a null state leaves the label as it was.
            if (Excess.IsChecked == true)
                ExcessLabel.Text = "Y";
            else if (Excess.IsChecked == false)
                ExcessLabel.Text = "N";
        }

        private void Tppd_OnStateChanged(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            // The TPPD amount entry is shown only while the box is checked. Unchecking hides it
            // but keeps whatever text it holds.
            if (Tppd.IsChecked == true)
            {
                TppdAmount.IsVisible = true;
                TppdLabel.Text = "Y";
            }
            else if (Tppd.IsChecked == false)
            {
                TppdAmount.IsVisible = false;
                TppdLabel.Text = "N";
            }
        }

        private void StartDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // Picking a start date resets the end date, so any end date picked earlier is
            // overwritten. The picker keeps it within its maximum, and the label shows what it
            // keeps.
            EndDate.Date = StartDate.Date.AddYears(1).Subtract(TimeSpan.FromDays(1));
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }


        private void EndDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Leaving the start picker applies the same reset as selecting a date, so the end date is
        /// recomputed even when the start did not change.
        /// </summary>
        private void StartDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            DpStartLabel.Text = StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            EndDate.Date = StartDate.Date.AddYears(1).Subtract(TimeSpan.FromDays(1));
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }


        private void EndDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Text = EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Called from CoverOk and from the iOS cover picker losing focus, so it must read
        /// whichever of the two cover controls holds the choice.
        /// </summary>
        public async void GetRisks()
        {
            try
            {
                // The connection check comes before ShowLoading, so an offline return leaves no
                // loading dialog open.
                if(!CrossConnectivity.Current.IsConnected)
                {
                    UserDialogs.Instance.Toast("No internet connection detected");
                    return;
                }

                UserDialogs.Instance.ShowLoading("Please wait...");
                var service = new VehicleMakeService();
                Response<makelov> riskLov = new Response<makelov>();
                ObservableCollection<string> riskNames = new ObservableCollection<string>();
                var code = "";
                // Every cover is checked against both the label text and the iOS picker's item,
                // and a later match replaces an earlier one. If nothing matches, code stays empty
                // and the request is still sent with it.
                foreach (var cover in Global.Instance.CoverLov.data)
                {
                    if (!string.IsNullOrEmpty(CoverLabel.Text) && CoverLabel.Text == cover.name)
                    {
                        code = cover.code;
                    }

                    if (iOSCoverPicker.SelectedItem != null && iOSCoverPicker.SelectedItem.ToString() == cover.name)
                    {
                        code = cover.code;
                    }
                }
                riskLov = await service.GetServiceRisksLov(code);
                // When state is false, neither the global risk list nor the pickers are changed,
                // so whatever items they held remain.
                if (riskLov.state)
                {
                    // The full response is kept globally, while the pickers get only the names, in
                    // the same order as the data.
                    Global.Instance.RiskLov = riskLov;
                    foreach (var risk in riskLov.data)
                    {
                        riskNames.Add(risk.name);
                    }
                    RiskPicker.ItemsSource = riskNames;
                    iOSUsagePicker.ItemsSource = riskNames;
                }
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception)
            {
                // The loading dialog is hidden on this path too, because an exception skips the
                // HideLoading call above.
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.CustomErrorPopup("An error occured. Try selecting again");
                
            }

        }

        private void IOSCoverLabel_OnFocused(object sender, FocusEventArgs e)
        {
            // Focusing the iOS cover control opens the shared CoverPicker and shows its label.
            CoverPicker.IsOpen = true;
            CoverLabel.IsVisible = true;
        }

        private void IOSUsagePicker_OnFocused(object sender, FocusEventArgs e)
        {
            // Unlike RiskLabel, this handler only shows a toast when no cover is chosen and does
            // not take focus away.
            if (iOSCoverPicker.SelectedItem != null)
            {
                return;
            }
            UserDialogs.Instance.Toast("Please select a Policy type first");
        }

        private void IOSCoverPicker_OnUnfocused(object sender, FocusEventArgs e)
        {
            if (iOSCoverPicker.SelectedItem != null)
            {
                // This switch repeats the index rules used for CoverPicker, here for the iOS
                // picker, and then loads the risks only when an item is selected.
                switch (iOSCoverPicker.SelectedIndex)
                {
                    case 0:
                        VehicleValue.IsEnabled = true;
                        VehicleValue.Placeholder = "Enter the vehicle value";
                        VehicleValue.Text = string.Empty;
                        Excess.IsEnabled = true;
                        break;
                    case 1:
                        VehicleValue.IsEnabled = false;
                        VehicleValue.Placeholder = "Not applicable";
                        VehicleValue.Text = string.Empty;
                        Excess.IsEnabled = false;
                        break;
                    case 2:
                        VehicleValue.IsEnabled = true;
                        VehicleValue.Placeholder = "Enter the vehicle value";
                        VehicleValue.Text = string.Empty;
                        Excess.IsEnabled = true;
                        break;
                }
                GetRisks();
            }
        }
    }
}
