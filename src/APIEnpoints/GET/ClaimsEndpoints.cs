/*
 * Supplies the customer claims URL on the non-V2 mobile web service, resolving the host through
 * ServerSetting.Host on each read.
 */
namespace PelneFen.APIEnpoints.GET
{
    public   class ClaimsEndpoints 
{
    private static string Host => ServerSetting.Host("https://eportal.insurer.example/mobilewebservice/");
     
    public static string CustomerClaimsUrl
    {
        get { return Host + "api/claims/customer"; }
    }
}

}
