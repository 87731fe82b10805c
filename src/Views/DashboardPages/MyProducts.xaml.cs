/*
 * Shows the signed-in user's policies as a styled list and routes taps on them to follow-up pages.
 * The constructor applies per-platform frame styling and binds a PoliciesViewModel. A
 * pull-to-refresh fetches the policies for Global.Instance.UserId through PolicyService. It then
 * gives each item its colours, status text, button and formatted dates according to its txtState
 * code, and binds the result to ProdList. Tapping a row opens an options popup for active items or
 * a buy page for pending and expired ones. The buy page depends on the first letter of prdName and
 * the runtime platform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using PelneFen.Helpers;
using PelneFen.Models.Entities;
using PelneFen.Services.Get;
using PelneFen.Views.BuyPages;
using PelneFen.Views.MorePages;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.SfPullToRefresh.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelneFen.ViewModels;

namespace PelneFen.Views.DashboardPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProducts : ContentView
    {
        /// <summary>
        /// Holds the sorted sequence last bound to ProdList; it is a deferred LINQ query over the
        /// fetched data, re-evaluated whenever it is enumerated.
        /// </summary>
        private IEnumerable<PolicyHead> Policies;
        public MyProducts()
        {
            InitializeComponent();

            // The view model receives this view's Navigation so it can push pages itself.
            BindingContext = new PoliciesViewModel(Navigation);


            // iOS gets flat frames with a light grey border and Android gets shadows. Each
            // platform also reveals its own add frame, so any other platform leaves both add
            // frames at their XAML defaults.
            switch (Device.RuntimePlatform)
            {
                case "iOS":
                    contractImage.Margin = new Thickness(0,0,0,0);
                    alreadyLabel.Margin = new Thickness(0,10,0,0);
                    AddFrameiOS.IsVisible = true;
                    MainFrame.HasShadow = false;
                    NoPoliciesFrame.HasShadow = false;
                    NoPoliciesFrame.BorderColor = Color.FromHex("#d3d3d3");
                    break;
                case "Android":
                    AddFrameAndroid.IsVisible = true;
                    NoPoliciesFrame.HasShadow = true;
                    break;
            }
        }

        private void RoadSideAssistance_OnTapped(object sender, EventArgs e)
        {
            // The popup is pushed through the Rg.Plugins.Popup extension rather than the regular
            // navigation stack.
            Navigation.PushPopupAsync(new RoadSidePage());
        }

        private void ProdList_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection right away removes the highlight, so the same row can be
            // chosen again.
            ProdList.SelectedItem = null;
        }


        private void ExistingPolicy_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // The push is posted to the UI thread because navigation must run there.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushPopupAsync(new RenewPolicyPage());
                });
            }
            catch (Exception)
            {
                
            }
        }

        private void EmergencyServices_OnTapped(object sender, EventArgs e)
        {
            Navigation.PushPopupAsync(new EmergencyServicesPage());
        }

        private async void ProdList_OnSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Reloads the policy list. Every path, including the exception handler, resets
        /// IsRefreshing to false so the spinner stops.
        /// </summary>
        private async void PullToRefresh_OnRefreshing(object sender, EventArgs e)
        {
            pullToRefresh.IsRefreshing = true;

            try
            {

                var svc = new PolicyService();

                // resp.state is the success flag for the call; a false value takes the toast
                // branch below.
                var resp = await svc.GetPolicies(Global.Instance.UserId);
                if (resp.state)
                {
                    // A null data list is treated as "no policies". An empty but non-null list
                    // still takes this branch, so the list is shown with no rows.
                    if (resp.data != null)
                    {

                        foreach (var p in resp.data)
                        {
                            // Maps the backend state code to display properties used by the item
                            // template: E is active, P and W are pending, L is expired. Any other
                            // code leaves these properties unset.
                            switch (p.txtState)
                            {
                                case "E":
                                    //ACTIVE
                                    p.PolicyBackgroundColor = Color.White;
                                    p.PolicyStatus = "ACTIVE";
                                    p.PolicyStatusBackgroundColor = Color.FromHex("#68cf24");
                                    p.PolicyStatusTextColor = Color.White;
                                    p.PolicyTextColor = Color.Black;
                                    p.PolicySmallHeadingTextColor = Color.DarkGray;
                                    p.PolicyButtonBackgroundColor = Color.FromHex("#68cf24");
                                    p.PolicyButtonTextColor = Color.White;
                                    p.PolicyButtonText = "View";
                                    p.PolicyButtonImage = "search.png";
                                    break;
                                // P and W fall through to the same pending styling, and the tap
                                // handler treats them the same way.
                                case "P":
                                case "W":
                                    //PENDING
                                    p.PolicyBackgroundColor = Color.DarkGray;
                                    p.PolicyStatus = "PENDING";
                                    p.PolicyStatusBackgroundColor = Color.White;
                                    p.PolicyStatusTextColor = Color.DarkGray;
                                    p.PolicyTextColor = Color.White;
                                    p.PolicySmallHeadingTextColor = Color.White;
                                    p.PolicyButtonBackgroundColor = Color.White;
                                    p.PolicyButtonText = "BUY POLICY";
                                    p.PolicyButtonImage = "complete_buy.png";
                                    p.PolicyButtonTextColor = Color.DarkGray;
                                    break;
                                case "L":
                                    //EXPIRED
                                    p.PolicyBackgroundColor = Color.FromHex("#ed2b27");
                                    p.PolicyStatus = "EXPIRED";
                                    p.PolicyStatusBackgroundColor = Color.White;
                                    p.PolicyStatusTextColor = Color.FromHex("#ed2b27");
                                    p.PolicyTextColor = Color.White;
                                    p.PolicySmallHeadingTextColor = Color.White;
                                    p.PolicyButtonBackgroundColor = Color.White;
                                    p.PolicyButtonText = "RENEW POLICY";
                                    p.PolicyButtonImage = "renew_pol.png";
                                    p.PolicyButtonTextColor = Color.FromHex("#ed2b27");
                                    break;
                            }

                            // Repeats the constructor's platform styling per item, because each
                            // row's frame binds its own shadow and border values.
                            switch (Device.RuntimePlatform)
                            {
                                case "Android":
                                    p.FrameHasShadow = true;
                                    break;
                                case "iOS":
                                    p.FrameHasShadow = false;
                                    p.BorderColor = Color.FromHex("#d3d3d3");
                                    break;
                            }

                            // In a custom format string, "/" is replaced by the current culture's
                            // date separator, so a German culture gives "03.15.2024" instead of
                            // "03/15/2024".
                            p.FormattedStartDate = p.fromDate.ToString("MM/dd/yyyy");
                            p.FormattedEndDate = p.toDate.ToString("MM/dd/yyyy");
                        }

                        // The key is a bool and true sorts after false, so descending order puts
                        // expired (L) items first. OrderByDescending is stable, so the rest keep
                        // their service order. Example: states E, L, P, L become L, L, E, P.
                        Policies = resp.data.OrderByDescending(a => a.txtState == "L");
                        // The global copy is the unsorted list from the service, not the reordered
                        // sequence.
                        Global.Instance.Policies = resp.data;
                        ProdList.ItemsSource = Policies;
                        // Shows the list and hides the empty-state frame, the reverse of the
                        // no-data branches below.
                        ProdList.IsVisible = true;
                        
                        NoPoliciesFrame.IsVisible = false;

                        pullToRefresh.IsRefreshing = false;
                    }
                    else
                    {
                        //no policies
                        ProdList.IsVisible = false;
                        // Shows the empty-state frame in place of the list, the same as the
                        // failed-call branch.
                        NoPoliciesFrame.IsVisible = true;
                        pullToRefresh.IsRefreshing = false;
                    }
                }
                else
                {
                    pullToRefresh.IsRefreshing = false;
                    // The toast stays up for five seconds, and the empty-state frame replaces the
                    // list.
                    UserDialogs.Instance.Toast("Unfortunately, we couldn't get your policies", TimeSpan.FromSeconds(5));
                    ProdList.IsVisible = false;
                    NoPoliciesFrame.IsVisible = true;
                }
            }
            catch (Exception err)
            {
                // Errors are only logged, so the list and frames keep whatever visibility they had
                // before this refresh.
                Console.WriteLine(err);
                pullToRefresh.IsRefreshing = false;
            }
        }

        /// <summary>
        /// Chooses a destination from the tapped item's state and product. Any exception, including
        /// a null prdName in StartsWith, is caught and shown as an error popup.
        /// </summary>
        private async void ProdList_OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            try
            {
                // Only items of type PolicyHead are handled; any other item data falls through and
                // nothing happens.
                switch (e.ItemData)
                {
                    case PolicyHead policy:
                        switch (policy.txtState)
                        {
                            case "E":
                                // Active policies open an options popup for that policy, posted to
                                // the UI thread.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Navigation.PushPopupAsync(new PolicyOptionsPage(policy));
                                });
                                break;
                            case "L":
                                // The first letter of prdName picks the product page: M, T, P or
                                // H. Because the letters differ, at most one of the four
                                // independent if blocks runs.
                                if (policy.prdName.StartsWith("M"))
                                {
                                    // For expired policies, the dates on the tapped object are
                                    // overwritten before the buy page opens, so the page starts
                                    // from today.
                                    policy.fromDate = DateTime.Now;
                                    // A motor renewal covers one year less a day. Today plus one
                                    // year gives the same calendar day next year, and subtracting
                                    // one day lands on the day before it.
                                    policy.toDate = DateTime.Now.AddYears(1).Subtract(TimeSpan.FromDays(1));
                                    switch (Device.RuntimePlatform)
                                    {
                                        case "iOS":
                                            // On iOS the buy flow opens as a popup that wraps a
                                            // named page key. On Android the concrete buy page is
                                            // pushed with true as its second argument.
                                            await Navigation.PushPopupAsync(new iOSNavPage("MotorBuy", policy, null, null, null, null));
                                            break;
                                        case "Android":
                                            await Navigation.PushAsync(new BuyMotorPage(policy, true));
                                            break;
                                    }
                                }

                                if (policy.prdName.StartsWith("T"))
                                {
                                    policy.fromDate = DateTime.Now;
                                    // Travel, personal accident and home renewals set both dates
                                    // to now, so the start and end are the same moment.
                                    policy.toDate = DateTime.Now;
                                    switch (Device.RuntimePlatform)
                                    {
                                        case "iOS":
                                            await Navigation.PushPopupAsync(new iOSNavPage("TravelBuy", policy, null, null, null, null));
                                            break;
                                        case "Android":
                                            await Navigation.PushAsync(new BuyTravelPage(policy, true));
                                            break;
                                    }
                                }

                                if (policy.prdName.StartsWith("P"))
                                {
                                    policy.fromDate = DateTime.Now;
                                    policy.toDate = DateTime.Now;
                                    switch (Device.RuntimePlatform)
                                    {
                                        case "iOS":
                                            await Navigation.PushPopupAsync(new iOSNavPage("PaBuy", policy, null, null, null, null));
                                            break;
                                        case "Android":
                                            await Navigation.PushAsync(new BuyPersonalAccidentPage(policy, true));
                                            break;
                                    }
                                }

                                if (policy.prdName.StartsWith("H"))
                                {
                                    policy.fromDate = DateTime.Now;
                                    policy.toDate = DateTime.Now;
                                    switch (Device.RuntimePlatform)
                                    {
                                        case "iOS":
                                            await Navigation.PushPopupAsync(new iOSNavPage("HomeBuy", policy, null, null, null, null));
                                            break;
                                        case "Android":
                                            await Navigation.PushAsync(new BuyHomeOwnersPage(policy, true));
                                            break;
                                    }
                                }

                                break;
                            // Pending items open the same buy pages as expired ones, but their
                            // stored dates are kept.
                            case "W":
                            case "P":
                                if (policy.prdName.StartsWith("M"))
                                {
                                    switch (Device.RuntimePlatform)
                                    {
                                        case "iOS":
                                            await Navigation.PushPopupAsync(new iOSNavPage("MotorBuy", policy, null, null, null, null));
                                            break;
                                        case "Android":
                                            await Navigation.PushAsync(new BuyMotorPage(policy, true));
                                            break;
                                    }
                                }

                                if (policy.prdName.StartsWith("T"))
                                {
                                    switch (Device.RuntimePlatform)
                                    {
                                        case "iOS":
                                            await Navigation.PushPopupAsync(new iOSNavPage("TravelBuy", policy, null, null, null, null));
                                            break;
                                        case "Android":
                                            await Navigation.PushAsync(new BuyTravelPage(policy, true));
                                            break;
                                    }
                                }

                                if (policy.prdName.StartsWith("H"))
                                {
                                    switch (Device.RuntimePlatform)
                                    {
                                        case "iOS":
                                            await Navigation.PushPopupAsync(new iOSNavPage("HomeBuy", policy, null, null, null, null));
                                            break;
                                        case "Android":
                                            await Navigation.PushAsync(new BuyHomeOwnersPage(policy, true));
                                            break;
                                    }
                                }

                                if (policy.prdName.StartsWith("P"))
                                {
                                    switch (Device.RuntimePlatform)
                                    {
                                        case "iOS":
                                            await Navigation.PushPopupAsync(new iOSNavPage("PaBuy", policy, null, null, null, null));
                                            break;
                                        case "Android":
                                            await Navigation.PushAsync(new BuyPersonalAccidentPage(policy, true));
                                            break;
                                    }
                                }

                                break;
                        }

                        break;
                }
            }
            catch (Exception err)
            {
                // The caught exception is not inspected; the user only sees the generic error
                // popup.
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }


}
