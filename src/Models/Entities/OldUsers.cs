/*
 * A flat data record for a user profile: names, gender, birth date, contact details, a profile
 * image value, a code and two addresses, with no logic.
 */
namespace PelneFen.Models.Entities
{
    using System;

    public class OldUsers
    {
        public int id { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string fullName { get; set; }
        public string gender { get; set; }
        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime birthDate { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string profileImg { get; set; }
        public string mscCode { get; set; }
        public string residentialAddress { get; set; }
        public string postalAddress { get; set; }
    }
}
