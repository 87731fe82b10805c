/*
 * Builds the motor insurance purchase form and fills it from one of two sources. The parameterless
 * constructor takes personal details from the shared Global.Instance singleton for a new policy.
 * The second constructor copies a previous policy's details into the same fields for a renewal,
 * turning cover, risk and currency codes into display names by scanning the lookup lists it is
 * given. Both constructors set the cover period to start today and end one day short of a year
 * later, then hide the plain labels and show their picker counterparts. The page's Navigation is
 * handed to a new BuyMotorViewModel that becomes the binding context.
 */
#region Using Directives

using Flurl;
using Flurl.Http;

using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Models.GetModels;
using PelneFen.Models.PostModels;
using PelneFen.ViewModels;

using System;
using System.Collections.Generic;
using System.Globalization;

using Syncfusion.SfPicker.XForms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace PelneFen.Views.BuyPages
{
    public partial class BuyMotorPage : ContentPage
    {
        /// <summary>
        /// New-policy constructor: fills the form from Global.Instance and leaves the vehicle and
        /// policy fields for the user to complete.
        /// </summary>
        public BuyMotorPage()
        {
            InitializeComponent();
            // The view model is created after InitializeComponent, so the named controls below
            // already exist when the form is filled.
            BindingContext = new BuyMotorViewModel(Navigation);

            // InvariantCulture keeps the "/" separators literal; with the device culture, "/" in a
            // custom format is replaced by that culture's date separator.
            DpStartLabel.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // One year minus one day: a policy starting on the 10th of a month ends on the 9th of
            // that month a year later. From 29 February, AddYears lands on 28 February, so the end
            // is the 27th.
            DpEndLabel.Text = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1)).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            StartDate.Date = DateTime.Now;
            EndDate.Date = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
            // StartDate and EndDate both have today as their minimum, so no past date can be
            // picked and the end may fall on the start day.
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;
            // The end date cannot be later than the default end date, so the cover period is at
            // most one year.
            EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));

            // When underwriting is being continued, VehicleValue keeps whatever text it already
            // has; otherwise it starts empty.
            if (!Global.Instance.ContinueUnderwriting)
            {
                VehicleValue.Text = string.Empty;
            }
            SeatingCapacity.Text = string.Empty;
            TppdValue.Text = string.Empty;

            // Personal details come from the shared Global.Instance state. Address and AddressiOS
            // get the same text, so whichever one is visible shows it.
            FullName.Text = Global.Instance.FullName;
            PhoneNumber.Text = Global.Instance.UserTel;
            Occupation.Text = Global.Instance.Occupation;
            Email.Text = Global.Instance.UserEmail;
            Address.Text = Global.Instance.PAddress;
            AddressiOS.Text = Global.Instance.PAddress;
            CurrencyLabel.Text = "GHANA CEDIS";
            // Both ManuYear and iOSYearPicker take their year list from
            // DateHelper.GetManufactureYears.
            ManuYear.ItemsSource = DateHelper.GetManufactureYears();

            // Device.RuntimePlatform is compared with the literal "iOS". Only on iOS are the title
            // icon set and the three card frames passed to MiscHelper.
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");

                List<Frame> frames = new List<Frame> { PersonalDetailsCard, VehicleDetailsCard, PolicyDetailsCard };
                MiscHelper.Instance.iOSUIChange(true, frames);

                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;

                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;

                Address.IsVisible = false;
                AddressiOS.IsVisible = true;

                CoverLabel.IsVisible = false;
                iOSCoverPicker.IsVisible = true;

                RiskLabel.IsVisible = false;
                iOSRiskPicker.IsVisible = true;

                CurrencyLabel.IsVisible = false;
                iOSCurrencyPicker.IsVisible = true;

                CubicLabel.IsVisible = false;
                iOSCCPicker.IsVisible = true;

                ManuYearLabel.IsVisible = false;
                iOSYearPicker.IsVisible = true;
                iOSYearPicker.ItemsSource = DateHelper.GetManufactureYears();

                MakeLabel.IsVisible = false;
                iOSMakePicker.IsVisible = true;

                BodyTypeLabel.IsVisible = false;
                iOSBodyPicker.IsVisible = true;
            }

            // These visibility changes repeat the iOS block without a platform check, so on every
            // platform each label is hidden and its picker or date control is shown.
            DpStartLabel.IsVisible = false;
            StartDate.IsVisible = true;

            DpEndLabel.IsVisible = false;
            EndDate.IsVisible = true;

            Address.IsVisible = false;
            AddressiOS.IsVisible = true;

            CoverLabel.IsVisible = false;
            iOSCoverPicker.IsVisible = true;

            RiskLabel.IsVisible = false;
            iOSRiskPicker.IsVisible = true;

            CurrencyLabel.IsVisible = false;
            iOSCurrencyPicker.IsVisible = true;

            CubicLabel.IsVisible = false;
            iOSCCPicker.IsVisible = true;

            ManuYearLabel.IsVisible = false;
            iOSYearPicker.IsVisible = true;
            iOSYearPicker.ItemsSource = DateHelper.GetManufactureYears();

            MakeLabel.IsVisible = false;
            iOSMakePicker.IsVisible = true;

            BodyTypeLabel.IsVisible = false;
            iOSBodyPicker.IsVisible = true;
        }

        /// <summary>
        /// Only calls the base implementation; nothing is refreshed when the page reappears.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Only calls the base implementation.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        // For renewal
        public BuyMotorPage(RenewMotorPremium renewPremium, Response<makelov> cover, Response<makelov> risk, Response<CURRENCY_LOV> currency)
        {
            // Renewal constructor: sets up the same date range as the new-policy constructor, then
            // copies fields from renewPremium only when it is non-null and has a positive id.
            InitializeComponent();
            BindingContext = new BuyMotorViewModel(Navigation);

            DpStartLabel.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            DpEndLabel.Text = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1)).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            StartDate.Date = DateTime.Now;
            EndDate.Date = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;
            EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));

            // With a null record or an id of zero or less, only the dates are set: no fields are
            // filled, no controls are switched and RenewWelcome is not called.
            if (renewPremium != null && renewPremium.id > 0)
            {
                FullName.Text = renewPremium.fullname;
                PhoneNumber.Text = renewPremium.phone;
                Email.Text = renewPremium.email;
                // noSeats and extraTppdAmount are turned into text with the device's current
                // culture, unlike the dates above.
                SeatingCapacity.Text = renewPremium.noSeats.ToString();
                RegNumber.Text = renewPremium.vehRegNo;

                // A positive extraTppdAmount checks Tppd, shows the amount entry and sets
                // TppdLabel to "Y". Zero or a negative amount unchecks it, clears the value and
                // sets "N".
                if (renewPremium.extraTppdAmount > 0)
                {
                    Tppd.IsChecked = true;
                    TppdAmount.IsVisible = true;
                    TppdValue.Text = renewPremium.extraTppdAmount.ToString();
                    TppdLabel.Text = "Y";
                }
                else
                {
                    Tppd.IsChecked = false;
                    TppdAmount.IsVisible = false;
                    TppdValue.Text = string.Empty;
                    TppdLabel.Text = "N";
                }

                // The comparison is exact and case-sensitive: only "Y" checks Excess, and any
                // other value, including null, gives "N".
                if (renewPremium.excess == "Y")
                {
                    Excess.IsChecked = true;
                    ExcessLabel.Text = "Y";
                }
                else
                {
                    Excess.IsChecked = false;
                    ExcessLabel.Text = "N";
                }

                // The year is set on the picker here before its ItemsSource is assigned further
                // down.
                ManuYearLabel.Text = renewPremium.yearManuf;
                iOSYearPicker.Title = renewPremium.yearManuf;
                iOSYearPicker.SelectedItem = renewPremium.yearManuf;

                // Each cc code maps to a fixed display text shared by the label and the picker. An
                // unmatched code leaves both unchanged.
                switch (renewPremium.cc)
                {
                    case "CC1":
                        CubicLabel.Text = "Less than 1600";
                        iOSCCPicker.Title = "Less than 1600";
                        iOSCCPicker.SelectedItem = "Less than 1600";
                        break;
                    case "CC2":
                        CubicLabel.Text = "Between 1600 and 2000";
                        iOSCCPicker.Title = "Between 1600 and 2000";
                        iOSCCPicker.SelectedItem = "Between 1600 and 2000";
                        break;
                    case "CC3":
                        CubicLabel.Text = "(Above 2000)";
                        iOSCCPicker.Title = "(Above 2000)";
                        iOSCCPicker.SelectedItem = "(Above 2000)";
                        break;
                }

                // MP01 and MP03 enable the vehicle value and excess inputs and restore the saved
                // value. MP02 disables both and clears the value. Any other code leaves them
                // unchanged.
                switch (renewPremium.polType)
                {
                    case "MP01":
                    case "MP03":
                        VehicleValue.IsEnabled = true;
                        VehicleValue.Placeholder = "Enter the vehicle value";
                        VehicleValue.Text = renewPremium.vehicleValue.ToString();

                        Excess.IsEnabled = true;
                        break;
                    case "MP02":
                        VehicleValue.IsEnabled = false;
                        VehicleValue.Placeholder = "Not applicable";
                        VehicleValue.Text = string.Empty;

                        Excess.IsEnabled = false;
                        break;
                }

                // Each loop scans its whole list, so if several entries share a code the last one
                // wins. With no match, the label and picker keep their defaults.
                foreach (var data in cover.data)
                {
                    if (renewPremium.polType == data.code)
                    {
                        CoverLabel.Text = data.name;
                        iOSCoverPicker.Title = data.name;
                        iOSCoverPicker.SelectedItem = data.name;
                    }
                }

                // vehUsage is matched against the risk list's codes in the same way as the cover
                // lookup.
                foreach (var data in risk.data)
                {
                    if (renewPremium.vehUsage == data.code)
                    {
                        RiskLabel.Text = data.name;
                        iOSRiskPicker.Title = data.name;
                        iOSRiskPicker.SelectedItem = data.name;
                    }
                }

                // curCode picks the currency name; with no match, CurrencyLabel keeps whatever
                // text it already has.
                foreach (var data in currency.data)
                {
                    if (renewPremium.curCode == data.code)
                    {
                        CurrencyLabel.Text = data.name;
                        iOSCurrencyPicker.Title = data.name;
                        iOSCurrencyPicker.SelectedItem = data.name;
                    }
                }

                // The same iOS-only title icon and card styling as the new-policy constructor,
                // applied after the renewal values are filled in.
                if (Device.RuntimePlatform == "iOS")
                {
                    NavigationPage.SetTitleIcon(this, "star_logo.png");

                    List<Frame> frames = new List<Frame> { PersonalDetailsCard, VehicleDetailsCard, PolicyDetailsCard };
                    MiscHelper.Instance.iOSUIChange(true, frames);

                    DpStartLabel.IsVisible = false;
                    StartDate.IsVisible = true;

                    DpEndLabel.IsVisible = false;
                    EndDate.IsVisible = true;

                    Address.IsVisible = false;
                    AddressiOS.IsVisible = true;

                    CoverLabel.IsVisible = false;
                    iOSCoverPicker.IsVisible = true;

                    RiskLabel.IsVisible = false;
                    iOSRiskPicker.IsVisible = true;

                    CurrencyLabel.IsVisible = false;
                    iOSCurrencyPicker.IsVisible = true;

                    CubicLabel.IsVisible = false;
                    iOSCCPicker.IsVisible = true;

                    ManuYearLabel.IsVisible = false;
                    iOSYearPicker.IsVisible = true;
                    iOSYearPicker.ItemsSource = DateHelper.GetManufactureYears();

                    MakeLabel.IsVisible = false;
                    iOSMakePicker.IsVisible = true;

                    BodyTypeLabel.IsVisible = false;
                    iOSBodyPicker.IsVisible = true;
                }

                // As in the other constructor, these visibility changes run on every platform,
                // whatever the platform check above decided.
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;

                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;

                Address.IsVisible = false;
                AddressiOS.IsVisible = true;

                CoverLabel.IsVisible = false;
                iOSCoverPicker.IsVisible = true;

                RiskLabel.IsVisible = false;
                iOSRiskPicker.IsVisible = true;

                CurrencyLabel.IsVisible = false;
                iOSCurrencyPicker.IsVisible = true;

                CubicLabel.IsVisible = false;
                iOSCCPicker.IsVisible = true;

                ManuYearLabel.IsVisible = false;
                iOSYearPicker.IsVisible = true;
                iOSYearPicker.ItemsSource = DateHelper.GetManufactureYears();
                // A Picker only keeps a selection that is in its ItemsSource, so it is set again.
                iOSYearPicker.SelectedItem = renewPremium.yearManuf;

                MakeLabel.IsVisible = false;
                iOSMakePicker.IsVisible = true;

                BodyTypeLabel.IsVisible = false;
                iOSBodyPicker.IsVisible = true;

                // RenewWelcome runs last, after every field and picker holds the renewal values.
                RenewWelcome();
            }
        }
    }
}
