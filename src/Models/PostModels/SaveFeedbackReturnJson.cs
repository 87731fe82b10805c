/*
 * Save result with an integer id and a string status.
 */
namespace PelneFen.Models.PostModels
{
    public class SaveFeedbackReturnJson
    {
        public int id { get; set; }
        public string status { get; set; }
    }
}
