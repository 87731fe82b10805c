/*
 * Version info with a decimal latest_version, so 1.10 equals 1.1.
 */
namespace PelneFen.Models
{
    public class VersionClass
    {
        public decimal latest_version { get; set; }
        public string version_name { get; set; }
        public string new_in_version { get; set; }
    }

}
