/*
 * Token result with access_token, error text, a bool state and a LoginStateEx exception value.
 */
using System.Xml.Serialization;

namespace PelneFen.Models.PostModels
{
    public class ReturnTokenData
    {
        public string access_token { get; set; }

        public string error { get; set; }

        public bool state { get; set; }

        public LoginStateEx exception { get; set; }
    }
}
