/*
 * Holds a CODE and NAME string pair, the same shape as RISK_LOV.
 */
namespace PelneFen.Models.GetModels
{
	public class PRODUCT_LOV
	{


        public string CODE { get; set; }

        public string NAME { get; set; }
    }

}
