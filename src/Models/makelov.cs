/*
 * A code and name pair that the services use for list-of-values entries.
 */
namespace PelneFen.Models
{
    public class makelov
    {
        public string code { get; set; }
        public string name { get; set; }
    }
}
