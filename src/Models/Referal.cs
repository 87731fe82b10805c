namespace PelneFen.Models
{
    /// <summary>
    /// A referral code request for the signed-in customer.
    /// </summary>
    public class Referal
    {
        public string email { get; set; }
        public string name { get; set; }
        public string mobile { get; set; }
        public string platform { get; set; }
        public int? uuid { get; set; }
    }
}
