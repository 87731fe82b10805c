using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using PelneFen.Models.PostModels;
using PelneFen.Services.Get;
using PelneFen.Services.Post;
using PelneFen.Validation;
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
            Load(LoadLists);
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

        async Task LoadLists()
        {
            Global.Instance.CoverLov = await new VehicleMakeService().GetMProductsLov();
            Global.Instance.CurrencyLov = await CurrencyService.GetCurrency();
            foreach (var cover in Global.Instance.CoverLov.data) Covers.Add(cover.name);
            foreach (var currency in Global.Instance.CurrencyLov.data) Currencies.Add(currency.name);
        }

        public async Task MotorQuoteTask()
        {
            if (!await IsValid(_motorPremium))
                return;
            // The form keeps the names it shows; the copy sent carries the codes.
            await SendCopy(() => _motorPremium, quote =>
            {
                quote.product = Global.Instance.CoverLov.data.FirstOrDefault(c => c.name == quote.product)?.code ?? quote.product;
                quote.riskType = Global.Instance.RiskLov?.data.FirstOrDefault(r => r.name == quote.riskType)?.code ?? quote.riskType;
                CurrencyCode(quote.currency, (code, rate) => { quote.currency = code; quote.curRate = rate; });
                quote.cubicCapcity = "CC" + (CubicCapacities.IndexOf(quote.cubicCapcity) + 1);
                quote.clientId = Global.Instance.UserId;
                quote.platform = Device.RuntimePlatform;
                return new MotorService().Premium(quote);
            }, (quote, premium) =>
            {
                quote.id = premium.id.ToString();
                return ShowQuote(premium.netPremBc.ToString("F"), quote.id, motor: quote);
            });
        }
    }
}
