namespace PelneFen.Models.PostModels
{
    /// <summary>
    /// Reply of a saved feedback.
    /// </summary>
    public class FeedbackPostReturnJson<T>
    {
        public bool state { get; set; }
        public string message { get; set; }
        public T data { get; set; }
    }
}
