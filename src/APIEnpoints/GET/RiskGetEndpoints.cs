/*
 * Gives the V2 risk lookup URL, whose {0} placeholder must be filled by string.Format.
 */
namespace PelneFen.APIEnpoints.GET
{
    public   class RiskGetEndpoints 
{
    private static string Host => ServerSetting.Host("https://eportal.insurer.example/mobilewebserviceV2/");

    public static string RiskLovUrl
    {
        get { return Host + "api/risk/lov/{0}"; }
    }
}

}
