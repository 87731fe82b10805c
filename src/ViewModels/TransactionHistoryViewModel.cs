/*
 * Loads the signed-in user's payment history for a list view and caches it in
 * Global.Instance.PaymentHistoryList. The constructor's load reuses that cache whenever it holds
 * any records, while Refresh always asks PolicyService again and overwrites the cache. Each
 * fetched record gets a formatted date and per-platform frame styling before the list is
 * published; an empty result shows a no-transaction popup and a failed one an error popup.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Models.Entities;
using PelneFen.Services;
using PelneFen.Services.Get;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;

namespace PelneFen.ViewModels
{
    class TransactionHistoryViewModel : BaseViewModel
    {
        private Command _viewCommand;

        Response<INS_BILLING_REGISTER> _history;

        private bool _isBusy;
        private bool _isSeen;
        ObservableCollection<INS_BILLING_REGISTER> _paymentHistory = new ObservableCollection<INS_BILLING_REGISTER>();
        private bool _isRefreshing;
        private ICommand _refreshCommand;

        public ICommand RefreshCommand
        {
            get => _refreshCommand;
            set
            {
                _refreshCommand = value;
                OnPropertyChanged("RefreshCommand");
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
        }

        public bool IsSeen
        {
            get => _isSeen;
            set
            {
                _isSeen = value;
                OnPropertyChanged("IsSeen");
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// Reruns the initial load, which returns the cached list without a request once the cache
        /// has records.
        /// </summary>
        public Command ViewCommand => _viewCommand ?? (_viewCommand = new Command(async () => await InitializeDataAsync()));

        public Response<INS_BILLING_REGISTER> History
        {
            get => _history;
            set
            {
                _history = value;
                OnPropertyChanged("History");
            }
        }

        public ObservableCollection<INS_BILLING_REGISTER> PaymentHistory
        {
            get => _paymentHistory;
            set
            {
                _paymentHistory = value;
                OnPropertyChanged("PaymentHistory");
            }
        }

        /// <summary>
        /// InitializeDataAsync is started without awaiting, so RefreshCommand is set while the load
        /// may still be running; the navigation is used to close the popup page when the history is
        /// empty.
        /// </summary>
        public TransactionHistoryViewModel(INavigation navigation = null)
        {
            PageNavigation = navigation;
            InitializeDataAsync();
            RefreshCommand = new Command(Refresh);
        }

        private async Task InitializeDataAsync()
        {
            try
            {
                // A cache hit shares the cached collection instance and leaves IsRefreshing
                // untouched.
                if (Global.Instance.PaymentHistoryList != null && Global.Instance.PaymentHistoryList.Count > 0)
                {
                    PaymentHistory = Global.Instance.PaymentHistoryList;
                    return;
                }

                // IsRefreshing goes true only on a real fetch; every branch below sets it back to
                // false.
                IsRefreshing = true;
                History = await PolicyService.PaymentHistory(Global.Instance.UserId);
                if (History.state)
                {
                    if (History.data != null && History.data.Count > 0)
                    {
                        foreach (INS_BILLING_REGISTER data in History.data)
                        {
                            // In a custom format string "/" is the current culture's date
                            // separator, so cultures that use another separator show it instead of
                            // a slash; the month comes first, zero-padded to two digits.
                            data.FormattedDate = data.createdDate.ToString("MM/dd/yyyy");

                            // iOS frames lose their shadow and get a light grey border, Android
                            // frames keep a shadow, and other platforms keep whatever the record
                            // already had.
                            switch (Device.RuntimePlatform)
                            {
                                case Device.iOS:
                                    data.FrameHasShadow = false;
                                    data.BorderColor = Color.FromHex("#d3d3d3");
                                    break;
                                case Device.Android:
                                    data.FrameHasShadow = true;
                                    break;
                            }

                        }

                        // The list and the cache are the same collection instance after this.
                        PaymentHistory = History.data;
                        Global.Instance.PaymentHistoryList = History.data;

                        IsRefreshing = false;

                        return;
                    }
                    else
                    {
                        
                        IsRefreshing = false;

                        // The order differs by platform: iOS closes the popup page before showing
                        // the no-transaction popup, while Android shows it first and then closes
                        // the page.
                        switch (Device.RuntimePlatform)
                        {
                            case Device.iOS:
                                await PageNavigation.PopPopupAsync();
                                PopoutHelper.Instance.NoTransactionPopup();
                                break;
                            case Device.Android:
                                PopoutHelper.Instance.NoTransactionPopup();
                                await PageNavigation.PopPopupAsync();
                                break;
                        }
                    }
                }
                else
                {
                    IsRefreshing = false;
                    // A false state leaves the current list and the cache as they were.
                    PopoutHelper.Instance.ErrorPopup();
                }
                
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                IsRefreshing = false;
                PopoutHelper.Instance.ErrorPopup();
            }
        }

        /// <summary>
        /// Always fetches, ignoring the cache. Unlike the initial load, it sets no border colour on
        /// iOS and, on an empty result, shows the popup without closing any page; it is async void,
        /// so the refresh command can't await it.
        /// </summary>
        public async void Refresh()
        {
            IsRefreshing = true;

            try
            {
                History = await PolicyService.PaymentHistory(Global.Instance.UserId);
                if (History.state)
                {
                    if (History.data != null && History.data.Count > 0)
                    {
                        foreach (INS_BILLING_REGISTER data in History.data)
                        {
                            data.FormattedDate = data.createdDate.ToString("MM/dd/yyyy");

                            switch (Device.RuntimePlatform)
                            {
                                case Device.iOS:
                                    data.FrameHasShadow = false;
                                    break;
                                case Device.Android:
                                    data.FrameHasShadow = true;
                                    break;
                            }
                        }

                        PaymentHistory = History.data;
                        // Overwriting the cache makes later initial loads and ViewCommand runs
                        // show this refreshed list.
                        Global.Instance.PaymentHistoryList = History.data;
                        IsRefreshing = false;
                        return;
                    }
                    else
                    {
                        IsRefreshing = false;
                        // An empty result keeps whatever list was shown before.
                        PopoutHelper.Instance.NoTransactionPopup();
                    }

                }
                else
                {
                    IsRefreshing = false;
                    PopoutHelper.Instance.ErrorPopup();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                IsRefreshing = false;
                PopoutHelper.Instance.ErrorPopup();
            }
            
        }

    }
}
