/*
 * Invoice data: contact, merchant key, a double amount, order code, description and customer
 * details, plus a sendInvoice flag that reads false until set.
 */
namespace PelneFen.Models.PaymentJson
{
    public class InvoiceJson
    {
		public string emailOrMobileNumber { get; set; }
		public string merchantKey { get; set; }
		public double amount { get; set; }
		public string orderCode { get; set; }
		public string description { get; set; }
		public bool sendInvoice { get; set; }
		public string customerName { get; set; }
		public string customerEmail { get; set; }
		public string customerMobileNumber { get; set; }

	}
}
