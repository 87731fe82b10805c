using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PelneFen.APIEnpoints.POST;
using PelneFen.Helpers;
using PelneFen.Models.Entities;
using PelneFen.Services.Get;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// The options of an active policy: its details from the server, and its schedule and motor
    /// certificate opened in the browser as the server prints them.
    /// </summary>
    public class PolicyOptionsViewModel : BaseViewModel
    {
        private readonly PolicyHead _policy;

        public PolicyOptionsViewModel(INavigation navigation, PolicyHead policy)
        {
            Navigation = navigation;
            _policy = policy;
            DetailsCommand = new Command(async () => await DetailsTask());
            ScheduleCommand = new Command(() => CustomBrowserHelper.Instance.OpenBrowser(ScheduleUrl() + "/" + _policy.id));
            CertificateCommand = new Command(() =>
            {
                // Only a motor policy carries a certificate.
                if (_policy.prdName.StartsWith("M"))
                    CustomBrowserHelper.Instance.OpenBrowser(ProductEndpoints.MotorCertUrl + "/" + _policy.id);
                else
                    UserDialogs.Instance.Toast("A certificate is issued for motor policies only", TimeSpan.FromSeconds(3));
            });
        }

        public Command DetailsCommand { get; }

        public Command ScheduleCommand { get; }

        public Command CertificateCommand { get; }

        /// <summary>The schedule is chosen by the first letter of the product name.</summary>
        private string ScheduleUrl()
        {
            switch (_policy.prdName.Substring(0, 1))
            {
                case "M": return ProductEndpoints.MotorScheduleUrl;
                case "H": return ProductEndpoints.HomeScheduleUrl;
                case "T": return ProductEndpoints.TravelScheduleUrl;
                default: return ProductEndpoints.PAScheduleUrl;
            }
        }

        private async Task DetailsTask()
        {
            UserDialogs.Instance.ShowLoading("Please wait...");
            var policy = await new ViewPolicyService().Policy(_policy.id.ToString());
            UserDialogs.Instance.HideLoading();
            // A failed call gives an empty policy with no id.
            if (policy.PH_SYS_ID == null)
            {
                PopoutHelper.Instance.ErrorPopup();
                return;
            }
            await UserDialogs.Instance.AlertAsync(
                $"Policy No: {policy.PH_POL_NO}\nProduct: {policy.PH_PRD_NAME}\nCover: {policy.PH_RSK_NAME}\n" +
                $"From: {policy.PH_FROM_DATE:MM/dd/yyyy}\nTo: {policy.PH_TO_DATE:MM/dd/yyyy}\n" +
                $"Sum Insured: {policy.PH_CUR_CODE} {policy.PH_SI:N2}\nPremium: GHS {policy.PH_PREM:N2}",
                "Policy Details", "OK");
        }
    }
}
