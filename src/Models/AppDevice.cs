/*
 * Describes a registered device record: its identifiers, owner contact fields, platform, and an
 * optional numeric Uuid and birth date.
 */
using System;

namespace PelneFen.Models
{
    public class AppDevice
    {
        public int Id { get; set; }
        public string DevId { get; set; }
        public string Username { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Platform { get; set; }
        public int? Uuid { get; set; }
        public DateTime? Dob { get; set; }
    }
}
