/*
 * Premium result with two double net premium values, fullName, a string status and an integer id.
 */
namespace PelneFen.Models.PostModels
{
    public class HomePremiumReturnJson
    {
        public double netPremFC { get; set; }
        public double netPremBC { get; set; }
        public string fullName { get; set; }
        public string status { get; set; }
        public int id { get; set; }
    }
}
