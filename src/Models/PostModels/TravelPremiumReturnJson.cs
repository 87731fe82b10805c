/*
 * Premium result with two decimal net premium values and an integer id.
 */
namespace PelneFen.Models.PostModels
{
    public class TravelPremiumReturnJson
    {
        public decimal netPremFc { get; set; }
        public decimal netPremBc { get; set; }
        public int id { get; set; }
    }
}
