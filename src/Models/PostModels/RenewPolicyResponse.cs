namespace PelneFen.Models.PostModels
{
    /// <summary>
    /// Reply of an existing-policy look-up; data holds the policy to renew.
    /// </summary>
    public class RenewPolicyResponse<T>
    {
        public bool state { get; set; }
        public string message { get; set; }
        public T data { get; set; }
    }
}
