namespace PelneFen.Models.PostModels
{
    /// <summary>
    /// Reply of a saved claim; data holds the saved claim id.
    /// </summary>
    public class ClaimsPostReturnJson<T>
    {
        public bool state { get; set; }
        public string message { get; set; }
        public T data { get; set; }
    }
}
