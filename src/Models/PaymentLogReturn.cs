/*
 * Reply to a payment log post, with a state flag and a message.
 */
namespace PelneFen.Models
{
    public class PaymentLogReturn
    {
        public bool state { get; set; }
        public string message { get; set; }
    }
}
