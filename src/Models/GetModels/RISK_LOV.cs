/*
 * Holds a CODE and NAME string pair, the same shape as PRODUCT_LOV.
 */
namespace PelneFen.Models.GetModels
{
    public class RISK_LOV
    {
        public string CODE { get; set; }

        public string NAME { get; set; }
    }
}
