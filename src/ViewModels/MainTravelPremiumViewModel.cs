using System;
using System.Collections.ObjectModel;
using System.Globalization;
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
    /// The travel quote form: the currencies come from the server and the form holds their names;
    /// the quote goes out with the code and rate and is kept in Global so that buying can go on
    /// after sign-in.
    /// </summary>
    public class MainTravelPremiumViewModel : BaseViewModel
    {
        private TravelPremium _travelPremium = new TravelPremium();
        private Command _travelQuoteCommand;

        public MainTravelPremiumViewModel(INavigation navigation)
        {
            Navigation = navigation;
            Validator = new TravelQuotePageValidator();
            LoadCurrencies();
        }

        public TravelPremium TravelPremium
        {
            get { return _travelPremium; }
            set { _travelPremium = value; OnPropertyChanged("TravelPremium"); }
        }

        public ObservableCollection<string> Currencies { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Destination names, from the country names the platform knows (the app's country service
        /// is an outside host).
        /// </summary>
        public ObservableCollection<string> ListofCountries { get; } = new ObservableCollection<string>(
            CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c => new RegionInfo(c.Name))
                .Where(r => r.TwoLetterISORegionName.All(char.IsLetter)).Select(r => r.EnglishName).Distinct().OrderBy(n => n));

        public Command TravelQuoteCommand => _travelQuoteCommand ?? (_travelQuoteCommand
            = new Command(async () => await TravelQuoteTask()));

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

        public async Task TravelQuoteTask()
        {
            var results = Validator.Validate(_travelPremium);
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
                // The form keeps the currency name it shows; the copy sent carries the code.
                var quote = JsonConvert.DeserializeObject<TravelPremium>(JsonConvert.SerializeObject(_travelPremium));
                var currency = Global.Instance.CurrencyLov.data.FirstOrDefault(c => c.name == quote.currency);
                if (currency != null)
                {
                    quote.currency = currency.code;
                    quote.curRate = (decimal)currency.rate;
                }
                quote.clientId = Global.Instance.UserId;
                quote.platform = Device.RuntimePlatform;

                var reply = await new TravelService().Premium(quote);
                UserDialogs.Instance.HideLoading();
                if (!reply.state)
                {
                    PopoutHelper.Instance.CustomErrorPopup(reply.message);
                    return;
                }
                quote.id = reply.data.id.ToString();
                Global.Instance.TravelQuote = quote;
                Global.Instance.MotorQuote = null;
                Global.Instance.HomeQuote = null;
                Global.Instance.PAQuote = null;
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
