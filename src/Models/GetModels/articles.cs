/*
 * Declares the articles type, which has no members.
 */
namespace PelneFen.Models.GetModels
{
    /// <summary>
    /// Has no fields or properties.
    /// </summary>
    public class articles
    {
    }
}
