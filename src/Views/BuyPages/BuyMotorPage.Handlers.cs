/*
 * Handles the controls of a motor cover purchase page. Most selection fields are read-only labels:
 * focusing one drops its focus and opens a Syncfusion picker, a picker selection writes into the
 * label, Cancel clears the label and closes the picker, and OK closes it and keeps the text. The
 * cover choice decides whether a vehicle value and excess apply, and it clears the risk list.
 * Confirming a cover, or leaving the iOS cover picker with an item selected, calls GetRisks, which
 * fills both risk pickers. The choice of start date sets the end date, and the back button picks
 * its pop style from the underwriting flag and the platform.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Services.Get;
using Plugin.Connectivity;
using Syncfusion.SfPicker.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelectionChangedEventArgs = Syncfusion.SfPicker.XForms.SelectionChangedEventArgs;

namespace PelneFen.Views.BuyPages
{
    public partial class BuyMotorPage : ContentPage
    {
        private void BindableObject_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void SDelivery_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
           
        }

        private void DSDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
           
        }

        private void RefSwitch_OnToggled(object sender, ToggledEventArgs e)
        {
            
        }

        private void NoRefSwitch_OnToggled(object sender, ToggledEventArgs e)
        {
            
        }

        private void RefBranchPicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedIndex = ((Picker)sender).SelectedIndex;
        }

        private async void BtnBack_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // The flag is cleared before navigating, so a later back press on another page
                // takes the plain PopAsync path. On platforms other than Android and iOS, nothing
                // is popped while the flag is set.
                if (Global.Instance.ContinueUnderwriting)
                {
                    Global.Instance.ContinueUnderwriting = false;

                    switch (Device.RuntimePlatform)
                    {
                        case Device.Android:
                            await Navigation.PopModalAsync();
                            break;
                        case Device.iOS:
                            await Navigation.PopAsync();
                            break;
                    }
                }
                else
                {
                    await Navigation.PopAsync();
                }
            }
            catch (Exception err)
            {
                // Navigation errors are only written to the console, and the page stays where it
                // is.
                Console.WriteLine(err);
            }
            
        }

        private void DpLabel_OnFocused(object sender, FocusEventArgs e)
        {
            // The label only displays the date, so focus moves to the StartDate picker instead.
            DpStartLabel.Unfocus();
            StartDate.Focus();
        }

        private void DpEndLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Unfocus();
            EndDate.Focus();
        }

        private void ManuYearLabel_OnFocused(object sender, FocusEventArgs e)
        {
            ManuYearLabel.Unfocus();
            // This toggles rather than opens, so the picker closes if the label raises Focused
            // while the picker is already open.
            ManuYear.IsOpen = !ManuYear.IsOpen;
        }

        private void ManuYear_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The "as" cast gives null when the new value is not a string, and the label then has
            // no text.
            ManuYearLabel.Text = e.NewValue as string;
        }

        private void ManYCancel_OnClicked(object sender, EventArgs e)
        {
            ManuYear.IsOpen = false;
            ManuYearLabel.Text = "";
            // Turning IsEnabled off and straight back on leaves the label enabled, and every
            // Cancel and OK handler here repeats this pair after closing its picker.
            ManuYearLabel.IsEnabled = false;
            ManuYearLabel.IsEnabled = true;
        }

        private void ManYOk_OnClicked(object sender, EventArgs e)
        {
            ManuYear.IsOpen = false;
            ManuYearLabel.IsEnabled = false;
            ManuYearLabel.IsEnabled = true;
        }

        private void CoverLabel_OnFocused(object sender, FocusEventArgs e)
        {
            CoverLabel.Unfocus();
            CoverPicker.IsOpen = true;
        }

        private void CoverPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
          CoverLabel.Text = e.NewValue as string;
            
            // Indexes 0 and 2 take a vehicle value and allow the excess option, and index 1
            // disables both. Any other index leaves these fields as they are.
            switch (CoverPicker.SelectedIndex)
            {
                case 0:
                case 2:
                    VehicleValue.IsEnabled = true;
                    VehicleValue.Placeholder = "Enter the vehicle value";
                    // While underwriting is continued, a value already in the field is kept for
                    // indexes 0 and 2, but index 1 always empties it.
                    if(!Global.Instance.ContinueUnderwriting)
                        VehicleValue.Text = string.Empty;
                    Excess.IsEnabled = true;
                    break;
                case 1:
                    VehicleValue.IsEnabled = false;
                    VehicleValue.Placeholder = "Not applicable";
                    VehicleValue.Text = string.Empty;
                    Excess.IsEnabled = false;
                    break;
            }
            // Risks depend on the cover, so any cover change empties the risk picker and its label
            // until GetRisks fills them again.
            RiskPicker.ItemsSource = null;
            RiskLabel.Text = string.Empty;
        }

        private void CoverCancel_OnClicked(object sender, EventArgs e)
        {
            // Cancel clears the cover and value and re-enables value entry, but it leaves Excess
            // and the risk list as they are.
            CoverLabel.Text = "";
            VehicleValue.Text = "";
            VehicleValue.IsEnabled = true;
            VehicleValue.Placeholder = "Enter the vehicle value";
            CoverPicker.IsOpen = false;
            CoverLabel.IsEnabled = false;
            CoverLabel.IsEnabled = true;
        }

        private void CoverOk_OnClicked(object sender, EventArgs e)
        {
            CoverPicker.IsOpen = false;
            CoverLabel.IsEnabled = false;
            CoverLabel.IsEnabled = true;
            // GetRisks is async void and is not awaited, so this handler returns before the risks
            // arrive.
            GetRisks();
        }

        private void RiskLabel_OnFocused(object sender, FocusEventArgs e)
        {
            // Risks are requested per cover, so the picker does not open until a cover name is in
            // the label.
            if (string.IsNullOrEmpty(CoverLabel.Text))
            {
                RiskLabel.Unfocus();
                UserDialogs.Instance.Toast("Please select a Policy type first");
                return;
            }
            
            RiskLabel.Unfocus();
            RiskPicker.IsOpen = true;
        }
        //risks
        private void RiskPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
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
            CurrencyLabel.Unfocus();
            CurrencyPicker.IsOpen = true;
        }

        private void CurrencyPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CurrencyLabel.Text = e.NewValue as string;
        }

        private void CubicLabel_OnFocused(object sender, FocusEventArgs e)
        {
            CubicLabel.Unfocus();
            CubicPicker.IsOpen = true;
        }

        private void CubicPicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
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

        private void MakeLabel_OnFocused(object sender, FocusEventArgs e)
        {
            MakeLabel.Unfocus();
            MakePicker.IsOpen = true;
        }

        private void MakePicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MakeLabel.Text = e.NewValue as string;
        }

        private void MakeCancel_OnClicked(object sender, EventArgs e)
        {
            MakeLabel.Text = "";
            MakePicker.IsOpen = false;
            MakeLabel.IsEnabled = false;
            MakeLabel.IsEnabled = true;
        }

        private void MakeOk_OnClicked(object sender, EventArgs e)
        {
            MakePicker.IsOpen = false;
            MakeLabel.IsEnabled = false;
            MakeLabel.IsEnabled = true;
        }

        private void BodyTypeLabel_OnFocused(object sender, FocusEventArgs e)
        {
            BodyTypeLabel.Unfocus();
            BodyTypePicker.IsOpen = true;
        }

        private void BodyTypePicker_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BodyTypeLabel.Text = e.NewValue as string;
        }

        private void BodyTypeCancel_OnClicked(object sender, EventArgs e)
        {
            BodyTypeLabel.Text = "";
            BodyTypePicker.IsOpen = false;
            BodyTypeLabel.IsEnabled = false;
            BodyTypeLabel.IsEnabled = true;
        }

        private void BodyTypeOk_OnClicked(object sender, EventArgs e)
        {
            BodyTypePicker.IsOpen = false;
            BodyTypeLabel.IsEnabled = false;
            BodyTypeLabel.IsEnabled = true;
        }

        private async void RenewWelcome()
        {
            // The popup appears one second after the call. Because the method is async void,
            // callers continue at once and cannot observe errors.
            await Task.Delay(1000);

            PopoutHelper popout = new PopoutHelper();
            popout.RenewalSuccessPopup();
        }

        private void Excess_OnStateChanged(object sender, StateChangedEventArgs e)
        {
            // IsChecked is a nullable bool, and the null state leaves both the label and the
            // amount field unchanged.
            if (Excess.IsChecked == null)
                return;
            if ((bool) Excess.IsChecked)
                ExcessLabel.Text = "Y";
            else
                ExcessLabel.Text = "N";
        }

        private void Tppd_OnStateChanged(object sender, StateChangedEventArgs e)
        {
            if (Tppd.IsChecked == null)
                return;
            if ((bool) Tppd.IsChecked)
            {
                // The amount entry is shown only while the box is checked.
                TppdAmount.IsVisible = true;
                TppdLabel.Text = "Y";
            }
            else
            {
                TppdAmount.IsVisible = false;
                TppdLabel.Text = "N";
            }
        }

        private void StartDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            DpStartLabel.Text = $"{StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)}";
            // The cover runs for one year less a day. For example, a start of 15/03/2024 gives an
            // end of 14/03/2025. For a start of 29/02, AddYears gives 28/02, so the end becomes
            // 27/02. The picker keeps the end within its maximum, and the label shows what it
            // keeps.
            EndDate.Date = StartDate.Date.AddYears(1).Subtract(TimeSpan.FromDays(1));
            // The label is read back from EndDate.Date after the assignment, so it shows the date
            // the picker actually holds.
            DpEndLabel.Text = $"{EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)}";
        }

        private void EndDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
        }

        private void StartDate_OnUnfocused(object sender, FocusEventArgs e)
        {
            // This repeats the StartDate_OnDateSelected calculation when the picker loses focus,
            // so the end date and labels follow the start date on this path as well.
            DpStartLabel.Text = $"{StartDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)}";
            EndDate.Date = StartDate.Date.AddYears(1).Subtract(TimeSpan.FromDays(1));
            DpEndLabel.Text = $"{EndDate.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)}";
        }

        private void EndDate_OnUnfocused(object sender, FocusEventArgs e)
        {
        }

        public async void GetRisks()
        {
            try
            {
                // With no connection, only a toast is shown and the loading dialog is never
                // opened.
                if (CrossConnectivity.Current.IsConnected)
                {
                    UserDialogs.Instance.ShowLoading("Please wait...");
                    Response<makelov> risks = new Response<makelov>();
                    VehicleMakeService riskService = new VehicleMakeService();
                    ObservableCollection<string> riskNames = new ObservableCollection<string>(); ;
                    var code = "";
                    // Every cover is checked without stopping, against both the label text and the
                    // iOS picker item, so the last match wins. If nothing matches, code keeps its
                    // initial value and is still sent to the service.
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

                    risks = await riskService.GetServiceRisksLov(code);
                    // When state is false, RiskLov is not updated and the pickers keep whatever
                    // items they already had, which is none after a cover change on the Syncfusion
                    // picker.
                    if (risks.state)
                    {
                        Global.Instance.RiskLov = risks;
                        foreach (var risk in risks.data)
                        {
                            riskNames.Add(risk.name);

                        }
                        // Both risk pickers share the same collection instance.
                        RiskPicker.ItemsSource = riskNames;
                        iOSRiskPicker.ItemsSource = riskNames;

                    }
                    
                    UserDialogs.Instance.HideLoading();
                    // This return skips the no-connection toast that follows.
                    return;
                }
                UserDialogs.Instance.Toast("No internet connection detected");
            }
            catch (Exception e)
            {
                // On any exception, the loading dialog is hidden first so it does not stay on
                // screen, and the risk pickers are not filled.
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.CustomErrorPopup("An error occured. Try selecting again");
            }
        }

        private void IOSCoverPicker_OnUnfocused(object sender, FocusEventArgs e)
        {
            // This mirrors CoverPicker_OnSelectionChanged for the iOS picker, but it runs on
            // unfocus, calls GetRisks itself and does not clear the risk picker or risk label
            // first.
            if (iOSCoverPicker.SelectedItem != null)
            {
                switch (iOSCoverPicker.SelectedIndex)
                {
                    case 0:
                    case 2:
                        VehicleValue.IsEnabled = true;
                        VehicleValue.Placeholder = "Enter the vehicle value";
                        if(!Global.Instance.ContinueUnderwriting)
                        VehicleValue.Text = string.Empty;
                        Excess.IsEnabled = true;
                        break;
                    case 1:
                        VehicleValue.IsEnabled = false;
                        VehicleValue.Placeholder = "Not applicable";
                        VehicleValue.Text = string.Empty;
                        Excess.IsEnabled = false;
                        break;
                        
                }
                GetRisks();
            }
            
        }

        private void IOSRiskPicker_OnFocused(object sender, FocusEventArgs e)
        {
            // Only a toast is shown. Unlike RiskLabel_OnFocused, focus is not removed from the iOS
            // risk picker.
            if (iOSCoverPicker.SelectedItem == null)
                UserDialogs.Instance.Toast("Please select a Policy type first");
           
        }
    }
}
