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
            Load(() => LoadCurrencies(Currencies));
        }

        public HomePremium HomePremium
        {
            get { return _homePremium; }
            set { _homePremium = value; OnPropertyChanged("HomePremium"); }
        }

        public ObservableCollection<string> Currencies { get; } = new ObservableCollection<string>();

        /// <summary>
        /// The quote form's covers, in the order of the codes HC01 to HC05, which the page's cover
        /// switch follows.
        /// </summary>
        public List<string> Covers { get; } = MainHomePremiumViewModel.CoverNames;

        /// <summary>The answers the page compares with ("YES" shows the mortgage company).</summary>
        public List<string> YesNo { get; } = new List<string> { "YES", "NO" };

        public Command BuyHomeCommand => _buyHomeCommand ?? (_buyHomeCommand
            = new Command(async () => await BuyHomeTask()));

        static string Yn(string answer) => answer == "YES" ? "Y" : "N";

        public async Task BuyHomeTask()
        {
            if (!await IsValid(_homePremium))
                return;
            // The form keeps the names it shows; the copy sent carries the codes.
            await SendCopy(() => _homePremium, policy =>
            {
                policy.coverCode = "HC0" + (Covers.IndexOf(policy.coverCode) + 1);
                CurrencyCode(policy.currencyCode, (code, rate) => { policy.currencyCode = code; policy.currRate = rate; });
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
                return new BuyHomeService().Premium(policy);
            }, (policy, premium) => ShowPremium(premium.netPremBC.ToString("F"), premium.id, "HOME OWNERS", policy.fullName,
                policy.email, policy.phoneNumber, policy.address, policy.startDate, policy.endDate));
        }
    }
}
