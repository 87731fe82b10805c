/*
 * Holds one claim's reported and occurrence dates, policy number, product and cover as unvalidated
 * strings.
 */
namespace PelneFen.Views.MorePages
{
    public class ClaimsClass
    {
        public string ReportedDate { get; set; }
        public string OccurenceDate { get; set; }
        public string PolicyNo { get; set; }
        public string Product { get; set; }
        public string Cover { get; set; }
    }
}
