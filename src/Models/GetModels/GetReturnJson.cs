/*
 * Generic result wrapper: a bool state, message and error text, plus data of any type.
 */
namespace PelneFen.Models.GetModels
{
    public class GetReturnJson<INPUT_TYPE>
    {
        public bool state { get; set; }

        public string message { get; set; }

        public INPUT_TYPE data { get; set; }

        public string error { get; set; }
    }


}
