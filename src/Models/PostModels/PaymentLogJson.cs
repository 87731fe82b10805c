/*
 * Payment log data: a token, policy and client ids, delivery and referral details, amounts and
 * payment mode. Every amount is a nullable decimal, and polId and clientId are nullable ints.
 */
namespace PelneFen.Models.PostModels
{
    public class PaymentLogJson
    {

        public string token { get; set; }
        public int? polId { get; set; }

        public int? clientId { get; set; }

        public string address { get; set; }
        public string branch { get; set; }
        public string referralBranch { get; set; }

        /// <summary>
        /// Nullable, so an unset amount stays null instead of 0; under C# lifted arithmetic, 100
        /// plus a null extraPrem gives null, not 100.
        /// </summary>
        public decimal? amount { get; set; }
        public string delivYn { get; set; }
        public string referral { get; set; }
        public string status { get; set; }

        public decimal? extraPrem { get; set; }
        public decimal? netPremium { get; set; }
        public decimal? discountAmount { get; set; }
        public decimal? deliveryAmount { get; set; }
        public decimal? rdSideAsstFee { get; set; }
        public string paymentApiId { get; set; }

        public string paymentMode { get; set; }

        public ReferralType referralType { get; set; }

        public string staffReferralCode { get; set; }
    }
}
