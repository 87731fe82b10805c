namespace PelneFen.Models.PostModels
{
    /// <summary>
    /// Reply of the version check: state is false when the app is older than the least version.
    /// </summary>
    public class VersionReturn<T>
    {
        public bool state { get; set; }
        public string message { get; set; }
        public T data { get; set; }
    }
}
