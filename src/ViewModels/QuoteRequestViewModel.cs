/*
 * Validates the request and, only if it passes, sends it while IsBusy is true. The result is kept
 * in QuoteRequestReturn, with a failed result built locally if the send throws. It then sets Title
 * from the result's state and clears IsBusy last. The overlay reads QuoteRequestReturn, Title,
 * IsBusy and NotIsBusy.
 */
using System;
using System.Threading.Tasks;
using PelneFen.Models;
using PelneFen.Services;
using PelneFen.Validation;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    /// <summary>
    /// A quote request for a product that has no quote form: the request is validated and sent,
    /// and the page's overlay shows the server's answer once it is done.
    /// </summary>
    public class QuoteRequestViewModel : BaseViewModel
    {
        private RequestQuote _requestQuote = new RequestQuote();
        private QuoteRequestReturn _quoteRequestReturn;
        private string _title;
        private bool _isBusy;
        private Command _quoteRequestCommand;

        public QuoteRequestViewModel(INavigation navigation)
        {
            Navigation = navigation;
            Validator = new quoterequestvalidator();
        }

        public RequestQuote RequestQuote
        {
            get { return _requestQuote; }
            set { _requestQuote = value; OnPropertyChanged("RequestQuote"); }
        }

        public QuoteRequestReturn QuoteRequestReturn
        {
            get { return _quoteRequestReturn; }
            set { _quoteRequestReturn = value; OnPropertyChanged("QuoteRequestReturn"); }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; OnPropertyChanged("Title"); }
        }

        /// <summary>
        /// NotIsBusy has no setter of its own, so this setter also raises its change so bindings to
        /// either stay in step.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
                OnPropertyChanged(nameof(NotIsBusy));
            }
        }

        public bool NotIsBusy => !IsBusy;

        public Command QuoteRequestCommand => _quoteRequestCommand ?? (_quoteRequestCommand
            = new Command(async () => await QuoteRequestTask()));

        public async Task QuoteRequestTask()
        {
            if (!await IsValid(_requestQuote))
                return;
            // Busy is set only after validation passes, so invalid input never shows the busy
            // state.
            IsBusy = true;
            try
            {
                QuoteRequestReturn = await new QuoteRequestService().Send(_requestQuote);
            }
            catch (Exception)
            {
                // A thrown send becomes a failed result with a message, so the title and overlay
                // below still have a result to show.
                QuoteRequestReturn = new QuoteRequestReturn { state = false, message = "Unfortunately, something went wrong. Please try again" };
            }
            // The title is chosen from the same state the overlay shows: "Request Sent" when true,
            // otherwise "Request Failed".
            Title = QuoteRequestReturn.state ? "Request Sent" : "Request Failed";
            // Busy is cleared last, once both the result and the title are in place.
            IsBusy = false;
        }
    }
}
