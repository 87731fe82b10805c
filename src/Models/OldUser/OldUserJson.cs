/*
 * Holds one string, emailOrMobile, in a single settable property.
 */
namespace PelneFen.Models.OldUser
{
    public class OldUserJson
    {
        public string emailOrMobile { get; set; }
    }
}
