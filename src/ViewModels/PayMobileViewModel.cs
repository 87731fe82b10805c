/*
 * Backs a simple mobile pay screen. The page fills the bound Invoice and PayCommand calls Pay,
 * which sends that invoice to PaymentService.CreateInvoice and stores the gateway's reply in
 * InvoiceResponse for the page to show. IsBusy stays raised while the call runs, so the page can
 * disable its inputs through NotIsBusy.
 */
using System.Windows.Input;
using PelneFen.Models.PaymentJson;
using PelneFen.Services;

namespace PelneFen.ViewModels
{
    internal class PayMobileViewModel : BaseViewModel
    {
        private InvoiceJson _invoice = new InvoiceJson();
        public InvoiceJson Invoice
        {
            get => _invoice;
            set
            {
                _invoice = value;
                OnPropertyChanged(nameof(Invoice));
            }
        }
        private PayReturnJson<InvoiceReturnJson> _invoiceResponse;
        public PayReturnJson<InvoiceReturnJson> InvoiceResponse
        {
            get => _invoiceResponse;
            set
            {
                _invoiceResponse = value;
                OnPropertyChanged(nameof(InvoiceResponse));
            }
        }

        private bool _isBusy;
        
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
                // NotIsBusy is computed from IsBusy and has no setter, so it has to be raised here
                // or bindings to it would never update.
                OnPropertyChanged(nameof(NotIsBusy));
            }
        }

        public bool NotIsBusy => !IsBusy;

        public ICommand PayCommand { get; set; }

        public PayMobileViewModel(Xamarin.Forms.INavigation navigation)
        {
            Navigation = navigation;
            PayCommand = new Xamarin.Forms.Command(Pay);
        }

        public async void Pay()
        {
            IsBusy = true;
            var ps = new PaymentService();
            // The same bound Invoice object is sent on every call, so a repeated Pay submits
            // whatever the page holds at that moment.
            InvoiceResponse = await ps.CreateInvoice(_invoice);
            IsBusy = false;
        }
    }
}
