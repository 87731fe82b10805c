/*
 * Summarises a policy by its product name, premium amount and system id.
 */
namespace PelneFen.Models
{
    public class Policy
    {
        public string PH_PRD_NAME { get; set; }
        public decimal PH_PREM { get; set; }
        public int PH_SYS_ID { get; set; }
    }
}
