/*
 * Reply to a quote request, with a state flag and a message.
 */
namespace PelneFen.Models
{
    public class QuoteRequestReturn
    {
        public bool state { get; set; }
        public string message { get; set; }
    }
}
