/*
 * Holds one string, RegNumber, the only value this class carries.
 */
namespace PelneFen.Models.PostModels
{
    public class RenewPolicyJson
    {
        public string RegNumber { get; set; }
    }
}
