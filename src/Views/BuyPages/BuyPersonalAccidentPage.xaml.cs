/*
 * Code-behind for a Xamarin.Forms page that shows a personal accident insurance form, either blank
 * for a new purchase or filled from an existing premium or policy. The three main constructors run
 * InitializeComponent, attach a BuyPAViewModel built from the page's Navigation, and copy values
 * into the named controls from Global.Instance, a PAPremium or a PolicyHead. Several text fields
 * act as triggers: focusing one hands control to a picker, whose selection handler writes the
 * chosen value back into the field, while Cancel handlers clear it. The two back buttons pop the
 * page from the navigation stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views.BuyPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuyPersonalAccidentPage : ContentPage
    {
        /// <summary>
        /// Builds an empty form for a new purchase, prefilling the customer's details from the
        /// Global.Instance profile and limiting both dates to a window that starts today.
        /// </summary>
        public BuyPersonalAccidentPage()
        {
            InitializeComponent();

            BindingContext = new ViewModels.BuyPAViewModel(Navigation);
            
            DpStartLabel.Text = string.Empty;
            DpEndLabel.Text = string.Empty;
            // StartDate opens on today, and neither picker accepts an earlier date.
            StartDate.Date = DateTime.Now;
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;
            // The latest end date is one year from now less one day, so a policy starting today
            // can span at most a full year, ending the day before the anniversary.
            EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
            FullName.Text = Global.Instance.FullName;
            PhoneNumber.Text = Global.Instance.UserTel;
            Occupation.Text = Global.Instance.Occupation;
            Email.Text = Global.Instance.UserEmail;
            Address.Text = Global.Instance.PAddress;
            // Currency defaults to fixed display text here, whereas the other constructors look
            // the name up by code in CurrencyLov.
            CurrencyLabel.Text = "GHANA CEDIS";

            // On iOS the title icon is set and the four detail cards are passed to
            // MiscHelper.iOSUIChange with false.
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;

                var frames = new List<Frame> { PersonalDetailsCard, BeneficiaryDetailsCard, OtherDetailsCard, ActivityDetailsCard };
                Helpers.MiscHelper.Instance.iOSUIChange(false, frames);
            }

            // These four lines run on every platform after the iOS block, so on all platforms the
            // date pickers are visible and the text labels are hidden.
            DpStartLabel.IsVisible = false;
            StartDate.IsVisible = true;
            DpEndLabel.IsVisible = false;
            EndDate.IsVisible = true;
        }

        /// <summary>
        /// Fills the form from a PAPremium: personal details, both dates, the currency name,
        /// occupation and sum insured.
        /// </summary>
        public BuyPersonalAccidentPage(Models.PostModels.PAPremium pp)
        {
            InitializeComponent();

            // The frames exist once InitializeComponent has run.
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                var frames = new List<Frame> { PersonalDetailsCard, BeneficiaryDetailsCard, OtherDetailsCard, ActivityDetailsCard };
                Helpers.MiscHelper.Instance.iOSUIChange(false, frames);
            }

            BindingContext = new ViewModels.BuyPAViewModel(Navigation);
            FullName.Text = pp.fullName;
            PhoneNumber.Text = pp.phone;
            Occupation.Text = pp.occupation;
            Email.Text = pp.email;
            // The labels get month-first text, while the date selection handlers further down
            // write day-first text into the same labels.
            DpStartLabel.Text = pp.startDate.ToString("MM/dd/yyyy");
            DpEndLabel.Text = pp.endDate.ToString("MM/dd/yyyy");
            StartDate.Date = pp.startDate;
            EndDate.Date = pp.endDate;
            // The date limits are applied after the dates themselves, using the same
            // today-to-one-year window as the parameterless constructor.
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;
            EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));

            // The currency code is compared with every CurrencyLov entry; when several entries
            // share the code the last one's name wins, and when none matches the label keeps its
            // current text.
            foreach (var c in Global.Instance.CurrencyLov.data)
            {
                if (pp.currency == c.code)
                {
                    CurrencyLabel.Text = c.name;
                }
            }
            Occupation.Text = pp.occupation;
            SumInsured.Text = pp.sumInsured;
        }

        /// <summary>
        /// Fills the form from a stored PolicyHead; when edit is false the filled fields are then
        /// disabled so the policy is shown read-only.
        /// </summary>
        public BuyPersonalAccidentPage(Models.Entities.PolicyHead policy, bool edit)
        {
            InitializeComponent();
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                var frames = new List<Frame> { PersonalDetailsCard, BeneficiaryDetailsCard, OtherDetailsCard, ActivityDetailsCard };
                Helpers.MiscHelper.Instance.iOSUIChange(false, frames);
            }
            BindingContext = new ViewModels.BuyPAViewModel(Navigation);

            FullName.Text = policy.custName;
            PhoneNumber.Text = policy.custPhone;
            Occupation.Text = policy.occupation;
            Email.Text = policy.custEmail;
            Address.Text = policy.address;
            DpStartLabel.Text = policy.fromDate.ToString("MM/dd/yyyy");
            DpEndLabel.Text = policy.toDate.ToString("MM/dd/yyyy");
            StartDate.Date = policy.fromDate;
            EndDate.Date = policy.toDate;
            SumInsured.Text = policy.si;

            // Here CurrencyLov is checked for null first; without a list the currency label is
            // left as the XAML set it.
            if (Global.Instance.CurrencyLov != null)
            {
                foreach (var c in Global.Instance.CurrencyLov.data)
                {
                    if (policy.curCode == c.code)
                    {
                        CurrencyLabel.Text = c.name;
                    }
                }
            }


            // All risk fields come from the first entry of insPaRisk; if that list is empty,
            // FirstOrDefault yields null, the ?. chain gives null and these text fields end up
            // null.
            Height.Text = policy?.insPaRisk.FirstOrDefault()?.height.ToString();
            Weight.Text = policy?.insPaRisk.FirstOrDefault()?.weight.ToString();
            MaritalStatusLabel.Text = policy?.insPaRisk.FirstOrDefault()?.maritalStatus;
            // Only the code CLR shows Clerical; any other value, including a missing risk entry,
            // shows Non-Clerical.
            WorkLabel.Text = policy?.insPaRisk.FirstOrDefault()?.workNature == "CLR" ? "Clerical" : "Non-Clerical";

            // Each activity box is only set to checked when its flag is exactly Y; any other value
            // leaves the box at its XAML state rather than clearing it.
            if (policy?.insPaRisk.FirstOrDefault()?.motorCyclYn == "Y")
            {
                MotorCycling.IsChecked = true;
            }

            if (policy?.insPaRisk.FirstOrDefault()?.footbalYn == "Y")
            {
                Football.IsChecked = true;
            }

            if (policy?.insPaRisk.FirstOrDefault()?.gameHuntingYn == "Y")
            {
                BigGameHunting.IsChecked = true;
            }

            if (policy?.insPaRisk.FirstOrDefault()?.parachuttingYn == "Y")
            {
                Parachuting.IsChecked = true;
            }

            if (policy?.insPaRisk.FirstOrDefault()?.drivingYn == "Y")
            {
                Driving.IsChecked = true;
            }

            if (policy?.insPaRisk.FirstOrDefault()?.miningYn == "Y")
            {
                Mining.IsChecked = true;
            }

            // These four questions map Y to Yes and every other value, null included, to No.
            OaLabel.Text = policy?.insPaRisk.FirstOrDefault()?.otherActivityYn == "Y" ? "Yes" : "No";
            SpecialTermsLabel.Text = policy?.insPaRisk.FirstOrDefault()?.specialTermsYn == "Y" ? "Yes" : "No";
            RefusedLabel.Text = policy?.insPaRisk.FirstOrDefault()?.insCancelledYn == "Y" ? "Yes" : "No";
            IncreasedLabel.Text = policy?.insPaRisk.FirstOrDefault()?.increasedPrmYn == "Y" ? "Yes" : "No";
            Beneficary.Text = policy?.insPaRisk.FirstOrDefault()?.beneficiaryDetl;

            // The disabled list covers the personal, risk and beneficiary fields but not
            // StartDate, EndDate or SumInsured, which stay enabled.
            if (!edit)
            {
                FullName.IsEnabled = false;
                PhoneNumber.IsEnabled = false;
                Occupation.IsEnabled = false;
                Email.IsEnabled = false;
                Address.IsEnabled = false;
                CurrencyLabel.IsEnabled = false;
                Height.IsEnabled = false;
                Weight.IsEnabled = false;
                MaritalStatusLabel.IsEnabled = false;
                WorkLabel.IsEnabled = false;
                MotorCycling.IsEnabled = false;
                Football.IsEnabled = false;
                BigGameHunting.IsEnabled = false;
                Parachuting.IsEnabled = false;
                Driving.IsEnabled = false;
                Mining.IsEnabled = false;
                OaLabel.IsEnabled = false;
                SpecialTermsLabel.IsEnabled = false;
                RefusedLabel.IsEnabled = false;
                IncreasedLabel.IsEnabled = false;
                Beneficary.IsEnabled = false;
            }

        }

        /// <summary>
        /// Only loads the XAML: no view model is attached and no field is filled, so the form shows
        /// its XAML defaults and the argument is not read.
        /// </summary>
        public BuyPersonalAccidentPage(Models.Entities.POLHEADCHILD pt)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Same as the POLHEADCHILD overload: the QUOTEHEADCHILD argument is not read.
        /// </summary>
        public BuyPersonalAccidentPage(Models.Entities.QUOTEHEADCHILD pt)
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private void btnC_OnClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns to the previous page by popping this one from the navigation stack.
        /// </summary>
        private async void btnBL_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private void cDelivery_OnPropertyChanged(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
        }

        private void cSelfPickup_OnPropertyChanged(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
        }

        private void L7_OnTextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void EID_OnTextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void CurrPicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void Ppickupbranch_OnSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void EntdelAddress_OnTextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void CDelivery_OnToggled(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
        }

        private void CMining_OnToggled(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
        }

        private void CFootball_OnToggled(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
        }

        private void CBGHunting_OnToggled(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
        }

        private void CParachuting_OnToggled(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
        }

        private void CDriving_OnToggled(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
        }

        private void CMCycling_OnToggled(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
        }

        /// <summary>
        /// DateTime.Parse reads the text with the device's current culture, so the same day-first
        /// or month-first text can pass on one device and fail on another; any exception, including
        /// for null, gives false.
        /// </summary>
        public bool IsDate(string date)
        {
            try
            {
                var result = DateTime.Parse(date);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void DSDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
        }

        private void RefSwitch_OnToggled(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
        }

        private void NoRefSwitch_OnToggled(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
        }

        private void RefBranchPicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Behaves the same as btnBL_OnClicked.
        /// </summary>
        private async void BtnBack_OnClicked(object sender, EventArgs e)
        {
           await Navigation.PopAsync();
        }

        /// <summary>
        /// The label only acts as a trigger: it gives up focus at once and the marital status
        /// picker opens to supply the value.
        /// </summary>
        private void MaritalStatusLabel_OnFocused(object sender, FocusEventArgs e)
        {
            MaritalStatusLabel.Unfocus();
            MaritalStatusPicker.IsOpen = true;
        }

        private void MaritalStatusPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            // If the selected value is not a string, the as-cast gives null and the label is
            // cleared.
            MaritalStatusLabel.Text = e.NewValue as string;
        }

        /// <summary>
        /// Cancel drops the choice by clearing the text; the IsEnabled off-then-on pair leaves the
        /// label enabled whatever its state was before.
        /// </summary>
        private void MStatusCancel_OnClicked(object sender, EventArgs e)
        {
            MaritalStatusLabel.Text = "";
            MaritalStatusPicker.IsOpen = false;
            MaritalStatusLabel.IsEnabled = false;
            MaritalStatusLabel.IsEnabled = true;
        }

        /// <summary>
        /// OK keeps whatever text the selection handler already wrote and only closes the picker,
        /// again ending with the label enabled.
        /// </summary>
        private void MStatusOk_OnClicked(object sender, EventArgs e)
        {
            MaritalStatusPicker.IsOpen = false;
            MaritalStatusLabel.IsEnabled = false;
            MaritalStatusLabel.IsEnabled = true;
        }

        /// <summary>
        /// Focus moves from the start label to the StartDate control, so a tap on the label opens
        /// the date picker.
        /// </summary>
        private void DpLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpStartLabel.Unfocus();
            StartDate.Focus();
        }

        private void Startdate_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            // Column 0 of the picker value goes through GetMonthIndex and leads the joined text,
            // then columns 1 and 2 follow, joined as "a/b/c". Convert.ToDateTime reads that text
            // month first with the invariant culture and throws FormatException if it is not a
            // valid date.
            var month = (e.NewValue as System.Collections.ObjectModel.ObservableCollection<object>)?[0].ToString();
            var day = (e.NewValue as System.Collections.ObjectModel.ObservableCollection<object>)?[1].ToString();
            var year = (e.NewValue as System.Collections.ObjectModel.ObservableCollection<object>)?[2].ToString();
            var monthIndex = Helpers.DateHelper.GetMonthIndex(month);
            var newdate = Convert.ToDateTime(monthIndex + "/" + day + "/" + year, System.Globalization.CultureInfo.InvariantCulture);
            // The parsed date is shown day-first: month index 3 with day 7 gives the text
            // 3/7/year, read as the seventh of March and shown as 07/03/year. Only the label
            // changes; StartDate keeps its own date.
            DpStartLabel.Text = newdate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }

        private void DpEndLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpEndLabel.Unfocus();
            EndDate.Focus();
        }

        /// <summary>
        /// Works the same as the start handler but writes the result to DpEndLabel; the same
        /// FormatException arises when the joined text is not a valid date.
        /// </summary>
        private void Enddate_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            var month = (e.NewValue as System.Collections.ObjectModel.ObservableCollection<object>)?[0].ToString();
            var day = (e.NewValue as System.Collections.ObjectModel.ObservableCollection<object>)?[1].ToString();
            var year = (e.NewValue as System.Collections.ObjectModel.ObservableCollection<object>)?[2].ToString();
            var monthIndex = Helpers.DateHelper.GetMonthIndex(month);
            var newdate = Convert.ToDateTime(monthIndex + "/" + day + "/" + year, System.Globalization.CultureInfo.InvariantCulture);
            DpEndLabel.Text = newdate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Closes the currency picker and clears the label; as with marital status, the IsEnabled
        /// pair ends with the label enabled.
        /// </summary>
        private void CurrCancel_OnClicked(object sender, EventArgs e)
        {
            CurrencyPicker.IsOpen = false;
            CurrencyLabel.Text = "";
            CurrencyLabel.IsEnabled = false;
            CurrencyLabel.IsEnabled = true;
        }

        /// <summary>
        /// Keeps the currency already written by the selection handler and leaves the label
        /// enabled.
        /// </summary>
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

        /// <summary>
        /// The label receives the picker's value as is, not a name looked up in CurrencyLov as the
        /// constructors do.
        /// </summary>
        private void CurrencyPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            CurrencyLabel.Text = e.NewValue as string;
        }

        /// <summary>
        /// Work nature follows the same label-and-picker pattern as marital status and currency.
        /// </summary>
        private void WorkLabel_OnFocused(object sender, FocusEventArgs e)
        {
            WorkLabel.Unfocus();
            WorkPicker.IsOpen = true;
        }

        private void WorkPicker_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            WorkLabel.Text = e.NewValue as string;
        }

        /// <summary>
        /// Clears the work nature text and closes the picker, leaving the label enabled.
        /// </summary>
        private void WorkCancel_OnClicked(object sender, EventArgs e)
        {
            WorkLabel.Text = "";
            WorkPicker.IsOpen = false;
            WorkLabel.IsEnabled = false;
            WorkLabel.IsEnabled = true;
        }
    }
}
