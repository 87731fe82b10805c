/*
 * Requests a payment invoice as soon as the view model is built and turns the returned pay token
 * into the payment page address exposed through Url for a view to bind to. The constructor starts
 * PostPayData without awaiting it, so Url stays null until the invoice call returns, and IsBusy
 * marks the wait.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PelneFen.Helpers;
using PelneFen.Models.PaymentJson;
using PelneFen.Services;
using Xamarin.Forms;

namespace PelneFen.ViewModels
{
    class SlydePayViewModel : BaseViewModel
    {
        private PayReturnJson<InvoiceReturnJson> _invoiceResponse;
        InvoiceJson _invoice = new InvoiceJson();

        private string _url;
        private bool _isBusy;

        public string Url
        {
            get => _url;
            set
            {
                _url = value;
                OnPropertyChanged("Url");
            }
        }

        public InvoiceJson Invoice
        {
            get => _invoice;
            set
            {
                _invoice = value;
                OnPropertyChanged("Invoice");
            }
        }

        public PayReturnJson<InvoiceReturnJson> InvoiceResponse
        {
            get => _invoiceResponse;
            set
            {
                _invoiceResponse = value;
                OnPropertyChanged("InvoiceResponse");
            }
        }

        INavigation _navigation;

        public INavigation Navigation
        {
            get => _navigation;
            set
            {
                _navigation = value;
                OnPropertyChanged("Navigation");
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
        /// PostPayData runs up to its first await inside this constructor, so the call is made with
        /// the InvoiceJson from the field initializer, before any caller can assign Invoice.
        /// </summary>
        public SlydePayViewModel(INavigation navigation)
        {
            _navigation = navigation;
            PostPayData();
        }

        private async Task PostPayData()
        {
            IsBusy = true;

            try
            {
                InvoiceResponse = await new PaymentService().CreateInvoice(_invoice);
                IsBusy = false;
                // IsBusy clears before Url is built; a null response or result makes this line
                // throw, and the catch shows the error popup.
                Url = APIEnpoints.ServerSetting.Host("https://app.slydepay.com/") + "paylive/detailsnew.aspx?pay_token=" + InvoiceResponse.result.payToken;
            }
            catch (Exception)
            {
                IsBusy = false;
                PopoutHelper.Instance.ErrorPopup();
            }
        }
    }
}
