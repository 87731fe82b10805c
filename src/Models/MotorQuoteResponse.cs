/*
 * Reply to a motor quote request, with a state flag, a message and a numeric data value.
 */
namespace PelneFen.Models
{
    public class MotorQuoteResponse
    {
        public bool state { get; set; }
        public string message { get; set; }
        public double data { get; set; }
    }
}
