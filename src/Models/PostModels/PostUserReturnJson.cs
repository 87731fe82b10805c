namespace PelneFen.Models.PostModels
{
    /// <summary>
    /// Reply of the account calls: succeeded tells whether the account was written.
    /// </summary>
    public class PostUserReturnJson<T>
    {
        public bool state { get; set; }
        public bool succeeded { get; set; }
        public string message { get; set; }
        public T data { get; set; }
    }
}
