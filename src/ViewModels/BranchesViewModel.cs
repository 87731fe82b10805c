/*
 * Fills an ObservableCollection with the branches from BranchesServices once, in the constructor.
 * Two commands take a branch as their parameter: one opens its map link in the browser, the other
 * dials its number. CurrentItem and SelectedIndex only store a value and raise change
 * notification.
 */
using System.Collections.ObjectModel;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Services;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// The branches list: each card can open its map link or call its number.
    /// </summary>
    public class BranchesViewModel : BaseViewModel
    {
        private Branches _currentItem;
        private int _selectedIndex;
        private Command _directionsCommand;
        private Command _callCommand;

        public BranchesViewModel(INavigation navigation)
        {
            Navigation = navigation;
            // GetBranches is read only here, so the collection is not reloaded.
            Branches = new ObservableCollection<Branches>(new BranchesServices().GetBranches());
        }

        public ObservableCollection<Branches> Branches { get; }

        public Branches CurrentItem
        {
            get { return _currentItem; }
            set { _currentItem = value; OnPropertyChanged("CurrentItem"); }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value; OnPropertyChanged("SelectedIndex"); }
        }

        /// <summary>A branch without a map link opens nothing.</summary>
        public Command DirectionsCommand => _directionsCommand ?? (_directionsCommand = new Command(branch =>
        {
            // A parameter that is not a Branches gives null, so nothing opens.
            var directions = (branch as Branches)?.Directions;
            if (!string.IsNullOrEmpty(directions))
                CustomBrowserHelper.Instance.OpenBrowser(directions);
        }));

        /// <summary>A branch whose number is "N/A" is not called.</summary>
        public Command CallCommand => _callCommand ?? (_callCommand = new Command(branch =>
        {
            // Trimmed before the check, so " N/A " is skipped as well as "N/A".
            var tel = (branch as Branches)?.Tel?.Trim();
            if (!string.IsNullOrEmpty(tel) && tel != "N/A")
                MiscHelper.Instance.MakePhoneCall(tel);
        }));
    }
}
