/*
 * Describes one branch office with its region, name, location, street address, phone and fax
 * numbers, and directions text.
 */
namespace PelneFen.Models
{
   public class Branches
    {
        public string Region { get; set; }
        public string BranchName { get; set; }
        public string Location { get; set; }
        public string Address { get; set; }
        public string Tel { get; set; }
        public string Fax { get; set; }
        public string Directions { get; set; }
    }
}
