/*
 * Two referral kinds numbered from 1, so the zero default names neither.
 */
namespace PelneFen.Models
{
    public enum ReferralType
    {
        Registration = 1,
        PolicyPurchase = 2
    }
}
