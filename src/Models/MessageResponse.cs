/*
 * Wraps a country list reply with a success flag, user-facing and technical messages, and an
 * optional total count that defaults to null.
 */
using System.Collections.Generic;

namespace PelneFen.Models
{
    public class MessageResponse
    {
        public bool IsSuccess { get; set; }
        public string UserMessage { get; set; }
        public string TechnicalMessage { get; set; }
        public int? TotalCount { get; set; } = null;
        public IList<CountryModel> Response { get; set; }
    }
}
