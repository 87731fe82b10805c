using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FluentValidation.Results;
using Newtonsoft.Json;
using PelneFen.Helpers;
using PelneFen.Models.GetModels;
using PelneFen.Models.PostModels;
using PelneFen.Services.Get;
using PelneFen.Views.PaymentPages;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// Base of the view models: change notification, the navigation a page hands in and the
    /// validator of the form. The validators are dynamic, as each view model validates its own
    /// model type. The quote and buy forms share their loading, validation and sending here.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public INavigation Navigation { get; set; }

        public INavigation PageNavigation { get; set; }

        /// <summary>The popup the change-password form shows in: the page's own navigation.</summary>
        protected INavigation _changePasswordPopup => Navigation;

        public dynamic Validator { get; set; }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Validates the form with Validator; each failure is a toast, 1.5 seconds after the one before.</summary>
        protected async Task<bool> IsValid(object form)
        {
            ValidationResult results = Validator.Validate((dynamic)form);
            foreach (ValidationFailure failure in results.Errors)
            {
                UserDialogs.Instance.Toast(failure.ErrorMessage, TimeSpan.FromSeconds(3));
                await Task.Delay(1500);
            }
            return results.IsValid;
        }

        /// <summary>Runs a load under the loading sign; a failure shows the error popup.</summary>
        protected async void Load(Func<Task> load)
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                await load();
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }

        /// <summary>The currencies from the server are kept in Global and their names go into the picker's list.</summary>
        protected static async Task LoadCurrencies(ObservableCollection<string> names)
        {
            Global.Instance.CurrencyLov = await CurrencyService.GetCurrency();
            foreach (var currency in Global.Instance.CurrencyLov.data) names.Add(currency.name);
        }

        /// <summary>The country names the platform knows (the app's country service is an outside host), in order.</summary>
        protected static IEnumerable<string> CountryNames()
        {
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c => new RegionInfo(c.Name))
                .Where(r => r.TwoLetterISORegionName.All(char.IsLetter)).Select(r => r.EnglishName).Distinct().OrderBy(n => n);
        }

        /// <summary>Gives set the code and rate of the currency shown under this name; a name not listed is kept.</summary>
        protected static void CurrencyCode(string name, Action<string, decimal> set)
        {
            CURRENCY_LOV currency = Global.Instance.CurrencyLov.data.FirstOrDefault(c => c.name == name);
            if (currency != null)
                set(currency.code, (decimal)currency.rate);
        }

        /// <summary>A copy of the form, so that codes written into it leave the names the form shows.</summary>
        protected static T Copy<T>(T form) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(form));

        /// <summary>
        /// Sends a copy of the form, which form gives once the loading sign shows, so the form keeps
        /// the names it shows: send puts the codes in the copy and posts it. A refusal shows the
        /// server's message, an answer goes to show with the copy, and any failure shows the error
        /// popup.
        /// </summary>
        protected async Task SendCopy<T, TReply>(Func<T> form, Func<T, Task<PostReturnJson<TReply>>> send, Func<T, TReply, Task> show)
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                T copy = Copy(form());
                PostReturnJson<TReply> reply = await send(copy);
                UserDialogs.Instance.HideLoading();
                if (!reply.state)
                {
                    PopoutHelper.Instance.CustomErrorPopup(reply.message);
                    return;
                }
                await show(copy, reply.data);
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }

        /// <summary>
        /// Keeps the quote in Global in place of any other, so that buying can go on after sign-in,
        /// and shows its premium.
        /// </summary>
        protected async Task ShowQuote(string premium, string id, MotorPremium motor = null, TravelPremium travel = null,
            HomePremium home = null, PAPremium pa = null)
        {
            Global.Instance.MotorQuote = motor;
            Global.Instance.TravelQuote = travel;
            Global.Instance.HomeQuote = home;
            Global.Instance.PAQuote = pa;
            await Navigation.PushPopupAsync(new PremiumDisplayPage(premium, id));
        }

        /// <summary>
        /// Keeps the proposal in Global, where the payment page reads the holder and period and logs
        /// against Pol_SysId, and shows its premium, whose Buy now goes on to payment.
        /// </summary>
        protected async Task ShowPremium(string premium, int id, string policyName, string holder, string email,
            string phone, string address, DateTime start, DateTime end)
        {
            Global.Instance.Pol_SysId = id;
            Global.Instance.PolicyName = policyName;
            Global.Instance.PolicyHolderName = holder;
            Global.Instance.PolicyHolderEmail = email;
            Global.Instance.PolicyHolderPhone = phone;
            Global.Instance.PolicyHolderAddress = address;
            Global.Instance.PolicyStartDate = start;
            Global.Instance.PolicyEndDate = end;
            await Navigation.PushPopupAsync(new PremiumDisplayPage(premium, id.ToString()));
        }
    }
}
