/*
 * Holds application-wide settings in one object: fee and discount amounts that are nullable and
 * stay null when absent, plus the app name and the payment gateway configuration strings.
 */
namespace PelneFen.Models

{
    public class AppSettings
    {
        public int id { set; get; }
        public decimal? deliveryFee { set; get; }
        public decimal? refSenderDisct { set; get; }
        public decimal? refRecvDisct { set; get; }
        public decimal? rdSIdeAsstFee { set; get; }
        public string applicationAppName { get; set; }
        public string paymentApi { get; set; }
        public string merchantEmail { get; set; }
        public string merchantKey { get; set; }
        public string clientSecret { get; set; }
        public string merchantNumber { get; set; }
        public string clientId { get; set; }
    }



}
