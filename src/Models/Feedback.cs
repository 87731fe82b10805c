/*
 * Carries a feedback message with its status and the sender's contact details.
 */
namespace PelneFen.Models
{
    public class Feedback
    {
        public string status { get; set; }
        public string message { get; set; }
        public string phoneNumber { get; set; }
        public string email { get; set; }
    }
}
