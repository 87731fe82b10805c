namespace PelneFen.Models.PostModels
{
    /// <summary>
    /// Common reply of a post; data holds the T payload when state is true.
    /// </summary>
    public class PostReturnJson<T>
    {
        public bool state { get; set; }
        public string message { get; set; }
        public T data { get; set; }
    }
}
