/*
 * Shows a policy's payment summary and keeps a running total as the user chooses branch pickup or
 * delivery, roadside cover and a referral code. The two constructors fill the same labels, one
 * from global policy state plus a passed premium and id, the other from a PolicyHead record, and
 * both bind a PaymentViewModel. Each toggle or state-change handler sets which fee rows and inputs
 * are visible, updates DeliveryYN, then calls CalculateTotal, which reads every amount back from
 * label text. On Android the branch labels open Syncfusion pickers when focused; on iOS separate
 * pickers are shown and the labels hidden.
 */
using PelneFen.Helpers;
using PelneFen.Models.Entities;
using PelneFen.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.PaymentPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentPage : ContentPage
    {
        /// <summary>
        /// Policy details come from Global.Instance, with dates in the current culture's short
        /// format. TotalAmt starts as the raw premium string and is only reformatted once
        /// CalculateTotal runs.
        /// </summary>
        public PaymentPage(string premium, string polId)
        {
            InitializeComponent();
            this.BindingContext = new PaymentViewModel(Navigation, null);
            PolicyId.Text = polId;
            PolicyHolder.Text = Global.Instance.PolicyHolderName;
            PolicyName.Text = Global.Instance.PolicyName;
            StartDate.Text = Global.Instance.PolicyStartDate.ToString("d");
            EndDate.Text = Global.Instance.PolicyEndDate.ToString("d");
            PremiumAmt.Text = premium;
            PremiumAmt2.Text = premium;
            TotalAmt.Text = PremiumAmt2.Text;
            // Only iOS and Android get explicit visibility here; any other platform keeps the XAML
            // defaults.
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                List<Frame> frames = new List<Frame> { PolicyDetailsCard, RoadsideCard, ReferralCard, DeliveryOptionsCard, BranchReferralCard };
                MiscHelper.Instance.iOSUIChange(true, frames, MainFrame);
                iOSBranchPicker.IsVisible = true;
                PickupLabel.IsVisible = false;
                RefBranchLabel.IsVisible = false;
                iOSRefBranchPicker.IsVisible = true;
            }
            else if (Device.RuntimePlatform == "Android")
            {
                iOSBranchPicker.IsVisible = false;
                PickupLabel.IsVisible = true;
                RefBranchLabel.IsVisible = true;
                iOSRefBranchPicker.IsVisible = false;
            }
            // Roadside and referral cards are hidden on every platform when the page is built this
            // way, so those options are not offered.
            RoadsideCard.IsVisible = false;
            ReferralCard.IsVisible = false;
        }

        /// <summary>
        /// Unlike the other constructor, dates use a fixed MM/dd/yyyy pattern whatever the culture.
        /// The roadside and referral cards and the pickers keep their XAML visibility.
        /// </summary>
        public PaymentPage(PolicyHead policy)
        {
            InitializeComponent();
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
            }
            this.BindingContext = new PaymentViewModel(Navigation, null);
            PolicyId.Text = policy.id.ToString();
            PolicyHolder.Text = policy.custName;
            PolicyName.Text = policy.prdName;
            StartDate.Text = policy.fromDate.ToString("MM/dd/yyyy");
            EndDate.Text = policy.toDate.ToString("MM/dd/yyyy");
            PremiumAmt.Text = policy.prem;
            PremiumAmt2.Text = policy.prem;
            TotalAmt.Text = PremiumAmt2.Text;
        }

        /// <summary>
        /// Focus on the label is turned into opening the picker; the label drops focus first so it
        /// does not stay active behind the picker.
        /// </summary>
        private void PickupLabel_OnFocused(object sender, FocusEventArgs e)
        { 
            PickupLabel.Unfocus();
            BranchPicker.IsOpen = true;
        }
        private void BranchPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            // The choice is copied to the label immediately, which is why Cancel must clear it
            // afterwards.
            PickupLabel.Text = e.NewValue.ToString();
        }
        private void PickupCancel_OnClicked(object sender, EventArgs e)
        {
            // Cancel discards the selection made while the picker was open.
            PickupLabel.Text = string.Empty;
            BranchPicker.IsOpen = false;
            PickupLabel.IsEnabled = false;
            PickupLabel.IsEnabled = true;
        }
        private void PickupOk_OnClicked(object sender, EventArgs e)
        {
            BranchPicker.IsOpen = false;
            PickupLabel.IsEnabled = false;
            PickupLabel.IsEnabled = true;
        }
        /// <summary>
        /// Checking self-pick unchecks Delivery, so only one of the two can stay chosen. Unchecking
        /// self-pick sets DeliveryYN to "Y" even if Delivery is also unchecked; only the
        /// state-change variant clears it in that case.
        /// </summary>
        private void SelfPick_OnToggled(object sender, ToggledEventArgs e)
        {
            if (SelfPick.IsChecked==true)
            {
                PickupBranch.IsVisible = true;
                Delivery.IsChecked = false;
                DeliveryAddress.IsVisible = false;
                DeliveryYN.Text = "N";
                CalculateTotal();
            }
           else if (SelfPick.IsChecked == false)
            {
                PickupBranch.IsVisible = false;
                DeliveryFee.IsVisible = false;
                DeliveryYN.Text = "Y";
                CalculateTotal();
            }
        }
        /// <summary>
        /// Checking delivery shows the address and fee and unchecks self-pick, keeping the two
        /// choices exclusive.
        /// </summary>
        private void Delivery_OnToggled(object sender, ToggledEventArgs e)
        {
            if (Delivery.IsChecked == true)
            {
                    DeliveryAddress.IsVisible = true;
                    SelfPick.IsChecked = false;
                    PickupBranch.IsVisible = false;
                    DeliveryFee.IsVisible = true;
                    DeliveryYN.Text = "Y";
                    CalculateTotal();
            }
            else if (Delivery.IsChecked == false)
            {
                DeliveryAddress.IsVisible = false;
                DeliveryFee.IsVisible = false;
                DeliveryYN.Text = "N";
                CalculateTotal();
            }
        }
        private void RoadsideSwitch_OnToggled(object sender, ToggledEventArgs e)
        {
            if (RoadsideSwitch.IsChecked==true)
            {
                RoadsideFee.IsVisible = true;
                CalculateTotal();
            }
            else if (RoadsideSwitch.IsChecked == false)
            {
                RoadsideFee.IsVisible = false;
                CalculateTotal();
            }
        }
        private void CalculateTotal()
        {
            double delivery = 0;
            double roadside = 0;
            double premium = Convert.ToDouble(PremiumAmt2.Text);
            if (Delivery.IsChecked==true)
            {
                delivery = Convert.ToDouble(DeliveryAmt.Text);
            }
            if (RoadsideSwitch.IsChecked == true)
            {
                roadside = Convert.ToDouble(RoadsideAmt.Text);
            }
            // Any non-empty referral text earns a 5% discount on the whole sum. Example: premium
            // 1000, delivery 50, roadside 100 gives 1150, a discount of 57.5 and a total of
            // 1092.50.
            if (!string.IsNullOrEmpty(ReferralCode.Text))
            {
                var total = delivery + premium + roadside;
                double discount = 0.05 * total;
                TotalAmt.Text = (total - discount).ToString("F");
            }
            else
            {
                TotalAmt.Text = (delivery + premium + roadside).ToString("F");
            }
        }
        /// <summary>
        /// Turning the referral off clears the code before recalculating, so the discount is
        /// removed from the total.
        /// </summary>
        private void ReferralSwitch_OnToggled(object sender, ToggledEventArgs e)
        {
            if (ReferralSwitch.IsChecked==true)
            {
                ReferralCode.IsVisible = true;
                DiscountFee.IsVisible = true;
                CalculateTotal();
            }
            else if (ReferralSwitch.IsChecked == false)
            {
                ReferralCode.IsVisible = false;
                DiscountFee.IsVisible = false;
                ReferralCode.Text = string.Empty;
                CalculateTotal();
            }
        }
        /// <summary>
        /// Typing a code does not recalculate; the total only picks up the discount when the field
        /// loses focus.
        /// </summary>
        private void ReferralCode_OnUnfocused(object sender, FocusEventArgs e)
        {
            CalculateTotal();
        }
        /// <summary>
        /// Same logic as RoadsideSwitch_OnToggled; CalculateTotal only reads current state, so
        /// running it from both events gives the same total.
        /// </summary>
        private void RoadsideSwitch_OnStateChanged(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (RoadsideSwitch.IsChecked == true)
            {
                RoadsideFee.IsVisible = true;
                CalculateTotal();
            }
            else if (RoadsideSwitch.IsChecked == false)
            {
                RoadsideFee.IsVisible = false;
                CalculateTotal();
            }
        }
        private void SelfPick_OnStateChanged(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (SelfPick.IsChecked == true)
            {
                PickupBranch.IsVisible = true;
                // The branch picker shown matches the one the constructor made visible for this
                // platform.
                if (Device.RuntimePlatform == "Android")
                {
                    PickupLabel.IsVisible = true;
                    iOSBranchPicker.IsVisible = false;
                }
                else
                {
                    iOSBranchPicker.IsVisible = true;
                    PickupLabel.IsVisible = false;
                }
                Delivery.IsChecked = false;
                DeliveryAddress.IsVisible = false;
                DeliveryYN.Text = "N";
                CalculateTotal();
            }
            else if (SelfPick.IsChecked == false)
            {
                PickupBranch.IsVisible = false;
                iOSBranchPicker.IsVisible = false;
                DeliveryFee.IsVisible = false;
                DeliveryYN.Text = "Y";
                CalculateTotal();
            }
            // When neither option is checked, DeliveryYN is emptied so it does not show the "Y"
            // set above.
            if(SelfPick.IsChecked==false && Delivery.IsChecked==false)
            {
                DeliveryYN.Text = string.Empty;
            }
        }
        /// <summary>
        /// Unchecking delivery first writes "N", which the check below clears if self-pick is also
        /// unchecked.
        /// </summary>
        private void Delivery_OnStateChanged(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (Delivery.IsChecked == true)
            {
                DeliveryAddress.IsVisible = true;
                SelfPick.IsChecked = false;
                PickupBranch.IsVisible = false;
                DeliveryFee.IsVisible = true;
                DeliveryYN.Text = "Y";
                CalculateTotal();
            }
            else if (Delivery.IsChecked == false)
            {
                DeliveryAddress.IsVisible = false;
                DeliveryFee.IsVisible = false;
                DeliveryYN.Text = "N";
                CalculateTotal();
            }
            if (SelfPick.IsChecked == false && Delivery.IsChecked == false)
            {
                DeliveryYN.Text = string.Empty;
            }
        }
        /// <summary>
        /// Mirrors ReferralSwitch_OnToggled, including clearing the code before the total is
        /// recalculated.
        /// </summary>
        private void ReferralSwitch_OnStateChanged(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (ReferralSwitch.IsChecked == true)
            {
                ReferralCode.IsVisible = true;
                DiscountFee.IsVisible = true;
                CalculateTotal();
            }
            else if (ReferralSwitch.IsChecked == false)
            {
                ReferralCode.IsVisible = false;
                DiscountFee.IsVisible = false;
                ReferralCode.Text = string.Empty;
                CalculateTotal();
            }
        }
        /// <summary>
        /// Leaves the page by popping it from the navigation stack; no payment step runs.
        /// </summary>
        private async void BtnLater_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Works like PickupLabel_OnFocused for the referral branch picker.
        /// </summary>
        private void RefBranchLabel_OnFocused(object sender, FocusEventArgs e)
        {
            RefBranchLabel.Unfocus();
            RefBranchPicker.IsOpen = true;
        }

        private void RefPickupOk_OnClicked(object sender, EventArgs e)
        {
            RefBranchPicker.IsOpen = false;
            RefBranchLabel.IsEnabled = false;
            RefBranchLabel.IsEnabled = true;

        }

        /// <summary>
        /// Clears the referral branch chosen while the picker was open, matching
        /// PickupCancel_OnClicked.
        /// </summary>
        private void RefPickupCancel_OnClicked(object sender, EventArgs e)
        {
            RefBranchLabel.Text = string.Empty;
            RefBranchPicker.IsOpen = false;
            RefBranchLabel.IsEnabled = false;
            RefBranchLabel.IsEnabled = true;
        }

        /// <summary>
        /// The selection is written to the label at once; Cancel relies on clearing it afterwards.
        /// </summary>
        private void RefBranchPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            RefBranchLabel.Text = e.NewValue.ToString();
        }
    }
}
