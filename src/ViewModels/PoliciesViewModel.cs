/*
 * Fetches the signed-in user's policies once, from the constructor, and keeps them in Global. Each
 * policy's display fields (status text, colours, button, shadow, formatted dates) are written onto
 * the PolicyHead objects themselves before binding. Expired policies are then ordered first.
 * IsRefreshing, PoliciesIsVisible and NoPoliciesIsVisible switch the tab between the list, the
 * spinner and the empty message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PelneFen.Models.Entities;
using PelneFen.Services.Get;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// The customer's policies on the My Policies tab, loaded when the tab is made: expired ones
    /// first, each card coloured by its state as the tab's pull to refresh does it.
    /// </summary>
    public class PoliciesViewModel : BaseViewModel
    {
        private IEnumerable<PolicyHead> _policies;
        private PolicyHead _selectedPolicy;
        private int _selectedIndex;
        private bool _isRefreshing;
        private bool _policiesIsVisible;
        private bool _noPoliciesIsVisible;

        public PoliciesViewModel(INavigation navigation)
        {
            Navigation = navigation;
            // The load is started without being awaited, so the constructor returns at once and
            // the list arrives later through property change notifications. Errors inside it are
            // caught there.
            LoadPoliciesAsync();
        }

        public IEnumerable<PolicyHead> Policies
        {
            get { return _policies; }
            set { _policies = value; OnPropertyChanged("Policies"); }
        }

        public PolicyHead SelectedPolicy
        {
            get { return _selectedPolicy; }
            set { _selectedPolicy = value; OnPropertyChanged("SelectedPolicy"); }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value; OnPropertyChanged("SelectedIndex"); }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { _isRefreshing = value; OnPropertyChanged("IsRefreshing"); }
        }

        public bool PoliciesIsVisible
        {
            get { return _policiesIsVisible; }
            set { _policiesIsVisible = value; OnPropertyChanged("PoliciesIsVisible"); }
        }

        public bool NoPoliciesIsVisible
        {
            get { return _noPoliciesIsVisible; }
            set { _noPoliciesIsVisible = value; OnPropertyChanged("NoPoliciesIsVisible"); }
        }

        private async Task LoadPoliciesAsync()
        {
            // IsRefreshing is cleared after the try/catch, so the spinner also stops when the call
            // throws.
            IsRefreshing = true;
            try
            {
                var resp = await new PolicyService().GetPolicies(Global.Instance.UserId);
                if (!resp.state)
                {
                    // A failed call shows the empty message but leaves PoliciesIsVisible as it
                    // was.
                    UserDialogs.Instance.Toast("Unfortunately, we couldn't get your policies", TimeSpan.FromSeconds(5));
                    NoPoliciesIsVisible = true;
                }
                else if (resp.data == null)
                {
                    PoliciesIsVisible = false;
                    NoPoliciesIsVisible = true;
                }
                else
                {
                    // The objects are painted in place before being stored, so
                    // Global.Instance.Policies holds the same painted objects the list binds to.
                    foreach (var p in resp.data)
                        Paint(p);
                    Global.Instance.Policies = resp.data;
                    // The key is a bool and true sorts after false, so descending puts "L" first.
                    // The sort is stable: states E, L, P, L come out as L, L, E, P, keeping server
                    // order inside each group. ToList fixes the order once.
                    Policies = resp.data.OrderByDescending(a => a.txtState == "L").ToList();
                    PoliciesIsVisible = true;
                    NoPoliciesIsVisible = false;
                }
            }
            catch (Exception err)
            {
                Console.WriteLine(err);
            }
            IsRefreshing = false;
        }

        /// <summary>ACTIVE (E), PENDING (P, W) and EXPIRED (L) cards.</summary>
        private static void Paint(PolicyHead p)
        {
            // States other than E, P, W and L match no case. They get no status, colours or
            // button, only the shadow, border and dates below.
            var red = Color.FromHex("#ed2b27");
            var green = Color.FromHex("#68cf24");
            switch (p.txtState)
            {
                case "E":
                    Paint(p, "ACTIVE", Color.White, green, Color.White, Color.Black, Color.DarkGray, "View", "search.png");
                    // Set after the helper, which always resets the button background to white, so
                    // only active cards get a green button.
                    p.PolicyButtonBackgroundColor = green;
                    break;
                case "P":
                case "W":
                    Paint(p, "PENDING", Color.DarkGray, Color.White, Color.DarkGray, Color.White, Color.White, "BUY POLICY", "complete_buy.png");
                    break;
                case "L":
                    Paint(p, "EXPIRED", red, Color.White, red, Color.White, Color.White, "RENEW POLICY", "renew_pol.png");
                    break;
            }
            // Every platform but iOS draws a frame shadow; iOS gets a light grey border instead.
            p.FrameHasShadow = Device.RuntimePlatform != Device.iOS;
            if (Device.RuntimePlatform == Device.iOS)
                p.BorderColor = Color.FromHex("#d3d3d3");
            // Month first with two-digit month and day and a four-digit year. The slash is the
            // current culture's date separator.
            p.FormattedStartDate = p.fromDate.ToString("MM/dd/yyyy");
            p.FormattedEndDate = p.toDate.ToString("MM/dd/yyyy");
        }

        /// <summary>
        /// Fills every status, colour and button field, so a card keeps nothing from an earlier
        /// paint. The button text takes the same colour as the status text.
        /// </summary>
        private static void Paint(PolicyHead p, string status, Color background, Color statusBackground, Color statusText,
            Color text, Color smallHeading, string buttonText, string buttonImage)
        {
            p.PolicyStatus = status;
            p.PolicyBackgroundColor = background;
            p.PolicyStatusBackgroundColor = statusBackground;
            p.PolicyStatusTextColor = statusText;
            p.PolicyTextColor = text;
            p.PolicySmallHeadingTextColor = smallHeading;
            p.PolicyButtonBackgroundColor = Color.White;
            p.PolicyButtonText = buttonText;
            p.PolicyButtonTextColor = statusText;
            p.PolicyButtonImage = buttonImage;
        }
    }
}
