/*
 * Code-behind for a homeowner insurance purchase page. Each constructor builds the XAML, attaches
 * a BuyHomeViewModel that is handed the page's Navigation, and then fills the form from its own
 * source. The parameterless form pre-fills personal details from the shared Global.Instance and
 * limits the date pickers. The HomePremium form copies a quote and looks up its currency name. The
 * PolicyHead form rebuilds a stored policy, shows cost entries by risk code and locks the form
 * when edit is false. Back buttons pop the navigation stack, and the start picker's handler writes
 * the chosen date into DpStartLabel.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Syncfusion.SfPicker.XForms;
using PelneFen.Models.Entities;
using PelneFen.Models.GetModels;
using PelneFen.Models.PostModels;
using PelneFen.Validation;
using PelneFen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelneFen.CustomControls;

namespace PelneFen.Views.BuyPages
{
    public partial class BuyHomeOwnersPage : ContentPage
    {
        private decimal Total_SI;
        private decimal Building_SI;
        private decimal Content_SI;
        private decimal PL_SI;
        private decimal Rent_SI;
        private decimal PA_SI;

        public BuyHomeOwnersPage()
        {
            // InitializeComponent has to run first, because the named controls used below are only
            // created by it.
            InitializeComponent();
            BindingContext = new BuyHomeViewModel(Navigation);
            DpStartLabel.Text = string.Empty;
            DpEndLabel.Text = string.Empty;
            // The start date defaults to today and cannot be earlier. The end date is capped at
            // one year ahead less one day, so a page opened on the 10th of a month allows an end
            // no later than the 9th of that month next year.
            StartDate.Date = DateTime.Now;
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;
            EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));

            // Personal details come from the shared Global.Instance object, so they reflect
            // whatever was stored there before this page was built.
            FullName.Text = Global.Instance.FullName;
            PhoneNumber.Text = Global.Instance.UserTel;
            Occupation.Text = Global.Instance.Occupation;
            Email.Text = Global.Instance.UserEmail;
            Address.Text = Global.Instance.PAddress;

            // On iOS the title icon is set and the cards' shadows are turned off.
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                PersonalDetailsCard.HasShadow = false;
                PolicyDetailsCard.HasShadow = false;
                BuildingDetailsCard.HasShadow = false;
                OtherDetailsCard.HasShadow = false;
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;
            }
                // Whatever the platform, the text labels are hidden and the real date pickers are
                // shown.
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;
        }

        /// <summary>
        /// Opens the form from a premium quote, copying its personal details, dates and currency.
        /// </summary>
        public BuyHomeOwnersPage(HomePremium hp)
        {
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
            }

            InitializeComponent();

            BindingContext = new BuyHomeViewModel(Navigation);

            FullName.Text = hp.fullName;
            PhoneNumber.Text = hp.phoneNumber;
            Occupation.Text = hp.occupation;
            Email.Text = hp.email;
            // Dates are written month first here. For example, the 5th of March becomes "03/05/…".
            DpStartLabel.Text = hp.startDate.ToString("MM/dd/yyyy");
            DpEndLabel.Text = hp.endDate.ToString("MM/dd/yyyy");
            StartDate.Date = hp.startDate;
            EndDate.Date = hp.endDate;
            // A linear scan over the currency list. If several entries share the code, the last
            // match sets the label. If none match, CurrencyLabel keeps its XAML text.
            foreach (CURRENCY_LOV c in Global.Instance.CurrencyLov.data)
            {
                if (hp.currencyCode == c.code)
                {
                    CurrencyLabel.Text = c.name;
                }
            }
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                PersonalDetailsCard.HasShadow = false;
                PolicyDetailsCard.HasShadow = false;
                BuildingDetailsCard.HasShadow = false;
                OtherDetailsCard.HasShadow = false;
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;
            }
            DpStartLabel.IsVisible = false;
            StartDate.IsVisible = true;
            DpEndLabel.IsVisible = false;
            EndDate.IsVisible = true;
        }

        /// <summary>
        /// Rebuilds an existing policy on the form. policy must not be null, because its fields are
        /// read directly before any null-conditional access.
        /// </summary>
        public BuyHomeOwnersPage(PolicyHead policy, bool edit)
        {
            if (Device.RuntimePlatform == "iOS")
                NavigationPage.SetTitleIcon(this, "star_logo.png");

            InitializeComponent();
            BindingContext = new BuyHomeViewModel(Navigation);

            //Gather parameters
            FullName.Text = policy.custName;
            PhoneNumber.Text = policy.custPhone;
            Occupation.Text = policy.occupation;
            Email.Text = policy.custEmail;
            Address.Text = policy.address;
            DpStartLabel.Text = policy.fromDate.ToString("MM/dd/yyyy");
            DpEndLabel.Text = policy.toDate.ToString("MM/dd/yyyy");
            StartDate.Date = policy.fromDate;
            EndDate.Date = policy.toDate;
            // Only the first home-risk row is used. It is null when the list is null or empty, and
            // every later read of p uses ?. so that case does not throw. It leaves those entries
            // with null text and the yes/no labels at "NO".
            var p = policy?.insHomeRisk?.FirstOrDefault();
            // Each risk code adds one cover to the previous one. HC01 shows only the rebuilding
            // cost, and HC05 shows all five cost entries. An unlisted code leaves the picker
            // unselected and no cost entry made visible. The label text is also assigned to
            // CoverPicker.SelectedItem, so it must match a picker item exactly to select it.
            switch (policy?.rskCode)
            {
                case "HC01":
                    CoverLabel.Text = "Building";
                    CoverPicker.SelectedItem = CoverLabel.Text;
                    RebCostVal.Text = p?.buildVal.ToString();
                    RebuildingCost.IsVisible = true;
                    break;
                case "HC02":
                    CoverLabel.Text = "Building and Content";
                    CoverPicker.SelectedItem = CoverLabel.Text;
                    RebCostVal.Text = p?.buildVal.ToString();
                    RebuildingCost.IsVisible = true;
                    ContentsCost.IsVisible = true;
                    ContentsCostEntry.Text = p?.contentVal.ToString();
                    break;
                case "HC03":
                    CoverLabel.Text = "Building, Content and Public Liability";
                    CoverPicker.SelectedItem = CoverLabel.Text;
                    RebCostVal.Text = p?.buildVal.ToString();
                    RebuildingCost.IsVisible = true;
                    ContentsCost.IsVisible = true;
                    ContentsCostEntry.Text = p?.contentVal.ToString();
                    PublicLiabilityCost.IsVisible = true;
                    PubLiabCost.Text = p?.pubLiabVal.ToString();
                    break;
                case "HC04":
                    CoverLabel.Text = "Building, Content, Public Liability and Rent";
                    CoverPicker.SelectedItem = CoverLabel.Text;
                    RebCostVal.Text = p?.buildVal.ToString();
                    RebuildingCost.IsVisible = true;
                    ContentsCost.IsVisible = true;
                    ContentsCostEntry.Text = p?.contentVal.ToString();
                    PublicLiabilityCost.IsVisible = true;
                    PubLiabCost.Text = p?.pubLiabVal.ToString();
                    RentValue.Text = p?.rentVal.ToString();
                    Rent.IsVisible = true;
                    break;
                case "HC05":
                    CoverLabel.Text = "Building, Content, Public Liabilty, Rent and Personal Accident";
                    CoverPicker.SelectedItem = CoverLabel.Text;
                    RebCostVal.Text = p?.buildVal.ToString();
                    RebuildingCost.IsVisible = true;
                    ContentsCost.IsVisible = true;
                    ContentsCostEntry.Text = p?.contentVal.ToString();
                    PublicLiabilityCost.IsVisible = true;
                    PubLiabCost.Text = p?.pubLiabVal.ToString();
                    RentValue.Text = p?.rentVal.ToString();
                    Rent.IsVisible = true;
                    PaCostEntry.Text = p?.persAcdntVal.ToString();
                    PaCost.IsVisible = true;
                    break;
            }

            // Each flag maps to "YES" only for the exact string "Y". Any other value, including a
            // missing risk row, gives "NO".
            HouseholdLabel.Text = p?.hseholdInsYn == "Y" ? "YES" : "NO";
            BurglaryLabel.Text = p?.burglaryInsYn == "Y" ? "YES" : "NO";
            ClaimsLabel.Text = p?.insuranceClmYn == "Y" ? "YES" : "NO";
            ResidentialLabel.Text = p?.residentialBldYn == "Y" ? "YES" : "NO";
            TradeLabel.Text = p?.tradeInBldYn == "Y" ? "YES" : "NO";
            OccupiedLabel.Text = p?.bldOcupiedYn == "Y" ? "YES" : "NO";
            OtherLabel.Text = p?.insOnBldYn == "Y" ? "YES" : "NO";
            MortgageLabel.Text = p?.mortgageYn == "Y" ? "YES" : "NO";
            PaCoverLabel.Text = p?.paForSpouseYn == "Y" ? "YES" : "NO";

            // The mortgage company field appears only when the mortgage flag is "Y". Otherwise it
            // keeps its XAML visibility.
            if(p?.mortgageYn == "Y")
            {
                MortgageCompanyName.IsVisible = true;
                MortgageCompanyEntry.Text = p?.mortgageCompany;
            }

            WallConstDetails.Text = p?.wallConstDetl;
            RoofConstDetails.Text = p?.roofConstDetl;

            // Only curCode "GH" gives "GHANA CEDIS". Every other value, null included, gives "US
            // DOLLARS".
            CurrencyLabel.Text = policy.curCode == "GH" ? "GHANA CEDIS" : "US DOLLARS";

            // Read-only view: every input and the pickers' labels are disabled, and the Buttons
            // container is hidden.
            if (edit == false)
            {
                FullName.IsEnabled = false;
                PhoneNumber.IsEnabled = false;
                Occupation.IsEnabled = false;
                Email.IsEnabled = false;
                Address.IsEnabled = false;
                DpStartLabel.IsEnabled = false;
                DpEndLabel.IsEnabled = false;
                CoverLabel.IsEnabled = false;
                CoverPicker.IsEnabled = false;
                HouseholdLabel.IsEnabled = false;
                BurglaryLabel.IsEnabled = false;
                ClaimsLabel.IsEnabled = false;
                ResidentialLabel.IsEnabled = false;
                TradeLabel.IsEnabled = false;
                OccupiedLabel.IsEnabled = false;
                OtherLabel.IsEnabled = false;
                MortgageLabel.IsEnabled = false;
                PaCoverLabel.IsEnabled = false;
                RebCostVal.IsEnabled = false;
                ContentsCostEntry.IsEnabled = false;
                PubLiabCost.IsEnabled = false;
                RentValue.IsEnabled = false;
                PaCostEntry.IsEnabled = false;
                Buttons.IsVisible = false;
            }


            // The same platform handling as the other constructors: the iOS-only icon and shadow
            // changes, then the pickers shown in place of their labels on every platform.
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                PersonalDetailsCard.HasShadow = false;
                PolicyDetailsCard.HasShadow = false;
                BuildingDetailsCard.HasShadow = false;
                OtherDetailsCard.HasShadow = false;
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;
            }
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;
        }

        /// <summary>
        /// Builds the page and binds a new view model, leaving every field at its XAML default.
        /// </summary>
        public BuyHomeOwnersPage(POLHEADCHILD pt)
        {
            InitializeComponent();
            BindingContext = new BuyHomeViewModel(Navigation);

        }


        /// <summary>
        /// Same as the POLHEADCHILD overload: builds the page and binds a new view model, with no
        /// fields filled.
        /// </summary>
        public BuyHomeOwnersPage(QUOTEHEADCHILD pt)
        {
            InitializeComponent();
            BindingContext = new BuyHomeViewModel(Navigation);

        }


        public BuyHomeOwnersPage(string law)
        {
        }



        private void EID_OnTextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Pops this page and returns to the one below it on the navigation stack.
        /// </summary>
        private async void btnBL_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        protected override void OnAppearing()
        {

            base.OnAppearing();
        }

        /// <summary>
        /// Parses with the current culture, so the same text can pass or fail depending on the
        /// device settings. For example, "13/01" fails under a month-first culture. Any exception,
        /// including the one thrown for null, gives false.
        /// </summary>
        public bool IsDate(string date)
        {
            try
            {
                DateTime.Parse(date);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same behaviour as btnBL_OnClicked: pops this page off the stack.
        /// </summary>
        private async void BtnBack_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Makes the text label act as a tap target. As soon as it gains focus it gives it up, and
        /// the StartDate picker is focused instead.
        /// </summary>
        private void DpLabel_OnFocused(object sender, FocusEventArgs e)
        {
            DpStartLabel.Unfocus();
            StartDate.Focus();
        }

        /// <summary>
        /// Runs when the Syncfusion picker's selection changes. e.NewValue holds one value per
        /// picker column.
        /// </summary>
        private void Startdate_OnSelectionChanged(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
        {
            // Column 0 is passed to GetMonthIndex and its result leads the string, then
            // Convert.ToDateTime parses it month first with the invariant culture. If NewValue is
            // not a collection of at least three items, this throws.
            var month = (e.NewValue as ObservableCollection<object>)?[0].ToString();
            var day = (e.NewValue as ObservableCollection<object>)?[1].ToString();
            var year = (e.NewValue as ObservableCollection<object>)?[2].ToString();
            var monthIndex = PelneFen.Helpers.DateHelper.GetMonthIndex(month);
            // For example, a month index of 3, day "5" and year column y build "3/5/y", which
            // parses as the 5th of March. The label below then shows "05/03/y".
            DateTime dt = Convert.ToDateTime($"{monthIndex}/{day}/{year}", CultureInfo.InvariantCulture);
            // The label is written day first, as the date pickers' handlers write it.
            DpStartLabel.Text = dt.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }


    }
}
