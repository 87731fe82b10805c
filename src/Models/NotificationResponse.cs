/*
 * Reply that wraps a single Notification together with a state flag and message.
 */
namespace PelneFen.Models
{
    public class NotificationResponse
    {
        public bool state { get; set; }
        public string message { get; set; }
        public Notification data { get; set; }
    }
}
