/*
 * Names a contact, merchant key and pay token, with a confirmTransaction flag that reads false
 * until set.
 */
namespace PelneFen.Models.PaymentJson
{
    public class PaymentStatusJson
    {
		public string emailOrMobileNumber { get; set; }
		public string merchantKey { get; set; }
		public string payToken { get; set; }
		public bool confirmTransaction { get; set; }
	}
}
