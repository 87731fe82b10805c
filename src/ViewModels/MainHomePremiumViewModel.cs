using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using PelneFen.Models.PostModels;
using PelneFen.Services.Post;
using PelneFen.Validation;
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
            Load(() => LoadCurrencies(Currencies));
        }

        public HomePremium HomePremium
        {
            get { return _homePremium; }
            set { _homePremium = value; OnPropertyChanged("HomePremium"); }
        }

        public ObservableCollection<string> Currencies { get; } = new ObservableCollection<string>();

        /// <summary>
        /// In the order of the codes HC01 to HC05; each cover adds one sum insured to the one
        /// before. The names are the ones HomeQuotePageValidator and HomePremiumValidator compare with.
        /// </summary>
        internal static readonly List<string> CoverNames = new List<string>
        {
            "Building",
            "Building and Content",
            "Building, Content and Public Liability",
            "Building, Content, Public Liability and Rent",
            "Building, Content, Public Liabilty, Rent and Personal Accident"
        };

        public List<string> Covers { get; } = CoverNames;

        public Command HomeQuoteCommand => _homeQuoteCommand ?? (_homeQuoteCommand
            = new Command(async () => await HomeQuoteTask()));

        public async Task HomeQuoteTask()
        {
            if (!await IsValid(_homePremium))
                return;
            await SendCopy(() =>
            {
                // The rent is 20% of the building value, as on the buy form, for the covers with rent.
                _homePremium.rentSi = Covers.IndexOf(_homePremium.coverCode) >= 3 ? _homePremium.buildingSi * 0.2m : 0;
                OnPropertyChanged("HomePremium");
                // The form keeps the names it shows; the copy sent carries the codes.
                return _homePremium;
            }, quote =>
            {
                quote.coverCode = "HC0" + (Covers.IndexOf(quote.coverCode) + 1);
                CurrencyCode(quote.currencyCode, (code, rate) => { quote.currencyCode = code; quote.currRate = rate; });
                quote.clientId = Global.Instance.UserId;
                quote.platform = Device.RuntimePlatform;
                return new HomeService().Premium(quote);
            }, (quote, premium) =>
            {
                quote.id = premium.id.ToString();
                return ShowQuote(premium.netPremBC.ToString("F"), quote.id, home: quote);
            });
        }
    }
}
