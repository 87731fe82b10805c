using System.Collections.ObjectModel;
using System.Threading.Tasks;
using PelneFen.Models.PostModels;
using PelneFen.Services.Post;
using PelneFen.Validation;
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
            Load(() => LoadCurrencies(Currencies));
        }

        public TravelPremium TravelPremium
        {
            get { return _travelPremium; }
            set { _travelPremium = value; OnPropertyChanged("TravelPremium"); }
        }

        public ObservableCollection<string> Currencies { get; } = new ObservableCollection<string>();

        /// <summary>Destination names.</summary>
        public ObservableCollection<string> ListofCountries { get; } = new ObservableCollection<string>(CountryNames());

        public Command TravelQuoteCommand => _travelQuoteCommand ?? (_travelQuoteCommand
            = new Command(async () => await TravelQuoteTask()));

        public async Task TravelQuoteTask()
        {
            if (!await IsValid(_travelPremium))
                return;
            // The form keeps the currency name it shows; the copy sent carries the code.
            await SendCopy(() => _travelPremium, quote =>
            {
                CurrencyCode(quote.currency, (code, rate) => { quote.currency = code; quote.curRate = rate; });
                quote.clientId = Global.Instance.UserId;
                quote.platform = Device.RuntimePlatform;
                return new TravelService().Premium(quote);
            }, (quote, premium) =>
            {
                quote.id = premium.id.ToString();
                return ShowQuote(premium.netPremBc.ToString("F"), quote.id, travel: quote);
            });
        }
    }
}
