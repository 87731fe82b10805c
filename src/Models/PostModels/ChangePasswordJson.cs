/*
 * Carries the change-password form: the account's user name, its current password, and the new
 * password twice.
 */
namespace PelneFen.Models.PostModels
{
    /// <summary>
    /// Change-password form.
    /// </summary>
    public class ChangePasswordJson
    {
        public string userName { get; set; }
        public string oldPassword { get; set; }
        public string newPassword { get; set; }
        public string confirmPassword { get; set; }
    }
}
