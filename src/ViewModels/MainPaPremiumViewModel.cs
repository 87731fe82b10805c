using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using PelneFen.Models.PostModels;
using PelneFen.Services;
using PelneFen.Validation;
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
            Load(() => LoadCurrencies(Currencies));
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

        public async Task QuoteTask()
        {
            if (!await IsValid(_paPremium))
                return;
            // The form keeps the names it shows; the copy sent carries the codes.
            await SendCopy(() => _paPremium, quote =>
            {
                quote.workNature = quote.workNature == "Clerical" ? "CLR" : "NCL";
                CurrencyCode(quote.currency, (code, rate) => { quote.currency = code; quote.curRate = rate; });
                quote.clientId = Global.Instance.UserId;
                quote.platform = Device.RuntimePlatform;
                return new PaQuoteService().Premium(quote);
            }, (quote, premium) =>
            {
                quote.id = premium.id.ToString();
                return ShowQuote(premium.netPremBc.ToString("F"), quote.id, pa: quote);
            });
        }
    }
}
