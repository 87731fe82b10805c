/*
 * Loads the signed-in customer's claims from ClaimsService and publishes them newest first in
 * FiledClaims and Global.Instance.ClaimsList. The constructor starts the first load and
 * RefreshClaimsCommand runs it again, with IsRefreshing set around each load. A refused reply or
 * any exception shows the error popup, and an empty or missing list pops the top popup and shows
 * the no-claims popup.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using PelneFen.Helpers;
using PelneFen.Models.Entities;
using PelneFen.Services.Get;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// The customer's claims, newest first; none closes the list and shows the no-claims popup.
    /// </summary>
    public class AllClaimsViewModel : BaseViewModel
    {
        private ObservableCollection<CLAIMS> _filedClaims;
        private bool _isRefreshing;

        public AllClaimsViewModel(INavigation navigation)
        {
            PageNavigation = navigation;
            RefreshClaimsCommand = new Command(async () => await LoadClaimsAsync());
            // Not awaited, so the constructor returns before the claims arrive; LoadClaimsAsync
            // catches its own exceptions.
            LoadClaimsAsync();
        }

        public ObservableCollection<CLAIMS> FiledClaims
        {
            get { return _filedClaims; }
            set { _filedClaims = value; OnPropertyChanged("FiledClaims"); }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { _isRefreshing = value; OnPropertyChanged("IsRefreshing"); }
        }

        /// <summary>
        /// False on iOS and true on every other platform.
        /// </summary>
        public bool FrameHasShadow => Device.RuntimePlatform != Device.iOS;

        public Command RefreshClaimsCommand { get; }

        private async Task LoadClaimsAsync()
        {
            IsRefreshing = true;
            try
            {
                var claims = await ClaimsService.GetClaims(Global.Instance.UserId);
                // Cleared before the checks, so each early return leaves it off; the catch clears
                // it too.
                IsRefreshing = false;
                if (!claims.state)
                {
                    PopoutHelper.Instance.ErrorPopup();
                    return;
                }
                if (claims.data == null || claims.data.Count == 0)
                {
                    await PageNavigation.PopPopupAsync();
                    PopoutHelper.Instance.NoClaimsPopup();
                    return;
                }
                // Set on each claim before FiledClaims is replaced, so every claim already carries
                // the flag when the change is raised.
                foreach (var claim in claims.data)
                    claim.FrameHasShadow = FrameHasShadow;
                // Sorted by createdDate descending: claims created on the 3rd, 9th and 5th come
                // out as 9th, 5th, 3rd.
                FiledClaims = new ObservableCollection<CLAIMS>(claims.data.OrderByDescending(c => c.createdDate));
                Global.Instance.ClaimsList = FiledClaims;
            }
            catch (Exception)
            {
                IsRefreshing = false;
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
