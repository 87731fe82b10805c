namespace PelneFen.APIEnpoints.GET
{
    public   class ClaimsEndpoints 
{
    private const string Host = "https://eportal.insurer.example/mobilewebservice/";
     
    /// <summary>
    /// This is the non-V2 counterpart of ProductEndpoints.CustomerClaimsUrl.
    /// </summary>
    public static string CustomerClaimsUrl
    {
        get { return "https://eportal.insurer.example/mobilewebservice/api/claims/customer"; }
    }
}

}
