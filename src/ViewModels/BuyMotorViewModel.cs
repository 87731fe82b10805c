using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Newtonsoft.Json;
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
    /// The motor proposal of BuyMotorPage. The page's fields and pickers fill MotorPremium with the
    /// names they show; Continue validates it, sends it for underwriting with the names turned into
    /// their codes, and shows the premium, whose Buy now goes on to payment.
    /// </summary>
    public class BuyMotorViewModel : BaseViewModel
    {
        private MotorPremium _motorPremium = new MotorPremium
        {
            startDate = DateTime.Today,
            endDate = DateTime.Today.AddYears(1).Subtract(TimeSpan.FromDays(1)),
            buyBackExcess = "N",
            additionalTtpdYn = "N"
        };
        private Command _buyMotorCommand;

        public BuyMotorViewModel(INavigation navigation)
        {
            Navigation = navigation;
            Validator = new MotorPremiumValidator();
            InitializeData();
        }

        public MotorPremium MotorPremium
        {
            get { return _motorPremium; }
            set { _motorPremium = value; OnPropertyChanged("MotorPremium"); }
        }

        // Filled through Fill, so a picker keeps the value a page constructor gave it.
        public ObservableCollection<string> Covers { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> Risks { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> Currencies { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> Makes { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> BodyTypes { get; } = new ObservableCollection<string>();
        // In the order of their codes CC1, CC2 and CC3, with the texts the page's constructors use.
        public ObservableCollection<string> CubicCapacities { get; } = new ObservableCollection<string> { "Less than 1600", "Between 1600 and 2000", "(Above 2000)" };

        public Command BuyMotorCommand => _buyMotorCommand ?? (_buyMotorCommand = new Command(async () => await ExecuteBuyMotorCommand()));

        /// <summary>
        /// Lists already held in Global fill the pickers at once; covers and currencies not yet
        /// loaded are fetched and kept in Global, where the page's GetRisks reads the covers.
        /// </summary>
        private async void InitializeData()
        {
            try
            {
                if (Global.Instance.RiskLov?.data != null)
                    Fill(Risks, Global.Instance.RiskLov.data.Select(risk => risk.name));
                VehicleMakeService service = new VehicleMakeService();
                Response<makelov> covers = Global.Instance.CoverLov ?? await service.GetMProductsLov();
                if (covers.state)
                {
                    Global.Instance.CoverLov = covers;
                    Fill(Covers, covers.data.Select(cover => cover.name));
                }
                Response<CURRENCY_LOV> currencies = Global.Instance.CurrencyLov ?? await service.GetCurrenciesLov();
                if (currencies.state)
                {
                    Global.Instance.CurrencyLov = currencies;
                    Fill(Currencies, currencies.data.Select(currency => currency.name));
                }
                Response<makelov> makes = await service.GetMakeLov();
                if (makes.state)
                    Fill(Makes, makes.data.Select(make => make.name));
                Response<makelov> bodyTypes = await service.GetMRisksLov();
                if (bodyTypes.state)
                    Fill(BodyTypes, bodyTypes.data.Select(bodyType => bodyType.name));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                UserDialogs.Instance.Toast("Something went wrong. Try again", TimeSpan.FromSeconds(3));
            }
        }

        /// <summary>
        /// Adds the names to a picker's list. A Picker drops a value it does not list yet as soon
        /// as items arrive, so the values a page constructor gave before the list came are given back.
        /// </summary>
        private void Fill(ObservableCollection<string> list, IEnumerable<string> names)
        {
            string given = JsonConvert.SerializeObject(_motorPremium);
            foreach (string name in names)
                list.Add(name);
            if (JsonConvert.SerializeObject(_motorPremium) != given)
                MotorPremium = JsonConvert.DeserializeObject<MotorPremium>(given);
        }

        protected async Task ExecuteBuyMotorCommand()
        {
            if (await IsValid(_motorPremium))
                await Post();
        }

        private async Task Post()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                // A copy goes out, so the form keeps the names it shows if the customer tries again.
                MotorPremium proposal = Copy(_motorPremium);
                proposal.clientId = Global.Instance.UserId;
                proposal.product = Code(Global.Instance.CoverLov, proposal.product);
                proposal.riskType = Code(Global.Instance.RiskLov, proposal.riskType);
                if (Global.Instance.CurrencyLov?.data != null)
                    CurrencyCode(proposal.currency, (code, rate) => { proposal.currency = code; proposal.curRate = rate; });
                if (CubicCapacities.Contains(proposal.cubicCapcity))
                    proposal.cubicCapcity = $"CC{CubicCapacities.IndexOf(proposal.cubicCapcity) + 1}";
                // Third party only has no vehicle value, whatever the field held before.
                if (proposal.product == "MP02")
                    proposal.vehicalVal = 0;
                proposal.polDays = (proposal.endDate - proposal.startDate).Days;
                proposal.platform = Device.RuntimePlatform;

                PostReturnJson<MotorPremiumReturnJson> result = await new Services.Post.BuyMotorService().Premium(proposal);
                UserDialogs.Instance.HideLoading();
                if (result.state && result.data != null)
                {
                    await ShowPremium(result.data.netPremBc.ToString("F"), result.data.id,
                        Global.Instance.CoverLov?.data?.FirstOrDefault(c => c.code == proposal.product)?.name ?? proposal.product,
                        proposal.fullName, proposal.email, proposal.phoneNo, proposal.address, proposal.startDate, proposal.endDate);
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

        /// <summary>The code of the entry shown under this name; a value that is no name is kept.</summary>
        private static string Code(Response<makelov> lov, string name)
        {
            return lov?.data?.FirstOrDefault(l => l.name == name)?.code ?? name;
        }
    }
}
