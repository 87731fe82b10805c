/*
 * Holds one payment history record as five string properties, with no parsing or validation of
 * dates or amounts.
 */
namespace PelneFen.Views.MorePages
{
    public class PaymentHistoryClass
    {
        public string Date { get; set; }
        public string Policy { get; set; }
        public string Product { get; set; }
        public string Premium { get; set; }
        public string PaymentMethod { get; set; }
    }
}
