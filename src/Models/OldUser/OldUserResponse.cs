/*
 * Result shape pairing a bool state and message with an Entities.OldUsers value.
 */
namespace PelneFen.Models.OldUser
{
    public class OldUserResponse
    {
        public bool state { get; set; }

        public string message { get; set; }

        public Entities.OldUsers data { get; set; }
    }
}
