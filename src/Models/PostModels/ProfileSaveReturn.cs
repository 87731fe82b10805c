namespace PelneFen.Models.PostModels
{
    /// <summary>
    /// Reply of a profile picture upload; data holds the stored picture path.
    /// </summary>
    public class ProfileSaveReturn<T>
    {
        public bool state { get; set; }
        public string message { get; set; }
        public T data { get; set; }
    }
}
