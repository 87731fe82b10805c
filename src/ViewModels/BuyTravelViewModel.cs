using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Models.GetModels;
using PelneFen.Models.PostModels;
using PelneFen.Services.Get;
using PelneFen.Services.Post;
using PelneFen.Validation;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// The travel proposal of BuyTravelPage. The page's fields and pickers fill TravelPremium;
    /// Continue validates it (travellers over 80 are refused), sends it for underwriting and shows
    /// the premium, whose Buy now goes on to payment.
    /// </summary>
    public class BuyTravelViewModel : BaseViewModel
    {
        private TravelPremium _travelPremium = new TravelPremium
        {
            startDate = DateTime.Today,
            endDate = DateTime.Today,
            dob = DateTime.Today
        };
        private Command _buyTravelCommand;

        public BuyTravelViewModel(INavigation navigation)
        {
            Navigation = navigation;
            Validator = new TravelPremiumValidator();
            InitializeData();
        }

        public TravelPremium TravelPremium
        {
            get { return _travelPremium; }
            set { _travelPremium = value; OnPropertyChanged("TravelPremium"); }
        }

        // Only ever added to, so a picker keeps the value a page constructor gave it.
        public ObservableCollection<string> Currencies { get; } = new ObservableCollection<string>();

        // Destination and passport-issuing countries, by the names the platform knows, as on the travel quote.
        public ObservableCollection<string> ListofCountries { get; } = new ObservableCollection<string>(CountryNames());

        public ObservableCollection<string> Relationships { get; } = new ObservableCollection<string>
        {
            "Spouse", "Child", "Parent", "Sibling", "Relative", "Friend"
        };

        public Command BuyTravelCommand => _buyTravelCommand ?? (_buyTravelCommand = new Command(async () => await ExecuteBuyTravelCommand()));

        /// <summary>
        /// Currencies already held in Global fill the pickers at once; otherwise they are fetched
        /// and kept in Global, where the page's quote constructor reads them.
        /// </summary>
        private async void InitializeData()
        {
            try
            {
                Response<CURRENCY_LOV> currencies = Global.Instance.CurrencyLov ?? await new VehicleMakeService().GetCurrenciesLov();
                if (currencies.state)
                {
                    Global.Instance.CurrencyLov = currencies;
                    currencies.data.ToList().ForEach(currency => Currencies.Add(currency.name));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                UserDialogs.Instance.Toast("Something went wrong. Try again", TimeSpan.FromSeconds(3));
            }
        }

        protected async Task ExecuteBuyTravelCommand()
        {
            if (await IsValid(_travelPremium))
                await Post();
        }

        private async Task Post()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                // A copy goes out, so the form keeps the currency name it shows if the customer tries again.
                TravelPremium proposal = Copy(_travelPremium);
                proposal.clientId = Global.Instance.UserId;
                proposal.product = "TV001";
                if (Global.Instance.CurrencyLov?.data != null)
                    CurrencyCode(proposal.currency, (code, rate) => { proposal.currency = code; proposal.curRate = rate; });
                proposal.noTravellers = 1;
                proposal.travelDays = (proposal.endDate - proposal.startDate).Days;
                proposal.platform = Device.RuntimePlatform;

                PostReturnJson<TravelPremiumReturnJson> result = await new BuyTravelService().Premium(proposal);
                UserDialogs.Instance.HideLoading();
                if (result.state && result.data != null)
                {
                    Global.Instance.PolicyHolderDob = proposal.dob;
                    await ShowPremium(result.data.netPremBc.ToString("F"), result.data.id, "TRAVEL", proposal.fullName,
                        proposal.email, proposal.phone, proposal.address, proposal.startDate, proposal.endDate);
                }
                else
                {
                    PopoutHelper.Instance.CustomErrorPopup(result.message);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
