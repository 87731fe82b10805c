/*
 * Referral record with a code string, a nullable userId and a nullable referralType.
 */
namespace PelneFen.Models
{
    public class StaffReferralLog
    {
        public string code { get; set; }
        public int? userId { get; set; }
        public ReferralType? referralType { get; set; }
    }
}
