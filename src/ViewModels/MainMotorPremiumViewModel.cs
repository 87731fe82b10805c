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
    /// The motor quote form: the covers and currencies come from the server, the form holds their
    /// names, and the quote goes out with their codes. The quote is kept in Global so that buying
    /// can go on after sign-in.
    /// </summary>
    public class MainMotorPremiumViewModel : BaseViewModel
    {
        private MotorPremium _motorPremium = new MotorPremium { buyBackExcess = "N", additionalTtpdYn = "N" };
        private Command _motorQuoteCommand;

        public MainMotorPremiumViewModel(INavigation navigation)
        {
            Navigation = navigation;
            Validator = new MotorQuotePageValidator();
            LoadLists();
        }

        public MotorPremium MotorPremium
        {
            get { return _motorPremium; }
            set { _motorPremium = value; OnPropertyChanged("MotorPremium"); }
        }

        public ObservableCollection<string> Covers { get; } = new ObservableCollection<string>();

        public ObservableCollection<string> Currencies { get; } = new ObservableCollection<string>();

        /// <summary>In the order of the codes CC1, CC2 and CC3.</summary>
        public List<string> CubicCapacities { get; } = new List<string> { "Less than 1600", "Between 1600 and 2000", "(Above 2000)" };

        public Command MotorQuoteCommand => _motorQuoteCommand ?? (_motorQuoteCommand
            = new Command(async () => await MotorQuoteTask()));

        async void LoadLists()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                Global.Instance.CoverLov = await new VehicleMakeService().GetMProductsLov();
                Global.Instance.CurrencyLov = await CurrencyService.GetCurrency();
                foreach (var cover in Global.Instance.CoverLov.data) Covers.Add(cover.name);
                foreach (var currency in Global.Instance.CurrencyLov.data) Currencies.Add(currency.name);
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }

        public async Task MotorQuoteTask()
        {
            var results = Validator.Validate(_motorPremium);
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
                var quote = JsonConvert.DeserializeObject<MotorPremium>(JsonConvert.SerializeObject(_motorPremium));
                quote.product = Global.Instance.CoverLov.data.FirstOrDefault(c => c.name == quote.product)?.code ?? quote.product;
                quote.riskType = Global.Instance.RiskLov?.data.FirstOrDefault(r => r.name == quote.riskType)?.code ?? quote.riskType;
                var currency = Global.Instance.CurrencyLov.data.FirstOrDefault(c => c.name == quote.currency);
                if (currency != null)
                {
                    quote.currency = currency.code;
                    quote.curRate = (decimal)currency.rate;
                }
                quote.cubicCapcity = "CC" + (CubicCapacities.IndexOf(quote.cubicCapcity) + 1);
                quote.clientId = Global.Instance.UserId;
                quote.platform = Device.RuntimePlatform;

                var reply = await new MotorService().Premium(quote);
                UserDialogs.Instance.HideLoading();
                if (!reply.state)
                {
                    PopoutHelper.Instance.CustomErrorPopup(reply.message);
                    return;
                }
                quote.id = reply.data.id.ToString();
                Global.Instance.MotorQuote = quote;
                Global.Instance.TravelQuote = null;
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
