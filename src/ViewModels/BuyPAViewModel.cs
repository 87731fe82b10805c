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
    /// The personal accident buy form: the form holds the currency, job and Yes/No names it shows,
    /// the proposal goes out with their codes for underwriting, and the premium is shown with Buy
    /// now. The activity answers are already "Y"/"N" (the page's check boxes write them).
    /// </summary>
    public class BuyPAViewModel : BaseViewModel
    {
        private PAPremium _paPremium = new PAPremium();
        private Command _buyPaCommand;

        public BuyPAViewModel(INavigation navigation)
        {
            Navigation = navigation;
            Validator = new PAPremiumValidator();
            LoadCurrencies();
        }

        public PAPremium PaPremium
        {
            get { return _paPremium; }
            set { _paPremium = value; OnPropertyChanged("PaPremium"); }
        }

        public ObservableCollection<string> Currencies { get; } = new ObservableCollection<string>();

        /// <summary>The nature of work as the page shows it: clerical goes out as "CLR", the other as "NCL".</summary>
        public List<string> Job { get; } = new List<string> { "Clerical", "Non-Clerical" };

        public List<string> MaritalStatuses { get; } = new List<string> { "Single", "Married", "Divorced", "Widowed" };

        /// <summary>The answers as the page shows them; they go out as "Y"/"N".</summary>
        public List<string> YesNo { get; } = new List<string> { "Yes", "No" };

        public Command BuyPaCommand => _buyPaCommand ?? (_buyPaCommand
            = new Command(async () => await BuyPaTask()));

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

        static string Yn(string answer) => answer == "Yes" ? "Y" : "N";

        public async Task BuyPaTask()
        {
            var results = Validator.Validate(_paPremium);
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
                var policy = JsonConvert.DeserializeObject<PAPremium>(JsonConvert.SerializeObject(_paPremium));
                policy.workNature = policy.workNature == "Clerical" ? "CLR" : "NCL";
                var currency = Global.Instance.CurrencyLov.data.FirstOrDefault(c => c.name == policy.currency);
                if (currency != null)
                {
                    policy.currency = currency.code;
                    policy.curRate = (decimal)currency.rate;
                }
                policy.otherActivityYn = Yn(policy.otherActivityYn);
                policy.specialTermsYn = Yn(policy.specialTermsYn);
                policy.insCancldYn = Yn(policy.insCancldYn);
                policy.increasedPrmYn = Yn(policy.increasedPrmYn);
                policy.clientId = Global.Instance.UserId;
                policy.platform = Device.RuntimePlatform;

                var reply = await new PaService().Premium(policy);
                UserDialogs.Instance.HideLoading();
                if (!reply.state)
                {
                    PopoutHelper.Instance.CustomErrorPopup(reply.message);
                    return;
                }
                // The payment page reads the holder and period from Global and logs against Pol_SysId.
                Global.Instance.Pol_SysId = reply.data.id;
                Global.Instance.PolicyName = "PERSONAL ACCIDENT";
                Global.Instance.PolicyHolderName = policy.fullName;
                Global.Instance.PolicyHolderEmail = policy.email;
                Global.Instance.PolicyHolderPhone = policy.phone;
                Global.Instance.PolicyHolderAddress = policy.address;
                Global.Instance.PolicyStartDate = policy.startDate;
                Global.Instance.PolicyEndDate = policy.endDate;
                await Navigation.PushPopupAsync(new PremiumDisplayPage(reply.data.netPremBc.ToString("F"), reply.data.id.ToString()));
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
