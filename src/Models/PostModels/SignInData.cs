namespace PelneFen.Models.PostModels
{
    /// <summary>
    /// Sign-in form: user name (email or phone) and password; code carries a one-time code.
    /// </summary>
    public class SignInData
    {
        public string userName { get; set; }
        public string password { get; set; }
        public string grant_type { get; set; }
        public string code { get; set; }
    }
}
