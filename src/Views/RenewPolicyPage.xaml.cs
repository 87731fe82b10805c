/*
 * Validates the typed registration number, looks up that vehicle's renewal on the server, then
 * loads three lookup lists and opens BuyMotorPage with them. Each validation error is shown as a
 * three-second toast, and none of them leads to a request. A failed lookup shows the server's
 * message, or a default text when that is null. An exception at any later step shows the generic
 * error popup. The lists are stored in Global as well as passed to the page.
 */
using System;
using Acr.UserDialogs;
using PelneFen.Helpers;
using PelneFen.Models.PostModels;
using PelneFen.Services.Get;
using PelneFen.Validation;
using PelneFen.Views.BuyPages;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelneFen.Views
{
    /// <summary>
    /// Finds an existing motor policy by the vehicle's registration number and opens its
    /// renewal, with the cover, usage and currency lists the buy page needs.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RenewPolicyPage : PopupPage
    {
        public RenewPolicyPage()
        {
            InitializeComponent();
        }

        private async void CancelBtn_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }

        private async void ContinueBtn_OnClicked(object sender, EventArgs e)
        {
            // The null-conditional keeps an empty entry from throwing here; a null text goes on to
            // the validator.
            var renewPolicy = new RenewPolicyJson { RegNumber = RegNumber.Text?.Trim() };
            var results = new RenewPolicyValidator().Validate(renewPolicy);
            if (!results.IsValid)
            {
                foreach (var error in results.Errors)
                    UserDialogs.Instance.Toast(error.ErrorMessage, TimeSpan.FromSeconds(3));
                return;
            }
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                var renewal = await new RenewPolicyService().Post(renewPolicy.RegNumber);
                if (!renewal.state)
                {
                    UserDialogs.Instance.HideLoading();
                    PopoutHelper.Instance.CustomErrorPopup(renewal.message ?? "We could not find a policy for this vehicle");
                    return;
                }
                var lov = new VehicleMakeService();
                var cover = await lov.GetMProductsLov();
                // The risk list depends on the found policy's polType, so it can only be fetched
                // after the renewal lookup succeeds.
                var risk = await lov.GetServiceRisksLov(renewal.data.polType);
                var currency = await lov.GetCurrenciesLov();
                Global.Instance.CoverLov = cover;
                Global.Instance.RiskLov = risk;
                Global.Instance.CurrencyLov = currency;
                UserDialogs.Instance.HideLoading();
                // The popup is closed first so it does not stay over the pushed buy page.
                await Navigation.PopPopupAsync();
                await Navigation.PushAsync(new BuyMotorPage(renewal.data, cover, risk, currency));
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
