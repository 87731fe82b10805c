/*
 * Minimal reply shape with a boolean state and a message string.
 */
namespace PelneFen.Models
{
    public class GetReturnJson
    {
        public bool state { get; set; }
        public string message { get; set; }
    }
}
