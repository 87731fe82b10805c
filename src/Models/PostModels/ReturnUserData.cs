/*
 * Carries the signed-in customer as returned: account ids, name, contact details, birth date,
 * gender, occupation, profile picture, channel, branch and agency code.
 */
namespace PelneFen.Models.PostModels
{
    /// <summary>
    /// The signed-in customer as the sign-in server returns it.
    /// </summary>
    public class ReturnUserData
    {
        public string id { get; set; }
        /// <summary>
        /// A plain int, unlike the nullable uuid of UserInfo, so a reply without it reads as 0.
        /// </summary>
        public int uuid { get; set; }
        public string userName { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string email { get; set; }
        public string phoneNumber { get; set; }
        public string address { get; set; }
        /// <summary>
        /// Not nullable, so a reply without it reads as DateTime's default.
        /// </summary>
        public System.DateTime birthDate { get; set; }
        public string gender { get; set; }
        public string occupation { get; set; }
        public string profilePicture { get; set; }
        public string channel { get; set; }
        public string branch { get; set; }
        public string agencyCode { get; set; }
    }
}
