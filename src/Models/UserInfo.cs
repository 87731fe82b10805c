/*
 * Carries a customer account as sign-up and profile updates send it, with confirmation fields for
 * phone and password next to the values they repeat.
 */
namespace PelneFen.Models
{
    /// <summary>
    /// A customer account as sign-up and profile updates send it.
    /// </summary>
    public class UserInfo
    {
        public string id { get; set; }
        /// <summary>
        /// Nullable, so a form can leave it unset; ReturnUserData holds it as a plain int.
        /// </summary>
        public int? uuid { get; set; }
        public string userName { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string email { get; set; }
        public string phoneNumber { get; set; }
        /// <summary>
        /// Repeats phoneNumber for checking that the two match.
        /// </summary>
        public string confirmphoneNumber { get; set; }
        public string password { get; set; }
        /// <summary>
        /// Repeats password in the same way.
        /// </summary>
        public string confirmPassword { get; set; }
        public string address { get; set; }
        /// <summary>
        /// Not nullable, so an unset form sends DateTime's default.
        /// </summary>
        public System.DateTime birthDate { get; set; }
        public string gender { get; set; }
        public string occupation { get; set; }
        public string profilePicture { get; set; }
        public string channel { get; set; }
        public string clientUrl { get; set; }
        public string agencyCode { get; set; }
        public string status { get; set; }
    }
}
