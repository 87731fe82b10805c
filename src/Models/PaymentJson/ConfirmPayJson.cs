/*
 * Holds first name, last name and email as three strings.
 */
namespace PelneFen.Models.PaymentJson
{
    public class ConfirmPayJson
    {
		public string firstName { get; set; }
		public string lastName { get; set; }
		public string email { get; set; }
	}
}
