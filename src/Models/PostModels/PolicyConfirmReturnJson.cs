/*
 * Confirmation result with a bool state, a message and a policy number in PH_POL_NO.
 */
using System.Xml.Serialization;

namespace PelneFen.Models.PostModels
{
    public class PolicyConfirmReturnJson
    {
        public bool state { get; set; }

        public string message { get; set; }

        public string PH_POL_NO { get; set; }
    }
}
