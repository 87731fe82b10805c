using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Newtonsoft.Json;
using PelneFen.Helpers;
using PelneFen.Models.PostModels;
using PelneFen.Services.Get;
using PelneFen.Services.Post;
using PelneFen.Validation;
using PelneFen.Views.PaymentPages;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// The home owners buy form: the form holds the cover, currency and YES/NO names it shows, the
    /// proposal goes out with their codes for underwriting, and the premium is shown with Buy now.
    /// </summary>
    public class BuyHomeViewModel : BaseViewModel
    {
        private HomePremium _homePremium = new HomePremium();
        private Command _buyHomeCommand;

        public BuyHomeViewModel(INavigation navigation)
        {
            Navigation = navigation;
            Validator = new HomePremiumValidator();
            LoadCurrencies();
        }

        public HomePremium HomePremium
        {
            get { return _homePremium; }
            set { _homePremium = value; OnPropertyChanged("HomePremium"); }
        }

        public ObservableCollection<string> Currencies { get; } = new ObservableCollection<string>();

        /// <summary>
        /// In the order of the codes HC01 to HC05, which the page's cover switch follows; the names
        /// are the ones HomePremiumValidator compares with.
        /// </summary>
        public List<string> Covers { get; } = new List<string>
        {
            "Building",
            "Building and Content",
            "Building, Content and Public Liability",
            "Building, Content, Public Liability and Rent",
            "Building, Content, Public Liabilty, Rent and Personal Accident"
        };

        /// <summary>The answers the page compares with ("YES" shows the mortgage company).</summary>
        public List<string> YesNo { get; } = new List<string> { "YES", "NO" };

        public Command BuyHomeCommand => _buyHomeCommand ?? (_buyHomeCommand
            = new Command(async () => await BuyHomeTask()));

        async void LoadCurrencies()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                Global.Instance.CurrencyLov = await CurrencyService.GetCurrency();
                foreach (var currency in Global.Instance.CurrencyLov.data) Currencies.Add(currency.name);
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }

        static string Yn(string answer) => answer == "YES" ? "Y" : "N";

        public async Task BuyHomeTask()
        {
            var results = Validator.Validate(_homePremium);
            if (!results.IsValid)
            {
                foreach (var error in results.Errors)
                {
                    UserDialogs.Instance.Toast(error.ErrorMessage, TimeSpan.FromSeconds(3));
                    await Task.Delay(1500);
                }
                return;
            }
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                // The form keeps the names it shows; the copy sent carries the codes.
                var policy = JsonConvert.DeserializeObject<HomePremium>(JsonConvert.SerializeObject(_homePremium));
                policy.coverCode = "HC0" + (Covers.IndexOf(policy.coverCode) + 1);
                var currency = Global.Instance.CurrencyLov.data.FirstOrDefault(c => c.name == policy.currencyCode);
                if (currency != null)
                {
                    policy.currencyCode = currency.code;
                    policy.currRate = (decimal)currency.rate;
                }
                policy.hseholdInsYn = Yn(policy.hseholdInsYn);
                policy.burglaryInsYn = Yn(policy.burglaryInsYn);
                policy.insuranceClmYn = Yn(policy.insuranceClmYn);
                policy.residentialBldYn = Yn(policy.residentialBldYn);
                policy.tradeInBldYn = Yn(policy.tradeInBldYn);
                policy.bldOcupiedYn = Yn(policy.bldOcupiedYn);
                policy.insOnBldYn = Yn(policy.insOnBldYn);
                policy.mortgageYn = Yn(policy.mortgageYn);
                policy.paForSpouseYn = Yn(policy.paForSpouseYn);
                policy.clientId = Global.Instance.UserId;
                policy.platform = Device.RuntimePlatform;

                var reply = await new BuyHomeService().Premium(policy);
                UserDialogs.Instance.HideLoading();
                if (!reply.state)
                {
                    PopoutHelper.Instance.CustomErrorPopup(reply.message);
                    return;
                }
                // The payment page reads the holder and period from Global and logs against Pol_SysId.
                Global.Instance.Pol_SysId = reply.data.id;
                Global.Instance.PolicyName = "HOME OWNERS";
                Global.Instance.PolicyHolderName = policy.fullName;
                Global.Instance.PolicyHolderEmail = policy.email;
                Global.Instance.PolicyHolderPhone = policy.phoneNumber;
                Global.Instance.PolicyHolderAddress = policy.address;
                Global.Instance.PolicyStartDate = policy.startDate;
                Global.Instance.PolicyEndDate = policy.endDate;
                await Navigation.PushPopupAsync(new PremiumDisplayPage(reply.data.netPremBC.ToString("F"), reply.data.id.ToString()));
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
