/*
 * Fills in a travel-insurance purchase form from one of several sources and sets its layout for
 * the running platform. Each constructor first builds the XAML controls and gives the page its own
 * BuyTravelViewModel, built with this page's Navigation. It then copies values into named
 * controls. The default constructor reads the Global.Instance user profile. The PolicyHead
 * constructor reads a saved policy and its first travel-risk entry. The TravelPremium constructor
 * reads a premium quote plus the currency list held in Global.Instance. The default, policy and
 * quote constructors all limit the start and end pickers to run from now up to one year less a day
 * ahead.
 */
using PelneFen.Models.Entities;
using PelneFen.Models.GetModels;
using PelneFen.Models.PostModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PelneFen.ViewModels;
using PelneFen.Helpers;
using PelneFen.Models;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace PelneFen.Views.BuyPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuyTravelPage : ContentPage
    {
        /// <summary>
        /// Starts a new purchase for the signed-in user. Personal fields come from Global.Instance,
        /// both start controls show today, and the end label is left empty. Citizenship and issuing
        /// country are preset.
        /// </summary>
        public BuyTravelPage()
        {
            InitializeComponent();
            // The view model is created before any control is filled and is handed this page's
            // INavigation.
            this.BindingContext = new BuyTravelViewModel(this.Navigation);
            FullName.Text = Global.Instance.FullName;
            PhoneNumber.Text = Global.Instance.UserTel;
            Occupation.Text = Global.Instance.Occupation;
            Email.Text = Global.Instance.UserEmail;
            Address.Text = Global.Instance.PAddress;
            AddressiOS.Text = Global.Instance.PAddress;
            // The invariant culture keeps "/" as a literal separator, so the 5th of March shows as
            // 05/03 followed by the four-digit year, whatever the device locale.
            DpStartLabel.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            StartDate.Date = DateTime.Now;
            // Only the end label is cleared; the EndDate picker keeps whatever date it already
            // holds.
            DpEndLabel.Text = string.Empty;
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;
            // The latest allowed end date is one year ahead minus a day. Opened on the 10th of a
            // month, the last allowed end is the 9th of that month next year. AddYears from 29
            // February lands on 28 February, so the limit then becomes the 27th.
            EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
            // The profile's date of birth goes both into the label text and into the Dob picker,
            // so the two start out showing the same day.
            DpDobLabel.Text = Global.Instance.DOB.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            Dob.Date = Global.Instance.DOB;
            // Citizenship, the issuing-country label, and the issuing-country picker's title and
            // selection are all preset to the same country.
            Citizenship.Text = "Ghanaian";
            IssCountryLabel.Text = "Ghana";
            iOSIssCountryPicker.Title = "Ghana";
            iOSIssCountryPicker.SelectedItem = "Ghana";
            // Device.RuntimePlatform is compared with the literal "iOS". Only on iOS is the title
            // icon set and the four detail frames passed to MiscHelper.iOSUIChange with true.
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                List<Frame> FrameList = new List<Frame>() { PersonalDetailsCard, TravelDetailsCard, BeneficiaryDetailsCard, PassportDetailsCard };
                MiscHelper.Instance.iOSUIChange(true, FrameList);
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;
                Address.IsVisible = false;
                AddressiOS.IsVisible = true;
                DestinationAddress.IsVisible = false;
                DestinationAddriOS.IsVisible = true;
                DestCountryLabel.IsVisible = false;
                iOSCountryPicker.IsVisible = true;
                CurrencyLabel.IsVisible = false;
                iOSCurrencyPicker.IsVisible = true;
                IssCountryLabel.IsVisible = false;
                iOSIssCountryPicker.IsVisible = true;
                RelationshipLabel.IsVisible = false;
                iOSRelatPicker.IsVisible = true;
            }
            else
            {
                // On other platforms the Dob picker stays in the layout and keeps its value, but
                // it is drawn fully transparent.
                Dob.Opacity = 0; 
            }
            // These toggles run on every platform after the branch. Whichever way the branch went,
            // each label-style control ends hidden and its picker or iOS-named counterpart ends
            // visible.
            DpStartLabel.IsVisible = false;
            StartDate.IsVisible = true;
            DpEndLabel.IsVisible = false;
            EndDate.IsVisible = true;
            Address.IsVisible = false;
            AddressiOS.IsVisible = true;
            DestinationAddress.IsVisible = false;
            DestinationAddriOS.IsVisible = true;
            DestCountryLabel.IsVisible = false;
            iOSCountryPicker.IsVisible = true;
            CurrencyLabel.IsVisible = false;
            iOSCurrencyPicker.IsVisible = true;
            IssCountryLabel.IsVisible = false;
            iOSIssCountryPicker.IsVisible = true;
            RelationshipLabel.IsVisible = false;
            iOSRelatPicker.IsVisible = true;
        }
        /// <summary>
        /// Shows a saved policy, read-only when edit is false. Travel details come only from the
        /// first entry of policy.insTravelRisk; any later entries are not read.
        /// </summary>
        public BuyTravelPage(PolicyHead policy, bool edit)
        {
            InitializeComponent();
            this.BindingContext = new BuyTravelViewModel(this.Navigation);

            FullName.Text = policy.custName;
            PhoneNumber.Text = policy.custPhone;
            Occupation.Text = policy.occupation;
            Email.Text = policy.custEmail;
            // If insTravelRisk is empty, FirstOrDefault gives null and the ?. chain yields null
            // text. If insTravelRisk itself is null, this line throws, because no ?. guards the
            // list.
            DpDobLabel.Text = policy.insTravelRisk.FirstOrDefault()?.dob.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // With no risk entry, the ?? keeps the picker's current date rather than writing a
            // default.
            Dob.Date = policy.insTravelRisk.FirstOrDefault()?.dob ?? Dob.Date;
            Address.Text = policy.address;
            AddressiOS.Text = policy.address;
            DpStartLabel.Text = policy.fromDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture); ;
            DpEndLabel.Text = policy.toDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            StartDate.Date = policy.fromDate;
            EndDate.Date = policy.toDate;
            // These limits are set after the policy dates and move a date already past up to
            // today, so a policy is only ever bought on from today.
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;
            EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
            DestCountryLabel.Text = policy.insTravelRisk.FirstOrDefault()?.destination;
            iOSCountryPicker.Title = policy.insTravelRisk.FirstOrDefault()?.destination;
            iOSCountryPicker.SelectedItem = policy.insTravelRisk.FirstOrDefault()?.destination;
            DestinationPhone.Text = policy.insTravelRisk.FirstOrDefault()?.desPhone;
            DestinationAddress.Text = policy.insTravelRisk.FirstOrDefault()?.desAddress;
            DestinationAddriOS.Text = policy.insTravelRisk.FirstOrDefault()?.desAddress;
            PassportNo.Text = policy.insTravelRisk.FirstOrDefault()?.passportNo;
            IssCountryLabel.Text = policy.insTravelRisk.FirstOrDefault()?.issuingCountry;
            iOSIssCountryPicker.Title = policy.insTravelRisk.FirstOrDefault()?.issuingCountry;
            iOSIssCountryPicker.SelectedItem = policy.insTravelRisk.FirstOrDefault()?.issuingCountry;
            Citizenship.Text = policy.insTravelRisk.FirstOrDefault()?.citizenship;
            BeneficiaryName.Text = policy.insTravelRisk.FirstOrDefault()?.beneficiary;
            RelationshipLabel.Text = policy.insTravelRisk.FirstOrDefault()?.beneficiaryRelation;
            iOSRelatPicker.Title = policy.insTravelRisk.FirstOrDefault()?.beneficiaryRelation;
            iOSRelatPicker.SelectedItem = policy.insTravelRisk.FirstOrDefault()?.beneficiaryRelation;
            BenContact.Text = policy.insTravelRisk.FirstOrDefault()?.beneficiaryContact;

            // The policy id goes into a control of its own, alongside the form's other values.
            PolicyId.Text = policy.id.ToString();
            // Read-only mode disables every input in both its label and picker forms, plus the
            // back and continue buttons, so neither button on the page responds.
            if (!edit)
            {
                FullName.IsEnabled = false;
                PhoneNumber.IsEnabled = false;
                Occupation.IsEnabled = false;
                Email.IsEnabled = false;
                DpDobLabel.IsEnabled = false;
                Address.IsEnabled = false;
                DpStartLabel.IsEnabled = false;
                DpEndLabel.IsEnabled = false;
                DestCountryLabel.IsEnabled = false;
                DestinationPhone.IsEnabled = false;
                DestinationAddress.IsEnabled = false;
                PassportNo.IsEnabled = false;
                IssCountryLabel.IsEnabled = false;
                Citizenship.IsEnabled = false;
                BeneficiaryName.IsEnabled = false;
                RelationshipLabel.IsEnabled = false;
                BenContact.IsEnabled = false;
                btnBack.IsEnabled = false;
                BtnContinue.IsEnabled = false;
                iOSCurrencyPicker.IsEnabled = false;
                iOSIssCountryPicker.IsEnabled = false;
                iOSCountryPicker.IsEnabled = false;
                iOSRelatPicker.IsEnabled = false;
                Dob.IsEnabled = false;
                StartDate.IsEnabled = false;
                EndDate.IsEnabled = false;
                AddressiOS.IsEnabled = false;
                DestinationAddriOS.IsEnabled = false;
            }
            // This layout step runs after the edit check. Controls disabled above stay disabled
            // when they are made visible here.
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                List<Frame> FrameList = new List<Frame>() { PersonalDetailsCard, TravelDetailsCard, BeneficiaryDetailsCard, PassportDetailsCard};
                MiscHelper.Instance.iOSUIChange(true, FrameList);
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;
                Address.IsVisible = false;
                AddressiOS.IsVisible = true;
                DestinationAddress.IsVisible = false;
                DestinationAddriOS.IsVisible = true;
                DestCountryLabel.IsVisible = false;
                iOSCountryPicker.IsVisible = true;
                IssCountryLabel.IsVisible = false;
                iOSIssCountryPicker.IsVisible = true;
                RelationshipLabel.IsVisible = false;
                iOSRelatPicker.IsVisible = true;
                CurrencyLabel.IsVisible = false;
                iOSCurrencyPicker.IsVisible = true;
            }
            else
            {
                Dob.Opacity = 0; 
            }
            DpStartLabel.IsVisible = false;
            StartDate.IsVisible = true;
            DpEndLabel.IsVisible = false;
            EndDate.IsVisible = true;
            Address.IsVisible = false;
            AddressiOS.IsVisible = true;
            DestinationAddress.IsVisible = false;
            DestinationAddriOS.IsVisible = true;
            DestCountryLabel.IsVisible = false;
            iOSCountryPicker.IsVisible = true;
            IssCountryLabel.IsVisible = false;
            iOSIssCountryPicker.IsVisible = true;
            RelationshipLabel.IsVisible = false;
            iOSRelatPicker.IsVisible = true;
            CurrencyLabel.IsVisible = false;
            iOSCurrencyPicker.IsVisible = true;
        }
        /// <summary>
        /// Continues from a premium quote. Name, phone, email, dates, destination and currency come
        /// from tp. Occupation falls back to the profile value when tp.occupation is null, and the
        /// address always comes from the profile.
        /// </summary>
        public BuyTravelPage(TravelPremium tp)
        {
            InitializeComponent();
            this.BindingContext = new BuyTravelViewModel(this.Navigation);
            FullName.Text = tp.fullName;
            PhoneNumber.Text = tp.phone;
            Occupation.Text = tp.occupation ?? Global.Instance.Occupation;
            Email.Text = tp.email;
            Address.Text = Global.Instance.PAddress;
            AddressiOS.Text = Global.Instance.PAddress;
            DpStartLabel.Text = tp.startDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture); ;
            DpEndLabel.Text = tp.endDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            StartDate.Date = tp.startDate;
            EndDate.Date = tp.endDate;
            StartDate.MinimumDate = DateTime.Now;
            EndDate.MinimumDate = DateTime.Now;
            EndDate.MaximumDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
            // Matches the quote's currency code against Global.Instance.CurrencyLov.data to show
            // the currency name. The loop does not stop at a match, so with duplicate codes the
            // last match wins. With no match, the currency controls keep their XAML values.
            // CurrencyLov and its data must be non-null, or the foreach throws.
            foreach (CURRENCY_LOV currency in Global.Instance.CurrencyLov.data)
            {
                if(tp.currency == currency.code)
                {
                    CurrencyLabel.Text = currency.name;
                    iOSCurrencyPicker.Title = currency.name;
                    iOSCurrencyPicker.SelectedItem = currency.name;
                }
            }
            // The destination name from the quote is written unchanged into the label, the picker
            // title and the picker selection.
            DestCountryLabel.Text = tp.country;
            iOSCountryPicker.Title = tp.country;
            iOSCountryPicker.SelectedItem = tp.country;

            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetTitleIcon(this, "star_logo.png");
                List<Frame> FrameList = new List<Frame>() { PersonalDetailsCard, TravelDetailsCard, BeneficiaryDetailsCard, PassportDetailsCard };
                MiscHelper.Instance.iOSUIChange(true, FrameList);
                DpStartLabel.IsVisible = false;
                StartDate.IsVisible = true;
                DpEndLabel.IsVisible = false;
                EndDate.IsVisible = true;
                Address.IsVisible = false;
                AddressiOS.IsVisible = true;
                DestinationAddress.IsVisible = false;
                DestinationAddriOS.IsVisible = true;
                DestCountryLabel.IsVisible = false;
                iOSCountryPicker.IsVisible = true;
                IssCountryLabel.IsVisible = false;
                iOSIssCountryPicker.IsVisible = true;
                RelationshipLabel.IsVisible = false;
                iOSRelatPicker.IsVisible = true;
                CurrencyLabel.IsVisible = false;
                iOSCurrencyPicker.IsVisible = true;
            }
            else
            {
                Dob.Opacity = 0;
            }
            DpStartLabel.IsVisible = false;
            StartDate.IsVisible = true;
            DpEndLabel.IsVisible = false;
            EndDate.IsVisible = true;
            Address.IsVisible = false;
            AddressiOS.IsVisible = true;
            DestinationAddress.IsVisible = false;
            DestinationAddriOS.IsVisible = true;
            DestCountryLabel.IsVisible = false;
            iOSCountryPicker.IsVisible = true;
            IssCountryLabel.IsVisible = false;
            iOSIssCountryPicker.IsVisible = true;
            RelationshipLabel.IsVisible = false;
            iOSRelatPicker.IsVisible = true;
            CurrencyLabel.IsVisible = false;
            iOSCurrencyPicker.IsVisible = true;
        }
        /// <summary>
        /// Reads only the quote's dates. Calling .Value throws InvalidOperationException when
        /// either QH date is null.
        /// </summary>
        public BuyTravelPage(QUOTEHEADCHILD pt)
        {
            InitializeComponent();
            this.BindingContext = new BuyTravelViewModel(this.Navigation);
            DateTime firstDate = pt.QH_FROM_DATE.Value;
            // TimeSpan.Days counts whole days and drops the remainder. From the 1st at 09:00 to
            // the 8th at 08:00 gives 6, not 7.
            int NumberOfDays = (pt.QH_TO_DATE.Value - firstDate).Days;
        }

        /// <summary>
        /// Only builds the controls and the view model; every field keeps its XAML value.
        /// </summary>
        public BuyTravelPage(POLHEADCHILD pt)
        {
            InitializeComponent();
            this.BindingContext = new BuyTravelViewModel(this.Navigation);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

        }
        private void DSDate_OnDateSelected(object sender, DateChangedEventArgs e)
        {
        }

        private void DatePicker_OnDateSelected(object sender, DateChangedEventArgs e)
        {
        }

        /// <summary>
        /// Uses async void because this is an event handler. The awaited pop returns to the page
        /// beneath this one on the navigation stack.
        /// </summary>
        private async void btnBL_OnClicked(object sender, EventArgs e)
        {
            await this.Navigation.PopAsync();
        }

        private void btnC_OnClicked(object sender, EventArgs e)
        {
           
        }

        private void L7_OnTextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void cDelivery_OnPropertyChanged(object sender, ToggledEventArgs e)
        {
            
        }

        private void cSelfPickup_OnPropertyChanged(object sender, ToggledEventArgs e)
        {
            
        }

        private void EID_OnTextChanged(object sender, TextChangedEventArgs e)
        {
           
        }
    }
}
