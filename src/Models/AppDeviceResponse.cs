/*
 * Carries a success flag and message text from a server reply.
 */
namespace PelneFen.Models
{
    public class AppDeviceResponse
    {
        public bool state { get; set; }
        public string message { get; set; }
    }
}
