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
    /// The home owners quote form: the form holds the cover and currency names it shows, the quote
    /// goes out with their codes and is kept in Global so that buying can go on after sign-in.
    /// </summary>
    public class MainHomePremiumViewModel : BaseViewModel
    {
        private HomePremium _homePremium = new HomePremium();
        private Command _homeQuoteCommand;

        public MainHomePremiumViewModel(INavigation navigation)
        {
            Navigation = navigation;
            Validator = new HomeQuotePageValidator();
            LoadCurrencies();
        }

        public HomePremium HomePremium
        {
            get { return _homePremium; }
            set { _homePremium = value; OnPropertyChanged("HomePremium"); }
        }

        public ObservableCollection<string> Currencies { get; } = new ObservableCollection<string>();

        /// <summary>
        /// In the order of the codes HC01 to HC05; each cover adds one sum insured to the one
        /// before. The names are the ones HomeQuotePageValidator compares with.
        /// </summary>
        public List<string> Covers { get; } = new List<string>
        {
            "Building",
            "Building and Content",
            "Building, Content and Public Liability",
            "Building, Content, Public Liability and Rent",
            "Building, Content, Public Liabilty, Rent and Personal Accident"
        };

        public Command HomeQuoteCommand => _homeQuoteCommand ?? (_homeQuoteCommand
            = new Command(async () => await HomeQuoteTask()));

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

        public async Task HomeQuoteTask()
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
                // The rent is 20% of the building value, as on the buy form, for the covers with rent.
                _homePremium.rentSi = Covers.IndexOf(_homePremium.coverCode) >= 3 ? _homePremium.buildingSi * 0.2m : 0;
                OnPropertyChanged("HomePremium");
                // The form keeps the names it shows; the copy sent carries the codes.
                var quote = JsonConvert.DeserializeObject<HomePremium>(JsonConvert.SerializeObject(_homePremium));
                quote.coverCode = "HC0" + (Covers.IndexOf(quote.coverCode) + 1);
                var currency = Global.Instance.CurrencyLov.data.FirstOrDefault(c => c.name == quote.currencyCode);
                if (currency != null)
                {
                    quote.currencyCode = currency.code;
                    quote.currRate = (decimal)currency.rate;
                }
                quote.clientId = Global.Instance.UserId;
                quote.platform = Device.RuntimePlatform;

                var reply = await new HomeService().Premium(quote);
                UserDialogs.Instance.HideLoading();
                if (!reply.state)
                {
                    PopoutHelper.Instance.CustomErrorPopup(reply.message);
                    return;
                }
                quote.id = reply.data.id.ToString();
                Global.Instance.HomeQuote = quote;
                Global.Instance.MotorQuote = null;
                Global.Instance.TravelQuote = null;
                Global.Instance.PAQuote = null;
                await Navigation.PushPopupAsync(new PremiumDisplayPage(reply.data.netPremBC.ToString("F"), quote.id));
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
