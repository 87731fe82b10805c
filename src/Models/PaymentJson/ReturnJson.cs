namespace PelneFen.Models.PaymentJson
{
    /// <summary>
    /// Common reply envelope of a get.
    /// </summary>
    public class ReturnJson<T>
    {
        public bool state { get; set; }
        public string message { get; set; }
        public T data { get; set; }
    }
}
