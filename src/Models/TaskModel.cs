/*
 * Declares the TaskModel type, which has no members.
 */
namespace PelneFen.Models
{
    /// <summary>
    /// Has no fields or properties.
    /// </summary>
    public class TaskModel
    {
    }
}
