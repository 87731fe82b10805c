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
            Load(() => LoadCurrencies(Currencies));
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

        static string Yn(string answer) => answer == "Yes" ? "Y" : "N";

        public async Task BuyPaTask()
        {
            if (!await IsValid(_paPremium))
                return;
            // The form keeps the names it shows; the copy sent carries the codes.
            await SendCopy(() => _paPremium, policy =>
            {
                policy.workNature = policy.workNature == "Clerical" ? "CLR" : "NCL";
                CurrencyCode(policy.currency, (code, rate) => { policy.currency = code; policy.curRate = rate; });
                policy.otherActivityYn = Yn(policy.otherActivityYn);
                policy.specialTermsYn = Yn(policy.specialTermsYn);
                policy.insCancldYn = Yn(policy.insCancldYn);
                policy.increasedPrmYn = Yn(policy.increasedPrmYn);
                policy.clientId = Global.Instance.UserId;
                policy.platform = Device.RuntimePlatform;
                return new PaService().Premium(policy);
            }, (policy, premium) => ShowPremium(premium.netPremBc.ToString("F"), premium.id, "PERSONAL ACCIDENT", policy.fullName,
                policy.email, policy.phone, policy.address, policy.startDate, policy.endDate));
        }
    }
}
