/*
 * Invoice result data: a double discount total, several string identifiers and a QR code URL, with
 * discounts kept as an untyped object list.
 */
using System.Collections.Generic;

namespace PelneFen.Models.PaymentJson
{
    public class InvoiceReturnJson
    {
		public double fullDiscountAmount { get; set; }
		public string payToken { get; set; }
		public string orderCode { get; set; }
		public string paymentCode { get; set; }
		public string description { get; set; }
		public string qrCodeUrl { get; set; }
		public List<object> discounts { get; set; }
	}
}
