/*
 * Describes one payment option; maximumAmount is nullable, so null means no limit value was
 * supplied.
 */
namespace PelneFen.Models.PaymentJson
{
    public class PayOptionsJson
    {
		public string name { get; set; }
		public string shortName { get; set; }
		public double? maximumAmount { get; set; }
		public bool active { get; set; }
		public string reason { get; set; }
		public string logourl { get; set; }
	}
}
