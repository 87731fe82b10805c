/*
 * Delivery record keyed by integer POL_ID and CLIENTID, with a status and three delivery strings;
 * it shares its name with GetModels.Delivery but not its shape.
 */
namespace PelneFen.Models.PostModels
{
    public class Delivery
    {
        public int POL_ID { get; set; }
        public int CLIENTID { get; set; }
        public string POL_STATUS { get; set; }
        public string DELIV_YN { get; set; }
        public string DELIV_BRNCH { get; set; }
        public string DELIV_ADRS { get; set; }
    }
}
