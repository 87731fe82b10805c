/*
 * Result shape with a bool state and a string token.
 */
namespace PelneFen.Models.GetModels
{
    public class PolicyPaymentCheckReturnJson
    {
        public bool state { get; set; }

        public string token { get; set; }

    }
}
