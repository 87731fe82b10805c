/*
 * Two login failure codes numbered from 1, so default(LoginStateEx), which is 0, matches neither.
 */
namespace PelneFen.Models.PostModels
{
    public enum LoginStateEx
    {
        NoUserError = 1,
        OtherError = 2
    }
}
