/*
 * Premium result with two double net premium values and an integer id and status.
 */
namespace PelneFen.Models.PostModels
{
    public class MotorPremiumReturnJson
    {
        public double netPremBc { get; set; }
        public double netPremFc { get; set; }
        public int id { get; set; }
        public int status { get; set; }
    }
}
