using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Newtonsoft.Json;
using PelneFen.Helpers;
using PelneFen.Models.PostModels;
using PelneFen.Services;
using PelneFen.Services.Get;
using PelneFen.Validation;
using PelneFen.Views.PaymentPages;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// The personal accident quote form: the form holds the currency and job names it shows, the
    /// quote goes out with their codes and is kept in Global so that buying can go on after
    /// sign-in.
    /// </summary>
    public class MainPaPremiumViewModel : BaseViewModel
    {
        private PAPremium _paPremium = new PAPremium();
        private Command _quoteCommand;

        public MainPaPremiumViewModel(INavigation navigation)
        {
            Navigation = navigation;
            Validator = new PAQuotePageValidator();
            LoadCurrencies();
        }

        public PAPremium PaPremium
        {
            get { return _paPremium; }
            set { _paPremium = value; OnPropertyChanged("PaPremium"); }
        }

        public ObservableCollection<string> Currencies { get; } = new ObservableCollection<string>();

        /// <summary>The nature of work: clerical goes out as "CLR", the other as "NCL".</summary>
        public List<string> Job { get; } = new List<string> { "Clerical", "Non-Clerical" };

        public Command QuoteCommand => _quoteCommand ?? (_quoteCommand
            = new Command(async () => await QuoteTask()));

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

        public async Task QuoteTask()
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
                var quote = JsonConvert.DeserializeObject<PAPremium>(JsonConvert.SerializeObject(_paPremium));
                quote.workNature = quote.workNature == "Clerical" ? "CLR" : "NCL";
                var currency = Global.Instance.CurrencyLov.data.FirstOrDefault(c => c.name == quote.currency);
                if (currency != null)
                {
                    quote.currency = currency.code;
                    quote.curRate = (decimal)currency.rate;
                }
                quote.clientId = Global.Instance.UserId;
                quote.platform = Device.RuntimePlatform;

                var reply = await new PaQuoteService().Premium(quote);
                UserDialogs.Instance.HideLoading();
                if (!reply.state)
                {
                    PopoutHelper.Instance.CustomErrorPopup(reply.message);
                    return;
                }
                quote.id = reply.data.id.ToString();
                Global.Instance.PAQuote = quote;
                Global.Instance.MotorQuote = null;
                Global.Instance.TravelQuote = null;
                Global.Instance.HomeQuote = null;
                await Navigation.PushPopupAsync(new PremiumDisplayPage(reply.data.netPremBc.ToString("F"), quote.id));
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
