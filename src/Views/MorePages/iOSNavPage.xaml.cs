/*
 * Shows a popup that, as soon as it is built, pushes a page chosen by a string key onto the
 * navigation stack and then closes the topmost popup. The constructor passes its optional policy,
 * renewal premium and lookup-list arguments straight to Navigate, which picks the target page.
 * Quote keys build purchase pages from quotes held on Global.Instance. Buy keys pass the given
 * policy with a true flag, and RenewMotor passes the renewal premium with its cover, risk and
 * currency lists. A null or unmatched key does nothing, so the popup stays open.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using PelneFen.Models.Entities;
using PelneFen.Models.GetModels;
using PelneFen.Models.PostModels;
using PelneFen.ViewModels;
using PelneFen.Views.BuyPages;
using PelneFen.Views.ToolbarItemsPages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelneFen.Models;
using Application = Xamarin.Forms.Application;

namespace PelneFen.Views.MorePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class iOSNavPage : PopupPage
    {
        /// <summary>
        /// Only the arguments the chosen key reads matter: for example "RenewMotor" uses
        /// renewPremium, cover, risk and currency, while "MotorQuote" uses none of them.
        /// </summary>
        public iOSNavPage(string page, PolicyHead policy = null,RenewMotorPremium renewPremium = null,
            Response<makelov> cover = null, Response<makelov> risk = null, Response<CURRENCY_LOV> currency = null)
        {
            InitializeComponent();
            // Navigate is async void, so the constructor returns before navigation finishes, and
            // callers cannot await it.
            Navigate(page,policy,renewPremium,cover,risk,currency);
        }
       
        /// <summary>
        /// Because this is async void, every exception must be caught inside, or it would escape
        /// with no caller to handle it.
        /// </summary>
        async void  Navigate(string page, PolicyHead policy = null, RenewMotorPremium renewPremium = null,
            Response<makelov> cover = null, Response<makelov> risk = null, Response<CURRENCY_LOV> currency = null)
         {
             try
             {
                if (page != null)
                {
                    switch (page)
                    {                        
                        case "Branches":
                            // Each case pushes the target first and only then pops the popup, so a
                            // failed push leaves the popup showing.
                            await Navigation.PushAsync(new BranchesPage());
                            await PopupNavigation.Instance.PopAsync(true);
                            break;
                        case "Profile":
                            await Navigation.PushAsync(new ProfilePage());
                            await PopupNavigation.Instance.PopAsync(true);
                            break;
                        case "MotorQuote":
                            await Navigation.PushAsync(
                                new BuyMotorPage(Global.Instance.MotorQuote)); await PopupNavigation.Instance.PopAsync(true);
                            break;
                        case "MotorBuy":
                            await Navigation.PushAsync(
                                new BuyMotorPage(policy,true)); await PopupNavigation.Instance.PopAsync(true);
                            break;
                        case "RenewMotor":
                            await Navigation.PushAsync(
                                new BuyMotorPage(renewPremium, cover,risk,currency)); await PopupNavigation.Instance.PopAsync(true);
                            break;
                        case "TravelQuote":
                            await Navigation.PushAsync(
                                new BuyTravelPage(Global.Instance.TravelQuote)); await PopupNavigation.Instance.PopAsync(true);
                            break;
                        case "TravelBuy":
                            await Navigation.PushAsync(
                                new BuyTravelPage(policy,true)); await PopupNavigation.Instance.PopAsync(true);
                            break;
                        case "PaBuy":
                            await Navigation.PushAsync(new BuyPersonalAccidentPage(policy,true));
                            await PopupNavigation.Instance.PopAsync(true);
                            break;
                        case "HomeBuy":
                            await Navigation.PushAsync(
                                new BuyHomeOwnersPage(policy,true)); await PopupNavigation.Instance.PopAsync(true);
                            break;
                        case "PaQuote":
                            await Navigation.PushAsync(new BuyPersonalAccidentPage(Global.Instance.PAQuote));
                            await PopupNavigation.Instance.PopAsync(true);
                            break;
                        case "HomeQuote":
                            await Navigation.PushAsync(
                                new BuyHomeOwnersPage(Global.Instance.HomeQuote)); await PopupNavigation.Instance.PopAsync(true);
                            break;
                    }
                }
             }
             catch (Exception e)
             {
                 // Failures are only written to the console, and the caller is not told.
                 Console.WriteLine(e);
             }
         }
    }
}
