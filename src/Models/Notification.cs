/*
 * One notification with a title, message text, image reference and numeric id.
 */
namespace PelneFen.Models
{
    public class Notification
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Image { get; set; }
        public int Id { get; set; }
    }

}
