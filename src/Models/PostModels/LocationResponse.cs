/*
 * Result with a bool state, a message and a bool data value.
 */
using Plugin.Settings.Abstractions;
using PelneFen.Models.Entities;

namespace PelneFen.Models.PostModels
{
    public class LocationResponse
    {
        public bool state { get; set; }

        public string message { get; set; }

        public bool data { get; set; }
    }
}
