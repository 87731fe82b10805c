/*
 * Premium result with two double net premium values, an integer id and a string status.
 */
namespace PelneFen.Models.PostModels
{
    public class PAPremiumReturnJson
    {
        public double netPremBc { get; set; }
        public double netPremFc { get; set; }
        public int id { get; set; }
        public string status { get; set; }
    }
}
